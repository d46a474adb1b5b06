namespace NorleRio.ClubTeam
{
    public partial class WebForm2
    {
        protected global::System.Web.UI.WebControls.Image ImageProfile;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonRemoveLogo;
        protected global::System.Web.UI.WebControls.Panel Panel_file_upload1Foto;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadNewLogo;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonLoadAvatar;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValidatorFileUpload;
        protected global::System.Web.UI.WebControls.Label LabelSportCategorie;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSaveMACategorie;
        protected global::AjaxControlToolkit.ComboBox ComboBoxCategories;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonSaveWWW;
        protected global::System.Web.UI.WebControls.TextBox TextBoxWWW;
        protected global::System.Web.UI.WebControls.Label LabelProfileDesc;
        protected global::System.Web.UI.WebControls.LinkButton LinkButtonChangeDescription;
        protected global::NorleRio.Controls.LiteEditorControl LiteEditor;
    }
}
