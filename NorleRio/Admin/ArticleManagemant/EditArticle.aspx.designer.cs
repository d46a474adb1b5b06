namespace NorleRio.Admin.ArticleManagemant
{
    public partial class WebForm4
    {
        protected global::NorleRio.Controls.ControlArticle controlArticleEdit;
    }
}
