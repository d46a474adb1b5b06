<%@ Page Title="Domů" Language="C#" MasterPageFile="~/MPListUsers.Master" Inherits="NorleRio.WebForm8" %>
<asp:Content ContentPlaceHolderID="ContentMPUsers" runat="server">
    <uc:LoginMiniControl ID="LoginMiniControl1" runat="server" />
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
        SelectCommand="SELECT UserName, Avatar FROM aspnet_Users ORDER BY UserName" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
                <LayoutTemplate><ul class="users"><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
                <ItemTemplate>
                    <li>
                        <asp:Image runat="server" ImageUrl='<%# getAvatarPath() %>' AlternateText='<%# Eval("UserName") %>' />
                        <asp:HyperLink runat="server" NavigateUrl='<%# "~/User/UserProfile.aspx?User=" + Eval("UserName") %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("UserName")) %>' />
                    </li>
                </ItemTemplate>
            </asp:ListView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <uc:ControlLastRegUser ID="ControlLastRegUser1" runat="server" />
    <uc:ControlLastRegUsers ID="ControlLastRegUsers1" runat="server" />
    <uc:ControlListLastEvent ID="ControlListLastEvent1" runat="server" />
    <uc:ControlLastImages ID="ControlLastImages1" runat="server" />
</asp:Content>
