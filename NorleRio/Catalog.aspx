<%@ Page Title="Katalog" Language="C#" MasterPageFile="~/Catalog.Master" Inherits="NorleRio.WebForm11" %>
<asp:Content ContentPlaceHolderID="Content3" runat="server">
    <uc:ControlListCT ID="ControlListCT1" runat="server" />
</asp:Content>
