using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;
using NorleRio.Controls;

namespace NorleRio.User {
    public partial class WebForm1 : System.Web.UI.Page {

        #region variable
        private SqlConnection conn = null;
        #endregion

        public WebForm1() {
            // One connection serves the whole page. SelectAvatar and SelectUserDescription each
            // open and close it, so they must run one after the other. If the named connection
            // string is missing, this throws.
            conn = new SqlConnection(ConfigurationManager.ConnectionStrings["norlerioConnectionString"].ToString());
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect ends the request, so the code below always has a User parameter.
            if (Request.QueryString["User"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            MembershipUser membershipUser = Membership.GetUser();
            string loginName = HttpContext.Current.User.Identity.Name;
            // The edit link appears only when the logged-in member is the user named in the URL.
            if (membershipUser != null && membershipUser.UserName == loginName
                && membershipUser.UserName == Request.QueryString["User"])
            {
                // Appends to the NavigateUrl set in the markup.
                HyperLinkUserProfileChange.NavigateUrl += "?User=" + HttpContext.Current.User.Identity.Name;
                HyperLinkUserProfileChange.Visible = true;
            }

            SelectAvatar(); //nacte avatara uzivatele v url. parametru
            SelectUserDescription(); //nacte popis o uzivateli z DB
            LoadPhotosGallery();
        }

        private void LoadPhotosGallery() {
            this.PhotoGalleryControl.VisiblePhotos = EnumPhotoGallery.ProfileDetail;
        }

        /// <summary>
        /// Najde a nastavi popis uzivatele v profilu podle url. parametru.
        /// </summary>
        private void SelectUserDescription() {
            string cmdstr = "SELECT UserDescription FROM aspnet_Users WHERE UserName = @userName";
            string userName = Request.QueryString["User"]; //uzivatelske jmeno v URL
            SqlCommand cmd = new SqlCommand(cmdstr, conn);
            cmd.Parameters.AddWithValue("@userName", userName);
            string description = string.Empty;
            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                // If there are several rows, the last non-null value wins. With no rows or a NULL,
                // the description stays empty.
                while (reader.Read()) {
                    if (!reader.IsDBNull(0)) //aby se pri nevyplneni nestool Exception
                        description = reader.GetString(0); //popis uzivatele
                }
            }
            finally {
                conn.Close();
            }
            // An empty stored description is treated like a missing one and gets the placeholder.
            if (description == string.Empty) {
                description = userInformationDesc;
            }
            this.LiteralDescription.Text = description;
        }
        private static string userInformationDesc = "Uživatel zatím nenapsal žádné informace.";

        /// <summary>
        /// Po nacteni stranky se pokusi do <code>Image</code> primo ze serveru
        /// nacist adekvatniho uciatele. V pripade ze zadny avatar nemaji,
        /// nadefinuje jim defaultni avatara.
        /// A uplatni ho.
        /// </summary>
        private void SelectAvatar()
        {
            SqlParameter paramUserName = new SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 256);
            string userName = Request.QueryString["User"];
            paramUserName.Value = userName; //nastavi URL. parametr
            SqlCommand cmd = new SqlCommand("SELECT Avatar FROM aspnet_Users WHERE UserName = @UserName", conn);
            cmd.Parameters.Add(paramUserName);
            try
            {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                string AvatarImageName = string.Empty; //nazev obrazku avataru
                while (reader.Read())
                {
                    // DBNull.ToString() gives an empty string, so a NULL avatar falls back to the
                    // default image, as no row does.
                    AvatarImageName = reader["Avatar"].ToString(); //ulozeni nazvu do promene
                }
                reader.Close();
                conn.Close();
                if (AvatarImageName == string.Empty) //pokud je prazdny retezec
                {
                    profileImage.ImageUrl = "~/images/default_avatar.png"; //defaultni avatar
                }
                else //jinak najde podle uziv. jmena a jmena avatara
                    profileImage.ImageUrl = "~/images/avatars/" + userName + "/" + AvatarImageName;
            }
            finally {
                // Closing a connection that is already closed does nothing, so the second Close is
                // harmless.
                conn.Close();
            }
        }
    }
}
