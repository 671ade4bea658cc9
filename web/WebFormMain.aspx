<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormMain" %>
<%@ Register Src="MainTop.ascx" TagPrefix="uc" TagName="MainTop" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Messages</title></head>
<body>
  <form id="WebFormMain" runat="server">
    <uc:MainTop ID="UserControl1" runat="server" />
    <hit:HitWaitBox ID="HitWaitBox" runat="server" />
    <asp:Panel ID="PanelTop" runat="server">
      <asp:Label ID="LabelLastUpdate" runat="server" />
      <asp:Label ID="LabelRealTime" runat="server" Text="Real time updates are disabled: press Update now." />
      <asp:ImageButton ID="ImageButtonSearchCyvaTro" runat="server" ImageUrl="images/search.gif" AlternateText="Search" OnClick="ImageButtonSearchCyvaTro_Click" />
      <asp:ImageButton ID="ImageButtonWizard" runat="server" ImageUrl="images/wizard.gif" AlternateText="Wizard" OnClick="ImageButtonWizard_Click" />
    </asp:Panel>
    <asp:Panel ID="floatlayer" runat="server">
      <asp:RadioButton ID="RadioButtonSelectCurrent" runat="server" GroupName="View" Text="Current" AutoPostBack="true" Checked="true" OnCheckedChanged="RadioButtonSelectCurrent_CheckedChanged" />
      <asp:RadioButton ID="RadioButtonSelectAcknowledged" runat="server" GroupName="View" Text="Acknowledged" AutoPostBack="true" OnCheckedChanged="RadioButtonSelectAcknowledged_CheckedChanged" />
      <asp:RadioButton ID="RadioButtonSelectSolved" runat="server" GroupName="View" Text="Solved" AutoPostBack="true" OnCheckedChanged="RadioButtonSelectSolved_CheckedChanged" />
      <asp:DropDownList ID="DropDownListSelectRowcount" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSelectRowcount_SelectedIndexChanged">
        <asp:ListItem>5</asp:ListItem><asp:ListItem Selected="True">10</asp:ListItem><asp:ListItem>15</asp:ListItem>
        <asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>40</asp:ListItem>
        <asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem><asp:ListItem>All</asp:ListItem>
      </asp:DropDownList>
      <asp:DropDownList ID="DropDownListSystems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSystems_SelectedIndexChanged" />
      <asp:DropDownList ID="DropDownListSortSystems" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSortSystems_SelectedIndexChanged">
        <asp:ListItem Value="WBMessages">By priority</asp:ListItem>
        <asp:ListItem Value="WBMessagesBySystem">By system</asp:ListItem>
      </asp:DropDownList>
      <asp:DropDownList ID="DropDownListQuickSystemSelector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListQuickSystemSelector_SelectedIndexChanged" />
      <asp:Button ID="ButtonUpdateNow" runat="server" Text="Update now" OnClick="ButtonUpdateNow_Click" />
      <asp:Button ID="ButtonLock" runat="server" Text="Lock" CommandName="Lock" OnClick="ButtonLock_Click" />
      <asp:Button ID="ButtonUnlock" runat="server" Text="Unlock" CommandName="Unlock" OnClick="ButtonLock_Click" />
      <asp:Button ID="ButtonAcknowledge" runat="server" Text="Acknowledge" OnClick="ButtonAcknowledge_Click" OnPreRender="ButtonAcknowledge_PreRender" />
      <asp:ImageButton ID="ImageButtonShowIgnored" runat="server" ImageUrl="images/ignored.gif" AlternateText="Show ignored" CommandName="Show"
        OnCommand="ImageButtonShowIgnored_Command" OnClick="ImageButtonShowIgnored_Click" />
      <asp:Label ID="LabelIgnoredMessages" runat="server" Text="Ignored objects" />
    </asp:Panel>
    <div id="IgnoredMessages" runat="server"></div>
    <asp:Panel ID="PanelOK" runat="server" Visible="false">
      <asp:Image ID="ImageOK" runat="server" ImageUrl="images/ok.gif" />
      <asp:Label ID="LabelOK" runat="server" Text="No messages." />
    </asp:Panel>
    <asp:GridView ID="GridViewMaster" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
      OnRowDataBound="GridViewMaster_RowDataBound" OnPageIndexChanging="GridViewMaster_PageIndexChanging">
      <Columns>
        <asp:TemplateField>
          <HeaderTemplate>
            <input type="checkbox" id="HeaderCheckBox" runat="server" /> Systems
          </HeaderTemplate>
          <ItemTemplate>
            <asp:Image ID="ImageStatus" runat="server" />
            <asp:Label ID="LabelMasterSystemName" runat="server" Text='<%# Eval("SystemName") %>' />
            <asp:Label ID="LabelMasterPriority" runat="server" Text='<%# Eval("Priority") %>' />
            <asp:LinkButton ID="LinkButtonSystemObjectName" runat="server" Text='<%# Eval("SystemName") %>'
              CommandName='<%# Eval("SystemName") %>' CommandArgument='<%# Eval("SystemName") %>' OnCommand="ClickLinkSystem" />
            <asp:DataGrid ID="DataGridMain" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
              OnSortCommand="DataGridMain_SortCommand" OnPageIndexChanged="DataGridMain_PageIndexChanged"
              OnItemCreated="DataGridMain_ItemCreated" OnItemDataBound="DataGridMain_ItemDataBound">
              <PagerStyle Mode="NumericPages" />
              <Columns>
                <asp:TemplateColumn><ItemTemplate><input type="checkbox" id="CheckBoxDataGridMain" runat="server" /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn><ItemTemplate>
                  <asp:Image ID="ImageStatus" runat="server" ImageUrl="resources/st02.gif" />
                  <asp:Image ID="ImageExpanded" runat="server" ImageUrl="0" />
                </ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="ID"><ItemTemplate><asp:Label ID="LabelDataGridMessageID" runat="server" Text='<%# Eval("MessageID") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Time" SortExpression="3"><ItemTemplate><%# Eval("DateTime") %></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="State" SortExpression="4"><ItemTemplate><asp:Label ID="LabelDataGridPriority" runat="server" Text='<%# Eval("State") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Object" SortExpression="5"><ItemTemplate>
                  <asp:LinkButton ID="LinkButtonDataGridMain" runat="server" Text='<%# Eval("ObjectName") %>'
                    CommandName='<%# Eval("MessageID") %>' CommandArgument='<%# Eval("ObjectName") %>' OnCommand="ClickLinkDescription" />
                  <asp:Label ID="LabelDataGridObjectName" runat="server" Text='<%# Eval("ObjectName") %>' Visible="false" />
                </ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="System" SortExpression="6"><ItemTemplate><asp:Label ID="LabelDataGridSystemID" runat="server" Text='<%# Eval("SystemID") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Locked by" SortExpression="7"><ItemTemplate><asp:Label ID="LabelDataGridLockedBy" runat="server" Text='<%# Eval("LockedBy") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Description" SortExpression="8"><ItemTemplate>
                  <asp:Label ID="LabelDataGridDescription" runat="server" Text='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("Description") ? Eval("Description") : Eval("SolvedMessage") %>' />
                </ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Acknowledged" SortExpression="10"><ItemTemplate><asp:Label ID="LabelDataGridAckTime" runat="server" Text='<%# Eval("AckTime") %>' /></ItemTemplate></asp:TemplateColumn>
                <asp:TemplateColumn HeaderText="Operator"><ItemTemplate><%# Eval("OperatorName") %></ItemTemplate></asp:TemplateColumn>
              </Columns>
            </asp:DataGrid>
          </ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:Panel ID="Panel1" runat="server" /><asp:Panel ID="Panel2" runat="server" /><asp:Panel ID="Panel3" runat="server" />
    <asp:Panel ID="Panel4" runat="server" /><asp:Panel ID="Panel5" runat="server" />
  </form>
</body>
</html>
