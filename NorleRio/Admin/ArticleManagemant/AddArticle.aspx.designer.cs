namespace NorleRio.Admin.ArticleManagemant
{
    public partial class WebForm2
    {
        protected global::NorleRio.Controls.ControlArticle controlArticleAdd;
    }
}
