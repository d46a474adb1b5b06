namespace NorleRio.Articles {
    public partial class MPArticles {
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder NMPArticles;
    }
}
