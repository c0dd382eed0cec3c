<%@ Page language="c#" AutoEventWireup="false" Inherits="Aviso.TWebForm6" %>
<HTML>
  <HEAD>
    <title>Aviso</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Label id="Label1" runat="server">Your report request has been saved.</asp:Label><br>
      <asp:Button id="Button1" runat="server" Text="OK"></asp:Button><br>
    </form>
  </body>
</HTML>
