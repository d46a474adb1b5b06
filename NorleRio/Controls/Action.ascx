<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlAction" %>
<p>
    <asp:Label ID="LabelActionName" runat="server" AssociatedControlID="TextBoxActionName" Text="Název akce:" />
    <asp:TextBox ID="TextBoxActionName" runat="server" MaxLength="50" />
</p>
<p>
    <asp:Label ID="LabelImage" runat="server" AssociatedControlID="FileUploadActionImage" Text="Obrázek:" />
    <asp:FileUpload ID="FileUploadActionImage" runat="server" />
    <asp:RegularExpressionValidator ID="ValidatorFileUpload" runat="server" ControlToValidate="FileUploadActionImage" EnableClientScript="false"
        ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[gG][iI][fF]|[pP][nN][gG]|[bB][mM][pP])" ErrorMessage="Podporované formáty: gif, jpg, png a bmp." />
    <asp:Button ID="ButtonDeleteImage" runat="server" Text="Smazat obrázek" Visible="false" CausesValidation="false" OnClick="ButtonDeleteImage_Click" />
</p>
<p>
    Začátek: <asp:TextBox ID="TextBoxDateActionStart" runat="server" />
    <ajaxToolkit:CalendarExtender ID="CalendarExt" runat="server" TargetControlID="TextBoxDateActionStart" Format="d.M.yyyy" />
    Konec: <asp:TextBox ID="TextBoxDateActionEnd" runat="server" />
    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="TextBoxDateActionEnd" Format="d.M.yyyy" />
</p>
<norlerio:LiteEditorControl ID="LiteEditorControl" runat="server" Width="720px" Height="300px" />
<p><asp:CheckBox ID="CheckBoxIsPublished" runat="server" Text="Publikováno" Visible="false" /></p>
<asp:Button ID="ButtonSave" runat="server" Text="Uložit" OnClick="ButtonSave_Click" />
