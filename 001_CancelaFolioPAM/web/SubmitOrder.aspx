<%@ Page language="c#" AutoEventWireup="false" Inherits="SubmitOrder.TWebForm4" %>
<HTML>
  <HEAD>
    <title>Submit Order</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <asp:LinkButton id="ln_Consulta" runat="server">Inventory</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton2" runat="server">WCM Status</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton9" runat="server">LinkButton9</asp:LinkButton><br>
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
      <asp:Button id="Bt_Reporte" runat="server" Text="Submit Order"></asp:Button><br>
      <asp:LinkButton id="LinkButton6" runat="server">LinkButton6</asp:LinkButton><br>
      <asp:TextBox id="TextBox1" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="LinkButton7" runat="server">LinkButton7</asp:LinkButton><br>
      <asp:TextBox id="TextBox2" runat="server"></asp:TextBox><br>
      <asp:LinkButton id="LinkButton8" runat="server">LinkButton8</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton10" runat="server">LinkButton10</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton11" runat="server">LinkButton11</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton12" runat="server">LinkButton12</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton13" runat="server">LinkButton13</asp:LinkButton><br>
      <asp:LinkButton id="LinkButton14" runat="server">LinkButton14</asp:LinkButton><br>
      <asp:Button id="Button1" runat="server" Text="Button1"></asp:Button><br>
      <asp:LinkButton id="LinkButton15" runat="server">LinkButton15</asp:LinkButton><br>
      <asp:Label id="Label1" runat="server"></asp:Label><br>
      <asp:DataGrid id="DGMotosDisponibles" runat="server" AutoGenerateColumns="False">
        <Columns>
          <asp:BoundColumn DataField="Family" HeaderText="Family"></asp:BoundColumn>
          <asp:BoundColumn DataField="ModelYear" HeaderText="ModelYear"></asp:BoundColumn>
          <asp:BoundColumn DataField="VIN" HeaderText="VIN"></asp:BoundColumn>
          <asp:BoundColumn DataField="Model" HeaderText="Model"></asp:BoundColumn>
          <asp:BoundColumn DataField="FO#" HeaderText="FO#"></asp:BoundColumn>
          <asp:BoundColumn DataField="Color" HeaderText="Color"></asp:BoundColumn>
          <asp:BoundColumn DataField="Wheel" HeaderText="Wheel"></asp:BoundColumn>
          <asp:BoundColumn DataField="SecuritySystem" HeaderText="SecuritySystem"></asp:BoundColumn>
          <asp:BoundColumn DataField="DateInWarehouse" HeaderText="DateInWarehouse"></asp:BoundColumn>
          <asp:ButtonColumn Text="Order" CommandName="Select"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
    </form>
  </body>
</HTML>
