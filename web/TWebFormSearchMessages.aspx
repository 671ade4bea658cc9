<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormSearchMessages" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Search messages</title></head>
<body>
  <form id="Form1" runat="server">
    <hit:HitWaitBox ID="HitWaitBox" runat="server" />
    <asp:Label ID="LabelTitle" runat="server" Text="Search the logged events" />
    <asp:Panel ID="Panel" runat="server">
      <asp:Panel ID="Panel1" runat="server">
        <asp:Label ID="LabelSystem" runat="server" Text="System" AssociatedControlID="DropDownListSystems" />
        <asp:DropDownList ID="DropDownListSystems" runat="server" />
        <asp:Label ID="Label2" runat="server" Text="Admin note" AssociatedControlID="DropDownListAdminNote" />
        <asp:DropDownList ID="DropDownListAdminNote" runat="server" />
      </asp:Panel>
      <asp:Panel ID="Panel2" runat="server">
        <asp:Label ID="LabelMessageText" runat="server" Text="Text" AssociatedControlID="TextBoxMessageText" />
        <asp:TextBox ID="TextBoxMessageText" runat="server" />
        <asp:Label ID="LabelEventId" runat="server" Text="Event id" AssociatedControlID="TextBoxEventId" />
        <asp:TextBox ID="TextBoxEventId" runat="server" OnTextChanged="TextBoxEventId_TextChanged" />
        <asp:CheckBox ID="CheckBoxSelectEVT" runat="server" Text="Search the event log (else the administrators' events)" />
      </asp:Panel>
      <asp:Panel ID="Panel3" runat="server">
        <asp:Label ID="LabelDateTime" runat="server" Text="From" AssociatedControlID="TextBoxDateBegin" />
        <asp:TextBox ID="TextBoxDateBegin" runat="server" />
        <asp:RangeValidator ID="RangeValidatorDateBegin" runat="server" ControlToValidate="TextBoxDateBegin" Type="Date"
          MinimumValue="1900-01-01" MaximumValue="2999-12-31" ErrorMessage="Enter a date" />
        <asp:Label ID="Label1" runat="server" Text="to" AssociatedControlID="TextBoxDateEnd" />
        <asp:TextBox ID="TextBoxDateEnd" runat="server" />
        <asp:RangeValidator ID="RangeValidatorDateEnd" runat="server" ControlToValidate="TextBoxDateEnd" Type="Date"
          MinimumValue="1900-01-01" MaximumValue="2999-12-31" ErrorMessage="Enter a date" />
      </asp:Panel>
      <asp:Panel ID="Panel4" runat="server">
        <asp:Label ID="LabelOrder" runat="server" Text="Order" AssociatedControlID="DropDownListOrderBy" />
        <asp:DropDownList ID="DropDownListOrderBy" runat="server">
          <asp:ListItem Value="ASC">Oldest first</asp:ListItem>
          <asp:ListItem Value="DESC">Newest first</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="ButtonSearch" runat="server" Text="Search" OnClick="ButtonSearch_Click" />
        <asp:Button ID="ButtonExport" runat="server" Text="Export" OnClick="ButtonExport_Click" />
      </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="Panel5" runat="server">
      <asp:DataGrid ID="DataGridSearch" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" Visible="false"
        OnItemDataBound="DataGridSearch_ItemDataBound" OnSelectedIndexChanged="DataGridSearch_SelectedIndexChanged">
        <PagerStyle Mode="NumericPages" />
        <Columns>
          <asp:BoundColumn HeaderText="Time" DataField="TimeGenerated" />
          <asp:TemplateColumn HeaderText="Source"><ItemTemplate><asp:Label ID="LabelSource" runat="server" Text='<%# Eval("SourceName") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:TemplateColumn HeaderText="Message"><ItemTemplate><asp:Label ID="LabelMessage" runat="server" Text='<%# Eval("Message") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:BoundColumn HeaderText="Event id" DataField="EventId" />
          <asp:BoundColumn HeaderText="Admin note" DataField="AdminNote" />
          <asp:ButtonColumn Text="Select" CommandName="Select" />
        </Columns>
      </asp:DataGrid>
    </asp:Panel>
    <asp:Panel ID="Panel6" runat="server" /><asp:Panel ID="Panel7" runat="server" />
  </form>
</body>
</html>
