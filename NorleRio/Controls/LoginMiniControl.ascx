<%@ Control Language="C#" Inherits="NorleRio.Controls.LoginMiniControl" %>
<asp:Panel ID="PanelMiniLogin" runat="server">
    <asp:Login ID="Login1" runat="server" TitleText="" UserNameLabelText="Jméno:" PasswordLabelText="Heslo:"
        LoginButtonText="Přihlásit" DisplayRememberMe="false" FailureText="Přihlášení se nezdařilo." />
</asp:Panel>
