<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormUserSettings" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>User settings</title></head>
<body>
  <form id="WebFormUserSettings" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:Panel ID="PanelCenter" runat="server">
      <asp:Panel ID="PanelSelectUser" runat="server">
        <asp:DropDownList ID="DropDownListUser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListUser_SelectedIndexChanged" />
        <asp:Image ID="ImageHelp" runat="server" ImageUrl="images/help.gif" />
      </asp:Panel>
      <asp:DataGrid ID="DataGridUsers" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" OnPreRender="DataGridUsers_PreRender">
        <PagerStyle Mode="NumericPages" Position="Bottom" />
        <SelectedItemStyle Font-Bold="true" />
        <Columns>
          <asp:TemplateColumn><ItemTemplate>
            <asp:RadioButton ID="RadioButtonSelected" runat="server" AutoPostBack="true" OnCheckedChanged="RowSelectChanged" />
            <asp:Label ID="LabelUserSettingsID" runat="server" Text='<%# Eval("UserSettingsID") %>' Visible="false" />
          </ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Username"><ItemTemplate><asp:Label ID="LabelUsername" runat="server" Text='<%# Eval("Username") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Role"><ItemTemplate><asp:Label ID="LabelUserrole" runat="server" Text='<%# Eval("SystemSetting") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Based on"><ItemTemplate><asp:Label ID="LabelCustom" runat="server" Text='<%# Eval("Custom") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Setting"><ItemTemplate><asp:Label ID="LabelSetting" runat="server" Text='<%# Eval("ModuleSetting") %>' /></ItemTemplate></asp:TemplateColumn>
        </Columns>
      </asp:DataGrid>
      <asp:Panel ID="PanelUserSettings" runat="server">
        <asp:Label ID="LabelFilter" runat="server" Text="Username" AssociatedControlID="TextBoxUsername" />
        <asp:TextBox ID="TextBoxUsername" runat="server" />
        <asp:Label ID="LabelUserrole" runat="server" Text="Role" AssociatedControlID="DropDownListUserrole" />
        <asp:DropDownList ID="DropDownListUserrole" runat="server">
          <asp:ListItem>Viewer</asp:ListItem><asp:ListItem>Overview</asp:ListItem><asp:ListItem>Administrator</asp:ListItem>
        </asp:DropDownList>
        <asp:Label ID="LabelDescription" runat="server" Text="The views show the user" />
        <asp:RadioButton ID="RadioButtonSelectBasedOnSystem" runat="server" GroupName="Based" Text="these systems" AutoPostBack="true" OnCheckedChanged="RadioButtonSelectBasedOnSystem_CheckedChanged" />
        <asp:RadioButton ID="RadioButtonSelectBasedOnModule" runat="server" GroupName="Based" Text="these modules" AutoPostBack="true" OnCheckedChanged="RadioButtonSelectBasedOnModule_CheckedChanged" />
      </asp:Panel>
      <asp:Panel ID="PanelModules" runat="server" Visible="false">
        <asp:Label ID="LabelModules" runat="server" Text="Modules" />
        <asp:ListBox ID="ListBoxModules" runat="server" Rows="8" />
        <asp:Button ID="ButtonAddOne" runat="server" Text="&gt;" OnClick="ButtonAddOne_Click" />
        <asp:Button ID="ButtonAddAll" runat="server" Text="&gt;&gt;" OnClick="ButtonAddAll_Click" />
        <asp:Button ID="ButtonRemoveOne" runat="server" Text="&lt;" OnClick="ButtonRemoveOne_Click" />
        <asp:Button ID="ButtonRemoveAll" runat="server" Text="&lt;&lt;" OnClick="ButtonRemoveAll_Click" />
        <asp:Label ID="LabelSelected" runat="server" Text="Selected" />
        <asp:ListBox ID="ListBoxSelectedModules" runat="server" Rows="8" OnUnload="ListBoxSelectedModules_Unload" />
      </asp:Panel>
      <asp:Panel ID="PanelSystems" runat="server" Visible="false">
        <asp:Label ID="LabelSystems" runat="server" Text="Systems" />
        <asp:ListBox ID="ListBoxServers" runat="server" Rows="8" />
        <asp:Button ID="ButtonAddOneSystem" runat="server" Text="&gt;" OnClick="Button1_Click" />
        <asp:Button ID="ButtonAddAllSystems" runat="server" Text="&gt;&gt;" OnClick="ButtonAddAllSystems_Click" />
        <asp:Button ID="ButtonRemoveOneServer" runat="server" Text="&lt;" OnClick="ButtonRemoveOneServer_Click" />
        <asp:Button ID="ButtonRemoveAllSystems" runat="server" Text="&lt;&lt;" OnClick="ButtonRemoveAllSystems_Click" />
        <asp:Label ID="LabelSelectedSystems" runat="server" Text="Selected" />
        <asp:ListBox ID="ListBoxSelectedServers" runat="server" Rows="8" />
      </asp:Panel>
      <asp:Panel ID="Panel1" runat="server">
        <asp:Button ID="ButtonInsertUserSettings" runat="server" Text="Insert" OnClick="ButtonInsertUserSettings_Click" />
        <asp:Button ID="ButtonEditUserSettings" runat="server" Text="Edit" OnClick="ButtonEditUserSettings_Click" />
        <asp:Button ID="ButtonDeleteUserSettings" runat="server" Text="Delete" OnClick="ButtonDeleteUserSettings_Click" OnPreRender="ButtonDeleteUserSettings_PreRender" />
      </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="Panel2" runat="server" /><asp:Panel ID="Panel3" runat="server" />
    <asp:Panel ID="Panel4" runat="server" /><asp:Panel ID="Panel5" runat="server" />
  </form>
</body>
</html>
