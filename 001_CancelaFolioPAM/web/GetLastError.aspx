<%@ Page language="c#" AutoEventWireup="false" Inherits="GetLastError.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Error</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:Panel id="Panel1" runat="server">
        <asp:Label id="Label11" runat="server"></asp:Label><br>
      </asp:Panel><br>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
