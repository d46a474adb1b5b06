/*
 * Lets the signed-in user edit their own profile: the avatar image, a rich-text description, and
 * the visibility of the photo-gallery controls. Page_Load rejects requests whose User query value
 * differs from the signed-in name, builds the ProfileAvatarLogo helper for the avatar root and the
 * user's subfolder, and stores a newly uploaded avatar on postback. It then loads the avatar and
 * description, and hides photo adding once the limit is reached. Click handlers run after
 * Page_Load and mostly toggle visibility. Avatar removal is only flagged in its handler, then
 * carried out in Page_PreRender, which reloads the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Drawing;
using System.IO;

// Diakritika
using BL;

namespace NorleRio.User
{
    public class WebForm2 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Image ProfileImage;
        protected LinkButton LinkButtonRemoveAvatar;
        protected Panel Panel_file_upload1Foto;
        protected FileUpload FileUploadNewAvatar;
        protected Button ButtonSendPhoto;
        protected LinkButton LinkButtonLoadAvatar;
        protected RegularExpressionValidator ValidatorFileUpload;
        protected SqlDataSource SqlDataSourceUserInfo;
        protected DetailsView DetailsView1User;
        protected Label LabelUserDesc;
        protected LinkButton LinkButtonChangeDescription;
        protected NorleRio.Controls.LiteEditorControl LiteEditorControlDescription;
        protected Literal LiteralDescription;
        protected Label LabelPhotoGallery;
        protected LinkButton LinkButtonPhotoGalleryAddPhoto;
        protected LinkButton LinkButtonPhotoGalleryChange;
        /// <summary>
        /// The photo uploader; whether it is visible decides whether the add-photo view is open.
        /// </summary>
        protected NorleRio.Controls.PhotoGalleryAddControl FileUloaderFotoControl;
        protected NorleRio.Controls.PhotoGalleryControl PhotoGalleryControl;
        protected NorleRio.Controls.PhotoGalleryEditControl PhotoGalleryEditorControl;
        protected Label LabelVideoGallery;
        protected LinkButton LinkButtonVideoChange;

        // Profile object
        private IProfileAvatarLogo profile;

        // Member for remove avatar from UserName
        bool removeAvatar = false;

        /// <summary>
        /// Replaced with a new connection on every IsMaxCountPhotos call, the only method that uses
        /// it.
        /// </summary>
        SqlConnection conn = null;

        // Member for user photo gallery
        private static int maxCountPhotos = 10;

        // Member for user editor
        private string UserName = null;

        // Member for user information desctiption
        private static string userInformationDesc = "Informace o uživateli.";

        /// <summary>
        /// Virtual root of avatar storage. Each user's files sit in a subfolder named after the
        /// user, e.g. ~/images/avatars/jan/jan.png.
        /// </summary>
        private string avatarPath = "~/images/avatars/";
        /// <summary>
        /// ASP.NET creates a page instance per request, so this runs once per request; the
        /// connection is only constructed here, not opened.
        /// </summary>
        public WebForm2()
        {
            conn = new SqlConnection(Database.getConnectionString());
        }

        /// <summary>
        /// Runs after the click handlers, so removeAvatar is true only in the request in which
        /// RemoveAvatar_Click fired.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (removeAvatar)
            {
                // Profile will remove Avatar
                if (profile.deleteProfileAvatarLogo())
                {
                    removeAvatar = false;
                    // Files are deleted only after the helper reports that the database side
                    // succeeded, so a failed delete leaves the image on disk.
                    deleteAvatarsInUserFolder(avatarPath);
                    // Reloading the same URL gives a fresh request that shows the default avatar
                    // and the upload panel; Redirect ends this request.
                    Response.Redirect(Request.Url.ToString());
                }
                removeAvatar = false;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UserName = HttpContext.Current.User.Identity.Name;
            // Only the owner may edit. ?User=jan passes only when signed in as jan, and a missing
            // User parameter (null) never equals the name.
            if (UserName != Request.QueryString["User"])
            {
                // Redirect ends the request, so nothing below runs for a mismatched user.
                Response.Redirect("~/Login.aspx");
            }

            // Init Profile Object
            profile = new ProfileAvatarLogo(Server.MapPath(avatarPath), Server.MapPath(avatarPath + Request.QueryString["User"] + "/"), "aspnet_Users", "Avatar", "UserName", UserName);    
            // The upload is handled before LoadAvatar, so an avatar saved in this postback is
            // already shown in this response.
            if (this.Page.IsPostBack)
            {
                // If new avatar
                IsNewAvatar();
            }

            // Avatar LoadAvatar
            LoadAvatar();
            // User Description LoadDescription
            LoadUserDescriptionPageLoad();

            // With maxCountPhotos photos or more, the add link is hidden. If the uploader is still
            // open during a postback, the page is reloaded as a fresh request.
            if (IsMaxCountPhotos())
            {
                // Remove Add Photo
                LinkButtonPhotoGalleryAddPhoto.Visible = false;
                if(this.Page.IsPostBack)
                {
                    // Close FileUploader 
                    if(FileUloaderFotoControl.Visible)
                    {
                        // Reload page
                        Response.Redirect("~/User/UserProfileChange.aspx?User=" + HttpContext.Current.User.Identity.Name);
                    }
                }
                
            }
        }

        /// <summary>
        /// On a first load, the editor is filled with the stored text. On any postback, editor
        /// content that differs from the stored text is written to the database. When nothing is
        /// stored, only the literal is set, to the default text.
        /// </summary>
        private void LoadUserDescriptionPageLoad()
        {
            // Get user description
            string desc = profile.getUserDescription(UserName);
            if (desc != null)
            {
                // Load edit text
                LiteralDescription.Text = desc;
                if (desc.CompareTo(LiteEditorControlDescription.Content) != 0)
                {
                    if (IsPostBack)
                    {
                        // If postback, save content to database
                        profile.setUserDescription(LiteEditorControlDescription.Content, UserName);
                    }
                    else
                    {
                        // If editor is changed load edit desc 
                        LiteEditorControlDescription.Content = desc;
                    }
                }
            } else
            {
                LiteralDescription.Text = userInformationDesc;
            }
        }

        private void LoadAvatar()
        {
            if (!profile.isProfileAvatarLogo())
            {
                ProfileImage.ImageUrl = "~/images/default_avatar.png";
                Panel_file_upload1Foto.Visible = true;
            }
            else
            {
                // The URL joins the root, the User query value (equal to the signed-in name after
                // the Page_Load check) and the file name the helper reports.
                ProfileImage.ImageUrl = avatarPath + Request.QueryString["User"] + "/" + profile.getProfileName();
                // The remove link is made visible only while an avatar exists, so it cannot be
                // clicked for the default image.
                LinkButtonRemoveAvatar.Visible = true;
                // Hide for Load Avata
                Panel_file_upload1Foto.Visible = false;
            }
        }

        /// <summary>
        /// Check is new avatar exsits
        /// </summary>
        private void IsNewAvatar()
        {
            // Nothing happens unless a file was posted through the avatar upload control.
            if (FileUploadNewAvatar.HasFile)
            {
                // The limit is in bytes. A 150000-byte file continues; a 250000-byte file only
                // sets the error message and is not saved.
                int maxSizeImage = 200000;  // 200 kb

                // Check size of image
                int fileSize = FileUploadNewAvatar.PostedFile.ContentLength;
                if (fileSize > maxSizeImage)
                {
                    ValidatorFileUpload.ErrorMessage = "Maximální povolená velikost obrázku je do 200kB";
                }
                else
                {
                    // Check image format
                    ValidatorFileUpload.Validate();
                    // The format check is left to the validator's expression; an invalid name
                    // returns here with nothing stored or saved.
                    if (!ValidatorFileUpload.IsValid)
                    {
                        return;
                    }

                    // Old file name
                    string oldNameFile = Path.GetFileName(FileUploadNewAvatar.FileName);

                    // Image format
                    string imageFormat = string.Empty;

                    // Char with point
                    bool pointFound = false;

                    // Keeps the text after the last dot, clearing what was collected at each
                    // further dot. For example, my.photo.png yields png, while a name with no dot
                    // yields an empty string and a file name such as "jan.".
                    foreach (char chr in oldNameFile)
                    {
                        if(pointFound)
                        {
                            if(chr != '.')
                            {
                                imageFormat = imageFormat + chr;
                            } else
                                imageFormat = string.Empty;
                            
                        } else 
                        {
                            if(chr == '.')
                            {
                                pointFound = true;
                            }
                        }
                    }

                    // New file name
                    // Nastavit jako user name
                    string fileName = UserName + "." + imageFormat;

                    // Insert to PorfileImage in db
                    if (profile.setProfileAvatarLogo(fileName) != null)
                    {
                        // Save new image to profiles directory
                        FileUploadNewAvatar.SaveAs(Server.MapPath(avatarPath + UserName + "/" + fileName));
                    }
                }
            }
        }

        private bool isUserAvatarDirectory(string avatarPath)
        {
            // Check users directory
            string newAvatarPath = avatarPath + HttpContext.Current.User.Identity.Name;
            if (Directory.Exists(Server.MapPath(newAvatarPath)))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Only sets the flag; the removal itself happens in Page_PreRender, after Page_Load has
        /// already loaded the current avatar.
        /// </summary>
        protected void RemoveAvatar_Click(object sender, EventArgs e)
        {
            removeAvatar = true;
        }

        private bool isUserAvatarImage(string avatarPath)
        {
            // Check if is avatar in directory
            string newAvatarPath = avatarPath + HttpContext.Current.User.Identity.Name;
            if (Directory.GetFiles(Server.MapPath(newAvatarPath)) != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes every file in the signed-in user's avatar subfolder. Directory.GetFiles throws
        /// DirectoryNotFoundException when that folder is missing.
        /// </summary>
        private void deleteAvatarsInUserFolder(string avatarPath)
        {
            // Delete avatars in user folder
            string[] files = Directory.GetFiles(Server.MapPath(avatarPath + UserName));
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        protected void ButtonSendPhoto_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the description between view and edit mode. Entering edit mode fills the editor
        /// with the stored or default text and labels the link Uložit. Leaving it stores the editor
        /// content, shows the literal again and labels the link Upravit.
        /// </summary>
        protected void LinkButtonChangeDescription_Click(object sender, EventArgs e)
        {
            // Get user description
            string desc = profile.getUserDescription(UserName);
            if (desc == null)
            {
                desc = userInformationDesc;
            }        

            // If Description Editor invisible
            if (!LiteEditorControlDescription.Visible)
            {
                // Show edit content
                LiteralDescription.Visible = false;
                LiteEditorControlDescription.Visible = true;
                LiteEditorControlDescription.Content = desc;
                LinkButtonChangeDescription.Text = "Uložit";
            }
            else
            {
                // Show default content
                LiteralDescription.Visible = true;
                LiteralDescription.Text = desc;
                // On this postback Page_Load has already stored editor content that differs from
                // an existing description, so this re-read returns the edited text in that case.
                LiteralDescription.Text = profile.getUserDescription(UserName);
                ChangeUserDescription();

                LiteEditorControlDescription.Visible = false;
                LinkButtonChangeDescription.Text = "Upravit";
            }
        }

        /// <summary>
        /// Writes the editor content under the signed-in name, the same value Page_Load keeps in
        /// UserName.
        /// </summary>
        private void ChangeUserDescription()
        {
            // Get username insert new description to database
            string userName = HttpContext.Current.User.Identity.Name;
            profile.setUserDescription(LiteEditorControlDescription.Content, userName);
        }


        /// <summary>
        /// Shows the photo gallery when it is hidden and hides it when it is shown.
        /// </summary>
        protected void ButtonSkryt_Click(object sender, EventArgs e)
        {
            if (PhotoGalleryControl.Visible)
                PhotoGalleryControl.Visible = false;
            else
                PhotoGalleryControl.Visible = true;
        }

        /// <summary>
        /// Same show/hide toggle as above, applied to the gallery editor.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            if (PhotoGalleryEditorControl.Visible)
            {
                PhotoGalleryEditorControl.Visible = false;
            }
            else
            {
                PhotoGalleryEditorControl.Visible = true;
            }
        }

        /// <summary>
        /// Closes the uploader first, restoring the add link. It then swaps between the gallery and
        /// its editor, labelling the link Zavřít while the editor is open and Upravit otherwise.
        /// </summary>
        protected void LinkButtonPhotoGalleryChange_Click(object sender, EventArgs e)
        {
            // Close FileUploader
            if (FileUloaderFotoControl.Visible)
            {
                LinkButtonPhotoGalleryAddPhoto.Visible = true;
                FileUloaderFotoControl.Visible = false;
            }
            
            if (PhotoGalleryControl.Visible)
            {
                PhotoGalleryControl.Visible = false;
                PhotoGalleryEditorControl.Visible = true;
                LinkButtonPhotoGalleryChange.Text = "Zavřít";
            }
            else
            {
                PhotoGalleryControl.Visible = true;
                PhotoGalleryEditorControl.Visible = false;
                LinkButtonPhotoGalleryChange.Text = "Upravit";
            }
        }

        protected void LinkButtonVideoChange_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the uploader and hides both gallery views and the add link. The change link reads
        /// Zavřít, and its next click closes the uploader again.
        /// </summary>
        protected void LinkButtonPhotoGalleryAddPhoto_Click(object sender, EventArgs e)
        {
            // Show FileUserControl
            FileUloaderFotoControl.Visible = true;
            // Hide Gallery Control
            PhotoGalleryControl.Visible = false;
            PhotoGalleryEditorControl.Visible = false;
            LinkButtonPhotoGalleryAddPhoto.Visible = false;
            LinkButtonPhotoGalleryChange.Text = "Zavřít";
        }

        /// <summary>
        /// Counts the signed-in user's rows in Photos by their user GUID. With maxCountPhotos at
        /// 10, nine photos give false and ten give true.
        /// </summary>
        private bool IsMaxCountPhotos()
        {
            Guid userGuid = Database.getUserGuid(HttpContext.Current.User.Identity.Name);

            conn = new SqlConnection(Database.getConnectionString());
            string sql = "SELECT count(PhotoId) FROM Photos WHERE UserId = @userId";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@userId", userGuid);
            bool res = false;
            try
            {
                conn.Open();
                // count() returns an int, so the unboxing cast matches the scalar's type.
                int result = (int)cmd.ExecuteScalar();
                if (result >= maxCountPhotos)
                {
                    res = true;
                }
            }
            finally
            {
                // Runs even when the query throws, so the connection is always closed before the
                // exception leaves.
                conn.Close();
            }

            return res;
        }
    }
}
