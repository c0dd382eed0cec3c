<%@ Page language="c#" AutoEventWireup="false" Inherits="Reporteador.TWebForm3" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Reporting</title>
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
      <asp:Panel id="Panel9" runat="server"></asp:Panel>
      Dealer <asp:DropDownList id="cmbDealer" runat="server"></asp:DropDownList><br>
      Family <asp:DropDownList id="cmbFamilia" runat="server"></asp:DropDownList><br>
      Model <asp:DropDownList id="cmbModelo" runat="server"></asp:DropDownList><br>
      <asp:DropDownList id="DropDownList4" runat="server"></asp:DropDownList><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
      <asp:Panel id="Panel6" runat="server"></asp:Panel>
      <asp:Panel id="Panel7" runat="server"></asp:Panel>
      <asp:Panel id="Panel8" runat="server"></asp:Panel>
      <asp:Panel id="Panel10" runat="server"></asp:Panel>
      <asp:Panel id="Panel11" runat="server"></asp:Panel>
      <asp:Panel id="Panel12" runat="server"></asp:Panel>
      <asp:Panel id="Panel13" runat="server"></asp:Panel>
      <asp:Panel id="Panel14" runat="server"></asp:Panel>
      <asp:Panel id="Panel15" runat="server"></asp:Panel>
      <asp:Panel id="Panel16" runat="server"></asp:Panel>
      <asp:Panel id="Panel17" runat="server"></asp:Panel>
      <asp:Panel id="Panel18" runat="server"></asp:Panel>
      <asp:Panel id="Panel19" runat="server"></asp:Panel>
      <asp:Panel id="Panel20" runat="server"></asp:Panel>
      <asp:Panel id="Panel21" runat="server"></asp:Panel>
      <asp:Panel id="Panel22" runat="server"></asp:Panel>
      <asp:Panel id="Panel23" runat="server"></asp:Panel>
      <asp:Panel id="Panel24" runat="server"></asp:Panel>
      <asp:Panel id="Panel25" runat="server"></asp:Panel>
      <asp:Panel id="Panel26" runat="server"></asp:Panel>
      <asp:Panel id="Panel27" runat="server"></asp:Panel>
      <asp:Panel id="Panel28" runat="server"></asp:Panel>
      <asp:LinkButton id="LinkButton5" runat="server">LinkButton5</asp:LinkButton><br>
      <asp:Panel id="Panel29" runat="server"></asp:Panel>
      <asp:Panel id="Panel30" runat="server"></asp:Panel>
      <asp:Panel id="Panel31" runat="server"></asp:Panel>
      <asp:CheckBoxList id="CheckBoxList1" runat="server"></asp:CheckBoxList><br>
      <asp:CheckBoxList id="CheckBoxList2" runat="server"></asp:CheckBoxList><br>
      <asp:Panel id="Panel32" runat="server"></asp:Panel>
      <asp:CheckBoxList id="CheckBoxList3" runat="server"></asp:CheckBoxList><br>
      <asp:CheckBoxList id="CheckBoxList4" runat="server"></asp:CheckBoxList><br>
      Fields <asp:CheckBoxList id="cbCampos" runat="server">
        <asp:ListItem>Ordering Dealer</asp:ListItem>
        <asp:ListItem>Family</asp:ListItem>
        <asp:ListItem>Year</asp:ListItem>
        <asp:ListItem>Model</asp:ListItem>
        <asp:ListItem>Color</asp:ListItem>
        <asp:ListItem>VIN #</asp:ListItem>
        <asp:ListItem>Wheel</asp:ListItem>
        <asp:ListItem>Security System</asp:ListItem>
        <asp:ListItem>FO#</asp:ListItem>
        <asp:ListItem>Customs Release Date</asp:ListItem>
        <asp:ListItem>Date In Warehouse</asp:ListItem>
        <asp:ListItem>Date Out Warehouse</asp:ListItem>
      </asp:CheckBoxList><br>
      <tms:DatePicker id="da_Ini" runat="server"></tms:DatePicker><br>
      <tms:DatePicker id="DatePicker1" runat="server"></tms:DatePicker><br>
      Customs release from <tms:DatePicker id="ClearenceDateIni" runat="server"></tms:DatePicker><br>
      to <tms:DatePicker id="ClearenceDateFin" runat="server"></tms:DatePicker><br>
      Date in warehouse from <tms:DatePicker id="DateInIni" runat="server"></tms:DatePicker><br>
      to <tms:DatePicker id="DateInFin" runat="server"></tms:DatePicker><br>
      Date out warehouse from <tms:DatePicker id="DateOutIni" runat="server"></tms:DatePicker><br>
      to <tms:DatePicker id="DateOutFin" runat="server"></tms:DatePicker><br>
      <asp:Image id="Image1" runat="server"></asp:Image>
      VIN # <asp:TextBox id="tbHDNumber" runat="server"></asp:TextBox><br>
      E-mail <asp:TextBox id="tbEmail" runat="server"></asp:TextBox><br>
      <asp:Label id="Label1" runat="server" Visible="False">E-mail is required to send the report.</asp:Label><br>
      <asp:Button id="Button1" runat="server" Text="Send Request"></asp:Button><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
