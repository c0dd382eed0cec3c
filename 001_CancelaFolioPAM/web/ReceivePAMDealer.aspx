<%@ Page language="c#" AutoEventWireup="false" Inherits="ReceivePAMDealer.TWebForm7" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Receive Shipment</title>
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
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Receive Shipment</asp:Label><br>
      <asp:Panel id="Pa_Filtro" runat="server">
        <asp:DropDownList id="cmbInvoice" runat="server" AutoPostBack="True"></asp:DropDownList><br>
        <asp:TextBox id="TBVIN" runat="server"></asp:TextBox><br>
        Pedimento <asp:Label id="lbPedimento" runat="server"></asp:Label><br>
        Dealer <asp:Label id="lbDealer" runat="server"></asp:Label><br>
      </asp:Panel><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
      <tms:AdvWebGrid id="GrEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrEncabezadoEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="DynGrid21" runat="server">
        <Columns>
          <tms:GridColumn FieldName="OrderNumber" Header="Order Number"></tms:GridColumn>
          <tms:GridColumn FieldName="PartNumber" Header="Part Number"></tms:GridColumn>
          <tms:GridColumn FieldName="Description" Header="Description"></tms:GridColumn>
          <tms:GridColumn FieldName="QuantityExpected" Header="Quantity Received" Editable="True"></tms:GridColumn>
          <tms:GridColumn FieldName="QuantityExpected" Header="Quantity Expected"></tms:GridColumn>
          <tms:GridColumn FieldName="pedimento" Header="Pedimento"></tms:GridColumn>
          <tms:GridColumn FieldName="orderingdealer" Header="Dealer"></tms:GridColumn>
          <tms:GridColumn FieldName="QuantityDamaged" Header="Quantity Damaged" Editable="True"></tms:GridColumn>
          <tms:GridColumn FieldName="LineItemNumber" Header="Line"></tms:GridColumn>
        </Columns>
      </tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrDiferencias" runat="server"></tms:AdvWebGrid><br>
      <asp:Label id="lbAviso" runat="server" Visible="False"></asp:Label><br>
      <asp:Button id="btBack" runat="server" Visible="False" Text="Back"></asp:Button><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Receive"></asp:Button><br>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
      <asp:Label id="lbPDF" runat="server"></asp:Label><br>
      <asp:TextBox id="tbAviso" runat="server" Visible="False" TextMode="MultiLine" Rows="3" Columns="60" Text="The quantity received does not match the quantity expected. Please check."></asp:TextBox><br>
      <asp:Button id="btBackEntregado" runat="server" Visible="False" Text="Back"></asp:Button><br>
    </form>
  </body>
</HTML>
