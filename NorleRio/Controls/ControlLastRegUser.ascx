<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlLastRegUser" %>
<h2>Nové kluby a týmy</h2>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT TOP 5 CTName, Logo FROM CTProfile ORDER BY Registered DESC" />
<asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
    <LayoutTemplate><ul class="clubs"><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
    <ItemTemplate>
        <li>
            <asp:Image runat="server" ImageUrl='<%# getLogoPath() %>' AlternateText='<%# Eval("CTName") %>' />
            <asp:HyperLink runat="server" NavigateUrl='<%# "~/ClubTeam/Profile.aspx?CTProfile=" + Eval("CTName") %>' Text='<%# Eval("CTName") %>' />
        </li>
    </ItemTemplate>
</asp:ListView>
