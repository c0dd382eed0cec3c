<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm3.TWebForm3" %>
<HTML>
  <HEAD>
    <title>WebForm3</title>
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
      <asp:LinkButton id="LinkButton5" runat="server">LinkButton5</asp:LinkButton><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Report"></asp:Button><br>
    </form>
  </body>
</HTML>
