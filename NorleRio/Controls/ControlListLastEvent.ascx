<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlListLastEvent" %>
<h2>Poslední akce</h2>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT TOP 5 EventId, NameEvent, DateEventStart FROM GetAllPublishedEvents ORDER BY DateEventStart DESC" />
<asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" ShowHeader="false" EmptyDataText="Žádné akce">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <%# GetDate(Eval("DateEventStart")) %>
                <asp:HyperLink runat="server" NavigateUrl='<%# "~/Events/Event.aspx?id=" + Eval("EventId") %>' Text='<%# Eval("NameEvent") %>' />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
<h2>Poslední články</h2>
<asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT TOP 5 ArticleId, NameArticle, Created FROM GetAllPublishedArticles ORDER BY Created DESC" />
<asp:GridView ID="GridView2" runat="server" DataSourceID="SqlDataSource2" AutoGenerateColumns="false" ShowHeader="false" EmptyDataText="Žádné články">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <%# GetDate(Eval("Created")) %>
                <asp:HyperLink runat="server" NavigateUrl='<%# "~/Articles/Article.aspx?id=" + Eval("ArticleId") %>' Text='<%# Eval("NameArticle") %>' />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
