<%@ Page language="c#" AutoEventWireup="false" Inherits="Inicio.TWebForm6" %>
<HTML>
  <HEAD>
    <title>Login</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="Label3" runat="server"></asp:Label><br>
      <asp:ImageButton id="ImageButton1" runat="server" AlternateText="ImageButton1"></asp:ImageButton><br>
      <asp:Panel id="pnlRegistro" runat="server">
        <asp:Label id="Label1" runat="server">Usuario</asp:Label><br>
        <asp:TextBox id="edUser" runat="server"></asp:TextBox><br>
        <asp:TextBox id="edPass" runat="server" TextMode="Password"></asp:TextBox><br>
        <asp:Label id="Label2" runat="server">Pass Word</asp:Label><br>
        <asp:Button id="Button1" runat="server" Text="Login"></asp:Button><br>
      </asp:Panel><br>
      <asp:Label id="lblMensaje" runat="server" Visible="False">Usted no se ha autenticado en el sistema</asp:Label><br>
      <asp:Label id="Label5" runat="server"></asp:Label><br>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
      <asp:TextBox id="TextBox2" runat="server"></asp:TextBox><br>
      <asp:Label id="Label6" runat="server"></asp:Label><br>
      <asp:Label id="Label7" runat="server"></asp:Label><br>
      <asp:ImageButton id="ImageButton2" runat="server" AlternateText="ImageButton2"></asp:ImageButton><br>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Image id="Image1" runat="server"></asp:Image>
      <asp:Label id="Label8" runat="server"></asp:Label><br>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Label id="Label9" runat="server"></asp:Label><br>
      <asp:LinkButton id="sGrupoUsuarios" runat="server"></asp:LinkButton><br>
      <asp:LinkButton id="sNumIntentos" runat="server"></asp:LinkButton><br>
      <asp:Panel id="pnLigas" runat="server" Visible="False">
        <asp:HyperLink id="liPAM" runat="server" NavigateUrl="WebForm1PAM.aspx">PAM Messages</asp:HyperLink><br>
        <asp:HyperLink id="liMotos" runat="server" NavigateUrl="WebForm1Motos.aspx">Motorcycle Messages</asp:HyperLink><br>
      </asp:Panel><br>
    </form>
  </body>
</HTML>
