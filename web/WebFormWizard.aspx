<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.WebFormWizard" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Wizard</title></head>
<body>
  <form id="formWizard" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:Panel ID="PanelMain" runat="server">
      <asp:Label ID="LabelSystem" runat="server" Text="System" AssociatedControlID="TextBoxSystem" />
      <asp:TextBox ID="TextBoxSystem" runat="server" />
      <asp:Label ID="LabelModule" runat="server" />
      <%-- The modules of the Modules table: each item's value is its ModuleID. --%>
      <asp:SqlDataSource ID="SqlDataSourceModules" runat="server" ProviderName="System.Data.SqlClient"
        ConnectionString="<%$ AppSettings:ConnectionString %>" SelectCommand="SELECT ModuleID, ModuleName FROM Modules ORDER BY ModuleID" />
      <asp:CheckBoxList ID="CheckBoxListModules" runat="server" DataSourceID="SqlDataSourceModules" DataValueField="ModuleID" DataTextField="ModuleName" RepeatColumns="4" />
      <asp:Button ID="ButtonInsert" runat="server" Text="Insert" OnClick="ButtonInsert_Click" />
      <asp:Button ID="ButtonDelete" runat="server" Text="Delete" OnClick="ButtonDelete_Click" OnPreRender="ButtonDelete_PreRender" />
    </asp:Panel>
  </form>
</body>
</html>
