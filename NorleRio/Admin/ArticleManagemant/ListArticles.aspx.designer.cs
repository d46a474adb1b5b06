namespace NorleRio.Admin.ArticleManagemant
{
    public partial class WebForm3
    {
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected global::System.Web.UI.WebControls.GridView GridView1Articles;
    }
}
