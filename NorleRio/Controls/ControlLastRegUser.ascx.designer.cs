namespace NorleRio.Controls
{
    public partial class ControlLastRegUser
    {
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::System.Web.UI.WebControls.ListView ListView1;
    }
}
