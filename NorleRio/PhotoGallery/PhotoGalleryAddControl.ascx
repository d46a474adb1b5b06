<%@ Control Language="C#" Inherits="NorleRio.Controls.PhotoGalleryAddControl" %>
<asp:Label ID="LabelAddPhoto" runat="server" AssociatedControlID="FileUploadNewFoto" Text="Nahrát novou fotografii:" />
<asp:FileUpload ID="FileUploadNewFoto" runat="server" />
<asp:RegularExpressionValidator ID="ValidatorFileUpload" runat="server" ControlToValidate="FileUploadNewFoto" EnableClientScript="false"
    ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[gG][iI][fF]|[pP][nN][gG]|[bB][mM][pP])" ErrorMessage="Podporované formáty: gif, jpg a png." />
<asp:Button ID="ButtonLoadNewFoto" runat="server" Text="Nahrát" OnClick="ButtonLoadNewFoto_Click" />
