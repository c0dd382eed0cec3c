<%@ Page language="c#" AutoEventWireup="false" Inherits="WebForm7.TWebForm7" %>
<%@ Register TagPrefix="tms" Namespace="TMSWebControls" Assembly="TMSWebControls" %>
<HTML>
  <HEAD>
    <title>WebForm7</title>
    <link rel="stylesheet" href="IEStyle.css">
  </HEAD>
  <body>
    <form id="Form1" method="post" runat="server">
      <tms:AdvWebGrid id="GrPAMDeliveredToDealerG" runat="server"></tms:AdvWebGrid><br>
    </form>
  </body>
</HTML>
