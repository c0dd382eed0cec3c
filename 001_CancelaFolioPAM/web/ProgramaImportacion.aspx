<%@ Page language="c#" AutoEventWireup="false" Inherits="ProgramaImportacion.TWebForm8" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Import Program</title>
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
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:LinkButton id="btChangePassword" runat="server" Visible="False">Change Password</asp:LinkButton><br>
      <asp:ImageButton id="btMail" runat="server" Visible="False" AlternateText="Send Mail"></asp:ImageButton><br>
      <asp:LinkButton id="LinkButton3" runat="server"></asp:LinkButton><br>
      <asp:Label id="lbOpcion" runat="server"></asp:Label><br>
      <asp:Label id="lbAviso" runat="server"></asp:Label><br>
      <asp:Label id="Label1" runat="server">Mode of Transportation</asp:Label><br>
      <asp:DropDownList id="cmModeOfTransportation" runat="server"></asp:DropDownList><br>
      <asp:Label id="Label2" runat="server">Dealer</asp:Label><br>
      <asp:DropDownList id="cmDealer" runat="server"></asp:DropDownList><br>
      <asp:Panel id="PnModeOfTransport" runat="server"></asp:Panel>
      <asp:ListBox id="ListBox1" runat="server"></asp:ListBox><br>
      <asp:Button id="Button1" runat="server" Text="Add"></asp:Button><br>
      <asp:Button id="Button3" runat="server" Text="Remove"></asp:Button><br>
      <asp:ListBox id="ListBox2" runat="server"></asp:ListBox><br>
      <asp:Panel id="PnEscogeVIN" runat="server"></asp:Panel>
      <asp:DataGrid id="DGResultado" runat="server" AutoGenerateColumns="True" Visible="False"></asp:DataGrid><br>
      <asp:ImageButton id="ImageButton1" runat="server" AlternateText="Next"></asp:ImageButton><br>
      <asp:ImageButton id="ImageButton2" runat="server" AlternateText="Back"></asp:ImageButton><br>
      <asp:Panel id="PnBackForward" runat="server"></asp:Panel>
      <asp:Button id="Button2" runat="server" Text="OK"></asp:Button><br>
      <asp:Label id="lbFolio" runat="server"></asp:Label><br>
      <tms:AdvWebGrid id="DynGrid21" runat="server" ShowSelection="True">
        <Columns>
          <tms:GridColumn FieldName="Ordering Dealer" Header="Ordering Dealer"></tms:GridColumn>
          <tms:GridColumn Header="Consignee" Editable="True"></tms:GridColumn>
          <tms:GridColumn Header="Destination" Editable="True"></tms:GridColumn>
          <tms:GridColumn Header="Comments" Editable="True"></tms:GridColumn>
          <tms:GridColumn FieldName="Model" Header="Model"></tms:GridColumn>
          <tms:GridColumn FieldName="VIN #" Header="VIN #"></tms:GridColumn>
          <tms:GridColumn FieldName="Family" Header="Family"></tms:GridColumn>
          <tms:GridColumn FieldName="Year" Header="Year"></tms:GridColumn>
          <tms:GridColumn FieldName="Color" Header="Color"></tms:GridColumn>
          <tms:GridColumn FieldName="Wheel" Header="Wheel"></tms:GridColumn>
          <tms:GridColumn FieldName="Security System" Header="Security System"></tms:GridColumn>
          <tms:GridColumn FieldName="FO#" Header="FO#"></tms:GridColumn>
          <tms:GridColumn FieldName="Date In Warehouse" Header="Date In Warehouse"></tms:GridColumn>
        </Columns>
      </tms:AdvWebGrid><br>
      <asp:Panel id="PnLlenaPL" runat="server"></asp:Panel>
      <tms:AdvWebGrid id="GrEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrEncabezadoEntrega" runat="server"></tms:AdvWebGrid><br>
      <tms:AdvWebGrid id="GrPickList" runat="server"></tms:AdvWebGrid><br>
      <asp:ImageButton id="ImageButton3" runat="server" AlternateText="Next"></asp:ImageButton><br>
      <asp:ImageButton id="ImageButton4" runat="server" AlternateText="Back"></asp:ImageButton><br>
      <asp:ImageButton id="btMail2" runat="server" Visible="False" AlternateText="Send Mail"></asp:ImageButton><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:LinkButton id="sGrupoUsuarios" runat="server"></asp:LinkButton><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
    </form>
  </body>
</HTML>
