<%@ Page Title="Přihlášení" Language="C#" MasterPageFile="~/MasterPage.master" Inherits="NorleRio.WebForm3" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="PanelLogin" runat="server">
        <asp:Login ID="Login1" runat="server" TitleText="Přihlášení" UserNameLabelText="Uživatelské jméno:" PasswordLabelText="Heslo:"
            LoginButtonText="Přihlásit" RememberMeText="Zapamatovat" FailureText="Přihlášení se nezdařilo." />
    </asp:Panel>
</asp:Content>
