<%@ Page Title="Upravit akci" Language="C#" MasterPageFile="~/Admin/AdminNestedMasterPage.Master" Inherits="NorleRio.Admin.Action.WebForm4" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
    <uc:ControlAction ID="ControlAction" runat="server" />
</asp:Content>
