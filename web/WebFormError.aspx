<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.TWebFormError" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Error</title></head>
<body>
  <form id="WebFormError" runat="server">
    <asp:Label ID="LabelHeader" runat="server" Text="An error occurred" /><br />
    <asp:Label ID="LabelException" runat="server" /><br />
    <asp:Label ID="LabelMessageText" runat="server" /><br />
    <asp:Label ID="LabelTargetSite" runat="server" /><br />
    <asp:Label ID="LabelApplication" runat="server" /><br />
    <asp:Label ID="LabelEMail" runat="server" /><br />
    <asp:Button ID="ButtonRestart" runat="server" Text="Restart" OnClick="ButtonRestart_Click" />
  </form>
</body>
</html>
