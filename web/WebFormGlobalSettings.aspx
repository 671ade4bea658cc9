<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.TWebFormGlobalSettings" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Global settings</title></head>
<body>
  <form id="WebFormGlobalSettings" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:Panel ID="PanelSettings" runat="server">
      <asp:Label ID="LabelAlternateCredentials" runat="server" Text="Settings of the scans" />
      <asp:Panel ID="Panel1" runat="server">
        <asp:Label ID="LabelScanInterval" runat="server" Text="Scan interval" AssociatedControlID="TextBoxScanInterval" />
        <asp:TextBox ID="TextBoxScanInterval" runat="server" /> <asp:Label ID="LabelSeconds" runat="server" Text="seconds" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBoxScanInterval" ErrorMessage="Enter the scan interval" EnableClientScript="false" />
        <asp:RangeValidator ID="RangeValidatorScanInterval" runat="server" ControlToValidate="TextBoxScanInterval" Type="Integer" MinimumValue="1" MaximumValue="86400" ErrorMessage="The scan interval is 1 to 86400 seconds" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel2" runat="server">
        <asp:Label ID="LabelScanTimeOut" runat="server" Text="Scan time-out" AssociatedControlID="TextBoxScanTimeout" />
        <asp:TextBox ID="TextBoxScanTimeout" runat="server" /> <asp:Label ID="LabelMiliseconds" runat="server" Text="seconds" />
        <asp:RangeValidator ID="RangeValidatorScanTimeout" runat="server" ControlToValidate="TextBoxScanTimeout" Type="Integer" MinimumValue="1" MaximumValue="3600" ErrorMessage="The scan time-out is 1 to 3600 seconds" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel3" runat="server">
        <asp:Label ID="LabelFirewall" runat="server" Text="Firewall rule name" AssociatedControlID="TextBoxFirewall" />
        <asp:TextBox ID="TextBoxFirewall" runat="server" /> 
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorFirewall" runat="server" ControlToValidate="TextBoxFirewall" ErrorMessage="Enter the firewall rule name" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel4" runat="server">
        <asp:Label ID="LabelFirewallPort" runat="server" Text="Firewall port blocked" AssociatedControlID="TextBoxFirewallPort" />
        <asp:TextBox ID="TextBoxFirewallPort" runat="server" /> 
        <asp:RangeValidator ID="RangeValidatorFirewallPort" runat="server" ControlToValidate="TextBoxFirewallPort" Type="Integer" MinimumValue="1" MaximumValue="65535" ErrorMessage="The port is 1 to 65535" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel5" runat="server">
        <asp:Label ID="LabelLogFileSearchPattern" runat="server" Text="Log file search pattern" AssociatedControlID="TextBoxLogFileSearchPattern" />
        <asp:TextBox ID="TextBoxLogFileSearchPattern" runat="server" /> 
      </asp:Panel>
      <asp:Panel ID="Panel6" runat="server">
        <asp:Label ID="LabelLogFileIgnorePattern" runat="server" Text="Log file ignore pattern" AssociatedControlID="TextBoxLogFileIgnorePattern" />
        <asp:TextBox ID="TextBoxLogFileIgnorePattern" runat="server" /> 
      </asp:Panel>
      <asp:Panel ID="Panel7" runat="server">
        <asp:Label ID="LabelHttpThreshold" runat="server" Text="HTTP log error threshold" AssociatedControlID="TextBoxHttpThreshold" />
        <asp:TextBox ID="TextBoxHttpThreshold" runat="server" /> 
        <asp:RangeValidator ID="RangeValidatorHTTPThreshold" runat="server" ControlToValidate="TextBoxHttpThreshold" Type="Double" MinimumValue="0" MaximumValue="100000" ErrorMessage="The threshold is 0 to 100000" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel8" runat="server">
        <asp:Label ID="LabelUsername" runat="server" Text="User name to block" AssociatedControlID="TextBoxUsername" />
        <asp:TextBox ID="TextBoxUsername" runat="server" /> 
      </asp:Panel>
      <asp:Panel ID="Panel9" runat="server">
        <asp:Label ID="LabelPassword" runat="server" Text="Password of that user" AssociatedControlID="TextBoxPassword" />
        <asp:TextBox ID="TextBoxPassword" runat="server" TextMode="Password" /> 
      </asp:Panel>
      <asp:Panel ID="Panel10" runat="server">
        <asp:Label ID="LabelDiskspaceThreshold" runat="server" Text="Disk space threshold (%)" AssociatedControlID="TextBoxDSThreshold" />
        <asp:TextBox ID="TextBoxDSThreshold" runat="server" /> 
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="TextBoxDSThreshold" Type="Integer" MinimumValue="0" MaximumValue="100" ErrorMessage="The threshold is 0 to 100 percent" EnableClientScript="false" />
      </asp:Panel>
      <asp:Panel ID="Panel11" runat="server">
        <asp:Label ID="LabelTimeServer" runat="server" Text="Time server" AssociatedControlID="TextBoxTimeServer" />
        <asp:TextBox ID="TextBoxTimeServer" runat="server" /> 
      </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="PanelLicenseInfo" runat="server">
      <asp:Label ID="LabelLicensedTo" runat="server" Text="Licensed to" AssociatedControlID="TextBoxLicensedTo" />
      <asp:TextBox ID="TextBoxLicensedTo" runat="server" ReadOnly="true" />
      <asp:Label ID="LabelModule" runat="server" />
    </asp:Panel>
    <asp:Panel ID="Panel12" runat="server" />
    <asp:Panel ID="Panel13" runat="server" />
    <asp:Panel ID="Panel14" runat="server" />
    <asp:Panel ID="Panel15" runat="server" />
    <asp:Panel ID="Panel16" runat="server" />
    <asp:Panel ID="Panel17" runat="server" />
    <asp:Panel ID="Panel18" runat="server" />
    <asp:Panel ID="Panel19" runat="server" />
    <asp:Panel ID="Panel20" runat="server" />
    <asp:Panel ID="Panel21" runat="server" />
    <asp:Panel ID="Panel22" runat="server" />
    <asp:Button ID="ButtonUpdate" runat="server" Text="Update" OnClick="ButtonUpdate_Click" />
    <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" CausesValidation="false" />
  </form>
</body>
</html>
