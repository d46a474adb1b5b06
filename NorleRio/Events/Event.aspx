<%@ Page Title="Akce" Language="C#" MasterPageFile="~/Events/NMPEvents.Master" Inherits="NorleRio.Events.WebForm1" %>
<asp:Content ContentPlaceHolderID="NMPEventsMain" runat="server">
    <h2><asp:Label ID="Label_NameEvent" runat="server" /></h2>
    <p>Od <asp:Label ID="Label_Date" runat="server" /> do <asp:Label ID="Label_Date_End" runat="server" /></p>
    <asp:Image ID="Image_Event" runat="server" />
    <div><asp:Literal ID="Literal_Event_Text" runat="server" /></div>
</asp:Content>
