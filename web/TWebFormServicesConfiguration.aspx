<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormServicesConfiguration" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Services configuration</title>
</head>
<body>
  <form id="FormWebServicesConfiguration" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <asp:Label ID="LabelModule" runat="server" />
    <asp:Panel ID="PanelURL" runat="server" />
    <asp:Button ID="ButtonEditAdministrativeNote" runat="server" Text="EditAdministrativeNote" OnClick="ButtonEditAdministrativeNote_Click" />
    <asp:Button ID="ButtonDeleteAdministrativeNote" runat="server" Text="DeleteAdministrativeNote" OnClick="ButtonDeleteAdministrativeNote_Click" OnPreRender="ButtonDeleteAdministrativeNote_PreRender" />
    <asp:Button ID="ButtonInsert" runat="server" Text="Insert" OnClick="ButtonInsert_Click" />
    <asp:Label ID="LabelSystem" runat="server" />
    <asp:TextBox ID="TextBoxSystem" runat="server" />
    <asp:Label ID="LabelNote" runat="server" />
    <asp:TextBox ID="TextBoxAdministrativeNote" runat="server" />
    <asp:Label ID="LabelContacts" runat="server" />
    <asp:TextBox ID="TextBoxContacts" runat="server" />
    <asp:Label ID="LabelServers" runat="server" />
    <asp:TextBox ID="TextBoxServers" runat="server" />
    <asp:Label ID="LabelComponents" runat="server" />
    <asp:TextBox ID="TextBoxComponents" runat="server" />
    <asp:Label ID="LabelMaintenance" runat="server" />
    <asp:DropDownList ID="DropDownListDays" runat="server" />
    <asp:DropDownList ID="DropDownListTimeFrom" runat="server" />
    <asp:Label ID="LabelToTime" runat="server" />
    <asp:DropDownList ID="DropDownListTimeTo" runat="server" />
    <asp:Label ID="LabelEMail" runat="server" />
    <asp:TextBox ID="TextBoxEMail" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:DataGrid ID="DataGridServicesConfig" runat="server" AutoGenerateColumns="true" OnPreRender="DataGridServicesConfig_PreRender" OnItemDataBound="DataGridServicesConfig_ItemDataBound" />
    <asp:Image ID="ImageHelp" runat="server" />
    <asp:Panel ID="PanelSelectService" runat="server" />
    <asp:DropDownList ID="DropDownListSystems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSystems_SelectedIndexChanged" />
    <asp:Panel ID="Panel1" runat="server" />
    <asp:Panel ID="Panel2" runat="server" />
  </form>
</body>
</html>
