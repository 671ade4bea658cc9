<%@ Application Inherits="cyvatro.net.Global" Language="C#" %>
