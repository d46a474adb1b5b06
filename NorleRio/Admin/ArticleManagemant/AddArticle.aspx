<%@ Page Title="Přidat článek" Language="C#" MasterPageFile="~/Admin/ArticleManagemant/ArticleNMP.master" Inherits="NorleRio.Admin.ArticleManagemant.WebForm2" %>
<asp:Content ContentPlaceHolderID="ArticleMain" runat="server">
    <uc:ControlArticle ID="controlArticleAdd" runat="server" />
</asp:Content>
