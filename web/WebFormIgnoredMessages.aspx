<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.TWebFormIgnoredMessages" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Ignored messages</title></head>
<body>
  <form id="form1" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:Label ID="LabelDescription" runat="server" Text="Messages to ignore until a date" OnLoad="LabelDescription_Load" />
    <asp:Image ID="ImageHelp" runat="server" ImageUrl="images/help.gif" />
    <asp:Panel ID="PanelSelectIgnoreList" runat="server">
      <asp:DropDownList ID="DropDownListIgnoreList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListIgnoreList_SelectedIndexChanged" />
    </asp:Panel>
    <asp:DataGrid ID="DataGridIgnMessages" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
      <PagerStyle Mode="NumericPages" />
      <SelectedItemStyle Font-Bold="true" />
      <Columns>
        <asp:TemplateColumn>
          <ItemTemplate>
            <asp:RadioButton ID="RadioButtonSelectMessage" runat="server" AutoPostBack="true" OnCheckedChanged="RowSelectChanged" />
          </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Message">
          <ItemTemplate>
            <asp:Label ID="LabelMessageText" runat="server" Text='<%# Eval("LogEntry") %>' />
            <asp:Label ID="LabelMessageText2" runat="server" Text='<%# Eval("LogEntry") %>' Visible="false" />
          </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="Ignore until">
          <ItemTemplate>
            <asp:Label ID="LabelUntill" runat="server" Text='<%# Eval("IgnoreUntil") %>' />
          </ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <asp:Panel ID="PanelFilter" runat="server">
      <asp:Label ID="LabelFilter" runat="server" Text="Message" AssociatedControlID="TextBoxFilter" />
      <asp:TextBox ID="TextBoxFilter" runat="server" Columns="60" />
      <asp:Label ID="LabelUntil" runat="server" Text="Ignore until" AssociatedControlID="TextBoxIgnoreUntil" />
      <asp:TextBox ID="TextBoxIgnoreUntil" runat="server" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidatorIgnoreUntil" runat="server" ControlToValidate="TextBoxIgnoreUntil"
        ValidationExpression="^\d{1,4}[-/.]\d{1,2}[-/.]\d{1,4}( .*)?$" ErrorMessage="Enter a date" EnableClientScript="false" />
    </asp:Panel>
    <asp:Panel ID="PanelURL" runat="server">
      <asp:Button ID="ButtonInsertFilter" runat="server" Text="Insert" OnClick="ButtonInserSetting_Click" />
      <asp:Button ID="ButtonEditFilter" runat="server" Text="Edit" OnClick="ButtonEditURL_Click" />
      <asp:Button ID="ButtonDeleteFilter" runat="server" Text="Delete" OnClick="ButtonDeleteURL_Click" OnPreRender="ButtonDeleteURL_PreRender" />
    </asp:Panel>
  </form>
</body>
</html>
