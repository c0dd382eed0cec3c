<%@ Page language="c#" AutoEventWireup="false" Inherits="ShipmentStatus.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Shipment Status</title>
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
      <asp:LinkButton id="lnShipment" runat="server">PAM in Transit to Dealer</asp:LinkButton><br>
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">Motorcycles</asp:LinkButton><br>
      <asp:LinkButton id="btChangePassword" runat="server" Visible="False">Change Password</asp:LinkButton><br>
      <asp:LinkButton id="btMail" runat="server" Visible="False">Suggestions</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Panel id="Pa_Filtro" runat="server">
        Order Number <asp:TextBox id="tbOrderNumber" runat="server"></asp:TextBox><br>
        Customer PO starts with <asp:TextBox id="tbCOStarts" runat="server"></asp:TextBox><br>
        HDMC Invoice <asp:TextBox id="tbHDMCInvoice" runat="server"></asp:TextBox><br>
        Customer PO contains <asp:TextBox id="tbCOContains" runat="server"></asp:TextBox><br>
      </asp:Panel><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Shipment Status"></asp:Button><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:Button id="btExcel" runat="server" Text="Excel"></asp:Button><br>
      <asp:Image id="Im_Rep1" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep1" runat="server" Visible="False">PAM in transit to Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep2" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep2" runat="server" Visible="False">Bikes In US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep3" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep3" runat="server" Visible="False">PAM Inspected in US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep4" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep4" runat="server" Visible="False">Split PAM in US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep5" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep5" runat="server" Visible="False">PAM in transit to dealer</asp:LinkButton><br>
      <asp:Image id="imBikesAtStore" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesAtStore" runat="server" Visible="False">PAM delivered to dealer</asp:LinkButton><br>
      <asp:Image id="imBikesSold" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesSold" runat="server" Visible="False">PAM returned to ACE</asp:LinkButton><br>
      <asp:Image id="Im_Rep6" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_BikeStatus" runat="server" Visible="False">Shipment Status</asp:LinkButton><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
