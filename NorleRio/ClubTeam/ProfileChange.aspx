<%@ Page Title="Úprava klubu/týmu" Language="C#" MasterPageFile="~/ClubTeam/CTProfile.Master" Inherits="NorleRio.ClubTeam.WebForm2" %>
<asp:Content ContentPlaceHolderID="CTProfileNestedMPMain" runat="server">
    <asp:Image ID="ImageProfile" runat="server" AlternateText="Logo" />
    <asp:LinkButton ID="LinkButtonRemoveLogo" runat="server" Visible="false" Text="Odstranit logo" OnClick="LinkButtonRemoveLogo_Click" />
    <asp:Panel ID="Panel_file_upload1Foto" runat="server">
        <asp:FileUpload ID="FileUploadNewLogo" runat="server" />
        <asp:LinkButton ID="LinkButtonLoadAvatar" runat="server" Text="Nahrát logo" />
        <asp:RegularExpressionValidator ID="ValidatorFileUpload" runat="server" ControlToValidate="FileUploadNewLogo" EnableClientScript="false"
            ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[gG][iI][fF]|[pP][nN][gG]|[bB][mM][pP])" ErrorMessage="Podporované formáty: gif, jpg, png a bmp." />
    </asp:Panel>
    <p>
        <asp:Label ID="LabelSportCategorie" runat="server" AssociatedControlID="ComboBoxCategories" Text="Styl:" />
        <ajaxToolkit:ComboBox ID="ComboBoxCategories" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ComboBoxCategories_SelectedIndexChanged" />
        <asp:LinkButton ID="LinkButtonSaveMACategorie" runat="server" Text="Uložit styl" />
    </p>
    <p>
        Web: <asp:TextBox ID="TextBoxWWW" runat="server" />
        <asp:LinkButton ID="LinkButtonSaveWWW" runat="server" Text="Uložit web" OnClick="LinkButtonSaveWWW_Click" />
    </p>
    <h2><asp:Label ID="LabelProfileDesc" runat="server" Text="Popis" /></h2>
    <norlerio:LiteEditorControl ID="LiteEditor" runat="server" Width="720px" Height="300px" />
    <asp:LinkButton ID="LinkButtonChangeDescription" runat="server" Text="Uložit popis" OnClick="LinkButtonChangeDescription_Click" />
</asp:Content>
