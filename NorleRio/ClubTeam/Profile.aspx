<%@ Page Title="Klub/tým" Language="C#" MasterPageFile="~/ClubTeam/CTProfile.Master" Inherits="NorleRio.ClubTeam.WebForm1" %>
<asp:Content ContentPlaceHolderID="CTProfileNestedMPMain" runat="server">
    <asp:Image ID="profileImage" runat="server" AlternateText="Logo" />
    <p>Styl: <asp:Label ID="LabelStyle" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="Web:" /> <asp:Label ID="LabelWWW" runat="server" /></p>
    <asp:HyperLink ID="HyperLinkUserProfileChange" runat="server" Visible="false" EnableViewState="false" Text="Upravit profil" />
    <h2><asp:Label ID="LabelUserDesc" runat="server" Text="Popis" /></h2>
    <asp:Literal ID="LiteralDescription" runat="server" />
</asp:Content>
