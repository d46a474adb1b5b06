namespace NorleRio.ClubTeam {
    public partial class WebForm1 {
        protected global::System.Web.UI.WebControls.Image profileImage;
        protected global::System.Web.UI.WebControls.Label LabelStyle;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label LabelWWW;
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkUserProfileChange;
        protected global::System.Web.UI.WebControls.Label LabelUserDesc;
        protected global::System.Web.UI.WebControls.Literal LiteralDescription;
    }
}
