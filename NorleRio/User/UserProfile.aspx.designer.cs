namespace NorleRio.User {
    public partial class WebForm1 {
        protected global::System.Web.UI.WebControls.Image profileImage;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::System.Web.UI.WebControls.DetailsView DetailsView1;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkUserProfileChange;
        protected global::System.Web.UI.WebControls.Label LabelUserDesc;
        protected global::System.Web.UI.WebControls.Literal LiteralDescription;
        protected global::System.Web.UI.WebControls.Label LabelPhotoGallery;
        protected global::NorleRio.Controls.PhotoGalleryControl PhotoGalleryControl;
        protected global::System.Web.UI.WebControls.Label LabelVideo;
    }
}
