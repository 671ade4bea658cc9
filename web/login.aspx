<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.TWebFormLogin" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head id="HeadTag" runat="server">
  <title>Log on</title>
  <link id="stylesheet" runat="server" rel="stylesheet" type="text/css" href="style.css" />
</head>
<body>
  <form id="WebFormLogin" runat="server">
    <asp:Panel ID="Panel1" runat="server">
      <hit:DraleVan ID="DraleVan1" runat="server" />
      <asp:Panel ID="Panel2" runat="server">
        <asp:Panel ID="PanelFormLogon" runat="server">
          <asp:Label ID="LabelTop" runat="server" Text="Log on with your Windows account" /><br />
          <asp:Label ID="LabelDomain" runat="server" Text="Domain" AssociatedControlID="TextBoxDomain" />
          <asp:TextBox ID="TextBoxDomain" runat="server" OnInit="TextBoxDomain_Init" /><br />
          <asp:Label ID="LabelUsername" runat="server" Text="Username" AssociatedControlID="TextBoxUsername" />
          <asp:TextBox ID="TextBoxUsername" runat="server" />
          <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBoxUsername" ErrorMessage="Enter your username" EnableClientScript="false" /><br />
          <asp:Label ID="LabelPassword" runat="server" Text="Password" AssociatedControlID="TextBoxPassword" />
          <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" /><br />
          <asp:Button ID="ButtonLogon" runat="server" Text="Log on" OnClick="ButtonLogon_Click" />
        </asp:Panel>
      </asp:Panel>
      <asp:Panel ID="Panel3" runat="server">
        <hit:DraleVan ID="DraleVan" runat="server" />
        <asp:LinkButton ID="LinkButtonFireFoxHitWBx" runat="server" Visible="false" Text="Firefox: download the HitWaitBox add-on" OnClick="LinkButtonFireFoxHitWBx_Click" />
        <asp:LinkButton ID="LinkButtonChromeHitWBx" runat="server" Visible="false" Text="Chrome: download the HitWaitBox installer" OnClick="LinkButtonChromeHitWBx_Click" />
        <asp:Label ID="LabelBottom" runat="server" />
      </asp:Panel>
    </asp:Panel>
  </form>
</body>
</html>
