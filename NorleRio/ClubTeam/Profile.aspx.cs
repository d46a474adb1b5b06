/*
 * Fills a club profile page for the club named in the CTProfile query value. Load redirects home
 * when that value is missing and opens a fresh connection. One joined query then loads the logo,
 * description, home page and style. A second query asks whether the signed-in user is that club's
 * admin, and if so the edit link is shown. Both queries share the one connection field, each
 * opening and closing it in turn. PreRender later writes the encoded club name into a label on the
 * outer master page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace NorleRio.ClubTeam {
    public partial class WebForm1 : System.Web.UI.Page {

        #region variable
        private SqlConnection conn = null;
        #endregion

        #region init variables
        private static string path_default_logo = "~/images/default_logo.png";
        private static string path_isSetLogo = "~/images/logos/";
        #endregion

        protected void Page_Load(object sender, EventArgs e) {
            // Response.Redirect ends the request here by default, so the code below only runs when
            // a club name is present.
            if (Request.QueryString["CTProfile"] == null) {
                Response.Redirect("~/Default.aspx");
            }

            conn = new SqlConnection(BL.Database.getConnectionString());

            CompletSetProfile();
            if (AuthorizationUser()) {
                // The link carries the same club name, so the change page opens this club.
                HyperLinkUserProfileChange.NavigateUrl = "~/ClubTeam/ProfileChange.aspx?CTProfile=" + Request.QueryString["CTProfile"];
                HyperLinkUserProfileChange.Visible = true;
            }
        }

        /// <summary>
        /// Nastavi nazev klubu v labelu square view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e) {
            // The placeholder lives two master levels up, so the lookup goes through
            // Master.Master; if it is absent the label is left untouched.
            ContentPlaceHolder ctMain = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            if (ctMain != null) {
                Label LabelProfileName = (Label)ctMain.FindControl("LabelProfileName");
                LabelProfileName.Text = HttpUtility.HtmlEncode(Request.QueryString["CTProfile"]);
            }
        }
        
        /// <summary>
        /// Automaticky nastavi celou stranku.
        /// </summary>
        private void CompletSetProfile() {
            // The club's category is joined in so its NameMA can be shown as the style.
            string cmdSet = "SELECT Logo, ProfileDescription, HomePage, NameMA FROM CTProfile join CategorieMA on CTProfile.CategorieId = CategorieMA.MAId WHERE CTName = @ctName";
            SqlCommand cmd = new SqlCommand(cmdSet, conn);
            cmd.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);
            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                string logo = string.Empty;
                string description = string.Empty;
                string www = string.Empty;
                string styleMA = string.Empty;
                // If several rows match, the last one wins; if none match, every value stays empty
                // and the defaults below apply.
                while (reader.Read()) {
                    logo = reader["Logo"].ToString();
                    description = reader["ProfileDescription"].ToString();
                    www = reader["HomePage"].ToString();
                    styleMA = reader["NameMA"].ToString();
                }
                // Logos sit in a folder named after the club: club "Tigers" with logo "l.png"
                // gives ~/images/logos/Tigers/l.png, and an empty logo gives the default image.
                if (logo == null || logo == string.Empty)
                    this.profileImage.ImageUrl = path_default_logo;
                else this.profileImage.ImageUrl = path_isSetLogo + Request.QueryString["CTProfile"] + "/" + logo;
                if (description != null && description != string.Empty)
                    this.LiteralDescription.Text = description;
                else this.LiteralDescription.Text = "Popis není vyplněn";
                if (www != null || www != string.Empty)
                    this.LabelWWW.Text = www;
                if (styleMA != null)
                    this.LabelStyle.Text = styleMA;
            }
            finally {
                conn.Close();
            }
        }

        /// <summary>
        /// Overi zda-li muze uzivatel menit profil a nastaveni ClubTeam.
        /// </summary>
        /// <returns></returns>
        private bool AuthorizationUser() {
            string cmdSet = "SELECT count(*) FROM CTProfile WHERE Admin = @admin AND CTName = @ctName";

            SqlCommand cmd = new SqlCommand(cmdSet, conn);
            cmd.Parameters.AddWithValue("@admin", BL.Database.getUserGuid(HttpContext.Current.User.Identity.Name));
            cmd.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

            // Any SqlException is swallowed, so a database error reads as not authorized.
            try {
                conn.Open();
                object countUsers = cmd.ExecuteScalar();
                // Returning from inside try still runs the finally block, so the connection is
                // closed on this path too.
                if (countUsers == null)
                    return false;
                if ((int)countUsers > 0) {
                    conn.Close();
                    return true;
                }
            }
            catch (SqlException) {

            }
            finally {
                conn.Close();
            }
            return false;
        }
    }
}
