<%@ Page Title="Úprava profilu" Language="C#" MasterPageFile="~/MasterPageNested/MPUserDetail.Master" Inherits="NorleRio.User.WebForm2" %>
<asp:Content ContentPlaceHolderID="UserProfileNestedMP" runat="server">
    <asp:Image ID="ProfileImage" runat="server" AlternateText="Avatar" />
    <asp:LinkButton ID="LinkButtonRemoveAvatar" runat="server" Visible="false" Text="Odstranit avatar" OnClick="RemoveAvatar_Click" />
    <asp:Panel ID="Panel_file_upload1Foto" runat="server">
        <asp:FileUpload ID="FileUploadNewAvatar" runat="server" />
        <asp:Button ID="ButtonSendPhoto" runat="server" Text="Nahrát avatar" OnClick="ButtonSendPhoto_Click" />
        <asp:LinkButton ID="LinkButtonLoadAvatar" runat="server" Text="Nahrát" />
        <asp:RegularExpressionValidator ID="ValidatorFileUpload" runat="server" ControlToValidate="FileUploadNewAvatar" EnableClientScript="false"
            ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[gG][iI][fF]|[pP][nN][gG]|[bB][mM][pP])" ErrorMessage="Podporované formáty: gif, jpg, png a bmp." />
    </asp:Panel>
    <asp:SqlDataSource ID="SqlDataSourceUserInfo" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT u.UserName, m.Email, m.CreateDate FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE u.UserName = @UserName">
        <SelectParameters><asp:QueryStringParameter Name="UserName" QueryStringField="User" /></SelectParameters>
    </asp:SqlDataSource>
    <asp:DetailsView ID="DetailsView1User" runat="server" DataSourceID="SqlDataSourceUserInfo" AutoGenerateRows="false">
        <Fields>
            <asp:BoundField DataField="UserName" HeaderText="Uživatel" />
            <asp:BoundField DataField="Email" HeaderText="E-mail" />
            <asp:BoundField DataField="CreateDate" HeaderText="Registrován" DataFormatString="{0:d. M. yyyy}" />
        </Fields>
    </asp:DetailsView>
    <h2><asp:Label ID="LabelUserDesc" runat="server" Text="O mně" /></h2>
    <asp:LinkButton ID="LinkButtonChangeDescription" runat="server" Text="Upravit" OnClick="LinkButtonChangeDescription_Click" />
    <norlerio:LiteEditorControl ID="LiteEditorControlDescription" runat="server" Visible="false" Width="720px" Height="300px" />
    <asp:Literal ID="LiteralDescription" runat="server" />
    <h2><asp:Label ID="LabelPhotoGallery" runat="server" Text="Fotogalerie" /></h2>
    <asp:LinkButton ID="LinkButtonPhotoGalleryAddPhoto" runat="server" Text="Přidat fotografii" OnClick="LinkButtonPhotoGalleryAddPhoto_Click" />
    <asp:LinkButton ID="LinkButtonPhotoGalleryChange" runat="server" Text="Upravit" OnClick="LinkButtonPhotoGalleryChange_Click" />
    <uc:PhotoGalleryAddControl ID="FileUloaderFotoControl" runat="server" Visible="false" />
    <uc:PhotoGalleryControl ID="PhotoGalleryControl" runat="server" />
    <uc:PhotoGalleryEditControl ID="PhotoGalleryEditorControl" runat="server" Visible="false" />
    <h2><asp:Label ID="LabelVideoGallery" runat="server" Text="Videa" /></h2>
    <asp:LinkButton ID="LinkButtonVideoChange" runat="server" Text="Upravit" OnClick="LinkButtonVideoChange_Click" />
</asp:Content>
