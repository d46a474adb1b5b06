<%@ Control Language="C#" Inherits="NorleRio.Controls.PhotoGalleryEditControl" %>
<div class="gallery-edit"></div>
