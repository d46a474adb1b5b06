<%@ Page Title="Administrace" Language="C#" MasterPageFile="~/Admin/AdminNestedMasterPage.Master" Inherits="NorleRio.Admin.WebForm1" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
    <p>Vyberte v menu, co chcete spravovat.</p>
</asp:Content>
