/*
 * Renders a photo gallery for the user named in the User query value. PhotoGallery receives the
 * physical photo root, that user's subfolder and the name, and returns HTML for the chosen
 * VisiblePhotos mode. That HTML fills the Literal. ConnectJS adds jQuery, the lightbox script and
 * its stylesheet to the page head on every load, including postbacks.
 */
namespace NorleRio.Controls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using BL.PhotoGallery;

    public partial class PhotoGalleryControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Recreated on every Page_Load and null before that.
        /// </summary>
        IPhotoGallery photoGallery = null;
        private static string photoPath = "~/images/photos/";

        /// <summary>
        /// Selects which photos getHtmlModelGallery returns. The hosting page or markup must set it
        /// before Load.
        /// </summary>
        public EnumPhotoGallery VisiblePhotos { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The paths and the name all come from the User query value, so each request shows
            // whichever user's folder it names.
            photoGallery = new PhotoGallery(Server.MapPath(photoPath), Server.MapPath(photoPath + Request.QueryString["User"] + "/"),
                        Request.QueryString["User"]);

            if (VisiblePhotos.ToString() == string.Empty)
            {
                VisiblePhotos = EnumPhotoGallery.RANDOM;
            }

            string result = photoGallery.getHtmlModelGallery(VisiblePhotos);

            this.ConnectJS();

            // An empty HTML result means there are no photos, and a fixed notice is shown instead.
            if (result != string.Empty)
            {
                literal.Text = result;
            }
            else
            {
                literal.Text = "Není nahrána žádná fotografie";
            }
        }

        /// <summary>
        /// Napojení externích JS a CSS
        /// </summary>
        private void ConnectJS()
        {
            // Relative URLs resolve against the page's folder, so they reach the site's js and
            // App_Themes folders only from pages one level below the root. Page.Header requires a
            // head element with runat=server.
            HtmlGenericControl headContentScript = new HtmlGenericControl();
            headContentScript.TagName = "script";
            headContentScript.Attributes.Add("type", "text/javascript");
            headContentScript.Attributes.Add("src", "../js/jquery.js");

            HtmlGenericControl headContentLightboxScript = new HtmlGenericControl();
            headContentLightboxScript.TagName = "script";
            headContentLightboxScript.Attributes.Add("type", "text/javascript");
            headContentLightboxScript.Attributes.Add("src", "../js/gallery/jquery.lightbox-0.5.js");

            HtmlGenericControl headContentStyle = new HtmlGenericControl();
            headContentStyle.TagName = "link";
            headContentStyle.Attributes.Add("rel", "stylesheet");
            headContentStyle.Attributes.Add("type", "text/css");
            headContentStyle.Attributes.Add("href", "../App_Themes/Default/jquery.lightbox-0.5");
            headContentStyle.Attributes.Add("media", "screen");

            // jQuery is added before the lightbox plugin that depends on it.
            this.Page.Header.Controls.Add(headContentScript);
            this.Page.Header.Controls.Add(headContentLightboxScript);
            this.Page.Header.Controls.Add(headContentStyle);
        }
    }
}
