<%@ Page Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.TWebFormSearchInternet" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Internet search</title></head>
<body>
  <form id="webformSearchInternet" runat="server">
    <asp:Panel ID="PanelTop" runat="server">
      <asp:Label ID="LabelTitle" runat="server" />
      <asp:Panel ID="Panel1" runat="server">
        <asp:Label ID="LabelSystem" runat="server" Text="System" AssociatedControlID="TextBoxSystem" />
        <asp:TextBox ID="TextBoxSystem" runat="server" ReadOnly="true" />
        <asp:Label ID="LabelOS" runat="server" Text="Operating system" AssociatedControlID="TextBoxOS" />
        <asp:TextBox ID="TextBoxOS" runat="server" ReadOnly="true" />
        <asp:Label ID="LabelSP" runat="server" Text="Service pack" AssociatedControlID="TextBoxSP" />
        <asp:TextBox ID="TextBoxSP" runat="server" ReadOnly="true" />
      </asp:Panel>
      <asp:Panel ID="Panel2" runat="server">
        <asp:Label ID="LabelEvtSource" runat="server" Text="Source" AssociatedControlID="TextBoxEventSource" />
        <asp:TextBox ID="TextBoxEventSource" runat="server" ReadOnly="true" />
        <asp:Label ID="LabelEvtID" runat="server" Text="Event id" AssociatedControlID="TextBoxEventID" />
        <asp:TextBox ID="TextBoxEventID" runat="server" ReadOnly="true" />
        <asp:Label ID="LabelTimesLogged" runat="server" Text="Times logged" AssociatedControlID="TextBoxTimesLogged" />
        <asp:TextBox ID="TextBoxTimesLogged" runat="server" ReadOnly="true" />
      </asp:Panel>
      <asp:Panel ID="Panel3" runat="server">
        <asp:Label ID="LabelDescription" runat="server" Text="Description" AssociatedControlID="TextBoxDescription" />
        <asp:TextBox ID="TextBoxDescription" runat="server" TextMode="MultiLine" Rows="5" Columns="80" ReadOnly="true" />
        <asp:Label ID="LabelADM" runat="server" Text="Admin note" AssociatedControlID="TextBoxAdmNote" />
        <asp:TextBox ID="TextBoxAdmNote" runat="server" ReadOnly="true" />
      </asp:Panel>
    </asp:Panel>
    <asp:Panel ID="PanelInternet" runat="server">
      <asp:Label ID="LabelInternetInfo" runat="server" Text="binerdz.com" />
      <div id="DivMicrosoft" runat="server"></div>
    </asp:Panel>
    <asp:Panel ID="PanelRelatedInfo" runat="server">
      <asp:Label ID="LabelRelatedInfo" runat="server" Text="answers.microsoft.com" />
      <div id="DivInternet" runat="server"></div>
    </asp:Panel>
    <asp:Panel ID="PanelGoogle" runat="server">
      <asp:Label ID="LabelGoogle" runat="server" Text="Google" />
      <div id="DivGoogle" runat="server"></div>
    </asp:Panel>
    <asp:Panel ID="PanelBottom" runat="server">
      <asp:Label ID="LabelIgnore" runat="server" Text="Ignore until (YYYY-MM-DD)" AssociatedControlID="TextBoxIgnoreUntil" />
      <asp:TextBox ID="TextBoxIgnoreUntil" runat="server" />
      <asp:Button ID="ButtonIgnore" runat="server" Text="Ignore" OnClick="ButtonIgnore_Click" />
      <asp:Button ID="ButtonHistory" runat="server" Text="History" OnClick="ButtonHistory_Click" OnCommand="ButtonHistory_Command" />
    </asp:Panel>
    <asp:Panel ID="Panel4" runat="server" /><asp:Panel ID="Panel5" runat="server" />
  </form>
</body>
</html>
