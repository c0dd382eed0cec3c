<%@ Page language="c#" AutoEventWireup="false" Inherits="MailSugerencias.TWebForm7" %>
<HTML>
  <HEAD>
    <title>Comments and Suggestions</title>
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
      <asp:LinkButton id="logout" runat="server">Logout</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Comments and Suggestions</asp:Label><br>
      <asp:Button id="Bt_Reporte" runat="server" Text="Send"></asp:Button><br>
      <asp:TextBox id="tbBodyMail" runat="server" TextMode="MultiLine" Rows="10" Columns="60"></asp:TextBox><br>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
    </form>
  </body>
</HTML>
