using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace NorleRio {
    public partial class UserProfile : System.Web.UI.MasterPage {

        private MembershipUser user = null;

        protected void Page_Load(object sender, EventArgs e) {
            string userName = this.Request.QueryString["User"];
            // The assignment runs only when a User parameter is given. A missing parameter or an
            // unknown user sends the visitor home.
            if (userName != null && 
                    (user = Membership.GetUser(userName)) != null) {
                WriteUserProfile(user);
            }
            else this.Response.Redirect("~/Default.aspx");
        }

        /// <summary>
        /// Zapise data uzivatele do labelu
        /// </summary>
        /// <param name="user">
        /// Objekt databaze s daty uzivatele.
        /// Pokud je prazdny, label se nezaplni.
        /// </param>
        private void WriteUserProfile(MembershipUser user) {
            if (user == null)
                return;
            this.LabelUserName.Text = HttpUtility.HtmlEncode(user.UserName);
            // Appends to the title set by the content page. The name is HTML-encoded, as in the
            // label.
            Page.Title += " " + HttpUtility.HtmlEncode(user.UserName);
        }
    }
}
