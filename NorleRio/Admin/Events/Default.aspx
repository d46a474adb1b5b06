<%@ Page Language="C#" Inherits="NorleRio.Admin.Action.WebForm1" %>
