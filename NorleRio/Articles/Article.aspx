<%@ Page Title="Článek" Language="C#" MasterPageFile="~/Articles/MPArticle.Master" Inherits="NorleRio.WebForm9" %>
<asp:Content ContentPlaceHolderID="NMPArticles" runat="server">
    <h2><asp:Label ID="Label_NameArticle" runat="server" /></h2>
    <p><asp:Label ID="Label_Date" runat="server" />, <asp:HyperLink ID="HyperLink_Autor" runat="server" /></p>
    <asp:Image ID="Image_Article" runat="server" />
    <div><asp:Literal ID="Literal_Article_Text" runat="server" /></div>
</asp:Content>
