<%@ Page Title="Registrace klubu/týmu" Language="C#" MasterPageFile="~/Catalog.Master" Inherits="NorleRio.WebForm4" %>
<asp:Content ContentPlaceHolderID="Content3" runat="server">
    <asp:Label ID="labelNameCTProfile" runat="server" AssociatedControlID="textBoxNameCTProfile" Text="Jméno klubu/týmu:" />
    <asp:TextBox ID="textBoxNameCTProfile" runat="server" />
    <asp:RequiredFieldValidator ID="rfvNameCTProfile" runat="server" ControlToValidate="textBoxNameCTProfile"
        EnableClientScript="false" ErrorMessage="Zadejte jméno klubu/týmu." />
    <asp:RegularExpressionValidator ID="revNameCTProfile" runat="server" ControlToValidate="textBoxNameCTProfile"
        EnableClientScript="false" ValidationExpression="[\w\s]{1,50}" ErrorMessage="Jméno klubu/týmu není platné." />
    <asp:Button ID="btnReg" runat="server" Text="Registrovat" OnClick="btnReg_Click" />
</asp:Content>
