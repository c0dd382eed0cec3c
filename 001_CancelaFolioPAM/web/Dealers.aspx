<%@ Page language="c#" AutoEventWireup="false" Inherits="Dealers.TWebForm3" %>
<HTML>
  <HEAD>
    <title>Dealers</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server">WCM Status</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton1" runat="server">PAM</asp:LinkButton><br>
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:LinkButton id="login" runat="server">Login</asp:LinkButton><br>
      <asp:TextBox id="Ed_Login" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="ln_Pass" runat="server">Password</asp:LinkButton><br>
      <asp:TextBox id="Ed_Pass" runat="server" TextMode="Password"></asp:TextBox><br>
      <asp:LinkButton id="ln_Go" runat="server">Go</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton3" runat="server">LinkButton3</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton4" runat="server">LinkButton4</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton6" runat="server">LinkButton6</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton5" runat="server">LinkButton5</asp:LinkButton><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Report"></asp:Button><br>
      <asp:Image id="Im_Rep1" runat="server"></asp:Image>
      <asp:LinkButton id="ln_Rep1" runat="server">Bikes In Transit To US Warehouse</asp:LinkButton><br>
      <asp:Image id="Im_Rep2" runat="server"></asp:Image>
      <asp:LinkButton id="ln_Rep2" runat="server">Bikes In US Warehouse</asp:LinkButton><br>
      <asp:DropDownList id="cmbproducto" runat="server"></asp:DropDownList><br>
      <asp:DropDownList id="DropDownList1" runat="server"></asp:DropDownList><br>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:DropDownList id="DropDownList2" runat="server"></asp:DropDownList><br>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Image id="Image1" runat="server"></asp:Image>
      <asp:LinkButton id="LinkButton7" runat="server">LinkButton7</asp:LinkButton><br>
      <asp:DropDownList id="DropDownList3" runat="server"></asp:DropDownList><br>
    </form>
  </body>
</HTML>
