<%@ Page language="c#" AutoEventWireup="false" Inherits="ShipmentInformation.TWebForm6" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Shipment Information</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="lblUser1" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:Label id="lblUser" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server">WCM Status</asp:LinkButton><br>
      <asp:LinkButton id="lnStatus" runat="server">Order Status</asp:LinkButton><br>
      <asp:LinkButton id="lnReporting" runat="server">Reporting</asp:LinkButton><br>
      <asp:LinkButton id="lnDealers" runat="server">All Dealers</asp:LinkButton><br>
      <asp:LinkButton id="lnShipment" runat="server">Shipment Information</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Shipment Information</asp:Label><br>
      VIN # <asp:DropDownList id="cmbVIN" runat="server" AutoPostBack="True"></asp:DropDownList><br>
      Status shipped from mexican border <asp:TextBox id="tbStatusShipped" runat="server"></asp:TextBox><br>
      Comments shipped from mexican border <asp:TextBox id="tbCommentsShipped" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox><br>
      Date received by dealer <tms:DatePicker id="dpDateReceived" runat="server"></tms:DatePicker><br>
      Status received by dealer <asp:TextBox id="tbStatusReceived" runat="server"></asp:TextBox><br>
      Comments received by dealer <asp:TextBox id="tbCommentsReceived" runat="server" TextMode="MultiLine" Rows="3" Columns="50"></asp:TextBox><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Save"></asp:Button><br>
      <asp:Button id="btAditionalCapture" runat="server" Visible="False" Text="Save Bach Additional Data"></asp:Button><br>
      <asp:TextBox id="TBVIN" runat="server"></asp:TextBox><br>
      <asp:TextBox id="tbStatus" runat="server"></asp:TextBox><br>
      <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
      <asp:DropDownList id="cmb_Border" runat="server">
        <asp:ListItem>All</asp:ListItem>
        <asp:ListItem>Tijuana</asp:ListItem>
        <asp:ListItem>Nuevo Laredo</asp:ListItem>
      </asp:DropDownList><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
      <asp:Panel id="Panel6" runat="server"></asp:Panel>
      <asp:Panel id="Panel7" runat="server"></asp:Panel>
      <asp:Panel id="Panel8" runat="server"></asp:Panel>
      <asp:Panel id="Panel9" runat="server"></asp:Panel>
      <asp:Panel id="Panel10" runat="server"></asp:Panel>
      <asp:Panel id="Panel11" runat="server"></asp:Panel>
      <asp:Panel id="Panel12" runat="server"></asp:Panel>
      <asp:Panel id="Panel13" runat="server"></asp:Panel>
      <asp:Panel id="Panel14" runat="server"></asp:Panel>
      <asp:Panel id="Panel15" runat="server"></asp:Panel>
      <asp:Panel id="Panel16" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
