<%@ Page language="c#" AutoEventWireup="false" Inherits="MainMenu2.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Main Menu</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="Label1" runat="server">Archivos Propios de Cydevex Dalverex</asp:Label><br>
      <asp:HyperLink id="hlPAM" runat="server" NavigateUrl="WebForm1PAM.aspx">PAM Messages</asp:HyperLink><br>
      <asp:HyperLink id="hlMotos" runat="server" NavigateUrl="WebForm1Motos.aspx">Motorcycle Messages</asp:HyperLink><br>
      <asp:Panel id="Panel2" runat="server">
        <asp:HyperLink id="HyperLink1" runat="server">Reports Update File Configuration</asp:HyperLink><br>
      </asp:Panel><br>
    </form>
  </body>
</HTML>
