<%@ Control Language="C#" Inherits="NorleRio.Controls.ControlListCT" %>
<asp:SqlDataSource ID="SqlDataSourceTeamClub" runat="server" ConnectionString="<%$ ConnectionStrings:norlerioConnectionString %>"
    SelectCommand="SELECT CTName, NameMA, HomePage FROM CTProfile JOIN CategorieMA ON CTProfile.CategorieId = CategorieMA.MAId ORDER BY CTName" />
<asp:Repeater ID="RepeaterTeamClub" runat="server" DataSourceID="SqlDataSourceTeamClub">
    <HeaderTemplate><ul class="catalog"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <asp:HyperLink runat="server" NavigateUrl='<%# "~/ClubTeam/Profile.aspx?CTProfile=" + Eval("CTName") %>' Text='<%# Eval("CTName") %>' />
            (<%# Eval("NameMA") %>) <%# Eval("HomePage") %>
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
