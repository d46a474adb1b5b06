/*
 * Registration page that sends any visitor whose identity has a non-empty name, that is a
 * signed-in user, to ~/Default.aspx instead of showing CreateUserWizard.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace NorleRio
{
    public class WebForm2 : System.Web.UI.Page
    {
        protected CreateUserWizard CreateUserWizard1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string name = HttpContext.Current.User.Identity.Name;
            if (name != string.Empty)
            {
                Response.Redirect("~/Default.aspx");
            }
        }
    }
}
