<%@ Control Language="C#" Inherits="NorleRio.Controls.PhotoGalleryControl" %>
<div class="gallery"><asp:Literal ID="literal" runat="server" /></div>
