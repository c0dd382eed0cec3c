<%@ Page language="c#" AutoEventWireup="false" Inherits="DetalleBike.TWebForm3" %>
<HTML>
  <HEAD>
    <title>Bike Detail</title>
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
      <asp:Label id="Label1" runat="server">Bike Detail</asp:Label><br>
      Tagged Dealer <asp:Label id="lbTaggedDealer" runat="server"></asp:Label><br>
      <asp:Panel id="pnlSeguimiento" runat="server"></asp:Panel>
      <asp:Panel id="pnlContSeg" runat="server"></asp:Panel>
      Model <asp:Label id="lblModel" runat="server"></asp:Label><br>
      Color <asp:Label id="lblColor" runat="server"></asp:Label><br>
      Wheel <asp:Label id="lblWheel" runat="server"></asp:Label><br>
      Security System <asp:Label id="lblSecuritySystem" runat="server"></asp:Label><br>
      VIN <asp:Label id="lblVin" runat="server"></asp:Label><br>
      FO# <asp:Label id="lblFO" runat="server"></asp:Label><br>
      Family <asp:Label id="lblFamily" runat="server"></asp:Label><br>
      Status <asp:Label id="lblStatus" runat="server"></asp:Label><br>
      HDMCtoHDMInvoice# <asp:Label id="lblInvoiceNumber" runat="server"></asp:Label><br>
      Invoice Date <asp:Label id="lblInvoiceDate" runat="server"></asp:Label><br>
      Bike Value (USD) <asp:Label id="lblBikeValue" runat="server"></asp:Label><br>
      Invoice Due Date <asp:Label id="lblInvoiceDueDate" runat="server"></asp:Label><br>
      Bike Status <asp:Label id="lblBikeStatus" runat="server"></asp:Label><br>
      Forwarder Control Number <asp:Label id="lblForwarderControlNumber" runat="server"></asp:Label><br>
      Pedimento # <asp:Label id="lblPedimento" runat="server"></asp:Label><br>
      Forwarder Location <asp:Label id="lblForwarderLocation" runat="server"></asp:Label><br>
      Importing dealer <asp:Label id="lblImportingDealer" runat="server"></asp:Label><br>
      Mexican Freight Bill <asp:Label id="lblMexicanFreightBill" runat="server"></asp:Label><br>
      Date received at border <asp:Label id="lblDateReceivedAtBorder" runat="server"></asp:Label><br>
      Status received at border <asp:Label id="lblStatusReceivedAtBorder" runat="server"></asp:Label><br>
      Date Crossed into Mexico <asp:Label id="lblDateCrossIntoMexico" runat="server"></asp:Label><br>
      Customs Realease Date <asp:Label id="lblCustomsReleaseDate" runat="server"></asp:Label><br>
      Status Shipped from mexican border <asp:Label id="lblStatusShippedFromMexicanBorder" runat="server"></asp:Label><br>
      Date Received by dealer <asp:Label id="lblDateReceivedBuDealer" runat="server"></asp:Label><br>
      Status Received by dealer <asp:Label id="lblStatusReceivedByDealer" runat="server"></asp:Label><br>
      Year <asp:Label id="lblYear" runat="server"></asp:Label><br>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Label id="Label3" runat="server"></asp:Label><br>
      Date Shipped from mexican border <asp:Label id="lblDateShippedFromMB" runat="server"></asp:Label><br>
      Planned Build Date <asp:Label id="lblPlannedBuildDate" runat="server"></asp:Label><br>
      Comments received at border <asp:Label id="lblCommentsReceivedAtBorder" runat="server"></asp:Label><br>
      Comments Shipped from mexican border <asp:Label id="lblCommentsShippedFromMexicanBorder" runat="server"></asp:Label><br>
      Comments Received By Dealer <asp:Label id="lblCommentsReceivedByDealer" runat="server"></asp:Label><br>
      Ordering Dealer <asp:Label id="lbOrderingDealer1" runat="server"></asp:Label><br>
      Date Sold by dealer <asp:Label id="lblDateSold" runat="server"></asp:Label><br>
      Status Sold by dealer <asp:Label id="lblStatusSold" runat="server"></asp:Label><br>
      Comments Selling <asp:Label id="lblCommentsSold" runat="server"></asp:Label><br>
    </form>
  </body>
</HTML>
