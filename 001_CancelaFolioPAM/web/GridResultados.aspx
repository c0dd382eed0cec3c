<%@ Page language="c#" AutoEventWireup="false" Inherits="GridResultados.TWebForm6" %>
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
      <asp:LinkButton id="lnShipment" runat="server">Shipment Information</asp:LinkButton><br>
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Report</asp:Label><br>
      <asp:ImageButton id="ImageButton1" runat="server" AlternateText="Excel"></asp:ImageButton><br>
      <asp:Button id="Button2" runat="server" Text="Export to Excel"></asp:Button><br>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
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
      <asp:DataGrid id="DGResultado2" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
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
      <asp:DataGrid id="DGResultado3" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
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
      <asp:DataGrid id="DGResultado4" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
        <Columns>
          <asp:BoundColumn DataField="Import Control" HeaderText="Import Control" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="F/O #" HeaderText="F/O #" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="Date Shipped from Mexican Border" HeaderText="Date Shipped from Mexican Border" SortExpression="ORDER BY 12"></asp:BoundColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 8"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <tms:AdvWebGrid id="GrBikesInUSWarehouse" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrRequestedBikesInProcess" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrBikesInTransitToDealers" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DGResultado5" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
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
      <tms:AdvWebGrid id="GrBikesDeiveredToDealers" runat="server" Visible="False"></tms:AdvWebGrid><br>
      <asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="True" AllowPaging="True" AllowSorting="True" Visible="False"></asp:DataGrid><br>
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
      <asp:DataGrid id="DGResultado6" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" Visible="False">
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
      <tms:AdvWebGrid id="GrSoldBikes" runat="server" Visible="False"></tms:AdvWebGrid><br>
    </form>
  </body>
</HTML>
