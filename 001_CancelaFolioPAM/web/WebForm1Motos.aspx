<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm1Motos.TWebForm1" %>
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
      <asp:LinkButton id="lnShipment" runat="server">Shipment Information</asp:LinkButton><br>
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="lnSwap" runat="server">Swap</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:LinkButton id="btChangePassword" runat="server" Visible="False">Change Password</asp:LinkButton><br>
      <asp:LinkButton id="btMail" runat="server" Visible="False">Suggestions</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:Image id="Im_Rep1" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep1" runat="server" Visible="False">Bikes In Transit To US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep2" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep2" runat="server" Visible="False">Bikes In US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep3" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep3" runat="server" Visible="False">Requested Bikes In Process</asp:LinkButton><br>
      <asp:Image id="Im_Rep4" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep4" runat="server" Visible="False">Bikes In Transit To Dealers</asp:LinkButton><br>
      <asp:Image id="Im_Rep5" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_Rep5" runat="server" Visible="False">Bikes In Transit To US Warehouse</asp:LinkButton><br>
      <asp:Image id="imBikesAtStore" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesAtStore" runat="server" Visible="False">Bikes At Store</asp:LinkButton><br>
      <asp:Image id="imBikesSold" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="lnBikesSold" runat="server" Visible="False">Bikes Sold</asp:LinkButton><br>
      <asp:Image id="Im_Rep6" runat="server" Visible="False"></asp:Image>
      <asp:LinkButton id="ln_BikeStatus" runat="server" Visible="False">Bike Status</asp:LinkButton><br>
      <asp:Panel id="Pa_Filtro" runat="server" Visible="False">
        Dealer <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
        Border <asp:DropDownList id="cmb_Border" runat="server">
          <asp:ListItem>All</asp:ListItem>
          <asp:ListItem>Tijuana</asp:ListItem>
          <asp:ListItem>Nuevo Laredo</asp:ListItem>
        </asp:DropDownList><br>
        VIN # <asp:TextBox id="TBVIN" runat="server"></asp:TextBox><br>
        F/O # <asp:TextBox id="TBFO" runat="server"></asp:TextBox><br>
        <asp:CheckBoxList id="cbDealer" runat="server"></asp:CheckBoxList><br>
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
      <asp:Label id="Label1" runat="server"></asp:Label><br>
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
      <asp:LinkButton id="sGrupoUsuarios" runat="server"></asp:LinkButton><br>
      <asp:LinkButton id="s" runat="server"></asp:LinkButton><br>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
    </form>
  </body>
</HTML>
