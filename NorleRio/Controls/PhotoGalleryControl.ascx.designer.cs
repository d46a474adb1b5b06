namespace NorleRio.Controls
{
    public partial class PhotoGalleryControl
    {
        protected global::System.Web.UI.WebControls.Literal literal;
    }
}
