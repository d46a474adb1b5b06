<%@ Page Title="Seznam článků" Language="C#" MasterPageFile="~/Admin/ArticleManagemant/ArticleNMP.master" Inherits="NorleRio.Admin.ArticleManagemant.WebForm3" %>
<asp:Content ContentPlaceHolderID="ArticleMain" runat="server">
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT ArticleId, Name, Created, Publish FROM Articles ORDER BY Created DESC" />
    <asp:GridView ID="GridView1Articles" runat="server" DataSourceID="SqlDataSource1" AutoGenerateColumns="false" EmptyDataText="Žádné články">
        <Columns>
            <asp:HyperLinkField DataTextField="Name" DataNavigateUrlFields="ArticleId" DataNavigateUrlFormatString="~/Admin/ArticleManagemant/EditArticle.aspx?id={0}" HeaderText="Název" />
            <asp:BoundField DataField="Created" HeaderText="Vytvořeno" DataFormatString="{0:d. M. yyyy}" />
            <asp:CheckBoxField DataField="Publish" HeaderText="Publikováno" />
        </Columns>
    </asp:GridView>
</asp:Content>
