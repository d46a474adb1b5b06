<%@ Page Title="Akce" Language="C#" MasterPageFile="~/Events/NMPEvents.Master" Inherits="NorleRio.Events.WebForm2" %>
<asp:Content ContentPlaceHolderID="NMPEventsMain" runat="server">
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT EventId, NameEvent, DateEventStart, DateEventEnd, Text, Image FROM GetAllPublishedEvents ORDER BY DateEventStart DESC" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" ShowHeader="false" EmptyDataText="Žádné akce">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Image runat="server" ImageUrl='<%# GetUrlImage(Eval("NameEvent"), Eval("Image")) %>' AlternateText='<%# Eval("NameEvent") %>' />
                    <h2><asp:HyperLink runat="server" NavigateUrl='<%# "~/Events/Event.aspx?id=" + Eval("EventId") %>' Text='<%# Eval("NameEvent") %>' /></h2>
                    <p><%# GetDate(Eval("DateEventStart")) %></p>
                    <p><%# GetLiteral(Eval("Text")) %></p>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
