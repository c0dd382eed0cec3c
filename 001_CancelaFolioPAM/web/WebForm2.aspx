<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm2.TWebForm2" %>
<HTML>
  <HEAD>
    <title>Results</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server">WCM Status</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server">Report</asp:Label><br>
      <asp:DataGrid id="DgResultado" runat="server" AutoGenerateColumns="True" AllowSorting="True">
        <Columns>
          <asp:ButtonColumn Text="Detail" CommandName="VIN"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:LinkButton id="LinkButton4" runat="server">Order Status</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton6" runat="server">Reporting</asp:LinkButton><br>
      <asp:Button id="Button1" runat="server" Text="Back"></asp:Button><br>
    </form>
  </body>
</HTML>
