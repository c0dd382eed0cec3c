<%@ Page language="c#" AutoEventWireup="false" Inherits="UserAdmon.TWebForm7" %>
<HTML>
  <HEAD>
    <title>User Administration</title>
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
      <asp:Label id="Label1" runat="server">User Administration</asp:Label><br>
      <asp:Button id="btNewUser" runat="server" Text="New User"></asp:Button><br>
      <asp:DataGrid id="dgResultados2" runat="server" AutoGenerateColumns="True">
        <Columns>
          <asp:ButtonColumn Text="Select" CommandName="Select"></asp:ButtonColumn>
        </Columns>
      </asp:DataGrid><br>
      <asp:Panel id="pnDatosUsuario" runat="server" Visible="False">
        <asp:Label id="lbUserName" runat="server">Name</asp:Label><br>
        <asp:TextBox id="tbUserName" runat="server"></asp:TextBox><br>
        <asp:Label id="lbUserId" runat="server">User Id</asp:Label><br>
        <asp:TextBox id="tbUserId" runat="server"></asp:TextBox><br>
        <asp:Label id="lbPassword" runat="server">Password</asp:Label><br>
        <asp:TextBox id="tbPassword" runat="server"></asp:TextBox><br>
        <asp:Label id="lbDealerNo" runat="server">Dealer No</asp:Label><br>
        <asp:TextBox id="tbDealer" runat="server"></asp:TextBox><br>
        <asp:Label id="lbEmail" runat="server">E-mail</asp:Label><br>
        <asp:TextBox id="tbEmail" runat="server"></asp:TextBox><br>
        <asp:Label id="Label8" runat="server">Profile</asp:Label><br>
        <asp:DropDownList id="cmb_Perfil" runat="server">
          <asp:ListItem>administrator</asp:ListItem>
          <asp:ListItem>acounting</asp:ListItem>
          <asp:ListItem>dealer</asp:ListItem>
          <asp:ListItem>dealerRequest</asp:ListItem>
          <asp:ListItem>hdm</asp:ListItem>
          <asp:ListItem>hdmc</asp:ListItem>
          <asp:ListItem>3pl</asp:ListItem>
          <asp:ListItem>asp</asp:ListItem>
          <asp:ListItem>operator</asp:ListItem>
        </asp:DropDownList><br>
        <asp:CheckBox id="cbBloqueado" runat="server" Text="Blocked"></asp:CheckBox><br>
        <asp:Button id="btChanges" runat="server" Text="Save Changes"></asp:Button><br>
        <asp:Button id="btDeleteUser" runat="server" Text="Delete User"></asp:Button><br>
        <asp:Button id="BtCancel" runat="server" Text="Cancel"></asp:Button><br>
      </asp:Panel><br>
      <asp:Panel id="pnNewUser" runat="server" Visible="False">
        <asp:Label id="Label3" runat="server">Name</asp:Label><br>
        <asp:TextBox id="tbUserName2" runat="server"></asp:TextBox><br>
        <asp:Label id="Label6" runat="server">User Id</asp:Label><br>
        <asp:TextBox id="tbUserId2" runat="server"></asp:TextBox><br>
        <asp:Label id="Label7" runat="server">Password</asp:Label><br>
        <asp:TextBox id="tbPassword2" runat="server"></asp:TextBox><br>
        <asp:Label id="Label5" runat="server">Dealer</asp:Label><br>
        <asp:DropDownList id="cmb_Dealer" runat="server"></asp:DropDownList><br>
        <asp:Label id="Label4" runat="server">E-mail</asp:Label><br>
        <asp:TextBox id="tbEmail2" runat="server"></asp:TextBox><br>
        <asp:Label id="lbPerfil2" runat="server">Profile</asp:Label><br>
        <asp:DropDownList id="cmb_perfil2" runat="server">
          <asp:ListItem>administrator</asp:ListItem>
          <asp:ListItem>acounting</asp:ListItem>
          <asp:ListItem>dealer</asp:ListItem>
          <asp:ListItem>dealerRequest</asp:ListItem>
          <asp:ListItem>hdm</asp:ListItem>
          <asp:ListItem>hdmc</asp:ListItem>
          <asp:ListItem>3pl</asp:ListItem>
          <asp:ListItem>asp</asp:ListItem>
          <asp:ListItem>operator</asp:ListItem>
        </asp:DropDownList><br>
        <asp:Button id="Button1" runat="server" Text="Add User"></asp:Button><br>
        <asp:Button id="Button3" runat="server" Text="Cancel"></asp:Button><br>
      </asp:Panel><br>
      <asp:Panel id="pnAvisos" runat="server" Visible="False">
        <asp:Label id="lbAvisoUpdate" runat="server"></asp:Label><br>
      </asp:Panel><br>
      <asp:Panel id="Panel2" runat="server"></asp:Panel>
      <asp:Panel id="Panel3" runat="server"></asp:Panel>
      <asp:Panel id="Panel4" runat="server"></asp:Panel>
      <asp:Panel id="Panel5" runat="server"></asp:Panel>
      <asp:Panel id="Panel6" runat="server"></asp:Panel>
      <asp:Panel id="Panel7" runat="server"></asp:Panel>
      <asp:Panel id="Panel8" runat="server"></asp:Panel>
      <asp:Panel id="Panel9" runat="server"></asp:Panel>
      <asp:Panel id="Panel10" runat="server"></asp:Panel>
      <asp:Panel id="Panel11" runat="server"></asp:Panel>
      <asp:Panel id="Panel12" runat="server"></asp:Panel>
      <asp:Panel id="Panel1" runat="server"></asp:Panel>
      <asp:Panel id="Pa_Filtro" runat="server"></asp:Panel>
      <asp:Label id="Label2" runat="server"></asp:Label><br>
      <asp:Panel id="Panel13" runat="server"></asp:Panel>
      <asp:Panel id="Panel14" runat="server"></asp:Panel>
      <asp:Panel id="Panel15" runat="server"></asp:Panel>
      <asp:Panel id="Panel16" runat="server"></asp:Panel>
      <asp:Panel id="Panel17" runat="server"></asp:Panel>
    </form>
  </body>
</HTML>
