namespace NorleRio
{
    public partial class MPListUsers
    {
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentMPUsers;
    }
}
