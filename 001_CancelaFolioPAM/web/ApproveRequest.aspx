<%@ Page language="c#" AutoEventWireup="false" Inherits="ApproveRequest.TWebForm4" %>
<HTML>
  <HEAD>
    <title>Order Status</title>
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
      <asp:Label id="Label1" runat="server">Order Status</asp:Label><br>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
        <Columns>
          <asp:BoundColumn DataField="Ordering Dealer" HeaderText="Ordering Dealer" SortExpression="ORDER BY 1"></asp:BoundColumn>
          <asp:BoundColumn DataField="Family" HeaderText="Family" SortExpression="ORDER BY 2"></asp:BoundColumn>
          <asp:BoundColumn DataField="Year" HeaderText="Year" SortExpression="ORDER BY 3"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model" SortExpression="ORDER BY 4"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color" SortExpression="ORDER BY 5"></asp:BoundColumn>
          <asp:BoundColumn DataField="Approved" HeaderText="Approved" SortExpression="ORDER BY 13"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel" SortExpression="ORDER BY 7"></asp:BoundColumn>
          <asp:BoundColumn DataField="Security System" HeaderText="Security System" SortExpression="ORDER BY 8"></asp:BoundColumn>
          <asp:BoundColumn DataField="F/O #" HeaderText="F/O #" SortExpression="ORDER BY 9"></asp:BoundColumn>
          <asp:ButtonColumn Text="Approve" CommandName="Approve"></asp:ButtonColumn>
          <asp:ButtonColumn Text="Not Approve" CommandName="NotApprove"></asp:ButtonColumn>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
          <asp:BoundColumn DataField="VIN #" HeaderText="VIN #" SortExpression="ORDER BY 6"></asp:BoundColumn>
          <asp:BoundColumn DataField="Empresa" HeaderText="Empresa" SortExpression="ORDER BY 10"></asp:BoundColumn>
          <asp:BoundColumn DataField="Pedido" HeaderText="Pedido" SortExpression="ORDER BY 11"></asp:BoundColumn>
          <asp:BoundColumn DataField="AñoPed" HeaderText="AñoPed" SortExpression="ORDER BY 12"></asp:BoundColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:Label id="lbConfirma" runat="server" Visible="False"></asp:Label><br>
      <asp:Button id="BtOK" runat="server" Visible="False" Text="OK"></asp:Button><br>
      <asp:DataGrid id="dgConfirma" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
    </form>
  </body>
</HTML>
