<%@ Page language="c#" AutoEventWireup="false" Inherits="Selling.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Selling</title>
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
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Bikes Sold by Dealer</asp:Label><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Save"></asp:Button><br>
      Comments <asp:TextBox id="tbCommentsShipped" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox><br>
      VIN # <asp:DropDownList id="cmbVIN" runat="server" AutoPostBack="True"></asp:DropDownList><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
