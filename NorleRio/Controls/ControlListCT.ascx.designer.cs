namespace NorleRio.Controls
{
    public partial class ControlListCT
    {
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSourceTeamClub;
        protected global::System.Web.UI.WebControls.Repeater RepeaterTeamClub;
    }
}
