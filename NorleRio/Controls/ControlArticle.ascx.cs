/*
 * Lets an admin add a new article or edit an existing one through an IArticleManagemant object,
 * and stores an uploaded article image on disk. The host page must call init on every request, and
 * editArticle as well when editing, before ButtonSave_Click runs, because the mode and the article
 * id live only in plain fields of a control that is rebuilt for each request. When editing, the
 * setters fill the manager, SaveImage may add an image file name, and saveChangeInArticle is then
 * called once for everything.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BL;
using DL;

namespace NorleRio.Controls {

    /// <summary>
    /// Chooses which branch of ButtonSave_Click runs; a field that init never set holds the first
    /// value, Add.
    /// </summary>
    public enum TypeManagemant { Add, Edit };

    public partial class ControlArticle : System.Web.UI.UserControl {

        #region Variable
        private IArticleManagemant articleManagemant = new ArticleManagemant();
        private TypeManagemant typeManagemant;
        private Guid articleId;
        #endregion

        #region Init Variable
        /// <summary>
        /// Relative to the site root; SaveImage maps it to a disk folder, and the article page
        /// builds image URLs from the same images/articles folder plus the article name without
        /// diacritics.
        /// </summary>
        private static string articlesRootDirectory = "~/images/articles/";
        #endregion

        /// <summary>
        /// Nastavi rozmery editoru a typ formulare (Add nebo Edit).
        /// </summary>
        public void init(int width, int height, TypeManagemant type) {
            this.LiteEditorControl.Width = Unit.Pixel(width);
            this.LiteEditorControl.Height = Unit.Pixel(height);
            typeManagemant = type;
        }

        /// <summary>
        /// Nacte clanek k uprave, pri prvnim nacteni vyplni formular.
        /// </summary>
        /// <param name="id">Identifikator clanku.</param>
        public void editArticle(Guid id) {
            // Kept for ButtonSave_Click, which runs later in the same request and passes it to
            // setArticleId.
            articleId = id;
            this.CheckBoxIsPublished.Visible = true;
            this.FileUploadArticleImage.Visible = true;
            // The getters below take no id, so they are called only after isArticle has succeeded
            // on the same manager object; an unknown id leaves the form empty and the image
            // hidden.
            if (articleManagemant.isArticle(id)) {
                this.ImageArticle.Visible = true;
                this.ImageArticle.ImageUrl = NorleRio.Articles.WebForm1.GetUrlImage(articleManagemant.getNameArticle(), articleManagemant.getImageArticle());
                // On a postback the posted name, text and checkbox must survive, so the form is
                // filled only on the first load; otherwise the user's edits would be overwritten
                // before the click handler reads them.
                if (!this.Page.IsPostBack) {
                    this.TextBoxArticleName.Text = articleManagemant.getNameArticle();
                    this.LiteEditorControl.Content = articleManagemant.getTextArticle();
                    this.CheckBoxIsPublished.Checked = articleManagemant.getIsPublishedArticle();
                }
            }
        }

        /// <summary>
        /// Zpracovava <code>ButtonSave_Click</code> volanou udalost
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e) {
            if (typeManagemant == TypeManagemant.Add) {
                // Names must be unique: a taken name shows the message and nothing is added.
                if (articleManagemant.isArticle(TextBoxArticleName.Text)) {
                    LabelMessage.Text = "Článek s tímto názvem již existuje.";
                    return;
                }
                articleManagemant.addArticle(TextBoxArticleName.Text, LiteEditorControl.Content, HttpContext.Current.User.Identity.Name);
                Response.Redirect("~/Admin/ArticleManagemant/ListArticles.aspx");
            }
            if (typeManagemant == TypeManagemant.Edit) {
                // The manager is filled field by field and saveChangeInArticle is called once at
                // the end; the id goes in first so the values belong to the edited article.
                articleManagemant.setArticleId(articleId);
                articleManagemant.setNameArticle(TextBoxArticleName.Text);
                articleManagemant.setTextArticle(LiteEditorControl.Content);
                articleManagemant.setPublishArticle(CheckBoxIsPublished.Checked);
                // A rejected image skips saveChangeInArticle, so the whole edit is not saved and
                // the validator message is shown instead.
                if (this.FileUploadArticleImage.HasFile && !SaveImage()) {
                    return;
                }
                articleManagemant.saveChangeInArticle();
                Response.Redirect("~/Admin/ArticleManagemant/EditArticle.aspx?id=" + articleId);
            }
        }

        /// <summary>
        /// Ulozi novy obrazek clanku do slozky clanku.
        /// </summary>
        /// <returns>False, pokud obrazek nelze prijmout.</returns>
        private bool SaveImage() {
            HttpPostedFile image = this.FileUploadArticleImage.PostedFile;
            // Limit in bytes: 100000 passes, 100001 is refused.
            if (image.ContentLength > 100000) {
                ValidatorFileUpload.ErrorMessage = "Maximální povolená velikost obrázku je do 100kB";
                ValidatorFileUpload.IsValid = false;
                return false;
            }
            // Example: "Foto.JPEG" gives "jpeg", which becomes "jpg"; a file with no extension
            // gives an empty string and is refused below.
            string format = Path.GetExtension(image.FileName).TrimStart('.').ToLowerInvariant();
            if (format == "jpeg")
                format = "jpg";
            if (Array.IndexOf(new string[] { "jpg", "gif", "png", "bmp" }, format) < 0) {
                ValidatorFileUpload.ErrorMessage = "Podporované formáty: gif, jpg, png a bmp.";
                ValidatorFileUpload.IsValid = false;
                return false;
            }
            string rootDirectory = Server.MapPath(articlesRootDirectory);
            // The folder uses the article name as it is in the form now, so after a rename the
            // image goes into the new name's folder, where the article page looks for it.
            string folder = Diacritics.RemoveDiacritics(TextBoxArticleName.Text);
            DirectoryFile df = new DirectoryFile(rootDirectory, Path.Combine(rootDirectory, folder) + Path.DirectorySeparatorChar);
            df.createWorkDirectory(folder);
            // A fresh GUID name means a new upload never overwrites an older image file.
            string fileName = Guid.NewGuid().ToString() + "." + format;
            byte[] data = new byte[image.ContentLength];
            image.InputStream.Read(data, 0, image.ContentLength);
            df.saveFileInWorkDirectory(data, fileName);
            // Only the file name is stored; the folder comes from the article name each time an
            // image URL is built.
            articleManagemant.setImageArticle(fileName);
            return true;
        }
    }
}
