/*
 * Shows the detail of one part number on one invoice. On the first request it checks the session,
 * reads the part number and invoice number that an earlier page left in session, runs one of two
 * stored procedures and copies the first returned row into the page's labels. Session entries
 * drive the whole flow: cve_usuario and perfil_usuario gate access and the query link, Titulo
 * picks the procedure, and pagAnterior decides where the back button returns. Navigation uses
 * Server.Transfer, which ends the current request, so a failed session check stops the load before
 * any data is read.
 */
using Borland.Vcl.Units;
using System.Runtime.CompilerServices;
using System.Web;
namespace DetallePAM
{
	using System;
	using FlexCel.Core;
	using FlexCel.XlsAdapter;
	using System.Data.Sql;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	
	
	/// <summary>
	/// Page class whose protected control fields are bound by name to the controls in the markup.
	/// The handlers are attached in InitializeComponent, which OnInit calls.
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
		protected System.Web.UI.WebControls.Label lbOrderingDealer1;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblProfitCenter;
		protected System.Web.UI.WebControls.Label lblProductGroup;
		protected System.Web.UI.WebControls.Label lblSalesClass;
		protected System.Web.UI.WebControls.Label lblInvoiceNumber;
		protected System.Web.UI.WebControls.Label lblInvoiceDate;
		protected System.Web.UI.WebControls.Label lblBikeValue;
		protected System.Web.UI.WebControls.Label lblInvoiceDueDate;
		protected System.Web.UI.WebControls.Label lblBikeStatus;
		protected System.Web.UI.WebControls.Label lblPedimento;
		protected System.Web.UI.WebControls.Label lblImportingDealer;
		protected System.Web.UI.WebControls.Label lblMexicanFreightBill;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblProductDecription;
		protected System.Web.UI.WebControls.Button btBack;
		
		/// <summary>
		/// Runs from OnInit, so the handlers are attached before the Load event fires. Only
		/// ln_Consulta, btBack and logout get click handlers here; the other links have none.
		/// </summary>
		private void  InitializeComponent()
		{
			this.Load += new EventHandler(Page_Load);
			this.ln_Consulta.Click += new EventHandler(ln_Consulta_Click);
			this.btBack.Click += new EventHandler(Button1_Click);
			this.logout.Click += new EventHandler(logout_Click);
		}
		public TWebForm7()
		{
		}
		
		internal void ln_Consulta_Click(System.Object sender, System.EventArgs e)
		{
			// The true argument keeps the posted form and query string values available to the
			// target page.
			Server.Transfer("WebForm1PAM.aspx", true);
		}
		
		/// <summary>
		/// Returns to the results page recorded in Session["pagAnterior"]. The checks are separate
		/// ifs, but a matching transfer ends the request, so at most one runs. A missing or
		/// unrecognised value leaves the user on this page. The value "GridResultados.aspx" sends
		/// the user to GridResultadosPAM.aspx, not to the page of that name.
		/// </summary>
		internal void Button1_Click(System.Object sender, System.EventArgs e)
		{
			if ((Session["pagAnterior"] != null) && (Session["pagAnterior"].ToString() == "ShipmentStatusResultados.aspx"))
			{
				Server.Transfer("ShipmentStatusResultados.aspx", true);
			}
			if ((Session["pagAnterior"] != null) && (Session["pagAnterior"].ToString() == "GridResultados.aspx"))
			{
				Server.Transfer("GridResultadosPAM.aspx", true);
			}
			
			if ((Session["pagAnterior"] != null) && (Session["pagAnterior"].ToString() == "GridResultadosPAMRenrovik1.aspx"))
			{
				Server.Transfer("GridResultadosPAMRenrovik1.aspx", true);
			}
		}
		
