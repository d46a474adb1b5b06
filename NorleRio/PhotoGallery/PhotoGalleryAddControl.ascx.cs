/*
 * Lets a user upload a photo into the gallery of the user named in the User query value. Load
 * builds the gallery on every request from the photos root folder and that user's subfolder. The
 * upload button's click then runs IsNewPhoto, which checks size and MIME type, reads the file into
 * bytes, saves it through the gallery and updates the status label.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BL.PhotoGallery;
using System.Drawing;

namespace NorleRio.Controls {
    public partial class PhotoGalleryAddControl : System.Web.UI.UserControl {

        private IPhotoGallery photoGallery;
        #region INIT VARIABLES
        /// <summary>
        /// Upper limit for one photo in bytes; a file of exactly 200000 bytes is still accepted.
        /// </summary>
        private static int photoMaxSize = 200000;
        private static string photoPath = "~/images/photos/";
        private static string LabelLoadNewPhotography = "Nahrát novou fotografii:"; 
        #endregion


        protected void Page_Load(object sender, EventArgs e) {
            // Built in Load, which runs before the click handler, so photoGallery is set whenever
            // IsNewPhoto runs.
            photoGallery = new PhotoGallery(Server.MapPath(photoPath), Server.MapPath(photoPath + Request.QueryString["User"]+"/"), Request.QueryString["User"]);
        }

        /// <summary>
        /// Prida novou fotografii v pripade ze je v souboru FileUploadNewFoto.
        /// </summary>
        private void IsNewPhoto() {
            if (this.FileUploadNewFoto.HasFile) {
                System.Web.HttpPostedFile hpfPhotoNew = this.FileUploadNewFoto.PostedFile;
                // A file over the limit only sets the validator message and returns, so nothing is
                // saved: 200001 bytes is rejected, 200000 accepted.
                if (!(hpfPhotoNew.ContentLength <= photoMaxSize)) {
                    //překontrolovat velikost fotky
                    ValidatorFileUpload.ErrorMessage = "Maximální povolená velikost obrázku je: 200kB.";
                    return;
                }
                // Once a check passes on a postback, the earlier error text and the label go back
                // to their neutral state.
                if (this.Page.IsPostBack) {
                    ValidatorFileUpload.ErrorMessage = string.Empty;
                    LabelAddPhoto.Text = LabelLoadNewPhotography;
                    LabelAddPhoto.ForeColor = Color.Black;
                }
                // Only these five content types pass, and the type is the one the browser reports,
                // not one read from the file bytes.
                if (!(hpfPhotoNew.ContentType.Equals("image/jpg")
                    || hpfPhotoNew.ContentType.Equals("image/jpeg")
                    || hpfPhotoNew.ContentType.Equals("image/bmp")
                    || hpfPhotoNew.ContentType.Equals("image/png")
                    || hpfPhotoNew.ContentType.Equals("image/gif"))) {
                    ValidatorFileUpload.ErrorMessage = "Podporované formáty: gif, jpg a png.";
                    return;
                }
                if (this.Page.IsPostBack) {
                    ValidatorFileUpload.ErrorMessage = string.Empty;
                    LabelAddPhoto.Text = LabelLoadNewPhotography;
                    LabelAddPhoto.ForeColor = Color.Black;
                }
                byte[] myBLobArray = new byte[hpfPhotoNew.ContentLength];
                hpfPhotoNew.InputStream.Read(myBLobArray, 0, hpfPhotoNew.ContentLength);
                string format = string.Empty;
                switch (hpfPhotoNew.ContentType) {
                    case "image/jpg": format = "jpg";
                        break;
                    case "image/jpeg": format = "jpg";
                        break;
                    case "image/gif": format = "gif";
                        break;
                    case "image/png": format = "png";
                        break;
                    case "image/bmp": format = "bmp";
                        break;
                    default: format = "none";
                        break;
                }
                // Stores the bytes with the format name, then tells the user in blue that another
                // photo can be uploaded.
                photoGallery.savePhoto(myBLobArray, format);
                LabelAddPhoto.Text = "Fotografie byla nahrána, můžete nahrát další.";
                LabelAddPhoto.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Zpracuje udalost na tlaceniko nahrani nove fotografie.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButtonLoadNewFoto_Click(object sender, EventArgs e) {
            IsNewPhoto();
        }
    }
}
