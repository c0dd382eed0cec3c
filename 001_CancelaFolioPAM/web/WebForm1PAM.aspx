<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm1PAM.TWebForm1" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>Main Menu</title>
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
      <asp:LinkButton id="btMail" runat="server" Visible="False">Suggestions</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:Image id="Im_Rep1" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep1" runat="server" Visible="False">PAM in transit to Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep2" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnPAMinUSWarehouse" runat="server" Visible="False">PAM in US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep3" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep3" runat="server" Visible="False">PAM Inspected in US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep4" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep4" runat="server" Visible="False">Split PAM in US Warehouse</asp:LinkButton><br>
      <asp:Image id="ImRepSplitPrior" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnRepSplitPrior" runat="server" Visible="False">Split PAM in US Warehouse Prior To 2010</asp:LinkButton><br>
      <asp:Image id="Im_Rep5" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep5" runat="server" Visible="False">PAM in transit to dealer</asp:LinkButton><br>
      <asp:Image id="imBikesAtStore" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesAtStore" runat="server" Visible="False">PAM delivered to dealer</asp:LinkButton><br>
      <asp:Image id="imBikesSold" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesSold" runat="server" Visible="False">PAM returned to ACE</asp:LinkButton><br>
      <asp:Image id="Im_Rep6" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_BikeStatus" runat="server" Visible="False">Shipment Status</asp:LinkButton><br>
      <asp:Panel id="Pa_Filtro" runat="server" Visible="False">
        <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
        Border <asp:DropDownList id="cmb_Border" runat="server">
          <asp:ListItem>All</asp:ListItem>
          <asp:ListItem>Tijuana</asp:ListItem>
          <asp:ListItem>Nuevo Laredo</asp:ListItem>
        </asp:DropDownList><br>
        VIN # <asp:TextBox id="TBVIN" runat="server"></asp:TextBox><br>
        <asp:CheckBoxList id="cbDealer" runat="server"></asp:CheckBoxList><br>
        HDMC Invoice <asp:TextBox id="TBHDMCInvoice" runat="server"></asp:TextBox><br>
        Part Number <asp:TextBox id="TBPartNumber" runat="server"></asp:TextBox><br>
        Dealer <asp:DropDownList id="cmbDealer" runat="server"></asp:DropDownList><br>
        <asp:RadioButtonList id="rbInformation" runat="server">
          <asp:ListItem Value="General Information">General Information</asp:ListItem>
          <asp:ListItem Value="Detailed Information" Selected="True">Detailed Information</asp:ListItem>
        </asp:RadioButtonList><br>
        Customer PO starts with <asp:TextBox id="tbCOStarts" runat="server"></asp:TextBox><br>
        Customer PO contains <asp:TextBox id="tbCOContains" runat="server"></asp:TextBox><br>
        <tms:DatePicker id="DateRecIni" runat="server" Visible="False"></tms:DatePicker><br>
        <tms:DatePicker id="DateRecFin" runat="server" Visible="False"></tms:DatePicker><br>
        <asp:Label id="lbDateRec" runat="server" Visible="False">Date Received</asp:Label><br>
        <asp:Label id="lbFromDateRec" runat="server" Visible="False">From</asp:Label><br>
        <asp:Label id="lbToDateRec" runat="server" Visible="False">To</asp:Label><br>
        <asp:Label id="lbEmail" runat="server" Visible="False">E-mail</asp:Label><br>
        <asp:TextBox id="tbEmail" runat="server" Visible="False"></asp:TextBox><br>
      </asp:Panel><br>
      <asp:Button id="Bt_Reporte" runat="server" Visible="False" Text="Report"></asp:Button><br>
      <asp:Button id="btExcel" runat="server" Text="Excel"></asp:Button><br>
      <asp:Panel id="panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:LinkButton id="LinkButton5" runat="server"></asp:LinkButton><br>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
      <asp:Panel id="Panel6" runat="server"></asp:Panel>
      <asp:Panel id="Panel7" runat="server"></asp:Panel>
      <asp:Panel id="Panel8" runat="server"></asp:Panel>
      <asp:Panel id="Panel9" runat="server"></asp:Panel>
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
      <asp:Panel id="Panel29" runat="server"></asp:Panel>
      <asp:Panel id="Panel30" runat="server"></asp:Panel>
      <asp:Panel id="Panel31" runat="server"></asp:Panel>
      <asp:Panel id="Panel32" runat="server"></asp:Panel>
      <asp:Panel id="Panel33" runat="server"></asp:Panel>
      <asp:Panel id="Panel34" runat="server"></asp:Panel>
      <asp:Image id="Image1" runat="server"></asp:Image>
      <asp:LinkButton id="LinkButton3" runat="server"></asp:LinkButton><br>
      <asp:Panel id="Panel35" runat="server"></asp:Panel>
      <asp:Button id="Button1" runat="server" Text="Button1"></asp:Button><br>
      <asp:Panel id="Panel36" runat="server"></asp:Panel>
      <asp:Panel id="Panel37" runat="server"></asp:Panel>
      <asp:Panel id="Panel38" runat="server"></asp:Panel>
      <asp:Panel id="Panel39" runat="server"></asp:Panel>
      <asp:Panel id="Panel40" runat="server"></asp:Panel>
      <asp:Panel id="Panel41" runat="server"></asp:Panel>
      <asp:Panel id="Panel42" runat="server"></asp:Panel>
      <asp:Panel id="Panel43" runat="server"></asp:Panel>
      <asp:Panel id="Panel44" runat="server"></asp:Panel>
      <asp:Panel id="Panel45" runat="server"></asp:Panel>
      <asp:Panel id="Panel46" runat="server"></asp:Panel>
      <asp:Panel id="Panel47" runat="server"></asp:Panel>
      <asp:Panel id="Panel48" runat="server"></asp:Panel>
      <asp:Panel id="Panel49" runat="server"></asp:Panel>
      <asp:Panel id="Panel50" runat="server"></asp:Panel>
      <asp:Panel id="Panel51" runat="server"></asp:Panel>
      <asp:Panel id="Panel52" runat="server"></asp:Panel>
      <asp:Panel id="Panel53" runat="server"></asp:Panel>
      <asp:Panel id="Panel54" runat="server"></asp:Panel>
      <asp:Panel id="Panel55" runat="server"></asp:Panel>
      <asp:Panel id="Panel56" runat="server"></asp:Panel>
      <asp:Panel id="Panel57" runat="server"></asp:Panel>
      <asp:Panel id="Panel58" runat="server"></asp:Panel>
      <asp:Panel id="Panel59" runat="server"></asp:Panel>
      <asp:Panel id="Panel60" runat="server"></asp:Panel>
      <asp:LinkButton id="sGrupoUsuarios" runat="server"></asp:LinkButton><br>
      <asp:Panel id="Panel61" runat="server"></asp:Panel>
      <asp:Panel id="Panel62" runat="server"></asp:Panel>
      <asp:Panel id="Panel63" runat="server"></asp:Panel>
      <asp:Panel id="Panel64" runat="server"></asp:Panel>
      <asp:Panel id="Panel65" runat="server"></asp:Panel>
      <asp:Panel id="Panel66" runat="server"></asp:Panel>
      <asp:Panel id="Panel67" runat="server"></asp:Panel>
      <asp:Panel id="Panel68" runat="server"></asp:Panel>
      <asp:Panel id="Panel69" runat="server"></asp:Panel>
      <asp:Panel id="Panel70" runat="server"></asp:Panel>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox2" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox3" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox4" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox5" runat="server"></asp:TextBox><br>
      <asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList><br>
      <asp:CheckBoxList id="CheckBoxList1" runat="server"></asp:CheckBoxList><br>
      <asp:DropDownList id="DropDownList2" runat="server"></asp:DropDownList><br>
      <asp:Panel id="Panel71" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
