<%@ Page language="c#" Codebehind="webform1.aspx.cs" AutoEventWireup="false" Inherits="Inicio4.TWebForm1" %>
<HTML>
  <HEAD>
    <title>WebForm1</title>
    <meta content="Microsoft Visual Studio .NET 7.1" name="GENERATOR">
    <meta content="C#" name="CODE_LANGUAGE">
    <meta content="JavaScript" name="vs_defaultClientScript">
    <meta content="http://schemas.microsoft.com/intellisense/ie5" name="vs_targetSchema">
    <link rel="stylesheet" href="IEStyle.css">
  
    <script type="text/JavaScript">
    history.forward()
    </script>
    </HEAD>
  <body MS_POSITIONING="GridLayout">

    <form id="Form1" method="post" runat="server">


      <asp:Panel id="pnLogin" style="Z-INDEX: 108; POSITION: absolute; TOP: 200px; LEFT: 248px"
        runat="server" Height="120px" Width="475px">
        <asp:Panel id="Panel1" style="Z-INDEX: 116; POSITION: absolute; TOP: -16px; LEFT: -112px"
          runat="server" Width="563px" BackImageUrl="/images/LoginBackground.jpg" Height="96px" Wrap="False">
          <asp:Label id="lbAviso" style="Z-INDEX: 101; POSITION: absolute; TOP: 16px; LEFT: 272px"
            runat="server" Width="158px" Font-Bold="True">Label</asp:Label>
          <asp:Panel id="pnAviso" style="Z-INDEX: 103; POSITION: absolute; TOP: 88px; LEFT: -32px" runat="server"
            Width="650px" Height="48px" Font-Size="Medium" Font-Italic="True">
            <asp:Panel id="Panel5" style="Z-INDEX: 101; POSITION: absolute; TOP: -8px; LEFT: -16px" runat="server"
              Width="664px" Height="48px">
              <asp:Label id="Label3" style="Z-INDEX: 101; POSITION: absolute; TOP: 0px; LEFT: 256px" runat="server"
                Width="56px" Font-Bold="True">Aviso</asp:Label>
              <asp:Literal id="Literal1"
                runat="server" Text="Usted no se ha autenticado en el sistema"></asp:Literal></asp:Panel>
          </asp:Panel>
          <asp:Panel id="Panel2" style="Z-INDEX: 104; POSITION: absolute; TOP: 112px; LEFT: 552px"
            runat="server"></asp:Panel>
        </asp:Panel>
        <asp:Panel style="Z-INDEX: 101; POSITION: absolute; TOP: -8px; LEFT: -8px" id="Panel3" runat="server"
          Height="82px" Width="490px">
          <asp:Panel id="pnUser" style="Z-INDEX: 102; POSITION: absolute; TOP: 0px; LEFT: 148px" runat="server"
            Width="208px" Height="24px" BackColor="#C0C0FF">
            <asp:Label id="Label1" style="Z-INDEX: 101; POSITION: absolute; TOP: 0px; LEFT: 48px" runat="server"
              Width="80px" Font-Bold="True">Usuario</asp:Label>
            <asp:TextBox id="edUser" runat="server" Height="16px"></asp:TextBox></asp:Panel>
          <asp:Panel id="pn4" style="Z-INDEX: 114; POSITION: absolute; TOP: 32px; LEFT: 144px" runat="server"
            Width="208px" Height="24px" BackColor="#C0C0FF">
            <asp:Label id="Label2" style="Z-INDEX: 101; POSITION: absolute; TOP: 0px; LEFT: 40px" runat="server"
              Width="80px" Font-Bold="True">Pass Word</asp:Label>
            <asp:TextBox id="edPassword" runat="server" Height="16px"></asp:TextBox></asp:Panel>
          <asp:ImageButton id="btLogin" style="Z-INDEX: 115; POSITION: absolute; TOP: 0px; LEFT: 368px"
            runat="server" ImageUrl="/images/login-small.gif" Height="17px" Width="27px"></asp:ImageButton>
          <asp:Label id="sGrupoUsuarios" style="Z-INDEX: 116; POSITION: absolute; TOP: 0px; LEFT: -56px"
            runat="server" Width="48px">Label</asp:Label>
          <asp:ImageButton id="btLogin1" style="Z-INDEX: 117; POSITION: absolute; TOP: 32px; LEFT: 368px"
            runat="server" ImageUrl="/images/login-small.gif" Visible="False"></asp:ImageButton></asp:Panel>
        <DIV style="Z-INDEX: 103; POSITION: absolute; TOP: 80px; LEFT: 184px; WIDTH: 104px" ms_positioning="FlowLayout">
          <asp:Panel id="Panel4" runat="server" Width="272px">
            <asp:Label id="lbWebSite" style="Z-INDEX: 101; POSITION: absolute; TOP: 8px; LEFT: 32px" runat="server"
              Width="232px" Font-Bold="True">Powered by WELLERIO International, Inc</asp:Label>
            <asp:HyperLink id="HyperLink1" style="Z-INDEX: 103; POSITION: absolute; TOP: 40px; LEFT: 40px"
              runat="server" Width="160px" NavigateUrl="http://www.vendor-web.example">http://www.vendor-web.example</asp:HyperLink>
            <asp:HyperLink id="HyperLink2" style="Z-INDEX: 104; POSITION: absolute; TOP: 48px; LEFT: 136px"
              runat="server" Width="168px" NavigateUrl="http://www.vendor-intl.example">http://www.vendor-intl.example</asp:HyperLink></asp:Panel></DIV>
      </asp:Panel>
      <asp:Panel id="Panel6" style="Z-INDEX: 109; POSITION: absolute; TOP: 368px; LEFT: 232px"
        runat="server" Width="461px" Height="105px" Wrap="False">
        <APPLET id="Applet1" code="Reload.class" width="0" height="0"><PARAM
              name="refreshDelay" value="1"></APPLET></asp:Panel>
    </form>
  </body>
</HTML>
