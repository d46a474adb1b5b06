<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlArticle" %>
<p>
    <asp:Label ID="LabelArticleName" runat="server" AssociatedControlID="TextBoxArticleName" Text="Název článku:" />
    <asp:TextBox ID="TextBoxArticleName" runat="server" MaxLength="50" />
</p>
<p>
    <asp:Image ID="ImageArticle" runat="server" Visible="false" />
    <asp:FileUpload ID="FileUploadArticleImage" runat="server" Visible="false" />
    <asp:RegularExpressionValidator ID="ValidatorFileUpload" runat="server" ControlToValidate="FileUploadArticleImage" EnableClientScript="false"
        ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[gG][iI][fF]|[pP][nN][gG]|[bB][mM][pP])" ErrorMessage="Podporované formáty: gif, jpg, png a bmp." />
</p>
<norlerio:LiteEditorControl ID="LiteEditorControl" runat="server" />
<p><asp:CheckBox ID="CheckBoxIsPublished" runat="server" Text="Publikováno" Visible="false" /></p>
<p><asp:Label ID="LabelMessage" runat="server" ForeColor="Red" /></p>
<asp:Button ID="ButtonSave" runat="server" Text="Uložit" OnClick="ButtonSave_Click" />
