/*
 * Shows the record of one vehicle, found by the value kept in Session["Serie"], and sets the
 * navigation links according to the user's profile. On the first request, Page_Load calls
 * ValidaSesion. That method sends visitors with no user key in session to WebForm1Motos.aspx;
 * otherwise it shows the user name and enables or disables the nine navigation link buttons per
 * profile. Page_Load then passes the session value to ObtieneDetalle, which runs a stored
 * procedure and copies the first row's columns into the labels. Every wired navigation button
 * transfers to WebForm1Motos.aspx on postback.
 */
namespace DetalleBike
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.SqlClient;
	[Borland.Delphi.TUnitName("DetalleBike")]
	public class TWebForm3 : System.Web.UI.Page
	{
		#region 'Automatically converted fields'

		#endregion

		#region 'Converted From pas File'

		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton logout;
		/// <summary>
		/// Each label gets one column of the detail row in ObtieneDetalle. The link buttons are
		/// enabled or disabled by ValidaSesion.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbTaggedDealer;
		protected System.Web.UI.WebControls.Panel pnlSeguimiento;
		protected System.Web.UI.WebControls.Panel pnlContSeg;
		protected System.Web.UI.WebControls.Label lblModel;
		protected System.Web.UI.WebControls.Label lblColor;
		protected System.Web.UI.WebControls.Label lblWheel;
		protected System.Web.UI.WebControls.Label lblSecuritySystem;
		protected System.Web.UI.WebControls.Label lblVin;
		protected System.Web.UI.WebControls.Label lblFO;
		protected System.Web.UI.WebControls.Label lblFamily;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label lblInvoiceNumber;
		protected System.Web.UI.WebControls.Label lblInvoiceDate;
		protected System.Web.UI.WebControls.Label lblBikeValue;
		protected System.Web.UI.WebControls.Label lblInvoiceDueDate;
		protected System.Web.UI.WebControls.Label lblBikeStatus;
		protected System.Web.UI.WebControls.Label lblForwarderControlNumber;
		protected System.Web.UI.WebControls.Label lblPedimento;
		protected System.Web.UI.WebControls.Label lblForwarderLocation;
		protected System.Web.UI.WebControls.Label lblImportingDealer;
		protected System.Web.UI.WebControls.Label lblMexicanFreightBill;
		protected System.Web.UI.WebControls.Label lblDateReceivedAtBorder;
		protected System.Web.UI.WebControls.Label lblStatusReceivedAtBorder;
		protected System.Web.UI.WebControls.Label lblDateCrossIntoMexico;
		protected System.Web.UI.WebControls.Label lblCustomsReleaseDate;
		protected System.Web.UI.WebControls.Label lblStatusShippedFromMexicanBorder;
		protected System.Web.UI.WebControls.Label lblDateReceivedBuDealer;
		protected System.Web.UI.WebControls.Label lblStatusReceivedByDealer;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblDateShippedFromMB;
		protected System.Web.UI.WebControls.Label lblPlannedBuildDate;
		protected System.Web.UI.WebControls.Label lblCommentsReceivedAtBorder;
		protected System.Web.UI.WebControls.Label lblCommentsShippedFromMexicanBorder;
		protected System.Web.UI.WebControls.Label lblCommentsReceivedByDealer;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label lbOrderingDealer1;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		protected System.Web.UI.WebControls.Label lblDateSold;
		protected System.Web.UI.WebControls.Label lblStatusSold;
		protected System.Web.UI.WebControls.Label lblCommentsSold;
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Attaches the Click handlers of the nine navigation buttons plus Load. All nine handlers
		/// lead to the same page.
		/// </summary>
		private void  InitializeComponent()
		{
			this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
			this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
			this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.Load += new System.EventHandler(Page_Load);
		}
		
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// Passing true keeps the current Form and QueryString collections available to
		/// WebForm1Motos.aspx after the transfer.
		/// </summary>
		private void  ln_Consulta_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  LinkButton2_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnStatus_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnReporting_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnDealers_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnShipment_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnSelling_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnAdmon_Click(Object sender, EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void  lnSwap_Click(Object sender, EventArgs e)
		{
			// Calls the overload that takes only a path, unlike the other eight handlers, which
			// pass true explicitly.
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void  Page_Load(Object sender, EventArgs e)
		{
			// Detail is loaded only on the first request. On a postback the labels keep their text
			// through view state, and the clicked button's handler transfers away.
			if (!IsPostBack)
			{
				// This must come before reading the session value. With no user in session it
				// calls Server.Transfer, which ends this page's processing, so the lines below
				// never run.
				ValidaSesion();
				// The vehicle is identified by a session value, not by the query string.
				string vin = Session["Serie"].ToString();
				ObtieneDetalle(vin);
			}
		}
		
		#region 'Web Form Designer generated code'
		protected override void  OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		
		/// <summary>
		/// Fills the labels from the first row the stored procedure returns. If the result set
		/// lacks any column named below, the reader's indexer throws. The finally block still
		/// closes the connection in that case.
		/// </summary>
		internal void  ObtieneDetalle(string AVin)
		{
			SqlDataReader TheReader;
			SqlConnection TheConnection;
			SqlCommand TheCommand;
			// The user, server and password come from the UsuarioBD, ServidorBD and PasswordBD app
			// settings, and the catalog is fixed to Cydevex. A missing setting is concatenated as
			// empty text.
			string ConnectionString = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
			// The text names the procedure followed by the @Vin placeholder. With the default
			// CommandType.Text, the server runs the procedure with the parameter bound below.
			string SQL = "sp_WebHDDetalleVIN @Vin";
			TheConnection = new SqlConnection(ConnectionString);
			TheCommand = new SqlCommand(SQL, TheConnection);
			// The VIN travels as a parameter value and is not pasted into the command text.
			TheCommand.Parameters.Add(new SqlParameter("@Vin", AVin));
			
			
			
			// The connection is opened before the try, so a failed Open skips the finally. Once it
			// is open, Close runs even if reading throws.
			TheConnection.Open();
			try
			{
				TheReader = TheCommand.ExecuteReader();
				// Moves to the first row, and only that row is used even if more come back. With
				// no rows, the HasRows check leaves every label as it was.
				TheReader.Read();
				
				if (TheReader.HasRows)
				{
					// A database NULL turns into the empty string through ToString, so both NULL
					// and empty fall back to Ordering Dealer. For example, Tagged Dealer NULL and
					// Ordering Dealer "X" shows "X".
					if (string.Compare(TheReader["Tagged Dealer"].ToString(), "", StringComparison.Ordinal) != 0)
					{
						lbOrderingDealer1.Text = TheReader["Tagged Dealer"].ToString();
					}
					else
					{
						lbOrderingDealer1.Text = TheReader["Ordering Dealer"].ToString();
					}
					
					
					// Tagged Dealer is also shown on its own label, even when it is empty.
					lbTaggedDealer.Text = TheReader["Tagged Dealer"].ToString();
					
					// Each label shows the column's ToString text, and NULL columns appear blank.
					lblModel.Text = TheReader["Model"].ToString();
					lblColor.Text = TheReader["Color"].ToString();
					lblWheel.Text = TheReader["Wheel"].ToString();
					lblSecuritySystem.Text = TheReader["Security System"].ToString();
					lblVin.Text = TheReader["VIN"].ToString();
					lblFO.Text = TheReader["FO#"].ToString();
					lblFamily.Text = TheReader["Family"].ToString();
					lblStatus.Text = TheReader["Status"].ToString();
					lblYear.Text = TheReader["Year"].ToString();
					lblInvoiceNumber.Text = TheReader["HDMCtoHDMInvoice#"].ToString();
					lblInvoiceDate.Text = TheReader["Invoice Date"].ToString();
					lblBikeValue.Text = TheReader["Bike Value (USD)"].ToString();
					// If the trimmed text equals "Dec 30, 99", the label is blanked. Any other
					// value is shown untrimmed.
					if (string.Compare(Borland.Vcl.Units.SysUtils.Trim(TheReader["Invoice Due Date"].ToString()), "Dec 30, 99", StringComparison.Ordinal) == 0)
					{
						lblInvoiceDueDate.Text = "";
					}
					else
					{
						lblInvoiceDueDate.Text = TheReader["Invoice Due Date"].ToString();
					}
					
					lblBikeStatus.Text = TheReader["Bike Status"].ToString();
					lblForwarderControlNumber.Text = TheReader["Forwarder Control Number"].ToString();
					lblPedimento.Text = TheReader["Pedimento #"].ToString();
					lblForwarderLocation.Text = TheReader["Forwarder Location"].ToString();
					lblImportingDealer.Text = TheReader["Importing dealer"].ToString();
					lblMexicanFreightBill.Text = TheReader["Mexican Freight Bill"].ToString();
					lblPlannedBuildDate.Text = TheReader["Planned Build Date"].ToString();
					lblDateReceivedAtBorder.Text = TheReader["Date received at border"].ToString();
					lblStatusReceivedAtBorder.Text = TheReader["Status received at border"].ToString();
					lblCommentsReceivedAtBorder.Text = TheReader["Comments received at border"].ToString();
					lblDateCrossIntoMexico.Text = TheReader["Date Crossed into Mexico"].ToString();
					lblCustomsReleaseDate.Text = TheReader["Customs Realease Date"].ToString();
					lblDateShippedFromMB.Text = TheReader["Date Shipped from mexican border"].ToString();
					lblStatusShippedFromMexicanBorder.Text = TheReader["Status Shipped from mexican border"].ToString();
					lblCommentsShippedFromMexicanBorder.Text = TheReader["Comments Shipped from mexican border"].ToString();
					lblDateReceivedBuDealer.Text = TheReader["Date Received by dealer"].ToString();
					lblStatusReceivedByDealer.Text = TheReader["Status Received by dealer"].ToString();
					lblCommentsReceivedByDealer.Text = TheReader["Comments Received By Dealer"].ToString();
					
					lblDateSold.Text = TheReader["Date Sold by dealer"].ToString();
					lblStatusSold.Text = TheReader["Status Sold by dealer"].ToString();
					lblCommentsSold.Text = TheReader["Comments Selling"].ToString();
					TheReader["NumDealer"].ToString();
				}
			}
			finally
			{
				TheConnection.Close();
			}
		}
		
		/// <summary>
		/// Requires the session keys cve_usuario, nombre_usuario and perfil_usuario. If
		/// perfil_usuario is missing while cve_usuario is present, its ToString throws.
		/// </summary>
		internal void  ValidaSesion()
		{
			if (Session["cve_usuario"] == null)
			{
				// Transfers without keeping form data. Processing of this page stops here.
				Server.Transfer("WebForm1Motos.aspx");
			}
			else
			{
				Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), - 1);
				
				lblUser.Visible = true;
				lblUser1.Visible = true;
				// Format turns a null name into an empty string before Trim, so a missing
				// nombre_usuario leaves the label blank and does not throw.
				lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
				
				// Profiles are compared ordinally, so case must match exactly: "Administrator"
				// matches none of the blocks.
				string perfil = Session["perfil_usuario"].ToString();
				
				// These are separate ifs, but the names are distinct, so at most one block
				// applies. An unknown profile leaves every button as the markup set it.
				// administrator gets every link except lnAdmon.
				if (string.Compare(perfil, "administrator", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// dealer and dealerRequest share one set: only LinkButton2, lnDealers, lnSelling
				// and lnSwap are on.
				if ((string.Compare(perfil, "dealer", StringComparison.Ordinal) == 0) || (string.Compare(perfil, "dealerRequest", StringComparison.Ordinal) == 0))
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// hdm turns off LinkButton2, lnStatus, lnShipment and lnAdmon.
				if (string.Compare(perfil, "hdm", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// hdmc is the only profile that enables lnAdmon. Every other link is on except
				// lnShipment.
				if (string.Compare(perfil, "hdmc", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = true;
				}
				// 3pl gets the same set as administrator: everything except lnAdmon.
				if (string.Compare(perfil, "3pl", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// asp disables all nine links.
				if (string.Compare(perfil, "asp", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
				// operator keeps only lnShipment enabled.
				if (string.Compare(perfil, "operator", StringComparison.Ordinal) == 0)
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = true;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
			}
		}
		#region "Methods moved from other file units"
		[System.CLSCompliantAttribute(false)]
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class TWebForm3Class : Borland.Delphi.b
		{
			/// <summary>
			/// Assigned once, by the static constructor below.
			/// </summary>
			public static TWebForm3.TWebForm3Class Instance;
			public TWebForm3Class():base()
			{
				// Stores TWebForm3's handle in the inherited FInstanceTypeHandle field.
				FInstanceTypeHandle = typeof(TWebForm3).TypeHandle;
			}
			static TWebForm3Class()
			{
				Instance = new TWebForm3.TWebForm3Class();
				// Runs the page's static constructor after Instance is set, which chains to
				// DetalleBike.Units.DetalleBike.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm3).TypeHandle);
			}
			/// <summary>
			/// Creates a new DetalleBike.TWebForm3 on every call and returns it as Object.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307()
			{
				DetalleBike.TWebForm3 Result = new DetalleBike.TWebForm3();
				return Result;
			}
		}
		#endregion
		
		static TWebForm3()
		{
			// Ensures DetalleBike.Units.DetalleBike has completed its static initialization before
			// this page type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DetalleBike.Units.DetalleBike).TypeHandle);
		}
	}
}
