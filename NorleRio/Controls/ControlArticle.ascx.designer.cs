namespace NorleRio.Controls {
    public partial class ControlArticle {
        protected global::System.Web.UI.WebControls.Label LabelArticleName;
        protected global::System.Web.UI.WebControls.TextBox TextBoxArticleName;
        protected global::System.Web.UI.WebControls.Image ImageArticle;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadArticleImage;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValidatorFileUpload;
        protected LiteEditorControl LiteEditorControl;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxIsPublished;
        protected global::System.Web.UI.WebControls.Label LabelMessage;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
    }
}
