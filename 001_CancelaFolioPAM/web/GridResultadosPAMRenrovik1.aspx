<%@ Page language="c#" AutoEventWireup="false" Culture="es-MX" Inherits="GridResultadosPAMRenrovik1.TWebForm6" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Results</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="lblUser1" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:Label id="lblUser" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server">WCM Status</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton9" runat="server">LinkButton9</asp:LinkButton><br>
      <asp:LinkButton id="lnStatus" runat="server">Order Status</asp:LinkButton><br>
      <asp:LinkButton id="lnReporting" runat="server">Reporting</asp:LinkButton><br>
      <asp:LinkButton id="lnDealers" runat="server">All Dealers</asp:LinkButton><br>
      <asp:LinkButton id="lnShipment" runat="server">PAM in Transit to Dealer</asp:LinkButton><br>
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:Label id="Label11" runat="server"></asp:Label><br>
      <asp:ImageButton id="ImageButton1" runat="server" AlternateText="Excel"></asp:ImageButton><br>
      <asp:Button id="Button2" runat="server" Text="Export to Excel"></asp:Button><br>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Planned Build Date" HeaderText="Planned Build Date" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 6"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado2" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Invoice Number" HeaderText="Invoice Number" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date In Warehouse" HeaderText="Date In Warehouse" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="Days In Warehouse" HeaderText="Days In Warehouse" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 6"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado3" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Import Control" HeaderText="Import Control" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Tagged Dealer" HeaderText="Tagged Dealer" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="F/O #" HeaderText="F/O #" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date In Warehouse" HeaderText="Date In Warehouse" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 8"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:Button id="Button1" runat="server" Text="Refresh"></asp:Button><br>
      <tms:AdvWebGrid id="GrBikesInTransitToUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGResultado4" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Import Control" HeaderText="Import Control" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="F/O #" HeaderText="F/O #" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Shipped from Mexican Border" HeaderText="Date Shipped from Mexican Border" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 7"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <tms:AdvWebGrid id="GrBikesInUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrRequestedBikesInProcess" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrBikesInTransitToDealers" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGResultado5" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Warehouse Withdrawal Date" HeaderText="Warehouse Withdrawal Date" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Customs Release Date" HeaderText="Customs Release Date" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Received By Dealer" HeaderText="Date Received By Dealer" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Sold By Dealer" HeaderText="Date Sold By Dealer" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:LinkButton id="LinkButton3" runat="server">LinkButton3</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton4" runat="server">LinkButton4</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton5" runat="server">LinkButton5</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton6" runat="server">LinkButton6</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton7" runat="server">LinkButton7</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton8" runat="server">LinkButton8</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton10" runat="server">LinkButton10</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton11" runat="server">LinkButton11</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton12" runat="server">LinkButton12</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton13" runat="server">LinkButton13</asp:LinkButton><br>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Label id="Label3" runat="server"></asp:Label><br>
      <asp:Label id="Label4" runat="server"></asp:Label><br>
      <asp:Label id="Label5" runat="server"></asp:Label><br>
      <asp:DataGrid id="DGResultado6" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Warehouse Withdrawal Date" HeaderText="Warehouse Withdrawal Date" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Customs Release Date" HeaderText="Customs Release Date" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Received By Dealer" HeaderText="Date Received By Dealer" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Sold By Dealer" HeaderText="Date Sold By Dealer" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado7" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShipped" HeaderText="DateShipped" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="CountryOfOrigin" HeaderText="CountryOfOrigin" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado8" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="CountryOfOrigin" HeaderText="CountryOfOrigin" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="DiasHabilesInWH" HeaderText="DiasHabilesInWH" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado9" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="CountryOfOrigin" HeaderText="CountryOfOrigin" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceived" HeaderText="QuantityReceived" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasurment" HeaderText="UnitOfMeasurment" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInspected" HeaderText="DateInspected" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="DiasHabilesInWH" HeaderText="DiasHabilesInWH" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 19"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 20"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 21"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado10" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="CountryOfOrigin" HeaderText="CountryOfOrigin" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceived" HeaderText="QuantityReceived" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasurment" HeaderText="UnitOfMeasurment" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInspected" HeaderText="DateInspected" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantitySplit" HeaderText="QuantitySplit" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="WeekReceived" HeaderText="WeekReceived" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:BoundColumn DataField="DayReceived" HeaderText="DayReceived" SortExpression="ORDER BY 18"></asp:BoundColumn>
          <asp:BoundColumn DataField="YearReceived" HeaderText="YearReceived" SortExpression="ORDER BY 19"></asp:BoundColumn>
          <asp:BoundColumn DataField="FHIHTSCode" HeaderText="FHIHTSCode" SortExpression="ORDER BY 20"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitPrice" HeaderText="UnitPrice" SortExpression="ORDER BY 21"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="ExtendedPrice" HeaderText="ExtendedPrice" SortExpression="ORDER BY 22"></asp:BoundColumn>
          <asp:BoundColumn DataField="ReasonForSplit" HeaderText="ReasonForSplit" SortExpression="ORDER BY 23"></asp:BoundColumn>
          <asp:BoundColumn DataField="WeekShipped" HeaderText="WeekShipped" SortExpression="ORDER BY 24"></asp:BoundColumn>
          <asp:BoundColumn DataField="YearShipped" HeaderText="YearShipped" SortExpression="ORDER BY 25"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShipped" HeaderText="DateShipped" SortExpression="ORDER BY 26"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 30"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 31"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado11" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="ImportControlNo" HeaderText="ImportControlNo" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="ASNQuantity" HeaderText="ASNQuantity" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityShippedFromMexicanBorder" HeaderText="QuantityShippedFromMexicanBorder" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasurement" HeaderText="UnitOfMeasurement" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromMexicanBorder" HeaderText="DateShippedFromMexicanBorder" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomsReleaseDate" HeaderText="CustomsReleaseDate" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado12" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityShippedFromMexicanBorder" HeaderText="QuantityShippedFromMexicanBorder" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="crd" HeaderText="crd" SortExpression="ORDER BY 12" DataFormatString="{0:yyyyMMdd}"></asp:BoundColumn>
          <asp:BoundColumn DataField="drd" HeaderText="drd" SortExpression="ORDER BY 13" DataFormatString="{0:yyyyMMdd}"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityReceivedAtDealer" HeaderText="QuantityReceivedAtDealer" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasurement" HeaderText="UnitOfMeasurement" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomsReleaseDate" HeaderText="CustomsReleaseDate" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="CantidadDañada" HeaderText="CantidadDañada" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedByDealer" HeaderText="DateReceivedByDealer" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 15"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 16"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 17"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado13" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Description" HeaderText="Description" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="QuantityShippedFromUSWarehouse" HeaderText="QuantityShippedFromUSWarehouse" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="UnitOfMeasure" HeaderText="UnitOfMeasure" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromUSWarehouse" HeaderText="DateShippedFromUSWarehouse" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Carrier" HeaderText="Carrier" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Pronumber" HeaderText="Pronumber" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="SalesClass" HeaderText="SalesClass" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="PartNumber" HeaderText="PartNumber" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProfitCenter" HeaderText="ProfitCenter" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 14"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="PartNumber"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado14" runat="server" AutoGenerateColumns="True" AllowSorting="True" Visible="False"></asp:DataGrid><br>
      <tms:AdvWebGrid id="GrPamInTransitToWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPamInUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGResultado15" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShipped" HeaderText="DateShipped" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 9"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado16" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="DiasHabilesInWH" HeaderText="DiasHabilesInWH" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="ControlFH" HeaderText="ControlFH" SortExpression="ORDER BY 13"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado17" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="DiasHabilesInWH" HeaderText="DiasHabilesInWH" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInspected" HeaderText="DateInspected" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="ControlFH" HeaderText="ControlFH" SortExpression="ORDER BY 14"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado18" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETABorder" HeaderText="ETABorder" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceived" HeaderText="DateReceived" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="DaysInWarehouse" HeaderText="DaysInWarehouse" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="DiasHabilesInWH" HeaderText="DiasHabilesInWH"></asp:BoundColumn>
          <asp:BoundColumn DataField="WeekReceived" HeaderText="WeekReceived"></asp:BoundColumn>
          <asp:BoundColumn DataField="DayReceived" HeaderText="DayReceived"></asp:BoundColumn>
          <asp:BoundColumn DataField="YearReceived" HeaderText="YearReceived"></asp:BoundColumn>
          <asp:BoundColumn DataField="WeekShipped" HeaderText="WeekShipped"></asp:BoundColumn>
          <asp:BoundColumn DataField="YearShipped" HeaderText="YearShipped"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShipped" HeaderText="DateShipped"></asp:BoundColumn>
          <asp:BoundColumn DataField="ControlFH" HeaderText="ControlFH"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado19" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="ImportControlNo" HeaderText="ImportControlNo" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromMexicanBorder" HeaderText="DateShippedFromMexicanBorder" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomsReleaseDate" HeaderText="CustomsReleaseDate" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="ETADealer" HeaderText="ETADealer" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="zETAdealer" HeaderText="zETAdealer" SortExpression="ORDER BY 12" DataFormatString="{0:d}"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <tms:AdvWebGrid id="GrPamInTransitToWarehouseG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGDiscrepancias" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="lbDiscrepancies" runat="server" Visible="False">Differences in Quantities</asp:Label><br>
      <asp:DataGrid id="DGShipmentStatus" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:DataGrid id="DGDiferencias1" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:DataGrid id="DGDiferencias2" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:DataGrid id="DGDiferencias3" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="Label1" runat="server" Visible="False">Shortage / Overage</asp:Label><br>
      <asp:Label id="Label7" runat="server" Visible="False">Ordered quantity over 5000</asp:Label><br>
      <asp:Label id="Label6" runat="server" Visible="False">Ordered quantity over 5000</asp:Label><br>
      <asp:DataGrid id="DGResultado20" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMCInvoiceNumber" HeaderText="HDMCInvoiceNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateShippedFromUSWarehouse" HeaderText="DateShippedFromUSWarehouse" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 6"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <tms:AdvWebGrid id="GrPamInUSWarehouseG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMInspectedInUSWarehouseG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMInspectedInUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrSplitPAMInUSWarehouseG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrSplitPAMInUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMInTransitToDealer" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMInTransitToDealerG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMDeliveredToDealerG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMDeliveredToDealer" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMReturnedToACEG" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPAMReturnedToACE" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGResultado21" runat="server" AutoGenerateColumns="False" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="OrderingDealer" HeaderText="OrderingDealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="OrderNumber" HeaderText="OrderNumber" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomerPONumber" HeaderText="CustomerPONumber" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="CustomsReleaseDate" HeaderText="CustomsReleaseDate" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedByDealer" HeaderText="DateReceivedByDealer" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="CantidadDañada" HeaderText="CantidadDañada" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="POD" HeaderText="POD" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="ProductValue" HeaderText="ProductValue" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="ControlFH" HeaderText="ControlFH" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="HDMC" HeaderText="HDMC" SortExpression="ORDER BY 12"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <tms:AdvWebGrid id="GrPAM1" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrBikesDeiveredToDealers" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrSoldBikes" runat="server" Visible="False"></tms:AdvWebGrid><br>
    </form>
  </body>
</HTML>
