<%@ Page Language="C#" AutoEventWireup="true" Inherits="sla.WebFormDisruptionDetails" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Disruption details</title>
  <link id="stylesheet" runat="server" rel="stylesheet" type="text/css" href="style.css" />
</head>
<body id="bodyElem" runat="server">
  <form id="formDisruptionDetails" runat="server">
    <hit:HitWaitBox ID="HitWaitBox" runat="server" />
    <asp:GridView ID="GridViewDisruptionDetails" runat="server" AutoGenerateColumns="false"
      OnRowDataBound="GridViewDisruptionDetails_RowDataBound" OnRowEditing="GridViewDisruptionDetails_RowEditing">
      <Columns>
        <asp:BoundField HeaderText="Host" DataField="AffectedHostID" />
        <asp:BoundField HeaderText="Down from" DataField="DowntimeStart" />
        <asp:BoundField HeaderText="Down until" DataField="DowntimeEnd" />
        <asp:TemplateField HeaderText="Impact">
          <ItemTemplate>
            <asp:LinkButton ID="LinkButtonImpact" runat="server" Text='<%# Eval("Impact") %>'
              CommandName='<%# Eval("DowntimeIndex") %>' CommandArgument='<%# Eval("Impact") %>' OnClick="EditImpactClick" />
            <asp:Label ID="LabelDowntimeNote4SLA" runat="server" Text='<%# Eval("DowntimeNote4SLA") %>' Visible="false" />
          </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Administrative down times">
          <ItemTemplate><asp:PlaceHolder ID="LabelAdministrativeNote" runat="server" /></ItemTemplate>
        </asp:TemplateField>
      </Columns>
    </asp:GridView>
    <asp:Button ID="ButtonExport" runat="server" Text="Export" OnClick="ButtonExport_Click" />
    <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" />
  </form>
</body>
</html>
