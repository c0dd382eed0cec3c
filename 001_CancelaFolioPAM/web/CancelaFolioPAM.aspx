<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="CancelaFolioPAM.TWebForm1" %>
<HTML>
	<HEAD>
		
		<title>Order-To-Expedito cancel</title>
		<meta content="Microsoft Visual Studio .NET 7.1" name="GENERATOR">
		<meta content="C#" name="CODE_LANGUAGE">
		<meta content="JavaScript" name="vs_defaultClientScript">
		<meta content="http://schemas.microsoft.com/intellisense/ie5" name="vs_targetSchema">
		<link rel="stylesheet" href="IEStyle.css">

	</HEAD>
	<body bottommargin="0" leftmargin="0" topmargin="0" rightmargin="0">
		<form id="Form1" method="post" runat="server">
			<DIV style="BACKGROUND-POSITION: 30px 50%; BACKGROUND-IMAGE: url(images/Carbonbl.gif); WIDTH: 130px; BACKGROUND-REPEAT: repeat; HEIGHT: 699px">
				<table style="WIDTH: 130px; HEIGHT: 100%" border="0">
					<tr>
						<td style="WIDTH: 10px"></td>
						<td style="WIDTH: 100px"><font color="white"><br>
							</font>
							<table border="0">
								<tr>
									<td><asp:linkbutton id="ln_Consulta" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">Inventory</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="LinkButton2" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">WCM Status</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnStatus" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">Order Status</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnReporting" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">Reporting</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnDealers" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">All Dealers</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnShipment" runat="server" Width="130px" Height="24px" Font-Underline="True"
											ForeColor="White">PAM in Transit to Dealer</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnAdmon" runat="server" Width="100px" Height="24px" Font-Underline="True"
											ForeColor="White">Admon</asp:linkbutton></td>
								</tr>
								<tr>
									<td></td>
								</tr>
								<tr>
									<td><asp:linkbutton id="lnSwap" runat="server" Width="100px" Height="24px" Font-Underline="True" ForeColor="White">Swap</asp:linkbutton></td>
								</tr>
								<TR>
									<TD align="center"></TD>
								</TR>
								<TR>
									<TD align="center"></TD>
								</TR>
							</table>
						</td>
					</tr>
				</table>
			</DIV>
			<asp:label style="Z-INDEX: 101; POSITION: absolute; TOP: 0px; LEFT: 120px" id="lblUser1" runat="server"
				Width="300px" Font-Bold="True" ForeColor="Black" Font-Underline="True" Visible="False">Usuario:</asp:label>
			<asp:label style="Z-INDEX: 109; POSITION: absolute; TOP: 16px; LEFT: 120px" id="lblUser" runat="server"
				Width="300px" Font-Bold="True" ForeColor="Black" Font-Underline="True" Visible="False">Usuario:</asp:label>
			<asp:button style="Z-INDEX: 104; POSITION: absolute; TOP: 64px; LEFT: 184px" id="Bt_Reporte" runat="server"
				Width="144px" Font-Bold="True" BackColor="Gainsboro" Font-Underline="False" Text="Cancel Order"></asp:button>
			<asp:button id="btAditionalCapture" style="Z-INDEX: 110; POSITION: absolute; TOP: 64px; LEFT: 328px" runat="server"
				Width="160px" Font-Bold="True" BackColor="GhostWhite" Font-Underline="False" Text="Save Bach Additional Data"
				Visible="False"></asp:button>
			<asp:linkbutton id="logout" style="Z-INDEX: 106; POSITION: absolute; TOP: 680px; LEFT: 32px" runat="server"
				Width="100px" Height="24px" Font-Underline="True" ForeColor="Black">Logout</asp:linkbutton>
			<asp:panel style="Z-INDEX: 105; POSITION: absolute; TOP: 152px; LEFT: 220px" id="Pa_Filtro" runat="server"
				Height="86px" Width="482px">
				<asp:Panel style="Z-INDEX: 101; POSITION: absolute; TOP: -8px; LEFT: -8px" id="Panel1" runat="server"
					Height="86px" Width="482px">
					<asp:DropDownList id="cmbInvoice" runat="server" Width="304px" AutoPostBack="True"></asp:DropDownList>
					<asp:TextBox id="TBVIN" style="Z-INDEX: 104; POSITION: absolute; TOP: 32px; LEFT: 208px" runat="server"
						MaxLength="17" Width="256px" Font-Bold="True" ForeColor="Black" Font-Size="Small"></asp:TextBox>
					<asp:Label id="lbPedimento" style="Z-INDEX: 105; POSITION: absolute; TOP: 72px; LEFT: 224px"
						runat="server" Font-Bold="True" BackColor="Yellow" Font-Underline="True" ForeColor="Black" Font-Size="Small">Pedimento</asp:Label>
					<asp:Label id="lbDealer" style="Z-INDEX: 106; POSITION: absolute; TOP: 72px; LEFT: 8px" runat="server"
						Font-Bold="True" BackColor="Yellow" Font-Underline="True" ForeColor="Black" Font-Size="Small">Dealer</asp:Label></asp:Panel>
			</asp:panel>
			<asp:label style="Z-INDEX: 113; POSITION: absolute; TOP: 80px; LEFT: 352px" id="lbAviso" runat="server"
				Width="752px" Font-Bold="True" BackColor="White" Font-Underline="True" ForeColor="Red" Font-Size="Small"
				Visible="False">El pedimento {0} de contrareferencia para el dealer {1} derivado del pedimento {2}, recibido de la VC ha sido cancelado. Para recibir la mercancía del contenedor {3} debe utilizarse la referencia {4} para mantener la secuencia del pedimento mercantil.</asp:label></form>
	</body>
</HTML>
