/*
 * Catalog master page. It points the add-profile image link at RegCT.aspx, and anonymous visitors
 * go through the login page first.
 */
namespace NorleRio
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using BL;

    public partial class Catalog : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                HyperLinkImageAddCTProfile.NavigateUrl = "~/Registration/RegCT.aspx";
            }
            else
            {
                // The ReturnUrl value lets forms login send the user on to RegCT.aspx after
                // signing in.
                HyperLinkImageAddCTProfile.NavigateUrl = "~/Login.aspx?ReturnUrl=~/Registration/RegCT.aspx";
            }
        }
    }
}
