<%@ Page language="c#" AutoEventWireup="false" Inherits="CapturaTijuana.TWebForm7" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Additional Data</title>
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
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Additional Data</asp:Label><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      Tagged Dealer <asp:Label id="lbTaggedDealer" runat="server"></asp:Label><br>
      Model <asp:Label id="lblModel" runat="server"></asp:Label><br>
      Color <asp:Label id="lblColor" runat="server"></asp:Label><br>
      Wheel <asp:Label id="lblWheel" runat="server"></asp:Label><br>
      Security System <asp:Label id="lblSecuritySystem" runat="server"></asp:Label><br>
      VIN <asp:Label id="lblVin" runat="server"></asp:Label><br>
      FO# <asp:Label id="lblFO" runat="server"></asp:Label><br>
      Family <asp:Label id="lblFamily" runat="server"></asp:Label><br>
      Status <asp:Label id="lblStatus" runat="server"></asp:Label><br>
      Year <asp:Label id="lblYear" runat="server"></asp:Label><br>
      Importing dealer <asp:Label id="lblImportingDealer" runat="server"></asp:Label><br>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      Planned Build Date <asp:Label id="lblPlannedBuildDate" runat="server"></asp:Label><br>
      <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
      <asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList><br>
      VIN # <asp:DropDownList id="cmbVin" runat="server" AutoPostBack="True"></asp:DropDownList><br>
      Ordering Dealer <asp:Label id="lbOrderingDealer1" runat="server"></asp:Label><br>
      Invoice Number <asp:TextBox id="tbInvoiceNumber" runat="server"></asp:TextBox><br>
      Bike Value <asp:TextBox id="tbBikeValue" runat="server"></asp:TextBox><br>
      Pedimento Number <asp:TextBox id="tbPedimento" runat="server"></asp:TextBox><br>
      <asp:Label id="lbForwarderLocation" runat="server"></asp:Label><br>
      Mexican Freight Bill <asp:TextBox id="tbMexicanFreightBill" runat="server"></asp:TextBox><br>
      Date Crossed into Mexico <tms:DatePicker id="dpDateCrossedIntoMexico" runat="server"></tms:DatePicker><br>
      Customs Release Date <tms:DatePicker id="dpCustomsRealeseDate" runat="server"></tms:DatePicker><br>
      Date Shipped from Mexican Border <tms:DatePicker id="dpShippedFromMexicanBorder" runat="server"></tms:DatePicker><br>
      Invoice Date <asp:Label id="lblInvoiceDate" runat="server"></asp:Label><br>
      Invoice Due Date <asp:Label id="lblInvoiceDueDate" runat="server"></asp:Label><br>
      Forwarder Control Number <asp:Label id="lblForwarderControlNumber" runat="server"></asp:Label><br>
      Date received at border <asp:Label id="lblDateReceivedAtBorder" runat="server"></asp:Label><br>
      Status received at border <asp:Label id="lblStatusReceivedAtBorder" runat="server"></asp:Label><br>
      Comments received at border <asp:Label id="lblCommentsReceivedAtBorder" runat="server"></asp:Label><br>
      Status Shipped from mexican border <asp:Label id="lblStatusShippedFromMexicanBorder" runat="server"></asp:Label><br>
      Comments Shipped from mexican border <asp:Label id="lblCommentsShippedFromMexicanBorder" runat="server"></asp:Label><br>
      Date Received by dealer <asp:Label id="lblDateReceivedBuDealer" runat="server"></asp:Label><br>
      Status Received by dealer <asp:Label id="lblStatusReceivedByDealer" runat="server"></asp:Label><br>
      Comments Received By Dealer <asp:Label id="lblCommentsReceivedByDealer" runat="server"></asp:Label><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Save"></asp:Button><br>
      <asp:Label id="lblBikeStatus" runat="server"></asp:Label><br>
      <tms:DatePicker id="DatePicker1" runat="server"></tms:DatePicker><br>
      <tms:DatePicker id="DatePicker2" runat="server"></tms:DatePicker><br>
      Date Out Warehouse <tms:DatePicker id="dpDateOutWarehouse" runat="server"></tms:DatePicker><br>
    </form>
  </body>
</HTML>
