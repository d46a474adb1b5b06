<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlLastImages" %>
<h2>Poslední fotografie</h2>
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT TOP 6 PhotoId, UserName, type FROM Photos JOIN aspnet_Users ON Photos.UserId = aspnet_Users.UserId WHERE Publish = 1 order by date desc" />
<asp:ListView ID="ListView1" runat="server" DataSourceID="SqlDataSource1">
    <LayoutTemplate><ul class="last-photos"><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
    <ItemTemplate>
        <li><asp:HyperLink runat="server" NavigateUrl='<%# getImagePath() %>' ImageUrl='<%# getImagePath() %>' ImageWidth="75" ImageHeight="75" Text='<%# Eval("UserName") %>' /></li>
    </ItemTemplate>
</asp:ListView>
