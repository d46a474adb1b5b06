/*
 * Login page. Signed-in users are sent to Default.aspx, and everyone else gets focus on the Login
 * control. The remaining handlers are empty.
 */
namespace NorleRio
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public partial class WebForm3 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Name is an empty string for anonymous users, so any other value means someone is
            // signed in.
            string userName = HttpContext.Current.User.Identity.Name;

            // vice prihlaseni
            if (userName != string.Empty) {
                // Redirect ends the request, so Focus is not reached.
                Response.Redirect("~/Default.aspx");
            }

            Login1.Focus();
        }

        protected void Pre_Load(object sender, EventArgs e)
        {
        }

        protected void LoginButton_Click(object sender, EventArgs e)
        {
        }

        protected void Password_TextChanged(object sender, EventArgs e)
        {
        }
    }
}
