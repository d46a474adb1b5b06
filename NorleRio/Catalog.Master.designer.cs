namespace NorleRio
{
    public partial class Catalog
    {
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkImageAddCTProfile;
        protected global::System.Web.UI.WebControls.Image ImageAddCTProfile;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkTeam;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkClub;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Content3;
    }
}
