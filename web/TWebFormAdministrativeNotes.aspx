<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormAdministrativeNotes" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Administrative notes</title>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Panel ID="Panel1" runat="server" />
    <asp:Panel ID="Panel2" runat="server" />
    <uc:MainTop ID="UserControl1" runat="server" />
    <asp:Label ID="LabelModule" runat="server" />
    <asp:Panel ID="PanelURL" runat="server" />
    <asp:Button ID="ButtonEditAdministrativeNote" runat="server" Text="EditAdministrativeNote" OnClick="ButtonEditAdministrativeNote_Click" />
    <asp:Button ID="ButtonDeleteAdministrativeNote" runat="server" Text="DeleteAdministrativeNote" OnClick="ButtonDeleteAdministrativeNote_Click" OnPreRender="ButtonDeleteAdministrativeNote_PreRender" />
    <asp:Button ID="ButtonAutoUpdate" runat="server" Text="AutoUpdate" OnClick="ButtonAutoUpdate_Click" />
    <asp:Label ID="LabelSystem" runat="server" />
    <asp:TextBox ID="TextBoxSystem" runat="server" />
    <asp:Label ID="LabelNote" runat="server" />
    <asp:TextBox ID="TextBoxAdministrativeNote" runat="server" />
    <asp:Button ID="ButtonSystemInfo" runat="server" Text="SystemInfo" OnClick="ButtonSystemInfo_Click" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:DataGrid ID="DataGridAdmNotes" runat="server" AutoGenerateColumns="true" OnPreRender="DataGridAdmNotes_PreRender" OnItemDataBound="DataGridAdmNotes_ItemDataBound" />
    <asp:Panel ID="PanelSelectServer" runat="server" />
    <asp:DropDownList ID="DropDownListSystems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSystems_SelectedIndexChanged" />
  </form>
</body>
</html>
