<%@ Page language="c#" AutoEventWireup="false" Inherits="ShipmentStatusResultados.TWebForm7" %>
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
      <asp:Label id="Label11" runat="server"></asp:Label><br>
      <asp:DataGrid id="DGShipmentStatus" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceivedAtUSBorder" HeaderText="QuantityReceivedAtUSBorder" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityShippedFromMexicanBorder" HeaderText="QuantityShippedFromMexicanBorder" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityInSplitStatus" HeaderText="QuantityInSplitStatus" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReturnedToACE" HeaderText="QuantityReturnedToACE" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceivedAtDealer" HeaderText="QuantityReceivedAtDealer" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasure" HeaderText="UnitOfMeasure" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedToUSBorder" HeaderText="DateShippedToUSBorder" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedAtUSWarehouse" HeaderText="DateReceivedAtUSWarehouse" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInspectedAtUSWarehouse" HeaderText="DateInspectedAtUSWarehouse" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromMexicanBorder" HeaderText="DateShippedFromMexicanBorder" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedByDealer" HeaderText="DateReceivedByDealer" SortExpression="ORDER BY 18"></asp:BoundColumn>
          <asp:BoundColumn DataField="POD" HeaderText="POD" SortExpression="ORDER BY 19"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:Label id="Label1" runat="server" Visible="False">ASN quantity against quantity received at US border</asp:Label><br>
      <asp:DataGrid id="DGDiferencias1" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="Label6" runat="server" Visible="False">Quantity received at US border against quantity shipped from Mexican border</asp:Label><br>
      <asp:DataGrid id="DGDiferencias2" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="Label7" runat="server" Visible="False">Quantity shipped from Mexican border against quantity received by dealer</asp:Label><br>
      <asp:DataGrid id="DGDiferencias3" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Button id="Button2" runat="server" Text="Export to Excel"></asp:Button><br>
      <asp:Label id="lbDiscrepancies" runat="server">Differences in Quantities</asp:Label><br>
      <asp:DataGrid id="DGShipmentStatusDealer" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceivedAtUSBorder" HeaderText="QuantityReceivedAtUSBorder" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityShippedFromMexicanBorder" HeaderText="QuantityShippedFromMexicanBorder" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityInSplitStatus" HeaderText="QuantityInSplitStatus" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReturnedToACE" HeaderText="QuantityReturnedToACE" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceivedAtDealer" HeaderText="QuantityReceivedAtDealer" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasure" HeaderText="UnitOfMeasure" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedToUSBorder" HeaderText="DateShippedToUSBorder" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedAtUSWarehouse" HeaderText="DateReceivedAtUSWarehouse" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInspectedAtUSWarehouse" HeaderText="DateInspectedAtUSWarehouse" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromMexicanBorder" HeaderText="DateShippedFromMexicanBorder" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedByDealer" HeaderText="DateReceivedByDealer" SortExpression="ORDER BY 18"></asp:BoundColumn>
          <asp:BoundColumn DataField="POD" HeaderText="POD" SortExpression="ORDER BY 19"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:Button id="btBack" runat="server" Text="Back"></asp:Button><br>
    </form>
  </body>
</HTML>
