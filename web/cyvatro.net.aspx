<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="cyvatro.net.TWebformAvailability" %>
<%@ Register Assembly="cyvatro.net" Namespace="HitWaitControl" TagPrefix="hit" %>
<!DOCTYPE html>
<html>
<head runat="server">
  <title>Availability</title>
  <link id="stylesheet" runat="server" rel="stylesheet" type="text/css" href="style.css" />
</head>
<body>
  <form id="formAvailabilityChart" runat="server">
    <div id="BodyTag" runat="server"></div>
    <hit:HitWaitBox ID="HitWaitBox" runat="server" />
    <asp:DropDownList ID="DropDownListSelector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSelector_SelectedIndexChanged" />
    <asp:DropDownList ID="DropDownListSelectedYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSelectedYear_SelectedIndexChanged" />
    <asp:DropDownList ID="DropDownListMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListMonth_SelectedIndexChanged" />
    <asp:DropDownList ID="DropDownListQuarter" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListQuarter_SelectedIndexChanged" />
    <asp:DropDownList ID="DropDownListYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListYear_SelectedIndexChanged" />
    <asp:Button ID="ButtonBack" runat="server" Text="Back" OnClick="ButtonBack_Click" />
    <asp:Label ID="LabelActiveProblems" runat="server" />
    <asp:Panel ID="ChartPanel" runat="server" />
  </form>
</body>
</html>
