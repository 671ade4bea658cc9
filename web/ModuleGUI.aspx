<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormModules" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Modules</title>
</head>
<body>
  <form id="form1" runat="server">
    <uc:MainTop ID="UserControlMainMenuTop" runat="server" />
    <asp:Label ID="LabelModule" runat="server" />
    <asp:Panel ID="PanelServicesDevices" runat="server" OnLoad="PanelServicesDevices_Load" />
    <asp:Button ID="ButtonEditServices" runat="server" Text="EditServices" />
    <asp:Button ID="ButtonDeleteServices" runat="server" Text="DeleteServices" OnPreRender="ButtonDeleteServices_PreRender" OnClick="ButtonDeleteServices_Click" />
    <asp:Button ID="ButtonInsertServices" runat="server" Text="InsertServices" OnClick="ButtonInsertServices_Click" />
    <asp:Label ID="LabelSystem" runat="server" />
    <asp:TextBox ID="TextBoxSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxSystem" runat="server" Text="System" />
    <asp:Panel ID="PanelESX" runat="server" OnLoad="PanelESX_Load" />
    <asp:Button ID="ButtonEditESX" runat="server" Text="EditESX" OnClick="ButtonEditESX_Click" />
    <asp:Button ID="ButtonDeleteESX" runat="server" Text="DeleteESX" OnClick="ButtonDeleteESX_Click" OnPreRender="ButtonDeleteESX_PreRender" />
    <asp:Button ID="ButtonInsertESX" runat="server" Text="InsertESX" OnClick="ButtonInsertESX_Click" />
    <asp:Label ID="LabelESXSystem" runat="server" />
    <asp:TextBox ID="TextBoxESXSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxESXSystem" runat="server" Text="ESXSystem" />
    <asp:Panel ID="PanelNetlogonReplication" runat="server" OnLoad="PanelNetlogonReplication_Load" />
    <asp:Button ID="ButtonEditNetlogon" runat="server" Text="EditNetlogon" OnClick="ButtonEditNetlogon_Click" />
    <asp:Button ID="ButtonDeleteNetlogon" runat="server" Text="DeleteNetlogon" OnClick="ButtonDeleteNetlogon_Click" />
    <asp:Button ID="ButtonInsertNetlogon" runat="server" Text="InsertNetlogon" OnClick="ButtonInsertNetlogon_Click" />
    <asp:Label ID="LabelDomain" runat="server" />
    <asp:TextBox ID="TextBoxNetlogon" runat="server" />
    <asp:CheckBox ID="CheckBoxNetlogon" runat="server" Text="Netlogon" />
    <asp:Panel ID="PanelEventLog" runat="server" />
    <asp:Button ID="ButtonEditEventlog" runat="server" Text="EditEventlog" OnClick="ButtonEditEventlog_Click" />
    <asp:Button ID="ButtonDeleteEventlog" runat="server" Text="DeleteEventlog" OnClick="ButtonDeleteEventlog_Click" />
    <asp:Button ID="ButtonInsertEventlog" runat="server" Text="InsertEventlog" OnClick="ButtonInsertEventlog_Click" />
    <asp:Label ID="LabellEvtLogSystem" runat="server" />
    <asp:TextBox ID="TextBoxEventLogSystem" runat="server" />
    <asp:Label ID="LabelEvtSource" runat="server" />
    <asp:TextBox ID="TextBoxEvtLogSource" runat="server" />
    <asp:CheckBox ID="CheckBoxEventLog" runat="server" Text="EventLog" />
    <asp:Panel ID="PanelTCPServices" runat="server" />
    <asp:Button ID="ButtonEditTCPService" runat="server" Text="EditTCPService" OnClick="ButtonEditTCPService_Click" />
    <asp:Button ID="ButtonDeleteTCPService" runat="server" Text="DeleteTCPService" OnClick="ButtonDeleteTCPService_Click" />
    <asp:Button ID="ButtonInsertTCPService" runat="server" Text="InsertTCPService" OnClick="ButtonInsertTCPService_Click" />
    <asp:Label ID="LabelTCPServer" runat="server" />
    <asp:TextBox ID="TextBoxTCPServer" runat="server" />
    <asp:Label ID="LabelTCPPort" runat="server" />
    <asp:TextBox ID="TextBoxTCPPort" runat="server" />
    <asp:CheckBox ID="CheckBoxTCPService" runat="server" Text="TCPService" />
    <asp:Panel ID="PanelTaskScheduler" runat="server" />
    <asp:Button ID="ButtonEditTask" runat="server" Text="EditTask" OnClick="ButtonEditTask_Click" />
    <asp:Button ID="ButtonDeleteTask" runat="server" Text="DeleteTask" OnClick="ButtonDeleteTask_Click" />
    <asp:Button ID="ButtonInsertTask" runat="server" Text="InsertTask" OnClick="ButtonInsertTask_Click" />
    <asp:Label ID="LabelSystemTask" runat="server" />
    <asp:TextBox ID="TextBoxSystemTask" runat="server" />
    <asp:Label ID="LabelTaskname" runat="server" />
    <asp:TextBox ID="TextBoxTaskname" runat="server" />
    <asp:CheckBox ID="CheckBoxTask" runat="server" Text="Task" />
    <asp:Panel ID="PanelProcessChecker" runat="server" />
    <asp:Button ID="ButtonEditProcessChecker" runat="server" Text="EditProcessChecker" OnClick="ButtonEditProcessChecker_Click" />
    <asp:Button ID="ButtonDeleteProcessChecker" runat="server" Text="DeleteProcessChecker" OnClick="ButtonDeleteProcessChecker_Click" />
    <asp:Button ID="ButtonInsertProcessChecker" runat="server" Text="InsertProcessChecker" OnClick="ButtonInsertProcessChecker_Click" />
    <asp:Label ID="LabelSystemProcessChecker" runat="server" />
    <asp:TextBox ID="TextBoxSystemProcessChecker" runat="server" />
    <asp:Label ID="LabelProcessCheckerProcess" runat="server" />
    <asp:TextBox ID="TextBoxProcessCheckerProcess" runat="server" />
    <asp:Label ID="LabelDesc" runat="server" />
    <asp:TextBox ID="TextBoxProcessCheckerDescription" runat="server" />
    <asp:CheckBox ID="CheckBoxProcessChecker" runat="server" Text="ProcessChecker" />
    <asp:Panel ID="PanelTimeDif" runat="server" />
    <asp:Button ID="ButtonEditTimeDif" runat="server" Text="EditTimeDif" OnClick="ButtonEditTimeDif_Click" />
    <asp:Button ID="ButtonDeleteTimeDif" runat="server" Text="DeleteTimeDif" OnClick="ButtonDeleteTimeDif_Click" />
    <asp:Button ID="ButtonInsertTimeDif" runat="server" Text="InsertTimeDif" OnClick="ButtonInsertTimeDif_Click" />
    <asp:Label ID="LabelSystemTimeDiff" runat="server" />
    <asp:TextBox ID="TextBoxSystemTimeDif" runat="server" />
    <asp:CheckBox ID="CheckBoxTimeDif" runat="server" Text="TimeDif" />
    <asp:Panel ID="PanelDFS" runat="server" />
    <asp:Button ID="ButtonEditDFS" runat="server" Text="EditDFS" OnClick="ButtonEditDFS_Click" />
    <asp:Button ID="ButtonDeleteDFS" runat="server" Text="DeleteDFS" OnClick="ButtonDeleteDFS_Click" />
    <asp:Button ID="ButtonInsertDFS" runat="server" Text="InsertDFS" OnClick="ButtonInsertDFS_Click" />
    <asp:Label ID="LabelDFSSystem" runat="server" />
    <asp:TextBox ID="TextBoxDFSSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxDFS" runat="server" Text="DFS" />
    <asp:Panel ID="PanelPing" runat="server" />
    <asp:Button ID="ButtonEditPing" runat="server" Text="EditPing" OnClick="ButtonEditPing_Click" />
    <asp:Button ID="ButtonDeletePing" runat="server" Text="DeletePing" OnClick="ButtonDeletePing_Click" />
    <asp:Button ID="ButtonInsertPing" runat="server" Text="InsertPing" OnClick="ButtonInsertPing_Click" />
    <asp:Label ID="LabelSystemPing" runat="server" />
    <asp:TextBox ID="TextBoxPingSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxPing" runat="server" Text="Ping" />
    <asp:Panel ID="PanelPrint" runat="server" />
    <asp:Button ID="ButtonEditPrint" runat="server" Text="EditPrint" OnClick="ButtonEditPrint_Click" />
    <asp:Button ID="ButtonDeletePrint" runat="server" Text="DeletePrint" OnClick="ButtonDeletePrint_Click" />
    <asp:Button ID="ButtonInsertPrint" runat="server" Text="InsertPrint" OnClick="ButtonInsertPrint_Click" />
    <asp:Label ID="LabelPrintSystem" runat="server" />
    <asp:TextBox ID="TextBoxPrintSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxPrint" runat="server" Text="Print" />
    <asp:Panel ID="PanelDiskspace" runat="server" />
    <asp:Button ID="ButtonEditDiskspace" runat="server" Text="EditDiskspace" OnClick="ButtonEditDiskspace_Click" />
    <asp:Button ID="ButtonDeleteDiskspace" runat="server" Text="DeleteDiskspace" OnClick="ButtonDeleteDiskspace_Click" />
    <asp:Button ID="ButtonInsertDiskspace" runat="server" Text="InsertDiskspace" OnClick="ButtonInsertDiskspace_Click" />
    <asp:Label ID="LabelSystemDiskspace" runat="server" />
    <asp:TextBox ID="TextBoxDiskspaceSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxDiskspace" runat="server" Text="Diskspace" />
    <asp:Panel ID="PanelTNSPing" runat="server" />
    <asp:Button ID="ButtonEditTNSPing" runat="server" Text="EditTNSPing" OnClick="ButtonEditTNSPing_Click" />
    <asp:Button ID="ButtonDeleteTNSPing" runat="server" Text="DeleteTNSPing" OnClick="ButtonDeleteTNSPing_Click" />
    <asp:Button ID="ButtonInsertTNSPing" runat="server" Text="InsertTNSPing" OnClick="ButtonInsertTNSPing_Click" />
    <asp:Label ID="LabelSystemTNSPing" runat="server" />
    <asp:TextBox ID="TextBoxTNSPing" runat="server" />
    <asp:CheckBox ID="CheckBoxTNSPing" runat="server" Text="TNSPing" />
    <asp:Panel ID="PanelURL" runat="server" />
    <asp:Button ID="ButtonEditURL" runat="server" Text="EditURL" OnClick="ButtonEditURL_Click" />
    <asp:Button ID="ButtonDeleteURL" runat="server" Text="DeleteURL" OnClick="ButtonDeleteURL_Click" />
    <asp:Button ID="ButtonInsertURL" runat="server" Text="InsertURL" OnClick="ButtonInsertURL_Click" />
    <asp:Label ID="LabelURL" runat="server" />
    <asp:TextBox ID="TextBoxURL" runat="server" />
    <asp:CheckBox ID="CheckBoxURL" runat="server" Text="URL" />
    <asp:CheckBox ID="CheckBoxFirewall" runat="server" Text="Firewall" />
    <asp:Panel ID="PanelGlobalHealth" runat="server" />
    <asp:Button ID="ButtonEditGlobalHealth" runat="server" Text="EditGlobalHealth" OnClick="ButtonEditGlobalHealth_Click" />
    <asp:Button ID="ButtonDelteGlobalHealth" runat="server" Text="DelteGlobalHealth" OnClick="ButtonDelteGlobalHealth_Click" />
    <asp:Button ID="ButtonInsertGHSystem" runat="server" Text="InsertGHSystem" OnClick="ButtonInsertGHSystem_Click" />
    <asp:Label ID="Label1" runat="server" />
    <asp:TextBox ID="TextBoxGHSystem" runat="server" />
    <asp:CheckBox ID="CheckBoxGlobalHealth" runat="server" Text="GlobalHealth" />
    <asp:Panel ID="PanelLogFiles" runat="server" />
    <asp:Button ID="ButtonEditLogFile" runat="server" Text="EditLogFile" OnClick="ButtonEditLogFile_Click" />
    <asp:Button ID="ButtonDeleteLogFile" runat="server" Text="DeleteLogFile" OnClick="ButtonDeleteLogFile_Click" />
    <asp:Button ID="ButtonInsertLogfile" runat="server" Text="InsertLogfile" />
    <asp:Label ID="LabelLogFile" runat="server" />
    <asp:TextBox ID="TextBoxLogfile" runat="server" />
    <asp:CheckBox ID="CheckBoxLogFile" runat="server" Text="LogFile" />
    <asp:Panel ID="PanelHttpContentCheck" runat="server" />
    <asp:Button ID="ButtonEditHttpContent" runat="server" Text="EditHttpContent" OnClick="ButtonEditHttpContent_Click" />
    <asp:Button ID="ButtonDeletetHttpContent" runat="server" Text="DeletetHttpContent" OnClick="ButtonDeletetHttpContent_Click" />
    <asp:Button ID="ButtonInserttHttpContent" runat="server" Text="InserttHttpContent" OnClick="ButtonInserttHttpContent_Click" />
    <asp:Label ID="LabelURLtHttpContent" runat="server" />
    <asp:TextBox ID="TextBoxEditURLtHttpContent" runat="server" />
    <asp:CheckBox ID="CheckBoxtHttpContent" runat="server" Text="tHttpContent" />
    <asp:CheckBox ID="CheckBoxFWtHttpContent" runat="server" Text="FWtHttpContent" />
    <asp:Label ID="LabelSearchPattern" runat="server" />
    <asp:TextBox ID="TextBoxEditPattern" runat="server" />
    <asp:TextBox ID="TextBoxEditCustomer" runat="server" />
    <asp:Label ID="LabelCustomer" runat="server" />
    <asp:Panel ID="PanelCluster" runat="server" />
    <asp:Button ID="ButtonEditHttpInSync" runat="server" Text="EditHttpInSync" OnClick="ButtonEditHttpInSync_Click" />
    <asp:Button ID="ButtonDeleteHttpInSync" runat="server" Text="DeleteHttpInSync" OnClick="ButtonDeleteHttpInSync_Click" />
    <asp:Button ID="ButtonInsertHttpInSync" runat="server" Text="InsertHttpInSync" OnClick="ButtonInsertHttpInSync_Click" />
    <asp:Label ID="LabelClustername" runat="server" />
    <asp:TextBox ID="TextBoxClustername" runat="server" />
    <asp:CheckBox ID="CheckBoxCluster" runat="server" Text="Cluster" />
    <asp:Panel ID="PanelDatabaseCheck" runat="server" />
    <asp:Button ID="ButtonEditDatabase" runat="server" Text="EditDatabase" OnClick="ButtonEditDatabase_Click" />
    <asp:Button ID="ButtonDeleteDatabase" runat="server" Text="DeleteDatabase" OnClick="ButtonDeleteDatabase_Click" />
    <asp:Button ID="ButtonInsertDatabase" runat="server" Text="InsertDatabase" OnClick="ButtonInsertDatabase_Click" />
    <asp:Label ID="LabelConnectionstring" runat="server" />
    <asp:TextBox ID="TextBoxConnectionString" runat="server" />
    <asp:Label ID="LabelSqlCommand" runat="server" />
    <asp:TextBox ID="TextBoxSqlCommand" runat="server" />
    <asp:CheckBox ID="CheckBoxDatabaseCheck" runat="server" Text="DatabaseCheck" />
    <asp:Label ID="LabelUsername" runat="server" />
    <asp:TextBox ID="TextBoxUsername" runat="server" />
    <asp:Label ID="LabelPassword" runat="server" />
    <asp:TextBox ID="TextBoxPassword" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:DataGrid ID="DataGridModules" runat="server" AutoGenerateColumns="true" OnPageIndexChanged="DataGridModules_PageIndexChanged" OnPreRender="DataGridModules_PreRender" />
    <asp:Image ID="ImageHelp" runat="server" />
    <asp:Panel ID="PanelSelectServer" runat="server" />
    <asp:DropDownList ID="DropDownListSystems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSystems_SelectedIndexChanged" />
    <asp:Panel ID="Panel1" runat="server" />
    <asp:Panel ID="Panel2" runat="server" />
    <asp:Panel ID="Panel3" runat="server" />
    <asp:Panel ID="Panel4" runat="server" />
    <asp:Panel ID="Panel5" runat="server" />
    <asp:Panel ID="Panel6" runat="server" />
    <asp:Panel ID="Panel7" runat="server" />
    <asp:Panel ID="Panel8" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="1" />
    <asp:Button ID="Button2" runat="server" Text="2" />
    <asp:Button ID="Button3" runat="server" Text="3" OnClick="Button3_Click" />
    <asp:Label ID="Label2" runat="server" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <asp:CheckBox ID="CheckBox1" runat="server" Text="1" />
    <asp:CheckBox ID="CheckBox2" runat="server" Text="2" />
    <asp:Label ID="Label3" runat="server" />
    <asp:TextBox ID="TextBox2" runat="server" />
    <asp:TextBox ID="TextBox3" runat="server" />
    <asp:Label ID="Label4" runat="server" />
    <asp:Panel ID="Panel9" runat="server" />
  </form>
</body>
</html>
