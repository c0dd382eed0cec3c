<%@ Page language="c#" AutoEventWireup="false" Inherits="SwapOption.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Swap</title>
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
      <asp:Label id="Label1" runat="server">Swap</asp:Label><br>
      <asp:DataGrid id="dgResultados2" runat="server" AutoGenerateColumns="False" AllowSorting="True">
        <Columns>
          <asp:ButtonColumn DataTextField="Swap" CommandName="Swap"></asp:ButtonColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN" HeaderText="VIN" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="SecuritySystem" HeaderText="SecuritySystem" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateReceivedByDealer" HeaderText="DateReceivedByDealer" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN" HeaderText="VIN" Visible="False"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="True"></asp:DataGrid><br>
      <asp:Label id="lbConfirma1" runat="server" Visible="False">Swap this bike to the dealer:</asp:Label><br>
      <asp:DataGrid id="dgConfirma" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:Label id="lbConfirma2" runat="server" Visible="False">Press OK to confirm the swap.</asp:Label><br>
      <asp:Button id="BtOK" runat="server" Visible="False" Text="OK"></asp:Button><br>
      <asp:Button id="BtCancel" runat="server" Visible="False" Text="Cancel"></asp:Button><br>
      <asp:DropDownList id="cmb_Dealer" runat="server" Visible="False"></asp:DropDownList><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
      <asp:DataGrid id="DGResultado3" runat="server" AutoGenerateColumns="True" AllowSorting="True" Visible="False"></asp:DataGrid><br>
    </form>
  </body>
</HTML>
