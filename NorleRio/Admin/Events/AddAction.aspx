<%@ Page Title="Přidat akci" Language="C#" MasterPageFile="~/Admin/AdminNestedMasterPage.Master" Inherits="NorleRio.Admin.Action.WebForm2" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
    <uc:ControlAction ID="ControlAction" runat="server" />
</asp:Content>
