namespace NorleRio
{
    public partial class WebForm3
    {
        protected global::System.Web.UI.WebControls.Panel PanelLogin;
        protected global::System.Web.UI.WebControls.Login Login1;
    }
}
