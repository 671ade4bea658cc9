<%@ Control Language="C#" AutoEventWireup="true" Inherits="cyvatro.net.WebUserControlMainTop" %>
<%-- The header of every page: the product label and the menu. Each entry's CommandName is the
     number that DoClick handles for it. --%>
<asp:Panel ID="PanelCenter" runat="server" CssClass="MainTop">
  <asp:Label ID="LabelProductName" runat="server" />
  <asp:Button ID="Button1" runat="server" Text="Messages" CommandName="1" OnCommand="DoClick" CausesValidation="false" />
  <div>
    <asp:LinkButton ID="MonitorOption" runat="server" Text="Monitor overview" CommandName="2" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="AvailabilityReport" runat="server" Text="Availability" CommandName="3" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="StorageCapacityPlanning" runat="server" Text="Storage capacity" CausesValidation="false" />
  </div>
  <div>
    <asp:LinkButton ID="ModuleATBatchjobs" runat="server" Text="ATBatchjobs" CommandName="311" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleCluster" runat="server" Text="Cluster" CommandName="312" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleDatabase" runat="server" Text="Database" CommandName="313" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleDiskSpace" runat="server" Text="DiskSpace" CommandName="314" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleDFS" runat="server" Text="DFS" CommandName="315" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleEventLog" runat="server" Text="EventLog" CommandName="321" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleGlobalHealth" runat="server" Text="GlobalHealth" CommandName="322" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleHTTPContentCheck" runat="server" Text="HTTPContentCheck" CommandName="323" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleLogfiles" runat="server" Text="Logfiles" CommandName="324" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleNetLogonReplication" runat="server" Text="NetLogonReplication" CommandName="331" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModulePing" runat="server" Text="Ping" CommandName="332" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModulePrintServers" runat="server" Text="PrintServers" CommandName="333" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleProcessChecker" runat="server" Text="ProcessChecker" CommandName="334" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleServicesDevices" runat="server" Text="ServicesDevices" CommandName="335" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleTaskScheduler" runat="server" Text="TaskScheduler" CommandName="336" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleTCPServicesChecker" runat="server" Text="TCPServicesChecker" CommandName="337" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleTimeDifference" runat="server" Text="TimeDifference" CommandName="338" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleTNSPing" runat="server" Text="TNSPing" CommandName="339" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ModuleVMWareESX" runat="server" Text="VMWareESX" CausesValidation="false" />
    <asp:LinkButton ID="ModuleURLChecker" runat="server" Text="URLChecker" CommandName="340" OnCommand="DoClick" CausesValidation="false" />
  </div>
  <div>
    <asp:LinkButton ID="GlobalSettingsOption" runat="server" Text="Global settings" CommandName="41" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="AdministrativeNotesOption" runat="server" Text="Administrative notes" CommandName="42" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="IgnoreListOption" runat="server" Text="Ignore list" CommandName="43" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="UserSettingsOption" runat="server" Text="User settings" CommandName="45" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="ServicesConfig" runat="server" Text="Services configuration" CommandName="46" OnCommand="DoClick" CausesValidation="false" />
    <asp:LinkButton ID="LogoffOption" runat="server" Text="Log off" CommandName="5" OnCommand="DoClick" CausesValidation="false" />
  </div>
</asp:Panel>
