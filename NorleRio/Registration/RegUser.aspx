<%@ Page Title="Registrace" Language="C#" MasterPageFile="~/MasterPage.master" Inherits="NorleRio.WebForm2" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:CreateUserWizard ID="CreateUserWizard1" runat="server" ContinueDestinationPageUrl="~/Default.aspx"
        CreateUserButtonText="Registrovat" DuplicateUserNameErrorMessage="Uživatel s tímto jménem již existuje." />
</asp:Content>
