namespace NorleRio.Admin.ArticleManagemant {
    public partial class WebForm1 {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label LabelCountArticles;
    }
}
