<%@ Page language="c#" AutoEventWireup="false" Inherits="DetallePAM.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Part Number Detail</title>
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
      <asp:Label id="Label1" runat="server">Part Number Detail</asp:Label><br>
      Ordering Dealer <asp:Label id="lbOrderingDealer1" runat="server"></asp:Label><br>
      Model <asp:Label id="lblModel" runat="server"></asp:Label><br>
      Profit Center <asp:Label id="lblProfitCenter" runat="server"></asp:Label><br>
      Product Group <asp:Label id="lblProductGroup" runat="server"></asp:Label><br>
      Sales Class <asp:Label id="lblSalesClass" runat="server"></asp:Label><br>
      HDMCtoHDMInvoice# <asp:Label id="lblInvoiceNumber" runat="server"></asp:Label><br>
      Invoice Date <asp:Label id="lblInvoiceDate" runat="server"></asp:Label><br>
      Unit Price <asp:Label id="lblBikeValue" runat="server"></asp:Label><br>
      Invoice Due Date <asp:Label id="lblInvoiceDueDate" runat="server"></asp:Label><br>
      Bike Status <asp:Label id="lblBikeStatus" runat="server"></asp:Label><br>
      Pedimento # <asp:Label id="lblPedimento" runat="server"></asp:Label><br>
      Importing dealer <asp:Label id="lblImportingDealer" runat="server"></asp:Label><br>
      Mexican Freight Bill <asp:Label id="lblMexicanFreightBill" runat="server"></asp:Label><br>
      Invoice Line Number <asp:Label id="Label3" runat="server"></asp:Label><br>
      Order Number <asp:Label id="Label4" runat="server"></asp:Label><br>
      Customer PO Number <asp:Label id="Label5" runat="server"></asp:Label><br>
      Forwarder Control Number <asp:Label id="Label6" runat="server"></asp:Label><br>
      Value of Merchandise Imported <asp:Label id="Label7" runat="server"></asp:Label><br>
      DTA <asp:Label id="Label8" runat="server"></asp:Label><br>
      Import Duty <asp:Label id="Label9" runat="server"></asp:Label><br>
      IVA <asp:Label id="Label10" runat="server"></asp:Label><br>
      Description <asp:Label id="lblProductDecription" runat="server"></asp:Label><br>
      <asp:Button id="btBack" runat="server" Text="Back"></asp:Button><br>
    </form>
  </body>
</HTML>
