namespace NorleRio.Admin
{
    public partial class AdminNestedMasterPage
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder AdminMenuContent;
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkActuality;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkArticleManagemant;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkPhotos;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder AdminContent;
    }
}
