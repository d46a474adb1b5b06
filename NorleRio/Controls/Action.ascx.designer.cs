namespace NorleRio.Controls {
    public partial class ControlAction {
        protected global::System.Web.UI.WebControls.Label LabelActionName;
        protected global::System.Web.UI.WebControls.TextBox TextBoxActionName;
        protected global::System.Web.UI.WebControls.Label LabelImage;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadActionImage;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValidatorFileUpload;
        protected global::System.Web.UI.WebControls.Button ButtonDeleteImage;
        protected global::System.Web.UI.WebControls.TextBox TextBoxDateActionStart;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExt;
        protected global::System.Web.UI.WebControls.TextBox TextBoxDateActionEnd;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected LiteEditorControl LiteEditorControl;
        protected global::System.Web.UI.WebControls.CheckBox CheckBoxIsPublished;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
    }
}
