<%@ Page language="c#" AutoEventWireup="false" Inherits="CausasRetraso.TWebForm8" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Delay Causes</title>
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
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton3" runat="server"></asp:LinkButton><br>
      <asp:LinkButton id="sGrupoUsuarios" runat="server"></asp:LinkButton><br>
      <asp:Label id="lbOpcion" runat="server">Delay Causes</asp:Label><br>
      <asp:Label id="lbAviso" runat="server"></asp:Label><br>
      <asp:ImageButton id="ImageButton3" runat="server" AlternateText="Save"></asp:ImageButton><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:ImageButton id="ImageButton1" runat="server" AlternateText="Save"></asp:ImageButton><br>
      <asp:Panel id="PnBackForward" runat="server"></asp:Panel>
      <asp:Button id="Button2" runat="server" Text="OK"></asp:Button><br>
      <asp:Label id="lbFolio" runat="server"></asp:Label><br>
      <tms:AdvWebGrid id="DynGrid21" runat="server">
        <Columns>
          <tms:GridColumn FieldName="CausaDeRetraso" Header="Delay Cause" Editable="True"></tms:GridColumn>
          <tms:GridColumn FieldName="OrderingDealer" Header="Ordering Dealer"></tms:GridColumn>
          <tms:GridColumn FieldName="HDMCInvoiceNumber" Header="HDMC Invoice Number"></tms:GridColumn>
          <tms:GridColumn FieldName="ETABorder" Header="ETA Border"></tms:GridColumn>
          <tms:GridColumn FieldName="DateReceived" Header="Date Received"></tms:GridColumn>
          <tms:GridColumn FieldName="DaysInWarehouse" Header="Days In Warehouse"></tms:GridColumn>
          <tms:GridColumn FieldName="DateInspected" Header="Date Inspected"></tms:GridColumn>
          <tms:GridColumn FieldName="DCausaDeRetraso" Header="Delay Cause Description"></tms:GridColumn>
          <tms:GridColumn FieldName="anoasn" Header="ASN Year"></tms:GridColumn>
          <tms:GridColumn FieldName="folioasn" Header="ASN Folio"></tms:GridColumn>
          <tms:GridColumn FieldName="ProductValue" Header="Product Value"></tms:GridColumn>
          <tms:GridColumn FieldName="ControlFH" Header="Control FH"></tms:GridColumn>
        </Columns>
      </tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrEncabezadoEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPickList" runat="server"></tms:AdvWebGrid><br>
    </form>
  </body>
</HTML>
