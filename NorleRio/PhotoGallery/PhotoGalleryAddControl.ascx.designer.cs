namespace NorleRio.Controls {
    public partial class PhotoGalleryAddControl {
        protected global::System.Web.UI.WebControls.Label LabelAddPhoto;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadNewFoto;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValidatorFileUpload;
        protected global::System.Web.UI.WebControls.Button ButtonLoadNewFoto;
    }
}
