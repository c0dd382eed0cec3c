<%@ Page language="c#" AutoEventWireup="false" Inherits="ChangePassword.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Change Password</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="lblUser1" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:Label id="lblUser" runat="server" Visible="False">Usuario:</asp:Label><br>
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server"></asp:LinkButton><br>
      <asp:LinkButton id="LinkButton9" runat="server">WCM Status</asp:LinkButton><br>
      <asp:LinkButton id="lnStatus" runat="server">Order Status</asp:LinkButton><br>
      <asp:LinkButton id="lnReporting" runat="server">Reporting</asp:LinkButton><br>
      <asp:LinkButton id="lnDealers" runat="server">All Dealers</asp:LinkButton><br>
      <asp:LinkButton id="lnShipment" runat="server">Shipment Information</asp:LinkButton><br>
      <asp:LinkButton id="lnSelling" runat="server">Selling</asp:LinkButton><br>
      <asp:LinkButton id="lnAdmon" runat="server">Admon</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:LinkButton id="btChangePassword" runat="server">Change Password</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label5" runat="server">User:</asp:Label><br>
      <asp:Label id="lblUsuario" runat="server"></asp:Label><br>
      <asp:Label id="Label7" runat="server">Password:</asp:Label><br>
      <asp:Label id="lblPassword" runat="server"></asp:Label><br>
      <asp:Label id="Label8" runat="server">New Password:</asp:Label><br>
      <asp:TextBox id="tbPassword" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:Label id="Label9" runat="server">Confirm New Password:</asp:Label><br>
      <asp:TextBox id="tbConfirmaPassword" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:Button id="btActualizaPassword" runat="server" Text="Change Password"></asp:Button><br>
      <asp:Label id="lbAviso" runat="server" Visible="False"></asp:Label><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:Label id="Label1" runat="server"></asp:Label><br>
      <asp:Panel id="Pa_Filtro" runat="server" Visible="False">
        VIN # <asp:TextBox id="TBVIN" runat="server"></asp:TextBox><br>
        F/O # <asp:TextBox id="TBFO" runat="server"></asp:TextBox><br>
        Dealer <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
        <asp:CheckBoxList id="cbDealer" runat="server"></asp:CheckBoxList><br>
        Border <asp:DropDownList id="cmb_Border" runat="server">
          <asp:ListItem>All</asp:ListItem>
          <asp:ListItem>Tijuana</asp:ListItem>
          <asp:ListItem>Nuevo Laredo</asp:ListItem>
        </asp:DropDownList><br>
      </asp:Panel><br>
      <asp:Button id="Bt_Reporte" runat="server" Visible="False" Text="Report"></asp:Button><br>
      <asp:Button id="btExcel" runat="server" Visible="False" Text="Excel"></asp:Button><br>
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
      <asp:LinkButton id="LinkButton4" runat="server">LinkButton4</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton3" runat="server">LinkButton3</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton5" runat="server">LinkButton5</asp:LinkButton><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton7" runat="server">LinkButton7</asp:LinkButton><br>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Label id="Label3" runat="server"></asp:Label><br>
      <asp:Label id="Label4" runat="server" Visible="False"></asp:Label><br>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox2" runat="server"></asp:TextBox><br>
      <asp:Label id="Label6" runat="server"></asp:Label><br>
      <asp:Label id="Label10" runat="server"></asp:Label><br>
    </form>
  </body>
</HTML>
