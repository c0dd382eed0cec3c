<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm4.TWebForm4" %>
<HTML>
  <HEAD>
    <title>Request a Bike</title>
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
      <asp:Label id="Label1" runat="server">Bikes Available</asp:Label><br>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="True"></asp:DataGrid><br>
      <asp:Button id="BtOK" runat="server" Visible="False" Text="OK"></asp:Button><br>
      <asp:Button id="BtCancel" runat="server" Visible="False" Text="Cancel"></asp:Button><br>
      <asp:DataGrid id="dgConfirma" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="lbConfirma1" runat="server" Visible="False">Please confirm your request for this bike:</asp:Label><br>
      <asp:Label id="lbConfirma2" runat="server" Visible="False">Press OK to send the request.</asp:Label><br>
      <asp:DataGrid id="dgResultados2" runat="server" AutoGenerateColumns="False" AllowSorting="True">
        <Columns>
          <asp:ButtonColumn Text="Request" CommandName="Select"></asp:ButtonColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN" HeaderText="VIN" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="SecuritySystem" HeaderText="SecuritySystem" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInWarehouse" HeaderText="DateInWarehouse" SortExpression="ORDER BY 9"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
    </form>
  </body>
</HTML>
