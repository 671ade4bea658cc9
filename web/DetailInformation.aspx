<%@ Page Language="C#" AutoEventWireup="false" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormDetailInformation" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<%@ Register Assembly="cyvatro.net" Namespace="cyvatro.net" TagPrefix="cc" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Detail information</title>
</head>
<body>
  <form id="formSystemdetails" runat="server">
    <asp:ScriptManager ID="ScriptManager" runat="server" />
    <asp:Panel ID="PanelMemoryUsage" runat="server" />
    <asp:Panel ID="PanelCPUUsage" runat="server" />
    <asp:Panel ID="PanelNetworkUsage" runat="server" />
    <asp:Panel ID="Panel1" runat="server" />
    <asp:Panel ID="Panel2" runat="server" />
    <asp:Panel ID="Panel3" runat="server" />
    <asp:Panel ID="Panel4" runat="server" />
    <cc:HitUpdatePanel ID="HitUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></cc:HitUpdatePanel>
    <asp:Panel ID="Panel" runat="server" />
    <asp:Label ID="LabelSystem" runat="server" />
    <asp:Label ID="LabelDescription" runat="server" />
    <asp:Label ID="LabelOS" runat="server" />
    <asp:Label ID="LabelSP" runat="server" />
    <asp:TextBox ID="TextBoxSystem" runat="server" />
    <asp:Label ID="LabelHWtype" runat="server" />
    <asp:TextBox ID="TextBoxHWType" runat="server" />
    <asp:TextBox ID="TextBoxNrOfLogicalProcessors" runat="server" />
    <asp:TextBox ID="TextBoxNrOfPhysicalProcessors" runat="server" />
    <asp:TextBox ID="TextBoxDescription" runat="server" />
    <asp:Label ID="LabelSerialNumber" runat="server" />
    <asp:TextBox ID="TextBoxSerialNumber" runat="server" />
    <asp:Label ID="LabelMemory" runat="server" />
    <asp:Label ID="LabelNrProcesses" runat="server" />
    <asp:TextBox ID="TextBoxOS" runat="server" />
    <asp:TextBox ID="TextBoxSP" runat="server" />
    <asp:Label ID="LabelNetworkUtil" runat="server" />
    <asp:TextBox ID="TextBoxCPUQLength" runat="server" />
    <asp:TextBox ID="TextBoxNetworkSpeed" runat="server" />
    <asp:Label ID="LabelError" runat="server" />
    <asp:Image ID="ImageError" runat="server" />
    <asp:Label ID="LabelVTpDomain" runat="server" />
    <asp:Table ID="TableMemoryUsage" runat="server" />
    <asp:Table ID="TableCPUUsage" runat="server" />
    <asp:Table ID="TableNetworkUsage" runat="server" />
    <asp:TextBox ID="TextBoxTotalMemory" runat="server" />
    <asp:CheckBox ID="CheckBoxAutoRefresh" runat="server" Text="AutoRefresh" AutoPostBack="true" OnCheckedChanged="CheckBoxAutoRefresh_CheckedChanged" />
    <asp:Label ID="LabelAvgDiskQLength" runat="server" />
    <asp:Panel ID="PanelDiskQLength" runat="server" />
    <asp:Table ID="TableDiskQLength" runat="server" />
    <asp:Label ID="LabelDiskSpace" runat="server" />
    <asp:Panel ID="PanelDiskSpace" runat="server" />
    <asp:Table ID="TableDiskSpace" runat="server" />
    <asp:TextBox ID="TextBoxNWVLAN" runat="server" />
    <asp:Label ID="LabelUpTime" runat="server" />
    <asp:TextBox ID="TextBoxSystemStarted" runat="server" />
    <asp:Label ID="LabelDevicename" runat="server" />
    <asp:TextBox ID="TextBoxNWDevice" runat="server" />
    <asp:Label ID="LabelVLan" runat="server" />
    <asp:TextBox ID="TextBoxNWvtpDomain" runat="server" />
    <asp:TextBox ID="TextBoxNWPort" runat="server" />
    <asp:Label ID="LabelPort1" runat="server" />
    <asp:Timer ID="Timer" runat="server" Interval="60000" Enabled="false" OnTick="Timer_Tick" />
    <asp:Label ID="LabelTitle" runat="server" />
    <asp:Button ID="ButtonManageComputer" runat="server" Text="ManageComputer" OnClick="ButtonManageComputer_Click" />
    <asp:Button ID="ButtonClose" runat="server" Text="Close" OnClick="ButtonClose_Click" />
    <input type="button" id="Button1" runat="server" value="Button1" />
    <asp:Button ID="ButtonRefresh" runat="server" Text="Refresh" OnClick="ButtonRefresh_Click" />
    <asp:Button ID="ButtonCollectWMIINfo" runat="server" Text="CollectWMIINfo" OnClick="ButtonCollectWMIINfo_Click" />
    <asp:Button ID="ButtonRDP" runat="server" Text="RDP" OnClick="ButtonRDP_Click" />
    <asp:Button ID="ButtonBMC" runat="server" Text="BMC" OnClick="ButtonBMC_Click" />
    <asp:Button ID="ButtonHistory" runat="server" Text="History" OnClick="ButtonHistory_Click" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
  </form>
</body>
</html>
