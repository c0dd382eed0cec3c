/*
 * Runs a report-request page. On the first request it checks the session, enables menu links by
 * user profile and fills the dealer, family and model lists from the database. The wired menu
 * links and logout hand the request to another page through Server.Transfer. Pressing Button1
 * calls PreparaReporte, which needs a session and a non-blank email; it encodes the chosen fields
 * and filters into one ReportesWeb row and then transfers to Aviso.aspx. Every query opens its own
 * connection from the static string CNXBEXT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Borland.Delphi.Design;
using Borland.Delphi;
using Borland.Vcl.Design.ClassDesigner;
using Borland.Vcl;
using TMSWebControls;
using System.Data.SqlClient;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
namespace Reporteador
{
	[Borland.Delphi.TUnitName("Reporteador")]
	public class TWebForm3 : Page
	{

		// Sección de campos administrados por el Diseñador

        protected LinkButton ln_Consulta;
        protected LinkButton LinkButton2;
        protected Panel Panel9;
        protected LinkButton logout;
        protected DropDownList cmbDealer;
        protected DropDownList cmbFamilia;
        protected DropDownList cmbModelo;
        protected DropDownList DropDownList4;
        protected Panel Panel1;
        protected Panel Panel2;
        protected Panel Panel3;
        protected Panel Panel4;
        protected Panel Panel5;
        protected Panel Panel6;
        protected Panel Panel7;
        protected Panel Panel8;
        protected Panel Panel10;
        protected Panel Panel11;
        protected Panel Panel12;
        protected Panel Panel13;
        protected Panel Panel14;
        protected Panel Panel15;
        protected Panel Panel16;
        protected Panel Panel17;
        protected Panel Panel18;
        protected Panel Panel19;
        protected Panel Panel20;
        protected Panel Panel21;
        protected Panel Panel22;
        protected Panel Panel23;
        protected Panel Panel24;
        protected Panel Panel25;
        protected Panel Panel26;
        protected Panel Panel27;
        protected Panel Panel28;
        protected LinkButton LinkButton5;
        protected Panel Panel29;
        protected Panel Panel30;
        protected Panel Panel31;
        protected CheckBoxList CheckBoxList1;
        protected CheckBoxList CheckBoxList2;
        protected Panel Panel32;
        protected CheckBoxList CheckBoxList3;
        protected CheckBoxList CheckBoxList4;
        protected CheckBoxList cbCampos;
        protected DatePicker da_Ini;
        protected DatePicker DatePicker1;
        protected DatePicker ClearenceDateIni;
        protected DatePicker ClearenceDateFin;
        protected DatePicker DateInIni;
        protected DatePicker DateInFin;
        protected DatePicker DateOutIni;
        protected DatePicker DateOutFin;
        protected Image Image1;
        protected TextBox tbHDNumber;
        protected TextBox tbEmail;
        protected Label Label1;
        protected Button Button1;
        protected LinkButton lnStatus;
        protected LinkButton lnReporting;
        protected LinkButton lnDealers;
        protected LinkButton lnShipment;
        protected Label lblUser1;
        protected Label lblUser;
        protected Panel Pa_Filtro;
        protected LinkButton lnSelling;
        protected LinkButton lnAdmon;
        protected LinkButton lnSwap;

        /// <summary>
        /// Built once, when the type is initialized, from the appSettings keys UsuarioBD,
        /// ServidorBD2 and PasswordBD, with the catalog fixed to Cydevex; a missing key is
        /// concatenated as empty text rather than failing here.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD2"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];

		/// <summary>
		/// Link buttons are bound to the handlers with the 1 suffix, plus lnAdmon_Click and
		/// lnSwap_Click; Button1 starts the report request, logout leaves, and Load runs Page_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click1);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click1);
			this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click1);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click1);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click1);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click1);
			this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click1);
			this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.logout.Click += new System.EventHandler(this.logout_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.PreparaReporte();
		}

		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("Selling.aspx", true);
		}
        /// <summary>
        /// Server.Transfer hands the request to WebForm1Motos.aspx on the server without a browser
        /// redirect, so the address bar keeps this page's URL, and processing of this page ends.
        /// </summary>
        private void ln_Consulta_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        private void LinkButton2_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        private void lnStatus_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        private void lnReporting_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        private void lnDealers_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        private void lnShipment_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }
        /// <summary>
        /// Transfers to WebForm1Motos.aspx, the same target as the other link handlers bound in
        /// InitializeComponent.
        /// </summary>
        private void lnSelling_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

		private void lnAdmon_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		/// <summary>
		/// Only transfers to Inicio4.aspx; the session values read by ValidaSesion and
		/// PreparaReporte are left in place here.
		/// </summary>
		private void logout_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("Inicio4.aspx");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request; on postbacks the lists keep their items through view
			// state, so they are not queried again. ValidaSesion goes first because, when no user
			// is in session, its transfer ends the request before any query runs.
			if (!IsPostBack)
			{
				this.ValidaSesion();
				this.LlenaComboDealer();
				this.LlenaComboFamilia();
				this.LlenaComboModelo();
				// Label1 stays hidden until PreparaReporte finds a blank email.
				Label1.Visible = false;
			}
		}

		protected override void OnInit(System.EventArgs e)
		{
			this.InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Fills cmbDealer with client numbers as values and company names as text, plus a
		/// placeholder entry.
		/// </summary>
		internal void LlenaComboDealer()
		{
			DataSet DtBusca;
			SqlConnection conn;
			SqlDataAdapter Da;
			DataTable TB;
			// The UNION adds a row with value -1 and text ' No Selection' and drops duplicate
			// rows; ORDER BY 2 sorts the combined rows by the text column.
			String ComandoBusca = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p " + " Union Select -1,' No Selection' Order by 2 ";
			conn = new SqlConnection(CNXBEXT);
			Da = new SqlDataAdapter(ComandoBusca, conn);
			DtBusca = new DataSet();

			// Fill opens the closed connection itself and closes it again after reading, so no
			// explicit Open is needed.
			Da.Fill(DtBusca,"Bext");
			TB = DtBusca.Tables["Bext"];
			cmbDealer.DataTextField = "RazonSocial";
			cmbDealer.DataValueField = "NumeroCliente";
			cmbDealer.DataSource = TB.DefaultView;
			// Page.DataBind binds every control on the page, so each fill method also rebinds the
			// lists filled before it.
			DataBind();
		}

		/// <summary>
		/// Same pattern as LlenaComboDealer, applied to cmbFamilia: familiapt codes become the
		/// values, descriptions the text, plus the -1 placeholder.
		/// </summary>
		internal void LlenaComboFamilia()
		{
			DataSet DtBusca;
			SqlConnection conn;
			SqlDataAdapter Da;
			DataTable TB;
			String ComandoBusca =
			    "SELECT familiapt, descripcion FROM familiapt "
			    + " UNION "
    		    + " SELECT -1,' No Selection' ORDER BY 2 ";
			conn = new SqlConnection(CNXBEXT);
			Da = new SqlDataAdapter(ComandoBusca, conn);
			DtBusca = new DataSet();

			Da.Fill(DtBusca,"Bext");
			TB = DtBusca.Tables["Bext"];
			cmbFamilia.DataTextField = "descripcion";
			cmbFamilia.DataValueField = "familiapt";
			cmbFamilia.DataSource = TB.DefaultView;
			DataBind();
		}

		internal void LlenaComboModelo()
		{
			DataSet DtBusca;
			SqlConnection conn;
			SqlDataAdapter Da;
			DataTable TB;
			// DISTINCT applies to the product rows, and the UNION then removes any duplicates
			// across both parts.
			String ComandoBusca =
      		 "SELECT DISTINCT producto, descripcion FROM producto "
             + " UNION "
             + " SELECT -1,' No Selection' ORDER BY 2 ";
			conn = new SqlConnection(CNXBEXT);
			Da = new SqlDataAdapter(ComandoBusca, conn);
			DtBusca = new DataSet();

			Da.Fill(DtBusca,"Bext");
			TB = DtBusca.Tables["Bext"];
			cmbModelo.DataTextField = "descripcion";
			cmbModelo.DataValueField = "producto";
			cmbModelo.DataSource = TB.DefaultView;
			DataBind();
		}

		/// <summary>
		/// Records a report request as one ReportesWeb row holding the field flags, filter values
		/// and email, then sends the user to Aviso.aspx once the insert succeeds.
		/// </summary>
		internal void PreparaReporte()
		{
			// Without a session user the request is transferred away and nothing is written.
			if (Session["cve_usuario"] == null)
			{
				Server.Transfer("WebForm1Motos.aspx");
				return;
			}
			// A blank or whitespace-only email shows Label1 and stops before any database work.
			if (SysUtils.Trim(tbEmail.Text)=="")
			{
			    Label1.Visible = true;
				return;
			}
			int i;
			String strSQL, Valores = "", xCveUser;
			System.Data.SqlClient.SqlConnection xConnection;
			System.Data.SqlClient.SqlCommand xCommand;
			// Builds one flag per cbCampos item in list order, each followed by a pipe. With three
			// items where only the first and third are checked, Valores becomes 1|0|1|; an empty
			// list gives an empty string.
			for (i=0; i<=(cbCampos.Items.Count-1); i++)
			{
				if (cbCampos.Items[i].Selected == true)
				{
					Valores = Valores + "1" + "|";
				}
				else
				{
					Valores = Valores + "0" + "|";
				}
			}
            
			// The current time becomes the Referencia value: two digits each for day, month and
			// year, an underscore, then two digits each for hour, minute and second and three
			// digits of milliseconds. Requests made in the same millisecond share it.
			TDateTime x = TDateTime.Now();
			string on="";
			SysUtils.DateTimeToString(ref on,"ddmmyy_hhnnsszzz",x);
                    xCveUser = on;
			// Usuario is the literal '1' and Campos is the flag string placed directly in the
			// text; dealer, family and model go in as parameters.
			strSQL = "INSERT INTO ReportesWeb(Usuario, Campos, DealerNumber, Familia, Modelo, ClearenceDateIni, ClearenceDateFin, DateInIni, DateInFin, DateOutIni, DateOutFin, HDNumber, FConsulta, Email, Referencia) VALUES('1', '" + Valores + "'" + ", @DealerNumber, @Familia, @Modelo";
				// A date counts as unset when its MMM dd yyyy text under the current culture
				// exactly equals the literal Ene 01 0001, compared case-sensitively. Unset dates
				// are inserted as NULL and set ones as quoted text.
				if (System.String.Compare(ClearenceDateIni.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					strSQL = strSQL + ", " + "'" + ClearenceDateIni.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				if (System.String.Compare(ClearenceDateFin.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					// End dates are moved one day later, so an end chosen on the 5th is stored as
					// the 6th. The shifted value is also written back into the picker's Date.
					ClearenceDateFin.Date = ClearenceDateFin.Date.AddDays(1);
					strSQL = strSQL + ", " + "'" + ClearenceDateFin.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				if (System.String.Compare(DateInIni.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					strSQL = strSQL + ", " + "'" + DateInIni.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				if (System.String.Compare(DateInFin.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					DateInFin.Date = DateInFin.Date.AddDays(1);
					strSQL = strSQL + ", " + "'" + DateInFin.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				if (System.String.Compare(DateOutIni.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					strSQL = strSQL + ", " + "'" + DateOutIni.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				if (System.String.Compare(DateOutFin.Date.ToString("MMM dd yyyy"),"Ene 01 0001",false) != 0)
				{
					DateOutFin.Date = DateOutFin.Date.AddDays(1);
					strSQL = strSQL + ", " + "'" + DateOutFin.Date.ToString("MMM dd yyyy") + "'";
				}
				else
				{
					strSQL = strSQL + ", NULL ";
				}

				// HDNumber and Email are parameters, FConsulta takes the server's getdate(), and
				// Referencia gets the timestamp text.
				strSQL = strSQL + ", @HDNumber, getdate(), @Email, " + "'" + xCveUser  + "'" + ")";

				// Rewrites the month abbreviations Ene, Abr, Ago and Dic to Jan, Apr, Aug and Dec
				// across the whole statement. The flag and reference texts hold only digits, pipes
				// and underscores, so only the date literals change.
				strSQL = SysUtils.StringReplace(strSQL, "Ene", "Jan", Borland.Vcl.TReplaceFlags.rfReplaceAll);
				strSQL = SysUtils.StringReplace(strSQL, "Abr", "Apr", Borland.Vcl.TReplaceFlags.rfReplaceAll);
				strSQL = SysUtils.StringReplace(strSQL, "Ago", "Aug", Borland.Vcl.TReplaceFlags.rfReplaceAll);
				strSQL = SysUtils.StringReplace(strSQL, "Dic", "Dec", Borland.Vcl.TReplaceFlags.rfReplaceAll);
					xConnection = new SqlConnection(CNXBEXT);
					xCommand = new SqlCommand(strSQL, xConnection);
					// SelectedValue is sent as text, so choosing the placeholder passes -1 for
					// that filter.
					xCommand.Parameters.Add(new SqlParameter("@DealerNumber", cmbDealer.SelectedValue));
					xCommand.Parameters.Add(new SqlParameter("@Familia", cmbFamilia.SelectedValue));
					xCommand.Parameters.Add(new SqlParameter("@Modelo", cmbModelo.SelectedValue));
					xCommand.Parameters.Add(new SqlParameter("@HDNumber", tbHDNumber.Text));
					xCommand.Parameters.Add(new SqlParameter("@Email", tbEmail.Text));
					// The finally block closes the connection even when the insert throws; the
					// transfer to Aviso.aspx happens only after a successful insert.
					xConnection.Open();
					try
					{
						xCommand.ExecuteNonQuery();
					}
					finally
					{
						xConnection.Close();
					}
					Server.Transfer("Aviso.aspx");

		}

		/// <summary>
		/// Requires cve_usuario in session, shows the user's name from nombre_usuario, and enables
		/// or disables menu links based on perfil_usuario.
		/// </summary>
		internal void ValidaSesion()
		{
		    if (Session["cve_usuario"] == null)
			{
			    Server.Transfer("WebForm1Motos.aspx");
				return;
		    }
			int xCveUser;
			xCveUser = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
			lblUser.Visible = true;		
			lblUser1.Visible = true;		
			// String.Format turns a missing name into empty text before trimming.
			lblUser.Text = SysUtils.Trim(String.Format("{0}",Session["nombre_usuario"]));
			String xPerfil;
			xPerfil = Session["perfil_usuario"].ToString();
			// Profile names are compared case-sensitively; a profile matching none of these blocks
			// leaves every link as the markup set it.
			if (System.String.Compare( xPerfil,"administrator", false) == 0)
			{
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = true;

				lnDealers.Enabled = true;
				lnStatus.Enabled = true;
				lnReporting.Enabled = true;
				lnShipment.Enabled = true;
				lnSelling.Enabled = true;

				lnAdmon.Enabled = false;
			}
			// dealer and dealerRequest share one set of rights.
			if (System.String.Compare( xPerfil,"dealer", false) == 0 || System.String.Compare( xPerfil,"dealerRequest", false) == 0)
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
			if (System.String.Compare( xPerfil,"hdm", false) == 0)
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
			if (System.String.Compare( xPerfil,"hdmc", false) == 0)
			{
				// hdmc is the only profile here that enables lnAdmon.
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

			if (System.String.Compare( xPerfil,"3pl", false) == 0)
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

			if (System.String.Compare( xPerfil,"asp", false) == 0)
			{
				// asp disables all nine links set in these blocks.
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
			if (System.String.Compare( xPerfil,"operator", false) == 0)
			{
				// operator keeps only lnShipment enabled among these links.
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

		// Funciones de unidad miembro
		static TWebForm3()
		{
			// Runs the Reporteador unit type's class constructor once, before this page type is
			// first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Reporteador.Units.Reporteador).TypeHandle);
		}

		public TWebForm3()
		{
		}

		// Sección de declaración de clases internas
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class cl : Borland.Delphi.b
		{

			/// <summary>
			/// Static instance of the helper, created when the helper type is initialized.
			/// </summary>
			public static Reporteador.TWebForm3.cl mr = new Reporteador.TWebForm3.cl();

			public cl()
			{
				// Ties the helper to this page type through the inherited type-handle field.
				this.FInstanceTypeHandle = typeof(Reporteador.TWebForm3).TypeHandle;
			}
			static cl()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Reporteador.TWebForm3).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				// Returns a new page object on each call.
				object Result = new Reporteador.TWebForm3();
				return Result;
			}
		}

	}
}
