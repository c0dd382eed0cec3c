/*
 * Lets a signed-in user type a comment and e-mail it to a fixed address through the SMTP server
 * named in the ServidorSMTP app setting. The first load checks the session, shows the user name
 * and enables or disables each menu link by profile. Every menu link, and a failed session check,
 * transfers to WebForm1.aspx. Sending replaces the text box with a confirmation and disables the
 * send button, which stays disabled across postbacks because only the first load re-enables it.
 */
using Borland.Vcl.Units;
using System.Runtime.CompilerServices;
using System.Web;
namespace MailSugerencias
{
	using System;
	using FlexCel.Core;
	using FlexCel.XlsAdapter;
	using System.Data.Sql;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.Mail;
	using System.Security.Cryptography;
	
	
	/// <summary>
	/// Page class. InitializeComponent, run from OnInit, attaches the Load handler and a click
	/// handler to every menu link and to Bt_Reporte.
	/// </summary>
	public class TWebForm7 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.TextBox tbBodyMail;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		
		private void  InitializeComponent()
		{
			this.Load += new EventHandler(Page_Load);
			this.ln_Consulta.Click += new EventHandler(ln_Consulta_Click);
			this.LinkButton2.Click += new EventHandler(LinkButton2_Click);
			this.lnStatus.Click += new EventHandler(lnStatus_Click);
			this.lnReporting.Click += new EventHandler(lnReporting_Click);
			this.lnDealers.Click += new EventHandler(lnDealers_Click);
			this.lnShipment.Click += new EventHandler(lnShipment_Click);
			this.lnSelling.Click += new EventHandler(lnSelling_Click);
			this.lnAdmon.Click += new EventHandler(lnAdmon_Click);
			this.lnSwap.Click += new EventHandler(lnSwap_Click);
			this.Bt_Reporte.Click += new EventHandler(Bt_Reporte_Click);
		}
		public TWebForm7()
		{
		}
		
		/// <summary>
		/// SendEmail reads tbBodyMail before its text is replaced, so the confirmation is never
		/// what gets sent. If sending throws, the following lines do not run and the button stays
		/// enabled.
		/// </summary>
		internal void Bt_Reporte_Click(System.Object sender, System.EventArgs e)
		{
			SendEmail("comments@company.example");
			tbBodyMail.Text = "Your e-mail has been sent. Thank You.";
			Bt_Reporte.Enabled = false;
		}
		
		/// <summary>
		/// All nine menu handlers do the same thing. Which links can be clicked is decided by
		/// ValidaSesion, not here.
		/// </summary>
		internal void ln_Consulta_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void LinkButton2_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnStatus_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnReporting_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnDealers_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnShipment_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnSelling_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnAdmon_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		internal void lnSwap_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx");
		}
		
		/// <summary>
		/// The session check and link setup run on the first load. On postbacks the Enabled
		/// values come back from view state, and only a missing session is checked again.
		/// </summary>
		internal void Page_Load(System.Object sender, System.EventArgs e)
		{
			if (!(IsPostBack))
			{
				ValidaSesion();
				Bt_Reporte.Enabled = true;
			}
			else if (Session["cve_usuario"] == null) ValidaSesion();
		}
		
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Builds the message from a fixed sender and subject, with the text box as the body.
		/// SmtpMail.SmtpServer is a static setting shared by the whole application, so it is set
		/// again from configuration just before each send.
		/// </summary>
		internal void  SendEmail(string aEmail)
		{
			MailMessage Mail = new MailMessage();			
			Mail.From = "soporte@company.example";
			Mail.To = aEmail;
			Mail.Subject = "Web Site HD. Comments Suggestions.";
			
			try
			{
				Mail.Body = tbBodyMail.Text;
			}
			finally
			{
			}
			SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];
			SmtpMail.Send(Mail);
		}
		
		/// <summary>
		/// A missing cve_usuario sends the user to WebForm1.aspx. Each profile block sets all nine
		/// links, so a known profile gets a full, fixed set of states. An unknown profile,
		/// including dealerRequest, which has no block here, leaves every link as it was.
		/// </summary>
		internal void  ValidaSesion()
		{
			if ((Session["cve_usuario"] == null))
			{
				Server.Transfer("WebForm1.aspx");
			}
			else
			{
				Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				
				this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", new object[]{Session["nombre_usuario"]}));
				// perfil_usuario must be in session whenever cve_usuario is, since ToString on a
				// missing entry throws.
				string cadena = Session["perfil_usuario"].ToString();
				
				if ((cadena == "administrator"))
				{
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					// Of the seven profiles handled, only hdmc enables lnAdmon.
					this.lnAdmon.Enabled = false;
				}
				if ((cadena == "dealer"))
				{
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				if ((cadena == "hdm"))
				{
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				if ((cadena == "hdmc"))
				{
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = true;
				}
				if ((cadena == "3pl"))
				{
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				if ((cadena == "asp"))
				{
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				if ((cadena == "operator"))
				{
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
			}
		}
	}
}
