<%@ Page Title="Akce" Language="C#" MasterPageFile="~/Admin/AdminNestedMasterPage.Master" Inherits="NorleRio.Admin.Action.WebForm3" %>
<asp:Content ContentPlaceHolderID="AdminContent" runat="server">
    <asp:HyperLink runat="server" NavigateUrl="~/Admin/Events/AddAction.aspx" Text="Přidat akci" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT EventId, Name, DateEventStart, Publish FROM Events ORDER BY Created DESC" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" EmptyDataText="Žádné akce">
        <Columns>
            <asp:HyperLinkField DataTextField="Name" DataNavigateUrlFields="EventId" DataNavigateUrlFormatString="~/Admin/Events/EditAction.aspx?id={0}" HeaderText="Název" />
            <asp:BoundField DataField="DateEventStart" HeaderText="Začátek" DataFormatString="{0:d. M. yyyy}" />
            <asp:CheckBoxField DataField="Publish" HeaderText="Publikováno" />
        </Columns>
    </asp:GridView>
</asp:Content>
