<%@ Page Title="Články" Language="C#" MasterPageFile="~/Admin/ArticleManagemant/ArticleNMP.master" Inherits="NorleRio.Admin.ArticleManagemant.WebForm1" %>
<asp:Content ContentPlaceHolderID="ArticleMain" runat="server">
    <p><asp:Label ID="Label1" runat="server" Text="Počet článků:" /> <asp:Label ID="LabelCountArticles" runat="server" /></p>
</asp:Content>
