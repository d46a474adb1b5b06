/*
 * Lets the signed-in administrator of the profile named by the CTProfile query value change its
 * logo, category, home page and description. Page_Load checks sign-in, the query value and
 * ownership, redirecting to Default.aspx on any failure. It then handles a logo upload, shows or
 * hides the logo controls, reloads the category list and fills the home page on first load. Click
 * and change handlers run after Page_Load: they either write one CTProfile column or leave a flag
 * (removeLogo) or value (newChangeCatMA) for later steps. Page_PreRender, which runs last, acts on
 * removeLogo and refreshes the description editor. Every query shares the single conn field, which
 * each helper opens and then closes in finally.
 */
namespace NorleRio.ClubTeam
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    using System.IO;
    using BL;

    public partial class WebForm2 : System.Web.UI.Page
    {
        /// <summary>
        /// Set by LinkButtonRemoveLogo_Click, which runs after Page_Load, and consumed once in
        /// Page_PreRender. A new page instance per request means it starts false each time.
        /// </summary>
        private bool removeLogo = false;
        /// <summary>
        /// One connection is shared by every query method. Each method opens it and closes it in
        /// finally, so one must finish before the next starts.
        /// </summary>
        private SqlConnection conn = null;
        /// <summary>
        /// App-relative root of the logo folders. Each profile's logo sits in a subfolder named
        /// after the profile, for example "~/images/logos/Alfa/".
        /// </summary>
        private string logoPath = "~/images/logos/";
        /// <summary>
        /// Created in Page_Load and used again in Page_PreRender to delete the logo.
        /// </summary>
        private IProfileAvatarLogo logo = null;
        /// <summary>
        /// The CTProfile query value. The SQL helpers read the query string again rather than this
        /// field.
        /// </summary>
        private string ProfileName = null;
        /// <summary>
        /// Category the user picked that differs from the stored one. It is captured in Page_Load
        /// before the combo box is rebound, and SaveChangeMACategorie prefers it over
        /// SelectedValue.
        /// </summary>
        private string newChangeCatMA = string.Empty;

        /// <summary>
        /// Runs after Page_Load and all event handlers, so it sees removeLogo set by the
        /// remove-logo click in the same request.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (removeLogo)
            {
                // Cleared before acting, so the deletion happens once per click.
                removeLogo = false;

                if (logo == null)
                {
                    return;
                }

                // Deletes the logo, then redirects to the same URL so the next request renders
                // without it. Redirect ends this response, so the code below is skipped.
                logo.deleteProfileAvatarLogo();
                Response.Redirect(Request.Url.ToString());
            }

            if (this.Page.IsPostBack)
            {
                // On postback the stored description is read again. The editor is only assigned
                // when its content already equals the stored text, so text the user typed stays in
                // place.
                string description = SelectDescription();

                if (description.CompareTo(LiteEditor.Content) == 0)
                {
                    LiteEditor.Content = description;
                }
            }
            else
            {
                // On first load the editor is filled from ProfileDescription. It gets an empty
                // string when none is stored or a SqlException occurs.
                LiteEditor.Content = SelectDescription();
            }

            SetContentPlaceHolder();
        }

        private void SetContentPlaceHolder()
        {
            // Looks two master levels up, in the master of this page's master, for
            // ContentPlaceHolder1. If it is not found, nothing happens.
            ContentPlaceHolder contentPlaceHolder = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");

            if (contentPlaceHolder != null)
            {
                // Repeats the Page_Load check: a missing or empty CTProfile sends the user to
                // Default.aspx.
                if (Request.QueryString["CTProfile"] == null || Request.QueryString["CTProfile"] == string.Empty)
                {
                    Response.Redirect("~/Default.aspx");
                }
                else
                {
                    Label labelProfileName = (Label)contentPlaceHolder.FindControl("LabelProfileName");
                }
            }
        }

        /// <summary>
        /// Each Response.Redirect ends the request, so later steps only run for a signed-in user
        /// who administers the named profile.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Created before AuthorizationUser, which needs it.
            conn = new SqlConnection(Database.getConnectionString());
            ProfileName = Request.QueryString["CTProfile"];

            if (ProfileName == string.Empty || ProfileName == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Ownership check: the profile must list the current user's guid in its Admin column.
            if (!AuthorizationUser())
            {
                Response.Redirect("~/Default.aspx");
            }

            // Built per request from the physical logo root, this profile's folder and the profile
            // name.
            logo = new ProfileAvatarLogo(Server.MapPath(logoPath), Server.MapPath(logoPath + ProfileName + "/"),
                        "CTProfile", "Logo", "CTName", ProfileName);

            if (this.Page.IsPostBack)
            {
                // An upload is handled only on a postback that carries a file.
                if (FileUploadNewLogo.HasFile)
                {
                    // The regular expression validator is run explicitly so IsValid can be read
                    // here.
                    ValidatorFileUpload.Validate();
                    // Files over 200000 bytes, for example 250000, are refused: only the validator
                    // message changes and nothing is saved.
                    if (FileUploadNewLogo.PostedFile.ContentLength > 200000)
                    {
                        ValidatorFileUpload.ErrorMessage = "Maximální povolená velikost obrázku je do 200kB";
                    }
                    else if (ValidatorFileUpload.IsValid)
                    {
                        string fileName = Path.GetFileName(FileUploadNewLogo.FileName);
                        string extension = "";
                        bool isExtension = false;

                        // Keeps the text after the last dot. For "team.logo.PNG", the first dot
                        // starts collecting, "logo" is dropped at the second dot, and the result
                        // is "PNG". With no dot the extension stays empty.
                        foreach (char character in fileName)
                        {
                            if (isExtension)
                            {
                                if (character == '.')
                                {
                                    extension = "";
                                }
                                else
                                {
                                    extension += character;
                                }
                            }
                            else if (character == '.')
                            {
                                isExtension = true;
                            }
                        }

                        // The stored name is the profile name plus the original extension, for
                        // example "Alfa.PNG". A name with no dot gives "Alfa.".
                        fileName = ProfileName + "." + extension;

                        // The file is written to disk only after setProfileAvatarLogo returns
                        // non-null.
                        if (logo.setProfileAvatarLogo(fileName) != null)
                        {
                            FileUploadNewLogo.SaveAs(Server.MapPath(logoPath + ProfileName + "/" + fileName));
                        }
                    }
                }
            }

            // When a logo exists, it is shown with the remove link and the upload controls are
            // hidden. Otherwise the default image is shown and upload stays available.
            if (logo.isProfileAvatarLogo())
            {
                ImageProfile.ImageUrl = logoPath + ProfileName + "/" + logo.getProfileName();
                LinkButtonRemoveLogo.Visible = true;
                FileUploadNewLogo.Visible = false;
                LinkButtonLoadAvatar.Visible = false;
                ValidatorFileUpload.Visible = false;
                Panel_file_upload1Foto.Visible = true;
            }
            else
            {
                ImageProfile.ImageUrl = "~/images/default_logo.png";
                Panel_file_upload1Foto.Visible = true;
                ValidatorFileUpload.Visible = true;
            }

            if (this.Page.IsPostBack)
            {
                // The user's pick is read before the list is rebound and the stored category
                // reselected. When the pick differs from the stored one, it is kept for
                // SaveChangeMACategorie, which runs after this method.
                string selectedCategorie = ComboBoxCategories.SelectedValue;
                LoadCategoriesToComboBox();

                if (selectedCategorie.CompareTo(SetActualCategories()) != 0)
                {
                    newChangeCatMA = selectedCategorie;
                }
            }
            else
            {
                LoadCategoriesToComboBox();
                SetActualCategories();
            }

            // The home page box is filled only on first load, so an edited value survives the
            // postback that saves it.
            if (!this.Page.IsPostBack)
            {
                string query = "SELECT HomePage FROM CTProfile WHERE CTName = @ctName";
                SqlCommand command = new SqlCommand(query, conn);
                command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

                try
                {
                    conn.Open();
                    // ExecuteScalar returns the first column of the first row.
                    string homePage = command.ExecuteScalar().ToString();

                    if (homePage != null || homePage != string.Empty)
                    {
                        TextBoxWWW.Text = homePage;
                    }
                }
                catch (SqlException)
                {
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts CTProfile rows matching both this profile name and the current user's guid. It
        /// returns true only when the count is above zero. A null result or a SqlException gives
        /// false.
        /// </summary>
        private bool AuthorizationUser()
        {
            string query = "SELECT count(*) FROM CTProfile WHERE Admin = @admin AND CTName = @ctName";
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@admin", Database.getUserGuid(HttpContext.Current.User.Identity.Name));
            command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

            try
            {
                conn.Open();
                object count = command.ExecuteScalar();

                if (count == null)
                {
                    return false;
                }

                // COUNT(*) comes back as an int, so the cast matches. Closing here and again in
                // finally is harmless, because Close on a closed connection does nothing.
                if ((int)count > 0)
                {
                    conn.Close();
                    return true;
                }
            }
            catch (SqlException)
            {
            }
            finally
            {
                conn.Close();
            }

            return false;
        }

        /// <summary>
        /// Returns the stored ProfileDescription, or an empty string when it is empty or a
        /// SqlException is caught.
        /// </summary>
        private string SelectDescription()
        {
            string query = "SELECT ProfileDescription FROM CTProfile WHERE CTName = @ctName";
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);
            string result = string.Empty;

            try
            {
                conn.Open();
                string description = command.ExecuteScalar().ToString();

                if (description != null && description != string.Empty)
                {
                    result = description;
                }
            }
            catch (SqlException)
            {
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// Replaces the combo box items with every NameMA from CategorieMA, using each name as both
        /// text and value. Any selection is lost until SetActualCategories picks one.
        /// </summary>
        private void LoadCategoriesToComboBox()
        {
            string query = "SELECT * FROM CategorieMA";
            SqlCommand command = new SqlCommand(query, conn);

            try
            {
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                ListItemCollection items = new ListItemCollection();

                while (reader.Read())
                {
                    items.Add(reader["NameMA"].ToString());
                }

                ComboBoxCategories.DataSource = items;
                ComboBoxCategories.DataBind();
                conn.Close();
            }
            catch (SqlException)
            {
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Joins the profile's CategorieId to CategorieMA to get the stored category name. It
        /// selects that item in the combo box and returns the name, or an empty string when the
        /// profile has none.
        /// </summary>
        private string SetActualCategories()
        {
            string query = "SELECT NameMA FROM CategorieMA join CTProfile on CategorieMA.MAId = CTProfile.CategorieId WHERE CTName = @ctName";
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);
            string result = string.Empty;

            try
            {
                conn.Open();
                object categorie = command.ExecuteScalar();

                if (categorie != null)
                {
                    result = categorie.ToString();
                }
            }
            catch (SqlException)
            {
            }
            finally
            {
                conn.Close();
            }

            if (result != string.Empty)
            {
                ComboBoxCategories.Items.FindByText(result).Selected = true;
            }

            return result;
        }

        /// <summary>
        /// Only sets the flag. The deletion happens in Page_PreRender after the rest of the page
        /// has run.
        /// </summary>
        protected void LinkButtonRemoveLogo_Click(object sender, EventArgs e)
        {
            removeLogo = true;
        }

        protected void ButtonSendPhoto_Click(object sender, EventArgs e)
        {
        }

        protected void ComboBoxCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveChangeMACategorie();
        }

        /// <summary>
        /// Uses newChangeCatMA when Page_Load captured one, else the combo box selection. It writes
        /// the matching MAId into CTProfile and redirects to the profile page. A name absent from
        /// CategorieMA makes the subquery return NULL, so CategorieId becomes NULL. A SqlException
        /// is not caught here.
        /// </summary>
        private void SaveChangeMACategorie()
        {
            string categorie = string.Empty;

            if (newChangeCatMA == string.Empty)
            {
                categorie = ComboBoxCategories.SelectedValue;
            }
            else
            {
                categorie = newChangeCatMA;
            }

            if (categorie != string.Empty)
            {
                string query = "UPDATE CTProfile SET CategorieId = (SELECT MAId FROM CategorieMA WHERE NameMA = @nameMA) WHERE CTName = @ctName";
                SqlCommand command = new SqlCommand(query, conn);
                command.Parameters.AddWithValue("@nameMA", categorie);
                command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

                try
                {
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }

                // Reached only when a category was chosen. An empty choice leaves the user on this
                // page.
                Response.Redirect("~/ClubTeam/Profile.aspx?CTProfile=" + Request.QueryString["CTProfile"]);
            }
        }

        /// <summary>
        /// Saves the text box as the home page, then redirects to the profile page. On a
        /// SqlException the page re-renders. The finally block still runs when Redirect ends the
        /// request.
        /// </summary>
        protected void LinkButtonSaveWWW_Click(object sender, EventArgs e)
        {
            string query = "UPDATE CTProfile SET HomePage = @www WHERE CTName = @ctName";
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@www", TextBoxWWW.Text);
            command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

            try
            {
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
                Response.Redirect("~/ClubTeam/Profile.aspx?CTProfile=" + Request.QueryString["CTProfile"]);
            }
            catch (SqlException)
            {
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Saves the editor content as the description with no redirect, so the page re-renders
        /// through Page_PreRender. A SqlException propagates after the connection is closed.
        /// </summary>
        protected void LinkButtonChangeDescription_Click(object sender, EventArgs e)
        {
            string query = "UPDATE CTProfile SET ProfileDescription = @desc WHERE CTName = @ctName";
            SqlCommand command = new SqlCommand(query, conn);
            command.Parameters.AddWithValue("@desc", LiteEditor.Content);
            command.Parameters.AddWithValue("@ctName", Request.QueryString["CTProfile"]);

            try
            {
                conn.Open();
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
