<%@ Page Title="Profil" Language="C#" MasterPageFile="~/MasterPageNested/MPUserDetail.Master" Inherits="NorleRio.User.WebForm1" %>
<asp:Content ContentPlaceHolderID="UserProfileNestedMP" runat="server">
    <asp:Image ID="profileImage" runat="server" AlternateText="Avatar" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT u.UserName, m.CreateDate FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE u.UserName = @UserName">
        <SelectParameters><asp:QueryStringParameter Name="UserName" QueryStringField="User" /></SelectParameters>
    </asp:SqlDataSource>
    <asp:DetailsView ID="DetailsView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateRows="false">
        <Fields>
            <asp:BoundField DataField="UserName" HeaderText="Uživatel" />
            <asp:BoundField DataField="CreateDate" HeaderText="Registrován" DataFormatString="{0:d. M. yyyy}" />
        </Fields>
    </asp:DetailsView>
    <asp:HyperLink ID="HyperLinkUserProfileChange" runat="server" NavigateUrl="~/User/UserProfileChange.aspx" Visible="false" EnableViewState="false" Text="Upravit profil" />
    <h2><asp:Label ID="LabelUserDesc" runat="server" Text="O mně" /></h2>
    <asp:Literal ID="LiteralDescription" runat="server" />
    <h2><asp:Label ID="LabelPhotoGallery" runat="server" Text="Fotogalerie" /></h2>
    <uc:PhotoGalleryControl ID="PhotoGalleryControl" runat="server" />
    <h2><asp:Label ID="LabelVideo" runat="server" Text="Videa" /></h2>
</asp:Content>
