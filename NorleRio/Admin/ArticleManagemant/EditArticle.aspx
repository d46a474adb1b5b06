<%@ Page Title="Upravit článek" Language="C#" MasterPageFile="~/Admin/ArticleManagemant/ArticleNMP.master" Inherits="NorleRio.Admin.ArticleManagemant.WebForm4" %>
<asp:Content ContentPlaceHolderID="ArticleMain" runat="server">
    <uc:ControlArticle ID="controlArticleEdit" runat="server" />
</asp:Content>