		internal void logout_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("Inicio.aspx");
		}
		
		/// <summary>
		/// Data is loaded only on the first request; on postbacks the labels keep their text
		/// through view state. Both session entries must be present, because ToString on a missing
		/// entry throws. ValidaSesion runs first, so an expired login transfers away before those
		/// reads.
		/// </summary>
		internal void Page_Load(System.Object sender, System.EventArgs e)
		{
			if (!(IsPostBack))
			{
				ValidaSesion();
				string APartNumber = Session["PartNumber"].ToString();
				string AHDMCInvoiceNumber = Session["HDMCInvoice"].ToString();
				ObtieneDetalle(APartNumber, AHDMCInvoiceNumber);
			}
		}
		
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Sends a user without cve_usuario to Inicio.aspx. Otherwise it shows the user name and
		/// sets ln_Consulta from the profile. The profiles administrator, hdm, hdmc and 3pl enable
		/// the link; dealer, dealerRequest, asp and operator disable it; any other value leaves it
		/// as it was.
		/// </summary>
		internal void  ValidaSesion()
		{
			if ((Session["cve_usuario"] == null))
			{
				Server.Transfer("Inicio.aspx");
			}
			else
			{
				Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				
				// string.Format turns a missing user name into an empty string instead of
				// throwing.
				this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", new object[]{Session["nombre_usuario"]}));
				// perfil_usuario must be in session whenever cve_usuario is, since ToString on a
				// missing entry throws.
				string cadena = Session["perfil_usuario"].ToString();
				
				if ((cadena == "administrator"))
				{
					this.ln_Consulta.Enabled = true;
				}
				if (((cadena == "dealer")
							|| (cadena == "dealerRequest")))
				{
					this.ln_Consulta.Enabled = false;
				}
				if ((cadena == "hdm"))
				{
					this.ln_Consulta.Enabled = true;
				}
				if ((cadena == "hdmc"))
				{
					this.ln_Consulta.Enabled = true;
				}
				if ((cadena == "3pl"))
				{
					this.ln_Consulta.Enabled = true;
				}
				if ((cadena == "asp"))
				{
					this.ln_Consulta.Enabled = false;
				}
				if ((cadena == "operator"))
				{
					this.ln_Consulta.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Builds the connection from the UsuarioBD, ServidorBD and PasswordBD app settings against
		/// catalog HDPAM. The two values are bound as parameters, not spliced into the SQL text.
		/// </summary>
		internal void  ObtieneDetalle(string APartNumber, string AHDMCInvoiceNumber)
		{
			string connectionString = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM" + 
				";password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];;
			string commandText = "";
			
			// Only this exact title selects sp_WebHDDetallePAM2; every other title uses
			// sp_WebHDDetallePAM. Titulo must be in session, or ToString throws.
			if ((Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010"))
			{
				commandText = "sp_WebHDDetallePAM2 @PartNumber, @InvoiceNumber";
			}
			else
			{
				commandText = "sp_WebHDDetallePAM @PartNumber, @InvoiceNumber";
			}
			
			SqlConnection myConnection = new SqlConnection(connectionString);
			SqlCommand myCommand = new SqlCommand(commandText, myConnection);
			myCommand.Parameters.AddWithValue("@PartNumber", APartNumber);
			myCommand.Parameters.AddWithValue("@InvoiceNumber", AHDMCInvoiceNumber);
			// The connection is opened outside the try, so if Open fails the finally has nothing
			// to close.
			myConnection.Open();
			
			try
			{
				SqlDataReader myReader1 = myCommand.ExecuteReader();
				// Only the first row is read, and any further rows are ignored. If the procedure
				// returns no rows, the labels keep their markup text.
				myReader1.Read();
				
				if (myReader1.HasRows)
				{
					// Each column name must match the procedure's result set exactly, including
					// spaces and # signs. A name the procedure does not return makes the indexer
					// throw; the finally still closes the connection.
					this.lbOrderingDealer1.Text = myReader1["Ordering Dealer"].ToString();
					this.lblModel.Text = myReader1["Model"].ToString();
					this.lblProfitCenter.Text = myReader1["Profit Center"].ToString();
					this.lblProductGroup.Text = myReader1["Product Group"].ToString();
					this.lblSalesClass.Text = myReader1["Sales Class"].ToString();
					this.lblProductDecription.Text = myReader1["Description"].ToString();
					this.lblInvoiceNumber.Text = myReader1["HDMCtoHDMInvoice#"].ToString();
					this.lblInvoiceDate.Text = myReader1["Invoice Date"].ToString();
					this.lblBikeValue.Text = myReader1["Unit Price"].ToString();
					this.Label3.Text = myReader1["Invoice Line Number"].ToString();
					this.Label4.Text = myReader1["Order Number"].ToString();
					this.Label5.Text = myReader1["Customer PO Number"].ToString();
					this.Label6.Text = myReader1["Forwarder Control Number"].ToString();
					
					// A due date whose trimmed text equals "Dec 30, 99" is shown as blank. The
					// test compares strings, so the same value formatted any other way is
					// displayed as is.
					if ((Borland.Vcl.Units.SysUtils.Trim(myReader1["Invoice Due Date"].ToString()) == "Dec 30, 99"))
					{
						this.lblInvoiceDueDate.Text = "";
					}
					else
					{
						this.lblInvoiceDueDate.Text = myReader1["Invoice Due Date"].ToString();
					}
					
					this.lblBikeStatus.Text = myReader1["Bike Status"].ToString();
					this.lblPedimento.Text = myReader1["Pedimento #"].ToString();
					this.lblImportingDealer.Text = myReader1["Importing dealer"].ToString();
					this.lblMexicanFreightBill.Text = myReader1["Mexican Freight Bill"].ToString();
					string AAgenteAduanal = myReader1["NumDealer"].ToString();
					
					//leemos el valor del mercancia , impuestos
					
					this.Label7.Text = myReader1["Value of Merchandise Imported"].ToString();
					
					//DTA
					this.Label8.Text = myReader1["DTA"].ToString();
					
					//arancel cuotas compensatorias
					this.Label9.Text = myReader1["Import Duty"].ToString();
					
					//iva
					this.Label10.Text = myReader1["IVA"].ToString();
				}
			}
			finally
			{
				myConnection.Close();
			}
		}
	}
}
