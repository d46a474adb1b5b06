<%@ Page Title="Články" Language="C#" MasterPageFile="~/Articles/MPArticle.Master" Inherits="NorleRio.Articles.WebForm1" %>
<asp:Content ContentPlaceHolderID="NMPArticles" runat="server">
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT ArticleId, NameArticle, Created, Text, Image, Autor FROM GetAllPublishedArticles ORDER BY Created DESC" />
    <asp:GridView ID="GridView1" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" ShowHeader="false" EmptyDataText="Žádné články">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Image runat="server" ImageUrl='<%# GetUrlImage(Eval("NameArticle"), Eval("Image")) %>' AlternateText='<%# Eval("NameArticle") %>' />
                    <h2><asp:HyperLink runat="server" NavigateUrl='<%# "~/Articles/Article.aspx?id=" + Eval("ArticleId") %>' Text='<%# Eval("NameArticle") %>' /></h2>
                    <p><%# GetDate(Eval("Created")) %>, <%# Eval("Autor") %></p>
                    <p><%# GetLiteral(Eval("Text")) %></p>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
