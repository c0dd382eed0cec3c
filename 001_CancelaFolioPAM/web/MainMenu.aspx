<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="MainMenu.TWebForm1" %>
<HTML>
	<HEAD>
		<title>WebForm1</title>
		<meta content="Microsoft Visual Studio .NET 7.1" name="GENERATOR">
		<meta content="C#" name="CODE_LANGUAGE">
		<meta content="JavaScript" name="vs_defaultClientScript">
		<meta content="http://schemas.microsoft.com/intellisense/ie5" name="vs_targetSchema">
		<SCRIPT type="text/JavaScript">
    history.forward()
		</script>
	</HEAD>
	<body MS_POSITIONING="GridLayout">
		<form id="Form1" method="post" runat="server">
			<ASP:PANEL style="Z-INDEX: 109; POSITION: absolute; TOP: 40px; LEFT: 296px" id="pnLigas" runat="server"
				Width="102px" Height="58px" Font-Bold="True" BackColor="DarkGray" Wrap="False" Enabled="False"
				Font-Underline="True">
				<topmargin="50">
			</ASP:PANEL><ASP:PANEL style="Z-INDEX: 113; POSITION: absolute; TOP: 446px; LEFT: 432px" id="Panel1"
				runat="server" Width="237px" Height="24px" ForeColor="Black" BackColor="Gainsboro">
				<TABLE>
					<TR>
						<TD style="WIDTH: 177px">
							<ASP:Label style="Z-INDEX: 101; POSITION: absolute; TOP: 8px; LEFT: 119px" id="Label1" runat="server"
								Width="216px" Font-Bold="True" ForeColor="Black" Font-Underline="True" BorderStyle="None" BackColor="White"
								Font-Italic="True">Archivos Propios de Cydevex Dalverex</ASP:Label></TD>
						</TR></TABLE>
			</ASP:PANEL>
			<ASP:HYPERLINK style="Z-INDEX: 115; POSITION: absolute; TOP: 88px; LEFT: 312px" id="hlMotos" runat="server" NavigateUrl="WebForm1Motos.aspx"
				Width="106px" Font-Bold="True" BackColor="ActiveCaptionText" ForeColor="Black" Font-Underline="True"
				ImageUrl="/images/btn_full_importmsg.gif">Motorcycle Messages</ASP:HYPERLINK><ASP:HYPERLINK style="Z-INDEX: 117; POSITION: absolute; TOP: 120px; LEFT: 312px" id="hlPAM" runat="server" NavigateUrl="WebForm1PAM.aspx"
				Width="106px" Font-Bold="True" BackColor="ActiveCaptionText" ForeColor="Black" Font-Underline="True"
				ImageUrl="/images/btn_full_importmsg.gif">PAM Messages</ASP:HYPERLINK>
			<ASP:Panel style="Z-INDEX: 111; POSITION: absolute; TOP: 416px; LEFT: 40px" id="Panel2" runat="server"
				Width="208px" Height="32px" BackColor="Silver" Font-Bold="True" BorderStyle="Inset">
				<TABLE style="FONT-SIZE: small; WIDTH: 176px; COLOR: #800080; HEIGHT: 16px">
					<TR>
						<TD style="WIDTH: 389px">
							<ASP:HYPERLINK style="Z-INDEX: 113; POSITION: absolute; TOP: 8px; LEFT: 32px; WIDTH: 157px" id="HyperLink1"
								runat="server" BackColor="Silver" ForeColor="Black" Font-Underline="True" ImageUrl="../Images/btn_full_rufc.gif">Reports Update File Configuration</ASP:HYPERLINK></TD>
					</TR>
				</TABLE>
			</ASP:Panel>
			<ASP:Panel style="Z-INDEX: 112; POSITION: absolute; TOP: 16px; LEFT: 288px" id="Panel3" runat="server"
				Width="144px" Height="160px" BackColor="DarkGray"></ASP:Panel>
		</form>
	</body>
</HTML>
