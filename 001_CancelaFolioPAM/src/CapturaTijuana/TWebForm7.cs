/*
 * Lets a signed-in user pick a VIN and then view and edit its border-crossing data on one ASP.NET
 * page. On the first request the page checks the session, enables the navigation links that the
 * user's profile allows and fills the VIN list. Choosing a VIN reads its read-only details through
 * a stored procedure and its editable values from DatosExternosHD. The save button writes those
 * values back with an UPDATE, clears the form and refills the list. Each database call opens its
 * own connection from CNXBEXT and closes it in a finally block.
 */
namespace CapturaTijuana
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data;
	using System.Data.SqlClient;

	[Borland.Delphi.TUnitName("CapturaTijuana")]
	public class TWebForm7 : System.Web.UI.Page
	{
		/// <summary>
		/// Built once, when the type is first used, from the UsuarioBD, ServidorBD and PasswordBD
		/// application settings, against the Cydevex catalog.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];

		protected LinkButton ln_Consulta;

		protected LinkButton LinkButton2;

		protected LinkButton lnStatus;

		protected LinkButton lnReporting;

		protected LinkButton lnDealers;

		protected LinkButton lnShipment;

		protected Label lblUser1;

		protected Label lblUser;

		protected Label Label1;

		protected LinkButton logout;

		protected Panel Pa_Filtro;

		protected Panel Panel1;

		protected LinkButton login;

		protected TextBox Ed_Login;

		protected LinkButton ln_Pass;

		protected TextBox Ed_Pass;

		protected LinkButton ln_Go;

		protected LinkButton LinkButton1;

		protected Label lbTaggedDealer;

		protected Label lblModel;

		protected Label lblColor;

		protected Label lblWheel;

		protected Label lblSecuritySystem;

		protected Label lblVin;

		protected Label lblFO;

		protected Label lblFamily;

		protected Label lblStatus;

		protected Label lblYear;

		protected Label lblImportingDealer;

		protected Label Label2;

		protected Label lblPlannedBuildDate;

		protected System.Web.UI.WebControls.DropDownList cmb_Dealer;

		protected System.Web.UI.WebControls.DropDownList DropDownList1;

		protected System.Web.UI.WebControls.DropDownList cmbVin;

		protected Label lbOrderingDealer1;

		protected TextBox tbInvoiceNumber;

		protected TextBox tbBikeValue;

		protected TextBox tbPedimento;

		protected Label lbForwarderLocation;

		protected TextBox tbMexicanFreightBill;

		protected TMSWebControls.DatePicker dpDateCrossedIntoMexico;

		protected TMSWebControls.DatePicker dpCustomsRealeseDate;

		protected TMSWebControls.DatePicker dpShippedFromMexicanBorder;

		protected Label lblInvoiceDate;

		protected Label lblInvoiceDueDate;

		protected Label lblForwarderControlNumber;

		protected Label lblDateReceivedAtBorder;

		protected Label lblStatusReceivedAtBorder;

		protected Label lblCommentsReceivedAtBorder;

		protected Label lblStatusShippedFromMexicanBorder;

		protected Label lblCommentsShippedFromMexicanBorder;

		protected Label lblDateReceivedBuDealer;

		protected Label lblStatusReceivedByDealer;

		protected Label lblCommentsReceivedByDealer;

		protected Button Bt_Reporte;

		protected Label lblBikeStatus;

		/// <summary>
		/// Never written in this class; its Date is the value that every editable date picker is
		/// reset to before a VIN is loaded and after a save.
		/// </summary>
		protected TMSWebControls.DatePicker DatePicker1;

		protected TMSWebControls.DatePicker DatePicker2;

		protected TMSWebControls.DatePicker dpDateOutWarehouse;

		/// <summary>
		/// OnInit calls this before base.OnInit, so Page_Load and the control handlers are attached
		/// before the Load and postback events fire.
		/// </summary>
		private void InitializeComponent()
		{
			this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
			this.cmbVin.SelectedIndexChanged += new System.EventHandler(this.cmbVin_SelectedIndexChanged);
			this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Inputs are cleared and dates reset before any read, so a VIN with no DatosExternosHD
		/// row, or with empty columns, does not keep the previous VIN's values.
		/// </summary>
		private void cmbVin_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			tbBikeValue.Text = "";
			tbInvoiceNumber.Text = "";
			tbPedimento.Text = "";
			tbMexicanFreightBill.Text = "";
			dpDateCrossedIntoMexico.Date = DatePicker1.Date;
			dpCustomsRealeseDate.Date = DatePicker1.Date;
			dpShippedFromMexicanBorder.Date = DatePicker1.Date;
			dpDateOutWarehouse.Date = DatePicker1.Date;
			// The placeholder row added by LlenaComboVIN starts with a space, and this comparison
			// must include that space to skip the database reads for it.
			if (cmbVin.SelectedValue + "" != " No Selection")
			{
				string CNX1 = CNXBEXT;
				string SQL = "sp_WebHDDetalleVIN @Vin";
				System.Data.SqlClient.SqlConnection Con = new System.Data.SqlClient.SqlConnection(CNX1);
				System.Data.SqlClient.SqlCommand Com = new System.Data.SqlClient.SqlCommand(SQL, Con);
				Com.Parameters.AddWithValue("@Vin", cmbVin.SelectedValue + "");
				Con.Open();
				try
				{
					System.Data.SqlClient.SqlDataReader DR = Com.ExecuteReader();
					// Read is called once before HasRows is checked, so only the first returned
					// row is shown; when none comes back the labels keep the text they already
					// had.
					DR.Read();
					if (DR.HasRows)
					{
						// Shows the tagged dealer when that column has text, otherwise the
						// ordering dealer.
						if (DR["Tagged Dealer"].ToString() + "" != "")
						{
							lbOrderingDealer1.Text = DR["Tagged Dealer"].ToString();
						}
						else
						{
							lbOrderingDealer1.Text = DR["Ordering Dealer"].ToString();
						}
						lbTaggedDealer.Text = DR["Tagged Dealer"].ToString();
						lblModel.Text = DR["Model"].ToString();
						lblColor.Text = DR["Color"].ToString();
						lblWheel.Text = DR["Wheel"].ToString();
						lblSecuritySystem.Text = DR["Security System"].ToString();
						lblVin.Text = DR["VIN"].ToString();
						lblFO.Text = DR["FO#"].ToString();
						lblFamily.Text = DR["Family"].ToString();
						lblStatus.Text = DR["Status"].ToString();
						lblYear.Text = DR["Year"].ToString();
						lblInvoiceDate.Text = DR["Invoice Date"].ToString();
						// The due date is trimmed and compared with the literal "Dec 30, 99"; a
						// match shows an empty label, and any other value is shown as returned.
						if (Borland.Vcl.Units.SysUtils.Trim(DR["Invoice Due Date"].ToString()) + "" == "Dec 30, 99")
						{
							lblInvoiceDueDate.Text = "";
						}
						else
						{
							lblInvoiceDueDate.Text = DR["Invoice Due Date"].ToString();
						}
						lblForwarderControlNumber.Text = DR["Forwarder Control Number"].ToString();
						lblImportingDealer.Text = DR["Importing dealer"].ToString();
						lblPlannedBuildDate.Text = DR["Planned Build Date"].ToString();
						lblDateReceivedAtBorder.Text = DR["Date received at border"].ToString();
						lblStatusReceivedAtBorder.Text = DR["Status received at border"].ToString();
						lblCommentsReceivedAtBorder.Text = DR["Comments received at border"].ToString();
						lblStatusShippedFromMexicanBorder.Text = DR["Status Shipped from mexican border"].ToString();
						lblCommentsShippedFromMexicanBorder.Text = DR["Comments Shipped from mexican border"].ToString();
						lblDateReceivedBuDealer.Text = DR["Date Received by dealer"].ToString();
						lblStatusReceivedByDealer.Text = DR["Status Received by dealer"].ToString();
						lblCommentsReceivedByDealer.Text = DR["Comments Received By Dealer"].ToString();
					}
				}
				finally
				{
					Con.Close();
				}
				// A second read, on a fresh connection and for the same VIN, fills the editable
				// inputs.
				string CNX2 = CNXBEXT;
				string SQL2 = " SELECT BikeValue, InvoiceNumber, PedimentoNumber, MexicanFreightBill, DateCrossedIntoMexico, CustomsReleaseDate, DateShippedFormMexicanBorder, DateOutWarehouse   FROM DatosExternosHD WHERE VIN = @Vin";
				System.Data.SqlClient.SqlConnection Con2 = new System.Data.SqlClient.SqlConnection(CNX2);
				System.Data.SqlClient.SqlCommand Com2 = new System.Data.SqlClient.SqlCommand(SQL2, Con2);
				Com2.Parameters.AddWithValue("@Vin", cmbVin.SelectedValue + "");
				Con2.Open();
				try
				{
					System.Data.SqlClient.SqlDataReader DR = Com2.ExecuteReader();
					DR.Read();
					if (DR.HasRows)
					{
						// Each input is overwritten only when its column is non-empty, so a NULL
						// or empty value leaves the cleared text or the reset date in place.
						if (DR["BikeValue"].ToString() + "" != "")
						{
							tbBikeValue.Text = DR["BikeValue"].ToString();
						}
						if (DR["InvoiceNumber"].ToString() + "" != "")
						{
							tbInvoiceNumber.Text = DR["InvoiceNumber"].ToString();
						}
						if (DR["PedimentoNumber"].ToString() + "" != "")
						{
							tbPedimento.Text = DR["PedimentoNumber"].ToString();
						}
						if (DR["MexicanFreightBill"].ToString() + "" != "")
						{
							tbMexicanFreightBill.Text = DR["MexicanFreightBill"].ToString();
						}
						if (DR["DateCrossedIntoMexico"].ToString() + "" != "")
						{
							// Date columns are read through their string form and converted back
							// with StrToDateTime.
							dpDateCrossedIntoMexico.Date = Borland.Vcl.Units.SysUtils.StrToDateTime(DR["DateCrossedIntoMexico"].ToString());
						}
						if (DR["CustomsReleaseDate"].ToString() + "" != "")
						{
							dpCustomsRealeseDate.Date = Borland.Vcl.Units.SysUtils.StrToDateTime(DR["CustomsReleaseDate"].ToString());
						}
						if (DR["DateShippedFormMexicanBorder"].ToString() + "" != "")
						{
							dpShippedFromMexicanBorder.Date = Borland.Vcl.Units.SysUtils.StrToDateTime(DR["DateShippedFormMexicanBorder"].ToString());
						}
						if (DR["DateOutWarehouse"].ToString() + "" != "")
						{
							dpDateOutWarehouse.Date = Borland.Vcl.Units.SysUtils.StrToDateTime(DR["DateOutWarehouse"].ToString());
						}
					}
				}
				finally
				{
					Con2.Close();
				}
			}
		}

		/// <summary>
		/// Without a user key in the session, this transfers to WebForm1.aspx and returns before
		/// any database work.
		/// </summary>
		private void Bt_Reporte_Click(object sender, System.EventArgs e)
		{
			if (Session["cve_usuario"] == null)
			{
				Server.Transfer("WebForm1.aspx");
				return;
			}
			string CNX1 = CNXBEXT;
			// Builds the SET list in pieces. InvoiceNumber, PedimentoNumber and MexicanFreightBill
			// are always written. BikeValue is written only when its box has text, and each date
			// only when its picker is not at the default DateTime, which this format renders as
			// Jan 01 0001 with English month names. Example: an empty bike value with only the
			// customs date set yields "UPDATE DatosExternosHD SET InvoiceNumber = @InvoiceNumber,
			// PedimentoNumber = @PedimentoNumber, MexicanFreightBill = @MexicanFreightBill,
			// CustomsReleaseDate = @CustomsReleaseDate WHERE VIN = @Vin".
			string SQL = "UPDATE DatosExternosHD SET InvoiceNumber = @InvoiceNumber";
			if (tbBikeValue.Text + "" != "")
			{
				SQL = SQL + ", BikeValue = @BikeValue";
			}
			SQL = SQL + ", PedimentoNumber = @PedimentoNumber" + ", MexicanFreightBill = @MexicanFreightBill";
			if (dpDateCrossedIntoMexico.Date.ToString("MMM dd yyyy") + "" != "Jan 01 0001")
			{
				SQL = SQL + ", DateCrossedIntoMexico = @DateCrossedIntoMexico";
			}
			if (dpCustomsRealeseDate.Date.ToString("MMM dd yyyy") + "" != "Jan 01 0001")
			{
				SQL = SQL + ", CustomsReleaseDate = @CustomsReleaseDate";
			}
			if (dpShippedFromMexicanBorder.Date.ToString("MMM dd yyyy") + "" != "Jan 01 0001")
			{
				SQL = SQL + ", DateShippedFormMexicanBorder = @DateShippedFormMexicanBorder";
			}
			if (dpDateOutWarehouse.Date.ToString("MMM dd yyyy") + "" != "Jan 01 0001")
			{
				SQL = SQL + ", DateOutWarehouse = @DateOutWarehouse";
			}
			SQL = SQL + " WHERE VIN = @Vin";
			System.Data.SqlClient.SqlConnection Con = new System.Data.SqlClient.SqlConnection(CNX1);
			System.Data.SqlClient.SqlCommand Com = new System.Data.SqlClient.SqlCommand(SQL, Con);
			// Every parameter is added even when its column was left out of the SET list. All
			// values are sent as strings, and the dates use the "MMM dd yyyy" pattern:
			// three-letter month, two-digit day, four-digit year.
			Com.Parameters.AddWithValue("@InvoiceNumber", tbInvoiceNumber.Text + "");
			Com.Parameters.AddWithValue("@BikeValue", tbBikeValue.Text + "");
			Com.Parameters.AddWithValue("@PedimentoNumber", tbPedimento.Text + "");
			Com.Parameters.AddWithValue("@MexicanFreightBill", tbMexicanFreightBill.Text + "");
			Com.Parameters.AddWithValue("@DateCrossedIntoMexico", dpDateCrossedIntoMexico.Date.ToString("MMM dd yyyy"));
			Com.Parameters.AddWithValue("@CustomsReleaseDate", dpCustomsRealeseDate.Date.ToString("MMM dd yyyy"));
			Com.Parameters.AddWithValue("@DateShippedFormMexicanBorder", dpShippedFromMexicanBorder.Date.ToString("MMM dd yyyy"));
			Com.Parameters.AddWithValue("@DateOutWarehouse", dpDateOutWarehouse.Date.ToString("MMM dd yyyy"));
			// The VIN comes from the combo's current value, so the row updated is the one selected
			// in cmbVin, not the one whose text is in lblVin.
			Com.Parameters.AddWithValue("@Vin", cmbVin.SelectedValue + "");
			Con.Open();
			try
			{
				Com.ExecuteNonQuery();
			}
			finally
			{
				Con.Close();
			}
			// Blanks every input and label and resets the dates as in cmbVin_SelectedIndexChanged,
			// then LlenaComboVIN rebuilds the list from current data.
			tbInvoiceNumber.Text = "";
			tbBikeValue.Text = "";
			tbPedimento.Text = "";
			tbMexicanFreightBill.Text = "";
			dpDateCrossedIntoMexico.Date = DatePicker1.Date;
			dpCustomsRealeseDate.Date = DatePicker1.Date;
			dpShippedFromMexicanBorder.Date = DatePicker1.Date;
			dpDateOutWarehouse.Date = DatePicker1.Date;
			lbOrderingDealer1.Text = "";
			lbOrderingDealer1.Text = "";
			lbTaggedDealer.Text = "";
			lblModel.Text = "";
			lblColor.Text = "";
			lblWheel.Text = "";
			lblSecuritySystem.Text = "";
			lblVin.Text = "";
			lblFO.Text = "";
			lblFamily.Text = "";
			lblStatus.Text = "";
			lblYear.Text = "";
			lblInvoiceDate.Text = "";
			lblInvoiceDueDate.Text = "";
			lblInvoiceDueDate.Text = "";
			lblForwarderControlNumber.Text = "";
			lblImportingDealer.Text = "";
			lblPlannedBuildDate.Text = "";
			lblDateReceivedAtBorder.Text = "";
			lblStatusReceivedAtBorder.Text = "";
			lblCommentsReceivedAtBorder.Text = "";
			lblStatusShippedFromMexicanBorder.Text = "";
			lblCommentsShippedFromMexicanBorder.Text = "";
			lblDateReceivedBuDealer.Text = "";
			lblStatusReceivedByDealer.Text = "";
			lblCommentsReceivedByDealer.Text = "";
			LlenaComboVIN();
		}

		/// <summary>
		/// All six navigation links transfer to WebForm1.aspx with preserveForm set to true, so the
		/// posted form and query string remain available to that page.
		/// </summary>
		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		private void lnStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1.aspx", true);
		}

		/// <summary>
		/// Both steps run on the first request only; postbacks skip them, so the VIN list is not
		/// queried again on each click.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// Runs first because Server.Transfer ends the current request, so without a
				// session user LlenaComboVIN is never reached.
				ValidaSesion();
				LlenaComboVIN();
			}
		}

		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Fills cmbVin with each serial from existenciaserielote that has a matching ASNDetalle
		/// row (same producto and Serie) with BikeStatus 2 and a non-empty serial. The UNION adds
		/// the " No Selection" placeholder and also removes duplicate serials, and ORDER BY 1 sorts
		/// the single column.
		/// </summary>
		internal void LlenaComboVIN()
		{
			//
			// Declara variables locales
			//
			System.Data.DataSet DS;
			System.Data.SqlClient.SqlConnection Con;
			System.Data.SqlClient.SqlDataAdapter DA;
			System.Data.DataTable Tabla;

			string SQL = "SELECT esl.Serie "
				+ " FROM existenciaserielote esl " 
				+ " INNER "
				+ " JOIN ASNDetalle ad "
				+ " ON esl.producto = ad.producto "
				+ " AND esl.Serie = ad.Serie "
				+ " WHERE ad.BikeStatus = 2 AND esl.serie <> '' UNION "
				+ " SELECT ' No Selection' ORDER BY 1";

			Con = new System.Data.SqlClient.SqlConnection(CNXBEXT);
			DA = new System.Data.SqlClient.SqlDataAdapter(SQL, Con);
			
			DS = new System.Data.DataSet();
			// Fill opens the closed connection itself and closes it again afterwards, so no
			// explicit Open or Close is needed here.
			DA.Fill(DS, "Bext");
			Tabla = DS.Tables["Bext"];
			cmbVin.DataTextField = "Serie";
			cmbVin.DataValueField = "Serie";
			cmbVin.DataSource = Tabla.DefaultView;
			
			// DataBind at page level binds every control on the page, not only cmbVin.
			DataBind();
		}

		/// <summary>
		/// Sends a request with no cve_usuario in the session to WebForm1.aspx. Otherwise it shows
		/// the user's trimmed name and enables or disables the six navigation links according to
		/// the session's profile.
		/// </summary>
		internal void ValidaSesion()
		{
			if (Session["cve_usuario"] == null)
			{
				Server.Transfer("WebForm1.aspx");
			}
			else
			{
				Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
				lblUser.Visible = true;
				lblUser1.Visible = true;
				lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
				// The profile is matched exactly and case-sensitively against administrator,
				// dealer, hdm, hdmc, 3pl, asp and operator; any other value leaves the links as
				// the page declares them. For example, operator enables only lnShipment, and asp
				// disables all six.
				string perfil = Session["perfil_usuario"].ToString();
				if (perfil + "" == "administrator")
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
				}
				if (perfil + "" == "dealer")
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
				}
				if (perfil + "" == "hdm")
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
				}
				if (perfil + "" == "hdmc")
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
				}
				if (perfil + "" == "3pl")
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
				}
				if (perfil + "" == "asp")
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
				}
				if (perfil + "" == "operator")
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = true;
				}
			}
		}
	}
}
