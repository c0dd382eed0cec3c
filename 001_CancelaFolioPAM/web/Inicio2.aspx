<%@ Page language="c#" AutoEventWireup="false" Inherits="Inicio2.TWebForm1" %>
<HTML>
  <HEAD>
    <title>Login</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Label id="Label5" runat="server"></asp:Label><br>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="pnRegistro" runat="server">
        <asp:Label id="Label1" runat="server">Usuario</asp:Label><br>
        <asp:TextBox id="edUser" runat="server"></asp:TextBox><br>
        <asp:Label id="Label3" runat="server">Pass Word</asp:Label><br>
        <asp:TextBox id="edPassword" runat="server" TextMode="Password"></asp:TextBox><br>
        <asp:Button id="btLogin" runat="server" Text="Login"></asp:Button><br>
      </asp:Panel><br>
      <asp:Panel id="pnLigas" runat="server">
        <asp:HyperLink id="hlPAM" runat="server" NavigateUrl="WebForm1PAM.aspx">PAM Messages</asp:HyperLink><br>
        <asp:HyperLink id="hlMotos" runat="server" NavigateUrl="WebForm1Motos.aspx">Motorcycle Messages</asp:HyperLink><br>
      </asp:Panel><br>
      <asp:Panel id="pnAviso" runat="server">
        <asp:Label id="Label6" runat="server">Usted no se ha autenticado en el sistema</asp:Label><br>
      </asp:Panel><br>
    </form>
  </body>
</HTML>
