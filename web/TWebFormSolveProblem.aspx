<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebFormSolveProblem" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Solve a problem</title>
</head>
<body>
  <form id="form1" runat="server">
    <asp:Label ID="LabelTitle" runat="server" />
    <asp:Panel ID="PanelTop" runat="server" />
    <asp:Label ID="LabelSystem" runat="server" />
    <asp:Label ID="LabelAdmNotes" runat="server" />
    <asp:Label ID="LabelProblem" runat="server" />
    <asp:Label ID="LabelOS" runat="server" />
    <asp:Label ID="LabelSP" runat="server" />
    <asp:TextBox ID="TextBoxSystem" runat="server" />
    <asp:TextBox ID="TextBoxAdmNotes" runat="server" />
    <asp:TextBox ID="TextBoxOS" runat="server" />
    <asp:TextBox ID="TextBoxServicePack" runat="server" />
    <asp:TextBox ID="TextBoxProblem" runat="server" />
    <asp:Label ID="LabelHistory" runat="server" />
    <asp:Table ID="TableHistory" runat="server" />
    <asp:Panel ID="PanelBottom" runat="server" />
    <asp:Button ID="ButtonSolve" runat="server" Text="Solve" OnPreRender="ButtonSolve_PreRender" OnClick="ButtonSolve_Click" />
    <asp:TextBox ID="TextBoxIgnoreUntil" runat="server" />
    <asp:Button ID="ButtonIgnore" runat="server" Text="Ignore" OnClick="ButtonIgnore_Click" />
    <hit:HitWaitBox ID="HitWaitBox1" runat="server" />
    <asp:Panel ID="Panel1" runat="server" />
    <asp:Panel ID="Panel2" runat="server" />
    <asp:Panel ID="Panel3" runat="server" />
  </form>
</body>
</html>
