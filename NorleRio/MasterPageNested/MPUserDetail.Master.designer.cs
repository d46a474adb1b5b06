namespace NorleRio {
    public partial class UserProfile {
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
        protected global::System.Web.UI.WebControls.Label LabelUserName;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder UserProfileNestedMP;
    }
}
