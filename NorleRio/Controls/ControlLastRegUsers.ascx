<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlLastRegUsers" %>
<h2>Noví uživatelé</h2>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT TOP 5 u.UserName, u.Avatar FROM aspnet_Users u JOIN aspnet_Membership m ON m.UserId = u.UserId ORDER BY m.CreateDate DESC" />
<asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
    <LayoutTemplate><ul class="last-users"><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
    <ItemTemplate>
        <li>
            <asp:Image runat="server" ImageUrl='<%# getAvatarPath() %>' AlternateText='<%# Eval("UserName") %>' />
            <asp:HyperLink runat="server" NavigateUrl='<%# "~/User/UserProfile.aspx?User=" + Eval("UserName") %>' Text='<%# HttpUtility.HtmlEncode((string)Eval("UserName")) %>' />
        </li>
    </ItemTemplate>
</asp:ListView>
