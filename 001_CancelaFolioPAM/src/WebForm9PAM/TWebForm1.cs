/*
 * Runs the main menu and report-filter page of a web portal. It checks a login against a user
 * table, keeps the user's id, name, profile and group, and enables or hides menu links according
 * to rt tests on the profile string. Each report link fills the dealer list, shows the filter
 * panel and writes its own caption into Bt_Reporte.Text. Bt_Reporte_Click then calls
 * GeneraSentencia, which picks a SQL text by testing that caption with rt against a set of report
 * titles, appends the filters the user typed, and leaves the text in Session["Sentencia"] before
 * transferring to a result page. Other links store a fixed query, or nothing, in Session and
 * transfer elsewhere. Page_Load must run ValidaSesion on the first request, and most handlers call
 * ToString on Session["perfil_usuario"], so they need that entry to exist.
 */
namespace WebForm9PAM
{
	using System;
	using System.Drawing;
	using TMSWebControls;
	using System.Diagnostics;
	using System.Data.SqlClient;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	[Borland.Delphi.TUnitName("WebForm9PAM")]
	public class TWebForm1 : System.Web.UI.Page
	{
		public TWebForm1()
		{
		}

		internal bool EsDealer = false;
		/// <summary>
		/// Connection string used by most queries here. It is assembled once per application domain
		/// from the UsuarioBD, ServidorBD and PasswordBD appSettings entries. Because the field is
		/// static readonly, a changed setting is only picked up after the domain restarts. A
		/// missing key does not fail here; it just adds an empty string to the text, so any error
		/// appears only when a connection is opened.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
		public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";
		protected global::System.Web.UI.WebControls.LinkButton login;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
		protected global::System.Web.UI.WebControls.LinkButton ln_Consulta;
		/// <summary>
		/// Ed_Login and Ed_Pass carry the typed credentials into ValidaUsuario. Both are blanked by
		/// Visible_Acceso and by a rejected login, so their text never outlives a single attempt.
		/// </summary>
		protected global::System.Web.UI.WebControls.TextBox Ed_Login;
		protected global::System.Web.UI.WebControls.LinkButton ln_Pass;
		protected global::System.Web.UI.WebControls.TextBox Ed_Pass;
		protected global::System.Web.UI.WebControls.LinkButton ln_Go;
		protected global::System.Web.UI.WebControls.Panel Pa_Filtro;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
		protected global::System.Web.UI.WebControls.Panel Panel2;
		protected global::System.Web.UI.WebControls.Panel Panel3;
		protected global::System.Web.UI.WebControls.LinkButton lnStatus;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton5;
		protected global::System.Web.UI.WebControls.Panel Panel4;
		protected global::System.Web.UI.WebControls.Panel Panel5;
		protected global::System.Web.UI.WebControls.Panel Panel6;
		protected global::System.Web.UI.WebControls.LinkButton lnReporting;
		protected global::System.Web.UI.WebControls.Panel Panel7;
		protected global::System.Web.UI.WebControls.Panel Panel8;
		protected global::System.Web.UI.WebControls.DropDownList cmb_Dealer;
		protected global::System.Web.UI.WebControls.Panel Panel9;
		protected global::System.Web.UI.WebControls.Panel Panel10;
		protected global::System.Web.UI.WebControls.Panel Panel11;
		protected global::System.Web.UI.WebControls.Panel Panel12;
		protected global::System.Web.UI.WebControls.Panel Panel13;
		protected global::System.Web.UI.WebControls.Panel Panel14;
		protected global::System.Web.UI.WebControls.Panel Panel15;
		protected global::System.Web.UI.WebControls.Panel Panel16;
		protected global::System.Web.UI.WebControls.Panel Panel17;
		protected global::System.Web.UI.WebControls.Panel Panel18;
		protected global::System.Web.UI.WebControls.Panel Panel19;
		protected global::System.Web.UI.WebControls.Panel Panel20;
		protected global::System.Web.UI.WebControls.Panel Panel21;
		protected global::System.Web.UI.WebControls.Panel Panel22;
		protected global::System.Web.UI.WebControls.Panel Panel23;
		protected global::System.Web.UI.WebControls.Panel Panel24;
		protected global::System.Web.UI.WebControls.Panel Panel25;
		protected global::System.Web.UI.WebControls.Panel Panel26;
		protected global::System.Web.UI.WebControls.Panel Panel27;
		protected global::System.Web.UI.WebControls.Panel Panel28;
		protected global::System.Web.UI.WebControls.Panel Panel29;
		protected global::System.Web.UI.WebControls.Panel Panel30;
		protected global::System.Web.UI.WebControls.Panel Panel31;
		protected global::System.Web.UI.WebControls.Panel Panel32;
		protected global::System.Web.UI.WebControls.LinkButton lnDealers;
		protected global::System.Web.UI.WebControls.LinkButton lnShipment;
		protected global::System.Web.UI.WebControls.Panel Panel33;
		protected global::System.Web.UI.WebControls.Panel Panel34;
		protected global::System.Web.UI.WebControls.Label lblUser;
		protected global::System.Web.UI.WebControls.Label lblUser1;
		protected global::System.Web.UI.WebControls.Image Image1;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton3;
		protected global::System.Web.UI.WebControls.Panel Panel35;
		protected global::System.Web.UI.WebControls.LinkButton lnSelling;
		protected global::System.Web.UI.WebControls.LinkButton lnAdmon;
		protected global::System.Web.UI.WebControls.LinkButton lnSwap;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Panel Panel36;
		protected global::System.Web.UI.WebControls.Panel Panel37;
		protected global::System.Web.UI.WebControls.Panel Panel38;
		protected global::System.Web.UI.WebControls.Panel Panel39;
		protected global::System.Web.UI.WebControls.Panel Panel40;
		protected global::System.Web.UI.WebControls.Panel Panel41;
		protected global::System.Web.UI.WebControls.Panel Panel42;
		protected global::System.Web.UI.WebControls.Panel Panel43;
		protected global::System.Web.UI.WebControls.Panel Panel44;
		protected global::System.Web.UI.WebControls.Panel Panel45;
		protected global::System.Web.UI.WebControls.Panel Panel46;
		protected global::System.Web.UI.WebControls.Panel Panel47;
		protected global::System.Web.UI.WebControls.Panel Panel48;
		protected global::System.Web.UI.WebControls.Panel Panel49;
		protected global::System.Web.UI.WebControls.Panel Panel50;
		protected global::System.Web.UI.WebControls.Panel Panel51;
		protected global::System.Web.UI.WebControls.Panel Panel52;
		protected global::System.Web.UI.WebControls.Panel Panel53;
		protected global::System.Web.UI.WebControls.Panel Panel54;
		protected global::System.Web.UI.WebControls.Panel Panel55;
		protected global::System.Web.UI.WebControls.Panel Panel56;
		protected global::System.Web.UI.WebControls.Panel Panel57;
		protected global::System.Web.UI.WebControls.Panel Panel58;
		protected global::System.Web.UI.WebControls.Panel Panel59;
		protected global::System.Web.UI.WebControls.Panel Panel60;
		/// <summary>
		/// This link stores data rather than acting as menu navigation. ValidaUsuario writes the
		/// user's GrupoUsuarios value into its Text, and view state carries that Text across
		/// postbacks. LlenaComboCliente and every dealer-profile branch of GeneraSentencia read the
		/// group from this control, not from Session, so it holds the group only on postbacks that
		/// follow a login handled by this page.
		/// </summary>
		protected global::System.Web.UI.WebControls.LinkButton sGrupoUsuarios;
		protected global::System.Web.UI.WebControls.Panel Panel61;
		protected global::System.Web.UI.WebControls.Panel Panel62;
		protected global::System.Web.UI.WebControls.Panel Panel63;
		protected global::System.Web.UI.WebControls.Panel Panel64;
		protected global::System.Web.UI.WebControls.Panel Panel65;
		protected global::System.Web.UI.WebControls.Panel Panel66;
		protected global::System.Web.UI.WebControls.Panel Panel67;
		protected global::System.Web.UI.WebControls.Panel Panel68;
		protected global::System.Web.UI.WebControls.Panel Panel69;
		protected global::System.Web.UI.WebControls.Panel Panel70;
		protected global::System.Web.UI.WebControls.TextBox TextBox1;
		protected global::System.Web.UI.WebControls.TextBox TextBox2;
		protected global::System.Web.UI.WebControls.TextBox TextBox3;
		protected global::System.Web.UI.WebControls.TextBox TextBox4;
		protected global::System.Web.UI.WebControls.TextBox TextBox5;
		protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
		protected global::System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
		protected global::System.Web.UI.WebControls.Panel Panel71;
		protected global::System.Web.UI.WebControls.Label Label79;
		protected global::System.Web.UI.WebControls.Label Label7;
		protected global::System.Web.UI.WebControls.Label Label8;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton61;
		protected global::System.Web.UI.WebControls.TextBox TextBox7;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton62;
		protected global::System.Web.UI.WebControls.TextBox TextBox8;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton63;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton64;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton65;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton66;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton67;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton68;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton69;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton70;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton71;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton72;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton73;
		protected global::System.Web.UI.WebControls.LinkButton LinkButton74;
		/// <summary>
		/// SelectedValue is tested with rt against "General Information" or "Detailed Information"
		/// to choose between a grouped query and a line-level query. SelectedIndex is stored
		/// separately as Session["TipoReporte"].
		/// </summary>
		protected global::System.Web.UI.WebControls.RadioButtonList rbInformation;
		/// <summary>
		/// Holds a VIN for the bike reports and for the Bike Status lookup. The PAM report blocks
		/// in GeneraSentencia match the same text against ad.OrderNumber instead.
		/// </summary>
		protected global::System.Web.UI.WebControls.TextBox TBVIN;
		protected global::System.Web.UI.WebControls.TextBox tbCOStarts;
		protected global::System.Web.UI.WebControls.TextBox tbCOContains;
		protected global::System.Web.UI.WebControls.TextBox TBHDMCInvoice;
		protected global::System.Web.UI.WebControls.TextBox TBPartNumber;
		/// <summary>
		/// Single-dealer filter bound by LlenaComboCliente. Its added row has the value -1, and
		/// that value leaves the query without a dealer condition. This filter is consulted only
		/// when no cbDealer item is ticked.
		/// </summary>
		protected global::System.Web.UI.WebControls.DropDownList cmbDealer;
		/// <summary>
		/// Multi-dealer filter. Every ticked item's Value goes into an IN list. When any item is
		/// ticked, the list takes precedence over cmbDealer.
		/// </summary>
		protected global::System.Web.UI.WebControls.CheckBoxList cbDealer;
		/// <summary>
		/// Only the value "Tijuana" has an effect. It appends a block-specific extra condition in
		/// GeneraSentencia.
		/// </summary>
		protected global::System.Web.UI.WebControls.DropDownList cmb_Border;
		protected global::System.Web.UI.WebControls.Label lbDateRec;
		protected global::System.Web.UI.WebControls.Label lbFromDateRec;
		/// <summary>
		/// DateRecIni and DateRecFin bound the receipt date of the PAM delivered to dealer report.
		/// Each Date is formatted with "MMM dd yyyy" and passed to rt together with a fixed
		/// placeholder text. The month abbreviation that format produces follows the current
		/// culture.
		/// </summary>
		protected global::TMSWebControls.DatePicker DateRecIni;
		protected global::System.Web.UI.WebControls.Label lbToDateRec;
		protected global::TMSWebControls.DatePicker DateRecFin;
		protected global::System.Web.UI.WebControls.Label lbEmail;
		/// <summary>
		/// Address for the queued e-mail report. Bt_Reporte_Click requires it only for a detailed
		/// PAM delivered to dealer request that has no filters.
		/// </summary>
		protected global::System.Web.UI.WebControls.TextBox tbEmail;
		protected global::System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// Its Text is copied from the clicked report link, and both Bt_Reporte_Click and
		/// GeneraSentencia branch on it. A caption for which every rt test in GeneraSentencia gives
		/// non-zero produces no query text.
		/// </summary>
		protected global::System.Web.UI.WebControls.Button Bt_Reporte;
		protected global::System.Web.UI.WebControls.Button btExcel;
		protected global::System.Web.UI.WebControls.Image Im_Rep1;
		protected global::System.Web.UI.WebControls.LinkButton ln_Rep1;
		protected global::System.Web.UI.WebControls.Image Im_Rep2;
		protected global::System.Web.UI.WebControls.LinkButton lnPAMinUSWarehouse;
		protected global::System.Web.UI.WebControls.Image Im_Rep3;
		protected global::System.Web.UI.WebControls.LinkButton ln_Rep3;
		protected global::System.Web.UI.WebControls.Image ImRepSplitPrior;
		protected global::System.Web.UI.WebControls.LinkButton lnRepSplitPrior;
		protected global::System.Web.UI.WebControls.Image Im_Rep4;
		protected global::System.Web.UI.WebControls.LinkButton ln_Rep4;
		protected global::System.Web.UI.WebControls.Image Im_Rep5;
		protected global::System.Web.UI.WebControls.LinkButton ln_Rep5;
		protected global::System.Web.UI.WebControls.Image imBikesAtStore;
		protected global::System.Web.UI.WebControls.LinkButton lnBikesAtStore;
		protected global::System.Web.UI.WebControls.Image imBikesSold;
		protected global::System.Web.UI.WebControls.LinkButton lnBikesSold;
		protected global::System.Web.UI.WebControls.Image Im_Rep6;
		protected global::System.Web.UI.WebControls.LinkButton ln_BikeStatus;
		/// <summary>
		/// btMail and btChangePassword are shown only while a user is logged in. Visible_Acceso,
		/// ValidaSesion, ln_Go_Click and logout_Click1 toggle them.
		/// </summary>
		protected global::System.Web.UI.WebControls.LinkButton btMail;
		protected global::System.Web.UI.WebControls.LinkButton btChangePassword;
		protected global::System.Web.UI.WebControls.LinkButton logout;

		/// <summary>
		/// Wires the click handlers and Load. Several handler names do not match their controls:
		/// ln_Consulta runs LinkButton2_Click, LinkButton2 runs LinkButton2_Click1, and lnStatus
		/// runs LinkButton4_Click. Also, lnSelling runs LinkButton4_Click1, lnBikesAtStore runs
		/// LinkButton4_Click2, btChangePassword runs LinkButton4_Click3 and lnAdmon runs
		/// LinkButton4_Click4. Finally, btMail runs lbMail_Click and logout runs logout_Click1.
		/// Check this mapping before renaming or removing a handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.login.Click += new System.EventHandler(this.login_Click);
			this.ln_Go.Click += new System.EventHandler(this.ln_Go_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.ln_Consulta.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click1);
			this.lnStatus.Click += new System.EventHandler(this.LinkButton4_Click);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
			this.lnSelling.Click += new System.EventHandler(this.LinkButton4_Click1);
			this.lnAdmon.Click += new System.EventHandler(this.LinkButton4_Click4);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
			this.ln_Rep1.Click += new System.EventHandler(this.ln_Rep1_Click);
			this.lnPAMinUSWarehouse.Click += new System.EventHandler(this.lnPAMinUSWarehouse_Click);
			this.ln_Rep3.Click += new System.EventHandler(this.ln_Rep3_Click);
			this.lnRepSplitPrior.Click += new System.EventHandler(this.lnRepSplitPrior_Click);
			this.ln_Rep4.Click += new System.EventHandler(this.ln_Rep4_Click);
			this.ln_Rep5.Click += new System.EventHandler(this.ln_Rep5_Click);
			this.lnBikesAtStore.Click += new System.EventHandler(this.LinkButton4_Click2);
			this.lnBikesSold.Click += new System.EventHandler(this.lnBikesSold_Click);
			this.ln_BikeStatus.Click += new System.EventHandler(this.ln_BikeStatus_Click);
			this.btMail.Click += new System.EventHandler(this.lbMail_Click);
			this.btChangePassword.Click += new System.EventHandler(this.LinkButton4_Click3);
			this.logout.Click += new System.EventHandler(this.logout_Click1);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// The handlers are attached here, before base.OnInit, so they are in place when Load and
		/// the postback click events are raised later in the page life cycle. A handler attached
		/// after those events have fired would not run for the current request.
		/// </summary>
		protected override void OnInit(System.EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			this.InitializeComponent();
			base.OnInit(e);
		}

		#region "WebFormFunctions"

		/// <summary>
		/// Puts the page into login mode. Visible_Acceso(true) blanks the credential boxes and
		/// hides the user labels and the mail and password buttons. The menu links are then
		/// disabled, except lnDealers, which is left enabled.
		/// </summary>
		private void login_Click(System.Object sender, System.EventArgs e)
		{
		    Visible_Acceso( true );
		    this.ln_Consulta.Enabled = false;
		    this.LinkButton2.Enabled = false;
		    this.lnDealers.Enabled = true;
		    this.lnStatus.Enabled = false;
		    this.lnReporting.Enabled = false;
		    this.lnShipment.Enabled = false;
		}
		
		// Valida el usuario.
		internal bool ValidaUsuario( string AUser, string APass )
		{
			// Checks the id and password pair against UsuariosWeb through SQL parameters; a null
			// argument is sent as an empty string. On a match, the trimmed id, name and profile go
			// into Session, and the group goes into both sGrupoUsuarios.Text and Session. The
			// return value is derived from Nombre, which stays null when no row was read.
			bool Result = default(bool);
			String DatabaseUser = default(String);
			String Nombre = default(String);
			String Perfil = default(String);

			// Cleared first, so a rejected login does not leave the previous user's group in the
			// control that LlenaComboCliente and GeneraSentencia read.
			sGrupoUsuarios.Text = "";
			// Built on every call from the same appSettings keys as CNXBEXT, but with a different
			// initial catalog. The user table is therefore read from another catalog than the
			// report data.
			String myConnectionString = @"user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + @";data source=""" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + @""";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
			String myCommandString = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
			SqlConnection myConnection =new SqlConnection( myConnectionString ) ;
			SqlCommand myCommand = new SqlCommand(myCommandString, myConnection);
			myCommand.Parameters.AddWithValue("@UserId", AUser ?? "");
			myCommand.Parameters.AddWithValue("@Password", APass ?? "");
			// Open sits outside the try. If it throws, the exception leaves the method before any
			// Session entry is written, and there is nothing to close.
			myConnection.Open();

			try
			{
				SqlDataReader myDataReader; 
				myDataReader = myCommand.ExecuteReader();
				// Only the first row is read. If the same id and password matched several rows,
				// the rest are ignored.
				myDataReader.Read();
				if ( myDataReader.HasRows)
				{
					// The columns are looked up by name. "nombre" still finds the Nombre column,
					// because SqlDataReader falls back to a case-insensitive match when no exact
					// match exists.
					DatabaseUser = Borland.Vcl.Units.SysUtils.Trim(myDataReader["cve_usuario"].ToString());
					Nombre =  Borland.Vcl.Units.SysUtils.Trim(myDataReader["nombre"].ToString());
					Perfil = Borland.Vcl.Units.SysUtils.Trim(myDataReader["Perfil"].ToString());
					sGrupoUsuarios.Text = Borland.Vcl.Units.SysUtils.Trim(myDataReader["GrupoUsuarios"].ToString());
					// Session.Add overwrites an existing key, so a second login in the same
					// session replaces all of these values.
					Session.Add("cve_usuario", DatabaseUser);
					Session.Add("nombre_usuario", Nombre);
					Session.Add("perfil_usuario", Perfil);
					Session.Add("password_usuario", APass);
					Perfil = Session["perfil_usuario"].ToString();
					Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
				}
				// When HasRows was false, Nombre is still null. The rt call on Nombre and the
				// empty string then decides what ln_Go_Click sees as the login outcome.
				Result = Borland.Delphi.Units.System.rt(Nombre, "") != 0;
			}
			finally
			{
				// The finally block closes the connection even when a column lookup throws, so a
				// failed read does not keep the connection open.
				myConnection.Close();
			}
			
			return Result;
		}
		
		
		// Valida si en es login es apropiado o se expiro.
		internal void ValidaSesion()
		{
			// Runs only on the first request, from Page_Load. It first hides the date and e-mail
			// controls, which only LinkButton4_Click2 shows again. It then either transfers a
			// visitor without Session["cve_usuario"] to Inicio4.aspx or restores the logged-in
			// look. Visibility and enabled states set here survive later postbacks through view
			// state.
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			if ( Session["cve_usuario"] == null )
			{
				// Server.Transfer ends processing of this request, so the profile checks below
				// never run for a visitor without a login.
				Server.Transfer("Inicio4.aspx");
			}
			else
			{
				// Assumes ValidaUsuario stored perfil_usuario along with cve_usuario. If only the
				// id were present, ToString on the missing entry would throw
				// NullReferenceException.
				String Perfil = Session["perfil_usuario"].ToString();
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]) );
				this.btChangePassword.Visible = true;
				this.btMail.Visible = true;

				// Each profile test below is a separate if, so the tests run in order and a later
				// block whose test passes overrides an earlier one. Links not named in a block
				// keep the state they already had from markup or view state. Every block calls
				// Visible_Acceso(false), which blanks the credential boxes and shows the user
				// controls.
				if ( ( Borland.Delphi.Units.System.rt(Perfil, "administrator") == 0 ) || ( Borland.Delphi.Units.System.rt(Perfil, "acounting") == 0 ) )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = false;
					
				}
				// The dealer profiles are the only ones in this method that keep lnDealers enabled
				// along with ln_Consulta.
				if ( ( Borland.Delphi.Units.System.rt(Perfil, "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Perfil, "dealerRequest")  == 0 ))
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;
				}
				
				if ( Borland.Delphi.Units.System.rt(Perfil, "hdm") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = false;
				}
				if ( Borland.Delphi.Units.System.rt(Perfil, "hdmc") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = false;
				}
				if ( Borland.Delphi.Units.System.rt(Perfil, "3pl") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = false;
				}
				// asp leaves both ln_Consulta and lnDealers disabled, so this method gives such a
				// user neither link.
				if ( Borland.Delphi.Units.System.rt(Perfil, "asp") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = false;
					this.lnDealers.Enabled = false;
				}
				// operator differs by also enabling lnShipment, which transfers to
				// CancelaFolioPAM.aspx.
				if ( Borland.Delphi.Units.System.rt(Perfil, "operator") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnShipment.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Returns whether ASNDetalle has at least one row whose serie equals the given text,
		/// passed as a parameter; null is looked up as an empty string. Bt_Reporte_Click uses it
		/// before sending administrator and hdmc users to DetalleBike.aspx.
		/// </summary>
		internal bool ExisteVIN(string AVIN)
		{			
			bool Result = default(bool);
			String myCommandString = "SELECT * FROM ASNDetalle WHERE serie = @Serie";
			// The connection text comes from CadenaCnx with the key "CNXBEXT", not from the
			// CNXBEXT field of this class.
			SqlConnection myConnection = new SqlConnection(Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
			SqlCommand myCommand = new SqlCommand(myCommandString, myConnection);
			myCommand.Parameters.AddWithValue("@Serie", AVIN ?? "");
			myConnection.Open();
			try
			{
				SqlDataReader myDataReader;
				myDataReader = myCommand.ExecuteReader();
				// HasRows reflects the whole result no matter what the Read call before it
				// returned, so an empty result gives false.
				myDataReader.Read();
				if (myDataReader.HasRows)	// Existe el VIN
				{
					Result = true;
				}
				else
				{
					// No existe el VIN
					Result = false;
				}
			}
			finally
			{
				myConnection.Close();
			}
			return Result;
		}
		
		/// <summary>
		/// Returns false only when every text filter is exactly empty, cmbDealer sits on index 0
		/// and no cbDealer item is ticked; any one of them being set gives true. Example: all boxes
		/// empty and cmbDealer on its first item, but one dealer ticked, makes
		/// cbDealer.SelectedIndex 0 or more, so the result is true. A box holding only spaces
		/// counts as a filter, because the test is against "" without trimming.
		/// </summary>
		internal bool HayFiltros()
		{
			bool Result = default(bool);
			if (
				( TBVIN.Text == "" ) &&
				( tbCOStarts.Text == "" ) &&
				( tbCOContains.Text == "" ) &&
				( TBHDMCInvoice.Text == "" ) &&
				( TBPartNumber.Text == "" ) &&
				( this.cmbDealer.SelectedIndex == 0 ) &&
				( this.cbDealer.SelectedIndex == -1 )
				)
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		
		// Comienza...
		private void ln_Go_Click(System.Object sender, EventArgs e)
		{
			// Valida que tipo de usuario es...
			if ( ValidaUsuario( Ed_Login.Text, Ed_Pass.Text ) )
			{
				// Reached only when ValidaUsuario accepted the login, so perfil_usuario is in
				// Session. Unlike ValidaSesion, which touches only a few links, each profile block
				// here sets the enabled state of all nine menu links.
				String Perfil = Session["perfil_usuario"].ToString();
				if ( Borland.Delphi.Units.System.rt(Perfil, "administrator") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				
				// This block hides lnRepSplitPrior for both dealer profiles. No later block in
				// this method makes it visible again.
				if ( ( Borland.Delphi.Units.System.rt(Perfil, "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Perfil, "dealerRequest") == 0 ))
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
					this.lnRepSplitPrior.Visible = false;
				}
				// Whenever this condition holds, the OR above held as well, so a dealerRequest
				// user passes through both blocks. This block runs second and wins: it enables
				// LinkButton2, lnSelling and lnSwap in addition to lnDealers. lnRepSplitPrior
				// stays hidden from the earlier block.
				if ( ( Borland.Delphi.Units.System.rt(Perfil, "dealerRequest") == 0 ))
				{
					Visible_Acceso( false );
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
				
				if ( Borland.Delphi.Units.System.rt(Perfil, "hdm") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				// hdmc is the only profile given lnAdmon, which transfers to UserAdmon.aspx.
				if ( Borland.Delphi.Units.System.rt(Perfil, "hdmc") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = true;
					
				}
				if ( Borland.Delphi.Units.System.rt(Perfil, "3pl") == 0 )
				{
					Visible_Acceso( false );
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				if ( Borland.Delphi.Units.System.rt(Perfil, "asp") == 0 )
				{
					Visible_Acceso( false );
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
				// operator does not call Visible_Acceso, so the credential boxes keep their text.
				// The user labels and buttons are still shown by the statements after the profile
				// blocks.
				if ( Borland.Delphi.Units.System.rt(Perfil, "operator") == 0 )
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
				// Runs for every accepted login whatever the profile. A profile string that passes
				// none of the tests above still shows the user name, while the links keep their
				// prior state.
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim( String.Format("{0}", Session["nombre_usuario"]) );
				this.btChangePassword.Visible = true;
				this.btMail.Visible = true;
			}
			else
			{
				// On a rejected login both boxes are blanked. ValidaUsuario writes Session entries
				// only inside its HasRows branch, so a login that finds no row leaves Session
				// untouched.
				Ed_Login.Text = "";
				Ed_Pass.Text = "";
			}
			
		}
		
		private void logout_Click(System.Object sender, System.EventArgs e)
		{
			
		}
        
		/// <summary>
		/// Runs for ln_Consulta. It stores " DESC", leading space included, under SortDir, then
		/// shows the report links through Visible_Reportes. Visible_Reportes reads
		/// Session["perfil_usuario"], so this handler needs a logged-in session.
		/// </summary>
		private void LinkButton2_Click(System.Object sender, System.EventArgs e)
		{
			Session.Add( "SortDir", " DESC" );
			Visible_Reportes( true );
		}
		
		// Reporte Bikes for sale.
		private void ln_Rep1_Click(System.Object sender, System.EventArgs e)
		{

			// The setup shared by the report links starts here. It enables the CO text boxes and
			// both combos, refills cmbDealer, shows the filter panel and report button, and copies
			// this link's caption into Bt_Reporte.Text for later rt tests. The date and e-mail
			// controls are hidden and tbEmail is emptied, so an address typed for another report
			// does not carry over.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			// LlenaComboCliente rebinds cmbDealer on every report-link click. It calls DataBind on
			// the whole page, so every data-bound control on the page is rebound, not only the
			// dealer list.
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = ln_Rep1.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
		
		/// <summary>
		/// Resets the menu, hides the report links, the filter panel and the user controls, then
		/// transfers to Inicio4.aspx. Visible_Reportes reads Session["perfil_usuario"], so this
		/// sequence depends on the profile still being in Session when the logout runs.
		/// </summary>
		private void logout_Click1(System.Object sender, System.EventArgs e)
		{
			Visible_Acceso( false );
			Visible_Reportes( false );
			this.ln_Consulta.Enabled = false;
			this.LinkButton2.Enabled = false;
			this.lnDealers.Enabled = false;
			this.lnStatus.Enabled = false;
			this.lnReporting.Enabled = false;
			this.lnShipment.Enabled = false;
			this.Pa_Filtro.Visible = false;
			this.Bt_Reporte.Visible = false;
			this.lblUser1.Visible = false;
			this.lblUser.Visible = false;
			this.btChangePassword.Visible = false;
			this.btMail.Visible = false;
			Server.Transfer("Inicio4.aspx");
		}
		
		// Reporte de Batches.
		private void LinkButton1_Click(System.Object sender, System.EventArgs e)
		{
			// Transfers without preserving the form. Most other handlers here pass true, which
			// keeps the posted form and query string available to the target page.
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		// Pide el reporte.
		private void LinkButton2_Click1(System.Object sender, System.EventArgs e)
		{
			// Runs for LinkButton2. It stores a fixed stock query instead of calling
			// GeneraSentencia, so none of the filter boxes apply, then transfers to WebForm4.aspx.
			// Titulo comes from Bt_Reporte.Text, which holds whichever report caption was last set
			// rather than a caption of its own.
			Session.Add("Titulo", this.Bt_Reporte.Text);	
			// Lists serial numbers with stock above zero for one fixed ordering dealer, joined to
			// the receipt entry for the warehouse date. The NOT EXISTS sits in the ON clause of
			// the last inner join, which filters the same way a WHERE condition would: any stock
			// row with a matching apartadopt record is dropped.
			string Query = "SELECT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FLlegada, 7) DateInWarehouse " +
		                   " FROM existenciaserielote esl " +
		                   " INNER JOIN detalleentrada de ON " +
						   "		esl.Almacen = de.Almacen " +
		                   "		AND esl.Producto = de.Producto " +
		                   "		AND esl.Consecutivo = de.Consecutivo " +
						   " INNER JOIN Entrada e ON " +
		                   "		e.Almacen = de.Almacen " +
		                   "		AND e.AñoEPT = de.AñoEPT " +
		                   "		AND e.EntradaPT = de.EntradaPT " +
						   " INNER JOIN ASNDetalle ad ON " +
		                   "		ad.producto = esl.producto " +
		                   "		AND ad.serie = esl.serie " +
						   " INNER JOIN ASN a ON " +
		                   "		a.AñoASN = ad.AñoASN " +
		                   "		AND a.FolioASN = ad.FolioASN " +
						   " INNER JOIN Producto p ON " +
		                   "		esl.producto = p.producto " +
						   " INNER JOIN FamiliaPT f ON " +
		                   "		p.familiapt = f.familiapt " +
						   " AND NOT EXISTS (SELECT * FROM apartadopt where apartadopt.almacen = esl.almacen and apartadopt.producto = esl.producto and apartadopt.consecutivo = esl.consecutivo ) " +
						   " WHERE esl.cantidad > 0 AND a.orderingdealer = '2344'";
		    Session.Add("Sentencia", Query);
			Session.Add("CampoLink", "VIN #");
			Session.Add("SortDir", " DESC");
			Server.Transfer("WebForm4.aspx", true);
		}
		
		// Reporte Bikes In Transit To A Dealer.
		private void ln_Rep3_Click(System.Object sender, System.EventArgs e)
		{

			// Prepares the filter panel the same way as ln_Rep1_Click, using ln_Rep3's caption as
			// the report key. VisibleReportesDealers rewrites that caption, which changes the text
			// GeneraSentencia receives for this link.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = ln_Rep3.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
		// Reporte Bikes In Transit To A US Warehouse.
		private void ln_Rep2_Click(System.Object sender, System.EventArgs e)
		{

			// Performs the same steps as lnPAMinUSWarehouse_Click and takes its caption from
			// lnPAMinUSWarehouse, so both handlers put the same text into Bt_Reporte.Text.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = this.lnPAMinUSWarehouse.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
		
		/// <summary>
		/// Turns the prepared filter into a report request. Without a profile in Session it returns
		/// to Inicio4.aspx. A Bike Status caption for administrator and hdmc users becomes a
		/// single-VIN lookup. Otherwise the SQL from GeneraSentencia goes to Session and the user
		/// is transferred to a dealer or a general result page. A detailed PAM delivered to dealer
		/// request with no filters is instead queued in ReporteWeb for e-mail delivery.
		/// </summary>
		private void Bt_Reporte_Click(System.Object sender, System.EventArgs e)
		{
			String MyConnectionString;
			String Str;
			int RowsAffected;
			// emails only carries alert text. Every branch that shows it assigns a message first,
			// so the initial value is never displayed.
			String emails = "hola";
			// Checked before any ToString on the profile below, which would otherwise throw
			// NullReferenceException when the session has no profile.
			if ( Session["perfil_usuario"] == null )
			{
				Server.Transfer("Inicio4.aspx");
				return;
			}
			// Only administrator and hdmc take the single-VIN path. For any other profile a Bike
			// Status caption falls through and is handled like the other reports.
			if ( ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bike Status") == 0 ) &&
				( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "administrator") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "hdmc") == 0 ) )
				)
			{
				// A VIN found in ASNDetalle goes to DetalleBike.aspx through Session["Serie"]. An
				// unknown VIN empties TBVIN and stays on this page without any message.
				if (ExisteVIN(TBVIN.Text))
				{
					Session.Add("Serie", this.TBVIN.Text);		
					Server.Transfer("DetalleBike.aspx", true);
				}
				else
				{
					this.TBVIN.Text = "";
					return;
				}
			}
			

			// These values are stored before the checks below. When the date check or the e-mail
			// branch ends the request here, Titulo, Sentencia, TipoReporte and CampoLink already
			// hold the new values. TipoReporte is the radio list's index, while GeneraSentencia
			// stores its own G or D code under the separate key TipReporte.
			Session.Add("Titulo", this.Bt_Reporte.Text);	
			Session.Add("Sentencia", GeneraSentencia());	
			Session.Add("TipoReporte", this.rbInformation.SelectedIndex.ToString());	
			Session.Add("CampoLink", "VIN #");

			// The two placeholder tests are joined by !=, so the alert fires when exactly one of
			// them holds. Example: a start date picked and the end picker left unset make one side
			// true and the other false, which gives the message; both set or both unset pass. The
			// script is written straight into the response ahead of the page markup.
			if (( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text, "PAM delivered to dealer") == 0 ) &&
				( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue, "Detailed Information") == 0 ) &&
				( ( Borland.Delphi.Units.System.rt( DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001" ) == 0 ) !=
				  ( Borland.Delphi.Units.System.rt( DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001" ) == 0 ) ))
			{
				emails = "Date range must be defined.";
				this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + emails + "');</script>");
				return;
			}

			// The e-mail branch needs all three conditions: no filters according to HayFiltros,
			// the PAM delivered to dealer caption, and the detailed option. Any other combination
			// transfers to a result page.
			if (
				!HayFiltros() &&
				( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text, "PAM delivered to dealer") == 0 ) &&
				( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue, "Detailed Information") == 0 ))
			{
				// An empty address only raises an alert. Nothing is queued and no transfer
				// happens, so the page re-renders with the same filters still filled in.
				if (tbEmail.Text == "")
				{
					emails = "E-mail is required to send the report.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + emails + "');</script>");
				}
				else
				{
					// The confirmation alert is written before the insert runs, so it is sent to
					// the browser even if the insert then throws.
					emails = "The report will be send via e-mail";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + emails + "');</script>");
					MyConnectionString = CNXBEXT;
					// Queues the request as a ReporteWeb row with status S. Dates and address are
					// parameters, the dates being strings formatted with MM/dd/yyyy, where "/" is
					// replaced by the current culture's date separator. Because of the check
					// above, reaching this point means both pickers are set or both are unset.
					Str = "INSERT INTO ReporteWeb(FInicial, FFinal, email, status) " +
					      "VALUES(@FInicial, @FFinal, @Email, " +
					      "'" + "S" + "')";
					SqlConnection nwindConn = new System.Data.SqlClient.SqlConnection(MyConnectionString);
					SqlCommand command = new System.Data.SqlClient.SqlCommand(Str, nwindConn);
					command.Parameters.AddWithValue("@FInicial", DateRecIni.Date.ToString("MM/dd/yyyy"));
					command.Parameters.AddWithValue("@FFinal", DateRecFin.Date.ToString("MM/dd/yyyy"));
					command.Parameters.AddWithValue("@Email", Borland.Vcl.Units.SysUtils.Trim(tbEmail.Text));
					nwindConn.Open();
					try
					{
						// The affected-row count is not examined. An insert failure surfaces as an
						// exception after the finally block has closed the connection.
						RowsAffected = command.ExecuteNonQuery();
					}
					finally
					{
						nwindConn.Close();
					}
				}
			}
			else
			{
                                // dealer and dealerRequest users go to
                                // GridResultadosPAMDealer.aspx and every other profile to
                                // GridResultadosPAM.aspx. Both transfers keep the posted form.
                                if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 || Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
				{
					Server.Transfer("GridResultadosPAMDealer.aspx", true);
				}
				else
				{
					Server.Transfer("GridResultadosPAM.aspx", true);
				}
			}
			
		}
		
		// Reporte Bikes At Various Dealers.
		private void ln_Rep4_Click(System.Object sender, System.EventArgs e)
		{

			// Same setup as ln_Rep1_Click, with ln_Rep4's caption becoming the report key.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = ln_Rep4.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
		
		/// <summary>
		/// Runs for lnStatus. It stores a fixed query of pending web-origin orders (pe.origen W,
		/// status PENDIENTE) with their reserved serials and transfers to ApproveRequest.aspx; no
		/// filter box is applied. The Approved column maps scaneado N and S to text, and because
		/// the CASE has no ELSE, any other value shows as NULL.
		/// </summary>
		private void LinkButton4_Click(System.Object sender, System.EventArgs e)
		{
			// pedido is joined twice on the same key, as p and pe, so both aliases refer to the
			// same order row. The dealer name comes from a correlated subquery on pe.cliente,
			// which yields NULL when no cliente matches.
			String Query = "SELECT (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', " +
		                       " f.descripcion Family, ad.Model 'Year', "+
		                       " pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', "+
		                       " ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', p.Empresa, p.Pedido, p.AñoPed, " +
		                       " Approved = CASE pe.scaneado WHEN 'N' THEN 'Pending Approved' WHEN 'S' THEN 'Approved' END " +
						   " FROM pedido p " +
		                       " INNER JOIN detallepedido dp ON " +
		                       "	p.Empresa = dp.Empresa " +
		                       "	AND p.Pedido = dp.Pedido " +
		                       "	AND p.Añoped = dp.Añoped " +
						   " INNER JOIN pedido pe ON " +
		                       "	pe.Empresa = dp.Empresa " +
		                       "	AND pe.Pedido = dp.Pedido " +
		                       "	AND pe.Añoped = dp.Añoped " +
						   " INNER JOIN pedidoapartadopt pa ON " +
		                       "	pa.Empresa = dp.Empresa " +
		                       "	AND pa.Pedido = dp.Pedido " +
		                       "	AND pa.Añoped = dp.Añoped " +
						   " INNER JOIN producto pr ON " +
		                       "	dp.producto = pr.producto " +
						   " INNER JOIN familiaPT f ON " +
		                       "	pr.familiapt = f.familiapt " +
						   " INNER JOIN existenciaserielote esl ON " +
		                       "	esl.Almacen = pa.Almacen " +
		                       "	AND esl.Producto = pa.Producto " +
		                       "	AND esl.Consecutivo = pa.Consecutivo " +
						   " INNER JOIN detalleentrada de ON " +
		                       "	esl.Almacen = de.Almacen " +
		                       "	AND esl.Producto = de.Producto " +
		                       "	AND esl.Consecutivo = de.Consecutivo " +
						   " INNER JOIN Entrada e ON " +
		                       "	e.Almacen = de.Almacen " +
		                       "	AND e.AñoEPT = de.AñoEPT " +
		                       "	AND e.EntradaPT = de.EntradaPT " +
						   " INNER JOIN ASNDetalle ad ON " +
		                       "	ad.producto = esl.producto " +
		                       "	AND ad.serie = esl.serie " +
						   " INNER JOIN ASN a ON " +
		                       "	a.AñoASN = ad.AñoASN " +
		                       "	AND a.FolioASN = ad.FolioASN " +
						   " WHERE pe.origen = 'W' AND " +
		                       "	pe.Status = 'PENDIENTE' ";
			
			Session.Add( "Sentencia", Query );
			Session.Add( "SortDir", " DESC" );
			Server.Transfer( "ApproveRequest.aspx", true );
		}
        
		/// <summary>
		/// Transfers to ReceivePAMDealer.aspx with the form preserved. ValidaSesion and ln_Go_Click
		/// enable this link only for the dealer profiles.
		/// </summary>
		private void lnDealers_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "ReceivePAMDealer.aspx", true );
		}
        
		/// <summary>
		/// Transfers to Reporteador.aspx and keeps the posted form for the target page.
		/// </summary>
		private void lnReporting_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "Reporteador.aspx", true );
		}
        
		/// <summary>
		/// Transfers to CancelaFolioPAM.aspx. operator is the profile for which the login code
		/// enables this link.
		/// </summary>
		private void lnShipment_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "CancelaFolioPAM.aspx", true );
		}
		
		// Reporte Bikes Inspected At Dealer.
		private void ln_Rep5_Click(System.Object sender, System.EventArgs e)
		{

			// Same setup as ln_Rep1_Click, with ln_Rep5's caption becoming the report key.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = ln_Rep5.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
		
		/// <summary>
		/// Transfers to ShipmentStatus.aspx with the form preserved. Unlike the other report links,
		/// it leaves the filter panel and Bt_Reporte.Text untouched.
		/// </summary>
		private void ln_BikeStatus_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "ShipmentStatus.aspx", true );
		}
		
		/// <summary>
		/// Runs for lnSelling. ln_Go_Click enables that link only for dealerRequest.
		/// </summary>
		private void LinkButton4_Click1(System.Object sender, System.EventArgs e)
		{
			// Pantalla Planned Selling
			Server.Transfer( "Selling.aspx", true );
		}
		
		/// <summary>
		/// Runs for lnBikesAtStore. It prepares the panel like the other report links, but shows
		/// the date and e-mail controls when rbInformation's value passes the rt test with
		/// "Detailed Information". Otherwise those controls keep their current visibility, which
		/// may still be on from an earlier click.
		/// </summary>
		private void LinkButton4_Click2(System.Object sender, System.EventArgs e)
		{

			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = this.lnBikesAtStore.Text;
			this.rbInformation.Visible = true;

			if (Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				lbDateRec.Visible = true;
				lbFromDateRec.Visible = true;
				lbToDateRec.Visible = true;
				DateRecIni.Visible = true;
				DateRecFin.Visible = true;
				lbEmail.Visible = true;
				tbEmail.Visible = true;
				tbEmail.Text = "";
			}
		}
		
		/// <summary>
		/// Same setup as ln_Rep1_Click, with lnBikesSold's caption becoming the report key.
		/// </summary>
		private void lnBikesSold_Click(System.Object sender, System.EventArgs e)
		{

			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = this.lnBikesSold.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
        
		/// <summary>
		/// Runs for btChangePassword and keeps the posted form on transfer.
		/// </summary>
		private void LinkButton4_Click3(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("ChangePassword.aspx", true);
		}
        
		/// <summary>
		/// Runs for lnAdmon, which ln_Go_Click enables only for hdmc.
		/// </summary>
		private void LinkButton4_Click4(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("UserAdmon.aspx", true);
		}
		
		// Llama la pantalla de Swap.
		private void lnSwap_Click(System.Object sender, System.EventArgs e)
		{
			// Se verifica que tipo de perfil es.
			if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "hdmc") == 0)
			{
				// hdmc users get swap candidates with BikeStatus 1 or 2 for two fixed
				// ordering-dealer codes; every other profile gets BikeStatus 4 with no dealer
				// limit. Both queries are DISTINCT and add a constant Swap column. The choice
				// calls ToString on Session["perfil_usuario"], which throws if the session has no
				// profile.
				Session.Add("Sentencia", "SELECT DISTINCT " +
				      "'Swap' Swap, " +
				      "f.descripcion Family, " +
				      "ad.Model Year, " +
				      "p.descripcion Model, " +
				      "ad.Color, " +
				      "ad.Serie VIN, " +
				      "ad.Wheel,  " +
				      "ad.SecuritySystem,  " +
				      "ad.FO#, " +
				      "CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer " +
				      "FROM ASNDetalle ad " +
				      "INNER JOIN ASN a ON a.AñoASN = ad.AñoASN "+
				      "AND a.FolioASN = ad.FolioASN "+
				      "INNER JOIN Producto p ON ad.producto = p.producto "+
				      "INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "+
				      "WHERE ad.BikeStatus IN ('1', '2') AND a.orderingdealer IN ('2344', '2208')");
			}
			else
			{
				Session.Add("Sentencia", "SELECT DISTINCT " +
				      "'Swap' Swap, " +
				      "f.descripcion Family, " +
				      "ad.Model Year, " +
				      "p.descripcion Model, " +
				      "ad.Color, " +
				      "ad.Serie VIN, " +
				      "ad.Wheel,  " +
				      "ad.SecuritySystem,  " +
				      "ad.FO#, " +
				      "CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer " +
				      "FROM ASNDetalle ad " +
				      "INNER JOIN ASN a ON a.AñoASN = ad.AñoASN "+
				      "AND a.FolioASN = ad.FolioASN "+
				      "INNER JOIN Producto p ON ad.producto = p.producto "+
				      "INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "+
				      "WHERE ad.BikeStatus = '4' ");
			}
			Session.Add( "SortDir", " DESC" );
			// Se llama la pantalla
			Server.Transfer( "SwapOption.aspx", true );
		}
		
		/// <summary>
		/// Performs the same transfer as lbMail_Click.
		/// </summary>
		private void Button2_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "MailSugerencias.aspx", true );
		}
		/// <summary>
		/// Runs for btMail and keeps the posted form on transfer.
		/// </summary>
		private void lbMail_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer( "MailSugerencias.aspx", true );
		}
		
		// Reporte Number of Spliits pior to 2010
		private void lnRepSplitPrior_Click(System.Object sender, System.EventArgs e)
		{

			// Same setup as ln_Rep1_Click, with lnRepSplitPrior's caption. Dealer profiles do not
			// see this link, because Visible_Reportes and ln_Go_Click hide it for them.
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = this.lnRepSplitPrior.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
        
		/// <summary>
		/// Same setup as ln_Rep1_Click, with lnPAMinUSWarehouse's caption becoming the report key
		/// for GeneraSentencia.
		/// </summary>
		private void lnPAMinUSWarehouse_Click(System.Object sender, System.EventArgs e)
		{
			
			this.tbCOStarts.Enabled = true;
			this.tbCOContains.Enabled = true;
			this.cmbDealer.Enabled = true;
			this.cmb_Border.Enabled = true;
			LlenaComboCliente();
			
			this.Pa_Filtro.Visible = true;
			this.Bt_Reporte.Visible = true;
			this.Bt_Reporte.Text = this.lnPAMinUSWarehouse.Text;
			this.rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;
			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}
        
		/// <summary>
		/// Stores the CadenaCnx connection text under Session["Cx"] on every request, postbacks
		/// included, but calls ValidaSesion only on the first request. On postbacks the states set
		/// earlier come back from view state, so the login check is not repeated. A lost session
		/// then shows up only where a handler reads the profile.
		/// </summary>
		private void Page_Load(System.Object sender, System.EventArgs e)
		{
			Session.Add("Cx", Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
			if ( !IsPostBack )
			{
				ValidaSesion();
			}

		}
		#endregion
		
		// Se hacen Visibles, o dásede acuerdo al parámetro recibido.
		internal void Visible_Reportes( bool fbVisible )
		{
			// Shows or hides every report link and its icon together. It reads the profile first,
			// so it throws NullReferenceException when Session has no perfil_usuario. For dealer
			// and dealerRequest, the split-prior link and icon are forced hidden even when
			// fbVisible is true. ln_Rep3 is the only link whose Enabled is set here as well.
			String Perfil = Session["perfil_usuario"].ToString();
			this.ln_Rep1.Visible = fbVisible;
			this.lnPAMinUSWarehouse.Visible = fbVisible;
			this.ln_Rep3.Visible = fbVisible;
			this.ln_Rep3.Enabled = fbVisible;
			this.ln_Rep4.Visible = fbVisible;
			if (Borland.Delphi.Units.System.rt(Perfil, "dealer") == 0 || Borland.Delphi.Units.System.rt(Perfil, "dealerRequest") == 0)
			{
				this.lnRepSplitPrior.Visible = false;
			}
			else
			{
				this.lnRepSplitPrior.Visible = fbVisible;
			}
			this.ln_Rep5.Visible = fbVisible;
			this.ln_BikeStatus.Visible = fbVisible;
			this.lnBikesAtStore.Visible = fbVisible;
			this.lnBikesSold.Visible = fbVisible;

			this.Im_Rep1.Visible = fbVisible;
			this.Im_Rep2.Visible = fbVisible;
			this.Im_Rep3.Visible = fbVisible;
			this.Im_Rep4.Visible = fbVisible;
			if (Borland.Delphi.Units.System.rt(Perfil, "dealer") == 0 || Borland.Delphi.Units.System.rt(Perfil, "dealerRequest") == 0)
			{
				this.ImRepSplitPrior.Visible = false;
			}
			else
			{
				this.ImRepSplitPrior.Visible = fbVisible;
			}
			this.Im_Rep5.Visible = fbVisible;
			this.Im_Rep6.Visible = fbVisible;
			this.imBikesAtStore.Visible = fbVisible;
			this.imBikesSold.Visible = fbVisible;
		}
		
		/// <summary>
		/// fbVisible true means the login state and hides the user labels and the password and mail
		/// buttons; false means the logged-in state and shows them. In both cases the credential
		/// boxes are blanked. The visibility of the login controls themselves is not changed here.
		/// </summary>
		internal void Visible_Acceso( bool fbVisible )
		{
			//borrar el password luego de que se ingreso la primera vez.
			Ed_Login.Text = "";
			Ed_Pass.Text = "";
			this.lblUser.Visible = !fbVisible;
			this.lblUser1.Visible = !fbVisible;
			this.btChangePassword.Visible = !fbVisible;
			this.btMail.Visible = !fbVisible;
			
		}
		
		// Llena el DropDownList con Productos. //
		internal void LlenaComboProductos()
		{
			// Loads products with their description, adds a row with the value -1 and the text No
			// Selection by UNION, sorts by the third column, and fills a DataSet table named Bext
			// before calling the page's DataBind.
			String sq = "SELECT p.producto, claveproducto, ip.descripcion FROM producto p INNER JOIN idiomaproducto ip ON p.producto = ip.producto Union Select -1,' No Selection',' No Selection' Order by 3";
			SqlConnection cnx = new SqlConnection(CNXBEXT);
			SqlDataAdapter da = new SqlDataAdapter(sq, cnx);
			global::System.Data.DataSet ds = new DataSet();
			// SqlDataAdapter.Fill opens a closed connection and closes it again when done, so no
			// explicit Open or Close is needed.
			da.Fill(ds, "Bext");
			DataTable dt = ds.Tables["Bext"];
			this.DataBind();
		}
		
		
		// Llena el DropDownList con Clientes. //
		internal void LlenaComboCliente()
		{
			// Builds the dealer list for cmbDealer. dealer and dealerRequest users see only
			// clients whose GrupoUsuarios equals sGrupoUsuarios.Text; other profiles see all
			// clients. The group text goes through SqlTexto before it is placed inside quotes.
			String sq = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p ";
			if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) ||
			(Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			)
			{
				sq = sq + " where p.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) +"' ";
			}
			// The UNION comes after the optional WHERE, so the -1 All dealers row is added
			// whatever the group filter. UNION also removes duplicate rows, and ORDER BY 2 sorts
			// the combined set by name.
			sq += " Union";
			sq = sq + " Select -1," + "'" + " All dealers" + "'";
			sq += " Order by 2";
			SqlConnection cnx = new SqlConnection(CNXBEXT);
			SqlDataAdapter da = new SqlDataAdapter(sq, cnx);
			global::System.Data.DataSet ds = new DataSet();
			da.Fill(ds, "Bext");
			DataTable dt = ds.Tables["Bext"];

			// RazonSocial is shown and NumeroCliente becomes each item's value. GeneraSentencia
			// tests that value against -1 and places it in the dealer conditions.
			this.cmbDealer.DataTextField = "RazonSocial";
			this.cmbDealer.DataValueField = "NumeroCliente";
			this.cmbDealer.DataSource = dt.DefaultView;
			// Page.DataBind binds child controls recursively, including cmbDealer, which replaces
			// its items with the rows of the view set as DataSource.
			this.DataBind();
		}
		
		// Se hacen Visibles, o dásede acuerdo al parámetro recibido.
		internal void VisibleReportesDealers( bool fbVisible )
		{
			// fbVisible true shows the dealer set of report links and false shows the others.
			// ln_Rep1, ln_Rep3, lnPAMinUSWarehouse and the store and sold links follow fbVisible,
			// while ln_Rep4, ln_Rep5, the split-prior and bike-status links follow its negation.
			// It also sets ln_Rep3's caption to "Bikes Delivered To Dealer", one of the texts
			// GeneraSentencia tests.
			this.ln_Rep1.Visible = fbVisible;
			this.lnPAMinUSWarehouse.Visible = fbVisible;
			this.Im_Rep1.Visible = fbVisible;
			this.Im_Rep2.Visible = fbVisible;
			this.ln_Rep3.Text = "Bikes Delivered To Dealer";
			this.ln_Rep3.Visible = fbVisible;
			this.ln_Rep3.Enabled = true;
			this.Im_Rep3.Visible = fbVisible;
			this.ln_Rep4.Visible = !fbVisible;
			this.Im_Rep4.Visible = !fbVisible;
			this.lnRepSplitPrior.Visible = !fbVisible;
			this.ImRepSplitPrior.Visible = !fbVisible;
			this.ln_Rep5.Visible = !fbVisible;
			this.Im_Rep5.Visible = !fbVisible;
			this.ln_BikeStatus.Visible = !fbVisible;
			this.lnBikesAtStore.Visible = fbVisible;
			this.lnBikesSold.Visible = fbVisible;
			this.imBikesAtStore.Visible = fbVisible;
			this.imBikesSold.Visible = fbVisible;
		}
		
		// Duplica las comillas de un texto que se pega en una sentencia.
		internal static String SqlTexto( String AValor )
		{
			// Doubles every single quote so the value can sit inside a quoted SQL literal, and
			// returns null unchanged. Example: Dealer's Row becomes Dealer''s Row, which the
			// server reads back as the original text.
			return AValor == null ? AValor : AValor.Replace("'", "''");
		}
		
		// Genera Query con base a los filtros escogidos.
		internal String GeneraSentencia()
		{
			// Tests Bt_Reporte.Text with rt against a series of report titles, builds that
			// report's SQL, appends the filters the user set, and stores a G or D layout code in
			// Session["TipReporte"]. The blocks are separate if statements, each assigning
			// QueryFinal anew, so the last block whose test passes decides the result. A caption
			// for which every test gives non-zero returns null. The profile tests read
			// Session["perfil_usuario"] and throw when it is missing.
			String Result = default(String);
			// i is never changed, so every dealer loop below starts at index 0 and walks all
			// cbDealer items.
			int i=0;
			// FiltroAgregado is set false only at the start and in the first block. Each later
			// loop sets it to true whenever any dealer item is ticked.
			bool FiltroAgregado = default(bool);
			FiltroAgregado = false;
			String QueryFinal = default(String);
			String MyCommandString;
			SqlConnection MyConnection;
			
			SqlCommand MyCommand;
			SqlDataReader myDataReader;
			String A, B;
			// Defaults to D, which is the value stored for reports that have no General
			// Information branch.
			String TipoReporte = "D";
			// Bikes In US Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes In US Warehouse") == 0 )
			{
				FiltroAgregado = false;
				// This block and several later ones run their own parameterized query on
				// usuariosweb, keyed by Session["cve_usuario"], and keep the trimmed result in A.
				MyCommandString = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
					MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
			MyCommand = new SqlCommand(MyCommandString, MyConnection);
			MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
			MyConnection.Open();
			
			try
			{
				myDataReader = MyCommand.ExecuteReader();
				myDataReader.Read();
				if ( myDataReader.HasRows)
				{
					A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["DealerNo"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}

				// Dealer profiles get a query without the Invoice Number column and without rows
				// for one fixed ordering-dealer code. Other profiles see the invoice column and
				// all dealers.
				if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0 ))
					{
						// Ordering Dealer takes the name of the client whose order has
						// pedidocliente equal to the serial, and isnull falls back to the tagged
						// dealer's name when no such order exists. Days In Warehouse is the
						// DATEDIFF in days from FLlegada to the server's current date, so a bike
						// received 10 days ago shows 10.
						QueryFinal = "SELECT isnull((SELECT cliente.RazonSocial " +
						        "FROM cliente " +
						        "INNER JOIN pedido ON pedido.cliente = cliente.cliente " +
						        "WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) " +
						                             "'Ordering Dealer', " +
						         "f.descripcion 'Family', "+
				      			"ad.Model 'Year', "+
				      			"p.descripcion 'Model',  "+
				      			"ad.Color, "+
				      			"esl.Serie 'VIN #',  "+
				      			"ad.Wheel,  "+
				      			"ad.SecuritySystem 'Security System',  "+
				      			"ad.FO# 'FO#', " +
						        "DATEDIFF(day, FLlegada, getdate()) " + 
						        "'Days In Warehouse', " +
						        "CONVERT(char(12), FLlegada, 7)  " + 
						        "'Date In Warehouse' " +
								" FROM existenciaserielote esl " +
								" INNER JOIN detalleentrada de ON " +
								" 	esl.Almacen = de.Almacen " +
								" 	AND esl.Producto = de.Producto " +
								" 	AND esl.Consecutivo = de.Consecutivo " +
								" INNER JOIN Entrada e ON " +
								" 	e.Almacen = de.Almacen " +
								" 	AND e.AñoEPT = de.AñoEPT " +
								" 	AND e.EntradaPT = de.EntradaPT " +
								" INNER JOIN ASNDetalle ad ON " +
						              "	ad.producto = esl.producto " +
						              "	AND ad.serie = esl.serie " +
								" INNER JOIN ASN a ON " +
						              "	a.AñoASN = ad.AñoASN " +
						              "	AND a.FolioASN = ad.FolioASN " +
									" INNER JOIN Producto p ON " +
									" 	esl.producto = p.producto " +
								" INNER JOIN FamiliaPT f ON " +
						              "	p.familiapt = f.familiapt " +
						        " INNER JOIN cliente c ON  "+
						        "	c.NumeroCliente = a.TaggedDealer " +
						        " WHERE esl.cantidad > 0 " +
						        " AND a.orderingdealer <> '2208'";
					}
				else
					{
						QueryFinal = "SELECT isnull((SELECT cliente.RazonSocial " +
						                             "FROM cliente " +
						                             "INNER JOIN pedido ON pedido.cliente = cliente.cliente " +
						                             "WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) " +
						                             "'Ordering Dealer', " +
						         "f.descripcion 'Family', "+
				      			"ad.Model 'Year', "+
				      			"p.descripcion 'Model',  "+
				      			"ad.Color, "+
				      			"esl.Serie 'VIN #',  "+
				      			"ad.Wheel,  "+
				      			"ad.SecuritySystem 'Security System',  "+
						        "ad.FO# 'FO#', " +
						                             "a.NumeroDocumento 'Invoice Number', " +
						                             "DATEDIFF(day, FLlegada, getdate()) " + 
						                             "'Days In Warehouse', " +
						                             "CONVERT(char(12), FLlegada, 7) " + 
						                             "'Date In Warehouse' " +
							" FROM existenciaserielote esl " +
							" INNER JOIN detalleentrada de ON " +
							" 	esl.Almacen = de.Almacen " +
							" 	AND esl.Producto = de.Producto " +
							" 	AND esl.Consecutivo = de.Consecutivo " +
							" INNER JOIN Entrada e ON " +
							" 	e.Almacen = de.Almacen " +
							" 	AND e.AñoEPT = de.AñoEPT " +
							" 	AND e.EntradaPT = de.EntradaPT " +
							" INNER JOIN ASNDetalle ad ON " +
						              "	ad.producto = esl.producto " +
						              "	AND ad.serie = esl.serie " +
							" INNER JOIN ASN a ON " +
						              "	a.AñoASN = ad.AñoASN " +
						              "	AND a.FolioASN = ad.FolioASN " +
								" INNER JOIN Producto p ON " +
								" 	esl.producto = p.producto " +
							" INNER JOIN FamiliaPT f ON " +
						              "	p.familiapt = f.familiapt " +
								     " INNER JOIN cliente c ON  "+
						             "	c.NumeroCliente = a.TaggedDealer " +
						             " WHERE esl.cantidad > 0 ";
					}

				// The VIN is matched exactly against esl.serie after SqlTexto has doubled any
				// quotes.
				if (TBVIN.Text != "") // VIN.
				{
					QueryFinal = QueryFinal + " AND esl.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				// The dealer-list pattern repeated in most blocks starts here. B begins as "(" and
				// each ticked value is added in quotes followed by ", ". Example: ticking 10 and
				// 20 gives ('10', '20', with 13 characters, so sf receives 11 as its last
				// argument. With nothing ticked, B stays one character long and is not used.
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// Ticked cbDealer items take precedence; cmbDealer is consulted only when none is
				// ticked, and its -1 row adds nothing. The dealer is matched through the same
				// isnull fallback used for the Ordering Dealer column, so the filter and the shown
				// name refer to the same dealer.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND isnull((SELECT cliente.NumeroCliente " +
						                     "FROM cliente " +
						                     "INNER JOIN pedido ON pedido.cliente = cliente.cliente " +
						                     "WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) " +
						                     "IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND isnull((SELECT cliente.NumeroCliente " +
						                         "FROM cliente " +
						                         "INNER JOIN pedido ON pedido.cliente = cliente.cliente " +
						                         "WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) " +
						                         "= " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// Only the Tijuana choice of cmb_Border adds a condition; in this block it is on
				// the stock warehouse code.
				if ( Borland.Delphi.Units.System.rt(this.cmb_Border.SelectedValue , "Tijuana") == 0 ) // Cliente
				{
					QueryFinal = QueryFinal + " AND esl.almacen = " + "'" + "2" + "'";
				}
			}
			// Bikes In Transit To A US Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes In Transit To US Warehouse") == 0 )
			{
				MyCommandString = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
				MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
				MyCommand = new SqlCommand(MyCommandString, MyConnection);
				MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
				MyConnection.Open();

				try
				{
					myDataReader = MyCommand.ExecuteReader();
					myDataReader.Read();
					if ( myDataReader.HasRows)
					{
						A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["DealerNo"].ToString());
					}
				}
				finally
				{
					MyConnection.Close();
				}

				// Lists ASN lines whose header status is PENDIENTE, excluding two fixed
				// ordering-dealer codes, with the tagged dealer's name and the planned build date
				// converted to text.
				QueryFinal = "SELECT c.RazonSocial 'Ordering Dealer', "+
				      "f.descripcion 'Family', "+
				      "ad.Model 'Year', "+
				      "p.descripcion 'Model', "+
				      "ad.Color 'Color', "+
				      "ad.Serie 'VIN #', "+
				      "ad.Wheel 'Wheel', "+
				      "ad.SecuritySystem 'Security System', "+
				      "ad.FO#'FO#',  "+
				      "CONVERT(char(12), ad.PlannedBuildDate, 7) 'Planned Build Date' "+ 
						" FROM ASN a " +
						" INNER JOIN ASNDetalle ad " +
							            "	ON a.AñoASN = ad.AñoASN " +
							            "	AND a.FolioASN = ad.FolioASN " +
						" INNER JOIN producto p " +
						"	ON " +
						"	ad.producto = p.producto " +
						" INNER JOIN FamiliaPT f " +
						"	ON " +
						"	p.familiapt = f.familiapt " +
						" INNER JOIN cliente c " +
						"	ON " +
						"	c.NumeroCliente = a.TaggedDealer " +
						" WHERE a.Status = 'PENDIENTE' " +
						" AND OrderingDealer NOT IN ('2344', '2208') ";
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// Here both the ticked dealers and cmbDealer are compared with a.orderingdealer
				// directly, without the order lookup used by the warehouse report.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.orderingdealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.orderingdealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( TBVIN.Text != "" ) // VIN
				{
					QueryFinal = QueryFinal + " AND ad.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				// With the Tijuana choice, the query also requires a.TaggedDealer to be -1.
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			// Requested Bikes In Process 
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Requested Bikes In Process") == 0 )
			{
				// This lookup joins usuariosweb to cliente, so A receives the internal client key
				// rather than the dealer number.
				MyCommandString = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = @UserId";
				MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
				MyCommand = new SqlCommand(MyCommandString, MyConnection);
				MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
				MyConnection.Open();

				try
				{
                    myDataReader = MyCommand.ExecuteReader();
                    myDataReader.Read();
                    if ( myDataReader.HasRows)
                    {
                            A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["cliente"].ToString());
                    }
				}
				finally
				{
                    MyConnection.Close();
				}

                
				// Lists pending web-origin orders with their reserved serials. Ordering Dealer
				// comes from the ASN header and Tagged Dealer from the order's ClientePedido, each
				// through a correlated subquery that returns NULL when no client matches.
				QueryFinal = "SELECT e.NumeroControl 'Import Control', " +
							" (SELECT RazonSocial FROM cliente WHERE NumeroCliente = a.OrderingDealer) " + 
							   " 'Ordering Dealer', " +
							" (SELECT RazonSocial FROM cliente WHERE Cliente = pe.ClientePedido) " + 
							   "'Tagged Dealer', " +
							" f.descripcion Family, " +
							" ad.Model 'Year', " + 
							" pr.Descripcion 'Model', " +
							" ad.Color, " +
							" ad.Serie 'VIN #', " +
							" ad.Wheel,  " +
							" ad.SecuritySystem 'Security System', " +
							" ad.FO# 'F/O #'," +
							" CONVERT(char(12), e.FEntrada, 7) 'Date In Warehouse' " +
						" FROM pedido p " +
							" INNER JOIN detallepedido dp ON " +
							   "	p.Empresa = dp.Empresa " +
							   "	AND p.Pedido = dp.Pedido " +
							   "	AND p.Añoped = dp.Añoped " +
							" INNER JOIN pedido pe ON " +
							   "	pe.Empresa = dp.Empresa " +
							   "	AND pe.Pedido = dp.Pedido " +
							   "	AND pe.Añoped = dp.Añoped " +
							" INNER JOIN pedidoapartadopt pa ON " +
							   "	pa.Empresa = dp.Empresa " +
							   "	AND pa.Pedido = dp.Pedido " +
							   "	AND pa.Añoped = dp.Añoped " +
							" INNER JOIN producto pr ON " +
							   "	dp.producto = pr.producto " +
							" INNER JOIN familiaPT f ON " +
							   "	pr.familiapt = f.familiapt " +
							" INNER JOIN existenciaserielote esl ON " +
							   "	esl.Almacen = pa.Almacen " +
							   "	AND esl.Producto = pa.Producto " +
							   "	AND esl.Consecutivo = pa.Consecutivo " +
							" INNER JOIN detalleentrada de ON " +
							   "	esl.Almacen = de.Almacen " +
							   "	AND esl.Producto = de.Producto " +
							   "	AND esl.Consecutivo = de.Consecutivo " +
							" INNER JOIN Entrada e ON " +
							   "	e.Almacen = de.Almacen " +
							   "	AND e.AñoEPT = de.AñoEPT " +
							   "	AND e.EntradaPT = de.EntradaPT " +
							" INNER JOIN ASNDetalle ad ON " +
							   "	ad.producto = esl.producto " +
							   "	AND ad.serie = esl.serie " +
							" INNER JOIN ASN a ON " +
							   "	a.AñoASN = ad.AñoASN " +
							   "	AND a.FolioASN = ad.FolioASN " +
						" WHERE pe.origen = 'W' AND  " +
							   "	pe.Status = 'PENDIENTE' ";
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// The dealer filter maps pe.ClientePedido to its NumeroCliente through a subquery,
				// so the ticked values are compared with client numbers, the same kind of value
				// cmbDealer holds.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( TBVIN.Text != "" ) // VIN
				{
					QueryFinal = QueryFinal + " AND ad.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			// Bikes In Transit To Dealers 
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes In Transit To Dealers") == 0 )
			{
				MyCommandString = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = @UserId";
				MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
				MyCommand = new SqlCommand(MyCommandString, MyConnection);
				MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
				MyConnection.Open();

				try
				{
                myDataReader = MyCommand.ExecuteReader();
                myDataReader.Read();
                if ( myDataReader.HasRows)
                {
                        A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["cliente"].ToString());
                }
				}
				finally
				{
                MyConnection.Close();
				}

				// Lists bikes with BikeStatus 3 whose warehouse exit is not CANCELADO. Dealership
				// ETA adds cl.TransitTime to the shipping date from datosexternoshd; adding a
				// number to a datetime adds that many days, so a TransitTime of 3 shows a date
				// three days later. The inner join drops bikes without a datosexternoshd row.
				QueryFinal = "SELECT e.NumeroControl 'Import Control', " +
							" (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) " +
						      "'Ordering Dealer', " +
						      "f.descripcion Family, " +
						      "ad.Model 'Year', "+
						      "pr.Descripcion 'Model', "+
						      "ad.Color, "+
						      "ad.Serie 'VIN #', "+
						      "ad.Wheel,  "+
						      "ad.SecuritySystem 'Security System', "+
						      "ad.FO# 'F/O #'," +
						      "CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) " + 
						      " 'Date Shipped from Mexican Border', " +
						      "CONVERT(char(12), dhd.DateShippedFormMexicanBorder+cl.TransitTime, 7) " +
                                      		      "'Dealership ETA ' " +
								" FROM salida s " +
							" INNER JOIN detallesalida ds ON " +
								"	s.Almacen = ds.Almacen " +
								"	AND s.AñoSPT = ds.AñoSPT " +
								"	AND s.SalidaPT = ds.SalidaPT " +
							" INNER JOIN existenciaserielote esl ON " +
								"	esl.Almacen = ds.Almacen " +
								"	AND esl.Producto = ds.Producto " +
								"	AND esl.Consecutivo = ds.Consecutivo " +
							" INNER JOIN detalleentrada de ON " +
								"	esl.Almacen = de.Almacen " +
								"	AND esl.Producto = de.Producto " +
								"	AND esl.Consecutivo = de.Consecutivo " +
							" INNER JOIN Entrada e ON " +
								"	e.Almacen = de.Almacen " +
								"	AND e.AñoEPT = de.AñoEPT " +
								"	AND e.EntradaPT = de.EntradaPT " +
							" INNER JOIN ASNDetalle ad ON " +
								"	ad.producto = esl.producto " +
								"	AND ad.serie = esl.serie " +
							" INNER JOIN ASN a ON " +
								"	a.AñoASN = ad.AñoASN " +
								"	AND a.FolioASN = ad.FolioASN " +
							" INNER JOIN producto pr ON " +
								"	ds.producto = pr.producto " +
							" INNER JOIN pedido pe ON " +
								"	esl.serie = pe.pedidocliente " +
							" INNER JOIN cliente cl ON " +
								"	pe.cliente = cl.cliente " +
							" INNER JOIN datosexternoshd dhd ON " +
								"	dhd.vin = ad.serie " +
							" INNER JOIN familiaPT f ON " +
							"	pr.familiapt = f.familiapt " +
						" WHERE ad.BikeStatus = 3 " +
						" AND s.status <> 'CANCELADO'" ;
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// In this block the dealer filters compare a.TaggedDealer.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( TBVIN.Text != "" ) // VIN
				{
					QueryFinal = QueryFinal + " AND esl.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			// Bikes Sold 
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Sold") == 0 )
			{
				MyCommandString = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = @UserId";
				MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
				MyCommand = new SqlCommand(MyCommandString, MyConnection);
				MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
				MyConnection.Open();

				try
				{
					myDataReader = MyCommand.ExecuteReader();
					myDataReader.Read();
					if ( myDataReader.HasRows)
					{
						A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["cliente"].ToString());
					}
				}
				finally
				{
					MyConnection.Close();
				}

				// Lists serials that left through a non-cancelled exit, with dates from
				// datosexternoshd and ASNDetalle. The LEFT OUTER JOIN keeps bikes without a
				// datosexternoshd row and shows NULL customs release dates for them. The WHERE
				// text ends at ad.BikeStatus so that a comparison can be appended next.
				QueryFinal = "SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) " + 
						"'Ordering Dealer', " +
					      "f.descripcion Family, "+
				      "ad.Model 'Year', "+
				      "pr.Descripcion 'Model', "+
				      "ad.Color, "+
				      "ad.Serie 'VIN #', "+
				      "ad.Wheel,  "+
				      "ad.SecuritySystem 'Security System', "+
				      "ad.FO# 'FO#'," +
				      "CONVERT(char(12), dhd.CustomsReleaseDate, 7) " + 
				                              "'Customs Release Date', " +
				      "CONVERT(char(12), ad.DateReceivedByDealer, 7) " + 
				                              "'Date Received By Dealer', " +
				      "CONVERT(char(12), ad.DateSelling, 7) " + 
				                              "'Date Sold By Dealer' " +
								" FROM salida s " +
							" INNER JOIN detallesalida ds ON " +
							"	s.Almacen = ds.Almacen " +
							"	AND s.AñoSPT = ds.AñoSPT " +
							"	AND s.SalidaPT = ds.SalidaPT " +
						" INNER JOIN existenciaserielote esl ON " +
							"	esl.Almacen = ds.Almacen " +
							"	AND esl.Producto = ds.Producto " +
							"	AND esl.Consecutivo = ds.Consecutivo " +
						" INNER JOIN detalleentrada de ON " +
							"	esl.Almacen = de.Almacen " +
							"	AND esl.Producto = de.Producto " +
							"	AND esl.Consecutivo = de.Consecutivo " +
						" INNER JOIN Entrada e ON " +
							"	e.Almacen = de.Almacen " +
							"	AND e.AñoEPT = de.AñoEPT " +
							"	AND e.EntradaPT = de.EntradaPT " +
						" INNER JOIN ASNDetalle ad ON " +
							"	ad.producto = esl.producto " +
							"	AND ad.serie = esl.serie " +
						" INNER JOIN ASN a ON " +
							"	a.AñoASN = ad.AñoASN " +
							"	AND a.FolioASN = ad.FolioASN " +
						" INNER JOIN producto pr ON " +
							"	ds.producto = pr.producto " +
						" INNER JOIN pedido pe ON " +
							"	esl.serie = pe.pedidocliente " +
						" LEFT OUTER JOIN datosexternoshd dhd ON " +
							"	esl.serie = dhd.VIN " +
						" INNER JOIN familiaPT f ON " +
							"	pr.familiapt = f.familiapt " +
						" WHERE s.status <> 'CANCELADO' " +
						" AND ad.BikeStatus ";
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Delivered To Dealer") == 0 ) // Bikes Delivered To Dealer
				{
					QueryFinal = QueryFinal + " IN (4, 5) ";
				}
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes At Store") == 0 )
				{
					QueryFinal = QueryFinal + " = 4 ";
				}
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Sold") == 0 )
				{
					QueryFinal = QueryFinal + " = 5 ";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// Ticked dealers are compared with a.OrderingDealer here.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( TBVIN.Text != "" ) // VIN
				{
					QueryFinal = QueryFinal + " AND esl.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			// Bikes Delivered To Dealer || Bikes At Store || Bikes Sold
			if ( ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Delivered To Dealer") == 0 ) ||
				( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes At Store") == 0 ) ||
				( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Sold") == 0 ) )
			{
				// One query serves the three captions. They differ only in the BikeStatus
				// comparison appended below.
				MyCommandString = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = @UserId";
				MyConnection = new SqlConnection( Utilidades.Units.Utilidades.CadenaCnx( "CNXBEXT" ));
				MyCommand = new SqlCommand(MyCommandString, MyConnection);
				MyCommand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
				MyConnection.Open();

				try
				{
					myDataReader = MyCommand.ExecuteReader();
					myDataReader.Read();
					if ( myDataReader.HasRows)
					{
						A = Borland.Vcl.Units.SysUtils.Trim(myDataReader["cliente"].ToString());
					}
				}
				finally
				{
					MyConnection.Close();
				}

				// Besides the sold-bike columns, this text adds Warehouse Withdrawal Date from
				// datosexternoshd. The LEFT OUTER JOIN keeps bikes without a datosexternoshd row
				// and shows NULL in those date columns. The WHERE text again ends at
				// ad.BikeStatus.
				QueryFinal = "SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) " + 
						            	"'Ordering Dealer', " +
					      "f.descripcion Family, "+
				      "ad.Model 'Year', "+
				      "pr.Descripcion 'Model', "+
				      "ad.Color, "+
				      "ad.Serie 'VIN #', "+
				      "ad.Wheel,  "+
				      "ad.SecuritySystem 'Security System', "+
				      "ad.FO# 'FO#'," +
						      "CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) " +
						      "'Warehouse Withdrawal Date', " +
						      "CONVERT(char(12), dhd.CustomsReleaseDate, 7) " +
                                                      "'Customs Release Date', " +
						      "CONVERT(char(12), ad.DateReceivedByDealer, 7) " +
                                                      "'Date Received By Dealer', " +
						      "CONVERT(char(12), ad.DateSelling, 7) " +
                                                      "'Date Sold By Dealer' " +
								" FROM salida s " +
							" INNER JOIN detallesalida ds ON " +
							"	s.Almacen = ds.Almacen " +
							"	AND s.AñoSPT = ds.AñoSPT " +
							"	AND s.SalidaPT = ds.SalidaPT " +
						" INNER JOIN existenciaserielote esl ON " +
							"	esl.Almacen = ds.Almacen " +
							"	AND esl.Producto = ds.Producto " +
							"	AND esl.Consecutivo = ds.Consecutivo " +
						" INNER JOIN detalleentrada de ON " +
							"	esl.Almacen = de.Almacen " +
							"	AND esl.Producto = de.Producto " +
							"	AND esl.Consecutivo = de.Consecutivo " +
						" INNER JOIN Entrada e ON " +
							"	e.Almacen = de.Almacen " +
							"	AND e.AñoEPT = de.AñoEPT " +
							"	AND e.EntradaPT = de.EntradaPT " +
						" INNER JOIN ASNDetalle ad ON " +
							"	ad.producto = esl.producto " +
							"	AND ad.serie = esl.serie " +
						" INNER JOIN ASN a ON " +
							"	a.AñoASN = ad.AñoASN " +
							"	AND a.FolioASN = ad.FolioASN " +
						" INNER JOIN producto pr ON " +
							"	ds.producto = pr.producto " +
						" INNER JOIN pedido pe ON " +
							"	esl.serie = pe.pedidocliente " +
						" LEFT OUTER JOIN datosexternoshd dhd ON " +
							"	esl.serie = dhd.VIN " +
						" INNER JOIN familiaPT f ON " +
							"	pr.familiapt = f.familiapt " +
						" WHERE s.status <> 'CANCELADO' " +
						" AND ad.BikeStatus ";
				// At least one of these three appends applies, because the block is entered only
				// when one of the same three tests gives 0. The appends are IN (4, 5) for Bikes
				// Delivered To Dealer, = 4 for Bikes At Store and = 5 for Bikes Sold. No other
				// condition may be appended before them, or ad.BikeStatus would lose its
				// comparison.
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Delivered To Dealer") == 0 ) // Bikes Delivered To Dealer
				{
					QueryFinal = QueryFinal + " IN (4, 5) ";
				}
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes At Store") == 0 )
				{
					QueryFinal = QueryFinal + " = 4 ";
				}
				if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Bikes Sold") == 0 )
				{
					QueryFinal = QueryFinal + " = 5 ";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// Ticked dealers are compared with a.OrderingDealer, while a single cmbDealer
				// choice is compared with a.TaggedDealer. The two inputs therefore test different
				// columns for the same dealer number.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( TBVIN.Text != "" ) // VIN
				{
					QueryFinal = QueryFinal + " AND esl.serie = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				// The Tijuana choice adds the condition that a.TaggedDealer is -1, as in the
				// transit blocks.
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			// PAM in transit to Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM in transit to Warehouse") == 0 )
			{
				// General Information groups ASN lines by dealer, invoice, order and customer PO,
				// sums TotalValueOfLine into ProductValue, and stores TipReporte G. Any other
				// radio value gives one row per line with part, country and sales-class columns
				// and stores D.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					// Rows need PAMStatus 1, a non-empty OrderNumber, an ordering dealer, a
					// non-empty product description and a positive quantity. Text dates from
					// CONVERT style 7 do not sort chronologically, while the ds and eta CAST
					// columns keep datetime values that do.
					QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, " +
				                             "ad.OrderNumber, ad.CustomerPONumber, " +
				                             "CONVERT(char(12), a.DateShipped, 7) DateShipped, " +
				                             "CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				                             "CAST(a.DateShipped AS datetime) ds, " +
				                             "CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta " + 
				                             "  , sum(ad.TotalValueOfLine) [ProductValue] " + 
						                 "  FROM ASN a " +
						                 "  INNER JOIN ASNDetalle ad " +
						                 "  ON a.añoasn = ad.añoasn " +
						                 "  AND a.folioasn = ad.folioasn " +
						                 "  INNER JOIN producto p " +
						                 "  ON p.producto = ad.producto " +
						                 "  INNER JOIN idiomaproducto ip " +
						                 "  ON p.producto = ip.producto " +
						                 "  INNER JOIN paisesISO piso " +
						                 "  ON piso.DigitCode2 = ad.CountryOfOrigin " +
						                 "  INNER JOIN cliente c " +
						                 "  ON c.numerocliente  = a.OrderingDealer " +
						                 "  WHERE PAMStatus = 1 " +
						                 "  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " +
						                 "  AND ip.descripcion  <> '' AND ad.cantidad > 0 ";
					// Dealer profiles are limited to clients in their group, read from
					// sGrupoUsuarios.Text. This condition must be appended before the GROUP BY
					// added at the end of the block, since WHERE conditions cannot follow it.
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					// SalesClass and ProfitCenter come from TOP 1 subqueries on PARTD without
					// ORDER BY. A part listed several times there yields a match the query does
					// not define, and a missing part yields NULL. DateReceived is today's date and
					// DaysInWarehouse the constant 1 for these lines.
					QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				                             "a.NumeroDocumento HDMCInvoiceNumber, " +
				                             "CONVERT(char(12), a.DateShipped, 7) DateShipped, " +
				                             "piso.DigitCode3 CountryOfOrigin, " +
				                             " p.claveproducto PartNumber, ip.descripcion Description, " +
				                             "ad.cantidad ASNQuantity, " +
				                             "CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				                             "CONVERT(char(12), getdate(), 7) DateReceived, '1' DaysInWarehouse, " +
				                             "CAST(a.DateShipped AS datetime) ds, " +
				                             "CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta, " +
				                             "(SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, " +
                                                             "(SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter " +
                                                             "  , ad.TotalValueOfLine [ProductValue] " + 
						                 "  FROM ASN a " +
						                 "  INNER JOIN ASNDetalle ad " +
						                 "  ON a.añoasn = ad.añoasn " +
						                 "  AND a.folioasn = ad.folioasn " +
						                 "  INNER JOIN producto p " +
						                 "  ON p.producto = ad.producto " +
						                 "  INNER JOIN idiomaproducto ip " +
						                 "  ON p.producto = ip.producto " +
						                 "  INNER JOIN paisesISO piso " +
						                 "  ON piso.DigitCode2 = ad.CountryOfOrigin " +
						                 "  INNER JOIN cliente c " +
						                 "  ON c.numerocliente  = a.OrderingDealer " +
						                 "  WHERE PAMStatus = 1 " +
						                 "  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " +
						                 "  AND ip.descripcion  <> '' AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "D";
				}
				// In the PAM reports TBVIN is matched against ad.OrderNumber. tbCOStarts becomes a
				// LIKE prefix and tbCOContains a LIKE substring, so typing 12 gives LIKE '12%' and
				// LIKE '%12%'. SqlTexto doubles quotes but leaves % and _ in the typed text, and
				// LIKE treats them as wildcards.
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// GROUP BY goes last, after every filter. It lists the non-aggregated columns of
				// the general select so that SUM(TotalValueOfLine) totals each dealer, invoice and
				// order group.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " +
						                     	 " ad.CustomerPONumber, a.DateShipped ";
				}
			}
			// PAM in US Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM in US Warehouse") == 0 )
			{
				// Same layout rules as the in-transit report, but for PAMStatus 2, with dates
				// taken from DateReceivedInWarehouse.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					// DiasHabilesInWH subtracts two days for every week boundary crossed. Received
					// on a Monday and viewed the next Monday gives datediff(d) 7 and datediff(wk)
					// 1, so the result is 7 - 2 = 5. DATEDIFF with wk counts Sunday boundaries
					// regardless of the DATEFIRST setting.
					QueryFinal = "SELECT DISTINCT  c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, " +
				                             "ad.OrderNumber, ad.CustomerPONumber, " +
				                             "CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived, " +
				                             "CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived,  " +
				                             "CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,  " +
				                             "DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
				                             "datediff(d, DateReceivedInWarehouse, getdate())" +
				                             "-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, " +
				                             "CAST(a.DateShipped AS datetime) ds, " +
				                             "CAST(DateReceivedInWarehouse AS datetime) dr  " +
				                             ", sum(ad.TotalValueOfLine) [ProductValue] " +  
						                 "  FROM ASN a  " +
						                 "  INNER JOIN ASNDetalle ad " +
						                 "  ON a.añoasn = ad.añoasn " +
						                 "  AND a.folioasn = ad.folioasn " +
						                 "  INNER JOIN cliente c " +
						                 "  ON c.numerocliente  = a.OrderingDealer " +
						                 "  WHERE PAMStatus IN (2) " +
						                 "  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " +
						                 "  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					// The detailed query joins paisesISO with LEFT OUTER JOIN, so lines whose
					// country code has no match still appear with a NULL CountryOfOrigin.
					QueryFinal = "SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				                             "a.NumeroDocumento HDMCInvoiceNumber, " +
				                             "piso.DigitCode3 CountryOfOrigin, " +
				                             " p.claveproducto PartNumber, ip.descripcion Description, " +
				                             "ad.cantidad ASNQuantity, " +
				                             "CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				                             "CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived,  " +
				                             "DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
				                             "datediff(d, DateReceivedInWarehouse, getdate())" +
				                             "-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, " +
				                             "CAST(a.DateShipped AS datetime) ds, CAST(DateReceivedInWarehouse AS datetime) dr, " +
				                             "(SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, " +
                                                             "(SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter " +
                                                             "  , ad.TotalValueOfLine [ProductValue] " + 
						                 "  FROM ASN a  " +
						                 "  INNER JOIN ASNDetalle ad " +
						                 "  ON a.añoasn = ad.añoasn " +
						                 "  AND a.folioasn = ad.folioasn " +
						                 "  INNER JOIN producto p " +
						                 "  ON p.producto = ad.producto " +
						                 "  INNER JOIN idiomaproducto ip " +
						                 "  ON p.producto = ip.producto " +
						                 "  LEFT OUTER JOIN paisesISO piso " +
						                 "  ON piso.DigitCode2 = ad.CountryOfOrigin " +
						                 "  INNER JOIN cliente c " +
						                 "  ON c.numerocliente  = a.OrderingDealer " +
						                 "  WHERE PAMStatus IN (2) " +
						                 "  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " +
						                 "  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "D";
				}
				// Same filter rules as the in-transit report; TBVIN again matches ad.OrderNumber.
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// The GROUP BY lists DateReceivedInWarehouse and a.DateShipped because the general
				// select shows values computed from them.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " +
						                     	 " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped ";
				}
			}
			// PAM Inspected in US Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM Inspected in US Warehouse") == 0 )
			{
				// Takes PAMStatus 3 lines joined to EntradaScannerPAM by invoice and product. The
				// detailed query also matches es.partida to the invoice line number, while the
				// general one does not. In the general query an invoice line can therefore pair
				// with every scanner row for the same product.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					// Here the fr column goes through CONVERT style 7 before the CAST, which drops
					// the time of day. The detailed query casts es.fReciboFactura directly.
					QueryFinal = " SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, " +
				        "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				        "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
				        " datediff(d, DateReceivedInWarehouse, getdate())" +
				            "-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH , " +
				        "CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(CONVERT(char(12), es.fReciboFactura, 7) AS datetime) fr, " +
				        "CONVERT(char(12), es.fReciboFactura, 7) DateInspected " + 
				        " , sum(ad.TotalValueOfLine) [ProductValue]" +
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN cliente c " +
				                 " ON c.numerocliente  = a.OrderingDealer " +
				                 " INNER JOIN EntradaScannerPAM es " +
				                 " ON es.NoFactura = a.NumeroDocumento " +
				                 " AND es.producto = ad.producto " +
				         " WHERE PAMStatus = 3  " +
				         " AND OrderNumber <> ''" +
				         " AND OrderingDealer IS NOT NULL AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					QueryFinal = " SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				        "        a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, " +
				        "        p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, " +
				        "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				        "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
				        " datediff(d, DateReceivedInWarehouse, getdate())" +
				            "-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, " +
				        "        es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, " +
				        "        CONVERT(char(12), es.fReciboFactura, 7) DateInspected , " +
				        "        CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(es.fReciboFactura AS datetime) fr, " +
				        "(SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, " +
                                        "(SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter " +
                                        "  , ad.TotalValueOfLine [ProductValue] " + 
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p " +
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip " +
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso " +
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				         " INNER JOIN cliente c " +
				         " ON c.numerocliente  = a.OrderingDealer " +
				                 " INNER JOIN EntradaScannerPAM es " +
				                 " ON es.NoFactura = a.NumeroDocumento " +
				                 " AND es.producto = ad.producto " +
                                    " and es.partida = ad.InvoiceLineNum " +
				         " WHERE PAMStatus = 3  " +
				         " AND OrderNumber <> ''" +
				         " AND OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "D";
				}
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// Grouping includes es.fReciboFactura, so an invoice inspected on several dates
				// yields one general row per date.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " +
						                     	 " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped, es.fReciboFactura ";
				}
			}
			// Split PAM in US Warehouse
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Split PAM in US Warehouse") == 0 )
			{
				// Selects PAMStatus 4 lines that have a scanner entry. It excludes every line of
				// an ASN that contains a reason-9 split received before a fixed cut-off, because
				// the NOT EXISTS is correlated on añoasn and folioasn, so one such line removes
				// its whole ASN.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					// WeekReceived and WeekShipped come from DATEPART with week, whose numbering
					// depends on the server's DATEFIRST setting.
					QueryFinal = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, " +
				        "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " + 
				        "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
				        " datediff(d, DateReceivedInWarehouse, getdate())" +
				            "-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, " +
				        "        datepart(week, a.DateReceivedInWarehouse) WeekReceived, " +
				        "        datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, " +
				        "        datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , " +
				        "        CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr " +
				        " , sum(ad.TotalValueOfLine) [ProductValue]" +
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p " +
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip " +
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso " +
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				                 " INNER JOIN EntradaScannerPAM es " +
				                " ON es.NoFactura = a.NumeroDocumento" +
				        		" AND es.producto = ad.producto" +
				        " INNER JOIN cliente c " +
				        " ON c.numerocliente  = a.OrderingDealer " +
				         " WHERE PAMStatus = 4  " +
				         " AND OrderNumber <> ''" +
				        " AND OrderingDealer IS NOT NULL " +
				        " AND " +
				        " NOT EXISTS (SELECT * " +
				        " FROM ASNDetalle " +
				        " INNER JOIN ASN " +
				         " ON ASN.añoasn = ASNDetalle.añoasn " +
				         " AND ASN.folioasn = ASNDetalle.folioasn " +
				         " WHERE pamstatus = 4 " +
				         " AND reasonforsplit = 9 " +
				         " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn " +
				         " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					// The detailed query has a dealer variant and a non-dealer variant. Dealers
					// see UnitPrice and ExtendedPrice as the constant text 0 and get the group
					// condition. Others see ad.uniteprice multiplied by the summed QuantitySplit,
					// so a unit price of 12.50 with splits of 3 and 1 in one group gives 50.00.
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				        "            a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, " +
				        "            p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, " +
				        "            CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				        "            CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse, " +
				        "            es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected, " +
				        "            sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived, " +
				        "            datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, " +
				        "            ad.FHIHTSCode, '0' UnitPrice, '0' ExtendedPrice, rs.Description ReasonForSplit, " +
				        "            datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , " +
				        "            CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts, " +
				        " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, " +
                                        " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter " +
                                        "  , ad.TotalValueOfLine [ProductValue] " + 
				                 " FROM ASN a "+
				                 " INNER JOIN ASNDetalle ad "+
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p "+
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip "+
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso "+
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				                 " INNER JOIN EntradaScannerPAM es "+
				                " ON es.NoFactura = a.NumeroDocumento" +
				        		" AND es.producto = ad.producto" +
                                " and es.partida = ad.InvoiceLineNum" +
				         " INNER JOIN ReasonForSplit rs ON " +
				        	"  rs.Reason = ad.ReasonForSplit " +
				        " INNER JOIN cliente c " +
				        " ON c.numerocliente  = a.OrderingDealer " +
				         " WHERE PAMStatus = 4" + 
				         " AND OrderNumber <> ''" +
				        " AND OrderingDealer IS NOT NULL " +
				        " AND " +
				        " NOT EXISTS (SELECT * " +
				        " FROM ASNDetalle " +
				        " INNER JOIN ASN " +
				         " ON ASN.añoasn = ASNDetalle.añoasn " +
				         " AND ASN.folioasn = ASNDetalle.folioasn " +
				         " WHERE pamstatus = 4 " +
				         " AND reasonforsplit = 9 " +
				         " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn " +
				         " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
						// The group condition is appended right after the dealer text, ahead of
						// the text filters and the GROUP BY below.
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					else
					{
						QueryFinal = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				        "            a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, " +
				        "            p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, " +
				        "            CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
				        "            CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse, " +
				        "            es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected, " +
				        "            sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived, " +
				        "            datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, " +
				        "            ad.FHIHTSCode, ad.uniteprice UnitPrice, ad.uniteprice*sum(ad.QuantitySplit) ExtendedPrice, rs.Description ReasonForSplit, " +
				        "            datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , " +
				        "            CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts, " +
				        " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, " +
                                        " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter " +
				                 " FROM ASN a "+
				                 " INNER JOIN ASNDetalle ad "+
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p "+
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip "+
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso "+
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				                 " INNER JOIN EntradaScannerPAM es "+
				                " ON es.NoFactura = a.NumeroDocumento" +
				        		" AND es.producto = ad.producto" +
                                " and es.partida = ad.InvoiceLineNum" +
				         " INNER JOIN ReasonForSplit rs ON " +
				        	"  rs.Reason = ad.ReasonForSplit " +
				        " INNER JOIN cliente c " +
				        " ON c.numerocliente  = a.OrderingDealer " +
				         " WHERE PAMStatus = 4" + 
				         " AND OrderNumber <> ''" +
				        " AND OrderingDealer IS NOT NULL " +
				        " AND " +
				        " NOT EXISTS (SELECT * " +
				        " FROM ASNDetalle " +
				        " INNER JOIN ASN " +
				         " ON ASN.añoasn = ASNDetalle.añoasn " +
				         " AND ASN.folioasn = ASNDetalle.folioasn " +
				         " WHERE pamstatus = 4 " +
				         " AND reasonforsplit = 9 " +
				         " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn " +
				         " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
					}
					TipoReporte = "D";
				}
				// The filters are joined with AND, so their order here makes no difference to the
				// rows returned.
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
            // TipoReporte decides the GROUP BY. G uses the general list; any other value also adds
            // rs.Description and ad.TotalValueOfLine, which only the detailed selects expose.
            // Every filter must be appended before this point.
            if (Borland.Delphi.Units.System.rt(TipoReporte, "G") == 0)
            {
               QueryFinal = QueryFinal + " GROUP BY a.folioasn, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, piso.DigitCode3, " +
            	            	" p.claveproducto, ip.descripcion, ad.cantidad, " +
               	            " es.cantidadScanner, es.ubicacion, ad.FHIHTSCode, ad.uniteprice, a.DateShipped, " +
               	            " a.DateReceivedInWarehouse, es.fReciboFactura, a.DateShipped, ad.HTS "; 
            }
            else
            {
               QueryFinal = QueryFinal + " GROUP BY a.folioasn, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, piso.DigitCode3, " +
            	            	" p.claveproducto, ip.descripcion, ad.cantidad, " +
               	            " es.cantidadScanner, es.ubicacion, ad.FHIHTSCode, ad.uniteprice, a.DateShipped, " +
               	            " a.DateReceivedInWarehouse, es.fReciboFactura, a.DateShipped, ad.HTS, rs.Description, ad.TotalValueOfLine ";

            }
      }
			
			// Split PAM in US Warehouse Prior To 2010
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Split PAM in US Warehouse Prior To 2010") == 0 )
			{
				// Validamos si es reporte detallado.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
	                                    // Reads the prior split data from CISplit2010Agrupada
	                                    // instead of ASN, padding columns that source lacks with
	                                    // empty text so the column names match the split report.
	                                    // Rows listed in SubeReturnedToACE2010 with the same
	                                    // invoice, part and quantity are excluded. Both joins are
	                                    // LEFT OUTER, so a row without a backup match shows NULL
	                                    // receipt dates.
	                                    QueryFinal = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' ETABorder, " +
				        "        CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse, " +
				        "        datepart(week, sb.DateReceivedAtFHI) WeekReceived, " +
				        "        datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived, " +
				        "        '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' DiasHabilesInWH " +
				                 " FROM CISplit2010Agrupada ci " +
				        " LEFT OUTER JOIN (SELECT DISTINCT * " +
				                  " FROM Split2010Backup) sb " +
				                  " ON ci.Invoice = sb.InvoiceNo " +
				                  " AND ci.PartNo = sb.PartNo " +
				                  " AND ci.Cantidad = sb.Qty " +
				        " LEFT OUTER JOIN cliente c " +
				           " ON c.razonsocial = ci.Dealer" +
				         " WHERE NOT EXISTS (SELECT * " +
				                 "  FROM SubeReturnedToACE2010 " +
				                 " WHERE ci.Invoice = SubeReturnedToACE2010.Invoice " +
				                 " AND ci.PartNo = SubeReturnedToACE2010.PartNumber " +
				                 " AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
					TipoReporte = "G";
				}
				else
				{
		                        QueryFinal = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' CountryOfOrigin, " +
				        "        ci.PartNo PartNumber, ' ' Description, ci.cantidad ASNQuantity, '' ETABorder, " +
				        "        CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse, " +
				        "        ci.Cantidad QuantityReceived, ''  UnitOfMeasurment, '' DateInspected, " +
				        "        ci.Cantidad QuantitySplit, datepart(week, sb.DateReceivedAtFHI) WeekReceived, " +
				        "        datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived, " +
				        "        sb.FHIHTSCode, ' ' UnitPrice, ' ' ExtendedPrice, ' ' ReasonForSplit, " +
				        "        '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' hts, " +
				        " ' ' SalesClass, ' ' ProfitCenter " +
				                 " FROM CISplit2010Agrupada ci " +
				        " LEFT OUTER JOIN (SELECT DISTINCT * " +
				                  " FROM Split2010Backup) sb " +
				                  " ON ci.Invoice = sb.InvoiceNo " +
				                  " AND ci.PartNo = sb.PartNo " +
				                  " AND ci.Cantidad = sb.Qty " +
				        " LEFT OUTER JOIN cliente c " +
				           " ON c.razonsocial = ci.Dealer" +
				         " WHERE NOT EXISTS (SELECT * " +
				                 "  FROM SubeReturnedToACE2010 " +
				                 " WHERE ci.Invoice = SubeReturnedToACE2010.Invoice " +
				                 " AND ci.PartNo = SubeReturnedToACE2010.PartNumber " +
				                 " AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
					TipoReporte = "D";
				}
				// Only the invoice and part number filters apply to this source, and they compare
				// the ci columns directly.
				if ( TBHDMCInvoice.Text != "" ) // Invoice
				{
					QueryFinal = QueryFinal + " AND ci.Invoice = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND ci.PartNo = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				// Dealer filters compare c.numerocliente, which is NULL for rows whose dealer name
				// matched no client, so such rows drop out once any dealer filter is set. The
				// Tijuana choice adds a fixed client-number condition.
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND c.numerocliente IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND c.numerocliente = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				if ( Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue , "Tijuana") == 0 )
				{
					QueryFinal = QueryFinal + " AND c.numerocliente = " + "'" + "5000" + "'";
				}
			}
			// PAM in transit to dealer
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM in transit to dealer") == 0 )
			{
				// Takes PAMStatus 5 lines joined to ASPPAM by invoice and ordering dealer; the
				// detailed query also matches the part number, giving one row per shipped part.
				// CustomsReleaseDate appears both as style 7 text and as a crd datetime copy.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber,        ad.CustomerPONumber CustomerPONumber,  CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds,  CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd  , sum(ad.TotalValueOfLine) [ProductValue] " + 
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                   "		ON a.añoasn = ad.añoasn " +
				                   "		AND a.folioasn = ad.folioasn " +
								 " INNER JOIN producto p " +
				                   "		ON p.producto = ad.producto " +
								 " INNER JOIN idiomaproducto ip " +
				                   "		ON p.producto = ip.producto " +
								 " INNER JOIN cliente c " +
				                   "		ON c.numerocliente  = a.OrderingDealer " +
							     " INNER JOIN ASPPAM asp " +
				                     "    ON asp.InvoiceNumber = a.NumeroDocumento " +
				                     "    AND asp.OrderingDealer = a.OrderingDealer " +
						    " WHERE PAMStatus = 5 " +
				                   "  AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL " +
								   "  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					QueryFinal = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber,        ad.CustomerPONumber CustomerPONumber, asp.PartNo PartNumber,        ip.Descripcion Description, ad.Cantidad ASNQuantity, asp.CantRenglon QuantityShippedFromMexicanBorder,        asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds,  CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ad.TotalValueOfLine [ProductValue] " +
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                   "		ON a.añoasn = ad.añoasn " +
				                   "		AND a.folioasn = ad.folioasn " +
								 " INNER JOIN producto p " +
				                   "		ON p.producto = ad.producto " +
								 " INNER JOIN idiomaproducto ip " +
				                   "		ON p.producto = ip.producto " +
							     " INNER JOIN ASPPAM asp " +
				                     "    ON asp.InvoiceNumber = a.NumeroDocumento " +
				                   "      AND asp.OrderingDealer = a.OrderingDealer " +
				                   "      AND asp.PartNo = p.claveproducto " +
				                     "    INNER JOIN cliente c " +
				                     "    ON c.numerocliente  = a.OrderingDealer " +
						    " WHERE ad.PAMStatus = 5  " +
		                     "    AND ad.OrderNumber <> ''" +
		                     "   AND a.OrderingDealer IS NOT NULL  " +
							"  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "D";
				}
				// Same text filters as the other PAM reports, again applied before the GROUP BY.
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// The GROUP BY includes a.ControlFH and both date columns, so every non-aggregated
				// column of the general select is grouped.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " +
						                     	 " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped, a.ControlFH, ad.DateShippedFromMexicanBorder, ad.CustomsReleaseDate ";
				}
			}
			// PAM delivered to dealer
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM delivered to dealer") == 0 )
			{
				// Takes PAMStatus 6 lines joined to ASPPAM by invoice and part number. The general
				// select builds an HTML anchor from POD inside the SQL, so the column holds
				// markup. Under the default CONCAT_NULL_YIELDS_NULL setting, a NULL POD makes the
				// whole column NULL.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue ,"General Information") == 0 )
				{
					QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber,  " +
				        "        CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, " +
				        "        CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd, " +
				        "        '' CantidadDañada , " +
				        "        '<a href=/hd3/POD/'+POD+'>'+POD+'</a>' POD " +
				        " , sum(ad.TotalValueOfLine) [ProductValue] " +
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                   "		ON a.añoasn = ad.añoasn " +
				                   "		AND a.folioasn = ad.folioasn " +
								 " INNER JOIN producto p " +
				                   "		ON p.producto = ad.producto " +
								 " INNER JOIN cliente c " +
				                   "		ON c.numerocliente  = a.OrderingDealer " +
							         " INNER JOIN ASPPAM asp " +
				                     "    ON asp.InvoiceNumber = a.NumeroDocumento " +
				                     "    AND asp.PartNo = p.claveproducto " +
							     " WHERE PAMStatus = 6  " +
		                     "    AND ad.OrderNumber <> ''" +
		                     "   AND a.OrderingDealer IS NOT NULL  " +
							"  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "G";
				}
				else
				{
					QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " +
				        "        asp.PartNo PartNumber, p.descripcion Description, asp.CantRenglon QuantityShippedFromMexicanBorder, " +
				        "        asp.QuantityReceivedAtDealer, asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate,  " +
				        "        CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd,  " +
				        "        asp.CantidadDañada,  " +
				        "        (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  " +
                                        "        (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  " +
                                        "  , ad.TotalValueOfLine [ProductValue] " + 
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                   "		ON a.añoasn = ad.añoasn " +
				                   "		AND a.folioasn = ad.folioasn " +
								" INNER JOIN producto p " +
				                   "		ON p.producto = ad.producto " +
							     " INNER JOIN cliente c " +
				                   "		ON c.numerocliente  = a.OrderingDealer " +
							     " INNER JOIN ASPPAM asp " +
				                     "    ON asp.InvoiceNumber = a.NumeroDocumento " +
				                     "    AND asp.PartNo = p.claveproducto " +
							     " WHERE PAMStatus = 6  " +
		                     "    AND ad.OrderNumber <> ''" +
		                     "   AND a.OrderingDealer IS NOT NULL  " +
							"  AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					TipoReporte = "D";
				}
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				// The receipt-date range is added only when both pickers give a non-zero rt result
				// against the placeholder. Both bounds are inclusive comparisons against the
				// picked dates written as MM/dd/yyyy text, which the server converts under its own
				// date-format setting.
				if ( Borland.Delphi.Units.System.rt(( DateRecIni.Date ).ToString("MMM dd yyyy"), "Ene 01 0001") != 0 && Borland.Delphi.Units.System.rt(( DateRecFin.Date ).ToString("MMM dd yyyy"), "Ene 01 0001") != 0 )
				{
					QueryFinal = QueryFinal + " AND cast(asp.FReciboDealer as datetime) >= " + "'" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'";
					QueryFinal = QueryFinal + " AND cast(asp.FReciboDealer as datetime) <= " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
				// Grouping includes POD and asp.FReciboDealer, so each distinct proof-of-delivery
				// value and receipt date gives its own row.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " +
			      						     	 " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped, ad.CustomsReleaseDate, asp.FReciboDealer, POD ";
				}
			}
			// PAM returned to ACE
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "PAM returned to ACE") == 0 )
			{
				// Takes PAMStatus 7 lines; the LEFT OUTER JOIN keeps lines without an ASPPAM
				// record. Both variants add every SubeReturnedToACE2010 row by UNION, with blank
				// dealer and order fields and a ProductValue of 0.
				if ( Borland.Delphi.Units.System.rt(this.rbInformation.SelectedValue , "General Information") == 0 )
				{
					QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, " +
				                             " ad.OrderNumber, ad.CustomerPONumber, CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse " +
				                             " , sum(ad.TotalValueOfLine) [ProductValue] " + 
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p " +
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip " +
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso " +
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				         " INNER JOIN cliente c " +
				         " ON c.numerocliente  = a.OrderingDealer " +
							     " LEFT OUTER JOIN ASPPAM asp " +
				                 " ON asp.InvoiceNumber = a.NumeroDocumento " +
				                 " AND asp.PartNo = p.claveproducto " +
						    " WHERE PAMStatus = 7  " +
		                     " AND ad.OrderNumber <> ''" +
		                     " AND a.OrderingDealer IS NOT NULL " +
							" AND ad.cantidad > 0 ";
					// The group condition must come before the GROUP BY and UNION appended next.
					// It limits only the ASN half of the result, since the second half is a
					// separate SELECT.
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					// UNION, unlike UNION ALL, removes duplicate rows across both halves. The
					// second SELECT must keep the first one's column order: dealer, invoice,
					// order, PO, date and value.
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, ad.CustomerPONumber, ad.DateShippedFromUSWarehouse " +
							" UNION " +
							" SELECT DISTINCT ' ' OrderingDealer, race.Invoice HDMCInvoiceNumber, ' ' OrderNumber, ' ' CustomerPONumber, " +
							" CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse " +
							" , 0 [ProductValue] " +
							" FROM SubeReturnedToACE2010 race ";
					TipoReporte = "G";
				}
				else
				{
					QueryFinal = "SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber,  p.claveproducto PartNumber, ip.descripcion Description, sum(ad.QuantityShippedFromUSWarehouse) QuantityShippedFromUSWarehouse, asp.UOMComercializacion UnitOfMeasure,  CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,   (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , sum(ad.TotalValueOfLine) [ProductValue] " +
				                 " FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 " ON a.añoasn = ad.añoasn " +
				                 " AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p " +
				                 " ON p.producto = ad.producto " +
				                 " INNER JOIN idiomaproducto ip " +
				                 " ON p.producto = ip.producto " +
				                 " INNER JOIN paisesISO piso " +
				                 " ON piso.DigitCode2 = ad.CountryOfOrigin " +
				         " INNER JOIN cliente c " +
				         " ON c.numerocliente  = a.OrderingDealer " +
							     " LEFT OUTER JOIN ASPPAM asp " +
				                 " ON asp.InvoiceNumber = a.NumeroDocumento " +
				                 " AND asp.PartNo = p.claveproducto " +
						    " WHERE PAMStatus = 7  " +
		                     " AND ad.OrderNumber <> ''" +
		                     " AND a.OrderingDealer IS NOT NULL " +
							" AND ad.cantidad > 0 ";
					if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
					{
						QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
					}
					// The detailed half groups by part and shipping details and sums the returned
					// quantity and TotalValueOfLine. The returned-file half looks up the
					// description with a TOP 1 subquery on claveproducto and fills UnitOfMeasure
					// with a blank.
					QueryFinal = QueryFinal + " GROUP BY c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, " + 
						                     	 " p.claveproducto, ip.descripcion, asp.UOMComercializacion,   " +
						                     	 " ad.DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber " +
									" UNION " +
									 " SELECT ' ' OrderingDealer, " +
					                     	 " ' ' OrderNumber, " +
					                     	 " ' ' CustomerPONumber, " +
					                     	 " race.Invoice HDMCInvoiceNumber, " +
					               	 " race.PartNumber, " +
					                     	 " (SELECT TOP 1 Descripcion " +
					                         	" FROM Producto " +
						               	 " WHERE claveproducto = race.PartNumber)  Description, " +
						               	" race.QuantityShipped QuantityShippedFromUSWarehouse, " +
								" ' ' UnitOfMeasure, " +
						              	" CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, " +
								" race.Carrier,  " +
						              	" race.Pronumber, " +
						              	" (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = race.PartNumber) SalesClass, " +
						              	" (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = race.PartNumber) ProfitCenter  " +
						              	" , 0 [ProductValue] " +
				                 	" FROM SubeReturnedToACE2010 race ";
					TipoReporte = "D";
				}
			}
			// Shipment Status.
			if ( Borland.Delphi.Units.System.rt(this.Bt_Reporte.Text , "Shipment Status") == 0 )
			{
                                    // Gives one row per ASN line that has scanner data, across all
                                    // PAMStatus values, with quantities and dates from ASNDetalle,
                                    // EntradaScannerPAM and ASPPAM; columns those sources lack are
                                    // empty text. TipoReporte keeps its D default, because this
                                    // block has no General Information branch.
                                    QueryFinal = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, " +
				        "        p.claveproducto PartNumber, p.descripcion Description, ad.cantidad ASNQuantity, " +
				        "        es.cantidadScanner QuantityReceivedAtUSBorder, '' QuantityShippedFromMexicanBorder, " +
				        "        ad.QuantitySplit QuantityInSplitStatus, ad.QuantityShippedFromUSWarehouse QuantityReturnedToACE, " +
				        "        asp.QuantityReceivedAtDealer, es.ubicacion UnitOfMeasure, CONVERT(char(12), DateShipped, 7) DateShippedToUSBorder, " +
				        "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceivedAtUSWarehouse, " +
				        "        CONVERT(char(12), es.fReciboFactura, 7) DateInspectedAtUSWarehouse, " +
				        "        '' DateShippedFromMexicanBorder, CONVERT(char(12), ad.DateReceivedByDealer, 7) DateReceivedByDealer FROM ASN a " +
				                 " INNER JOIN ASNDetalle ad " +
				                 "   ON a.añoasn = ad.añoasn " +
				                 "   AND a.folioasn = ad.folioasn " +
				                 " INNER JOIN producto p " +
				                 "   ON p.producto = ad.producto " +
				                 " INNER JOIN cliente c " +
				                 "   ON c.numerocliente  = a.OrderingDealer " +
				                 " INNER JOIN EntradaScannerPAM es " +
				                 " ON es.NoFactura = a.NumeroDocumento " +
				                 " AND es.producto = ad.producto " +
							     " LEFT OUTER JOIN ASPPAM asp " +
				                 " ON asp.InvoiceNumber = a.NumeroDocumento " +
				                 " AND asp.PartNo = p.claveproducto " +
						    " WHERE OrderNumber <> ''" +
		                     " AND OrderingDealer IS NOT NULL " +
							"  AND ad.cantidad > 0 ";
				// The filters follow the same rules as in the PAM reports, and since this block
				// appends no GROUP BY, each can simply be added at the end.
				if ( ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0 ) || ( Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest")  == 0 ))
				{
					QueryFinal = QueryFinal + " AND c.GrupoUsuarios='" + SqlTexto(sGrupoUsuarios.Text.Trim()) + "'  ";
				}
				if ( TBVIN.Text != "" ) // PAM Control Number
				{
					QueryFinal = QueryFinal + " AND ad.OrderNumber = " + "'" + SqlTexto(TBVIN.Text) + "'";
				}
				if ( tbCOStarts.Text != "" ) // CO Starts
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + SqlTexto(tbCOStarts.Text) + "%" + "'";
				}
				if ( tbCOContains.Text != "" ) // CO Contains
				{
					QueryFinal = QueryFinal + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlTexto(tbCOContains.Text) + "%" + "'";
				}
				if ( TBHDMCInvoice.Text != "" ) // HDMC Invoice
				{
					QueryFinal = QueryFinal + " AND a.NumeroDocumento = " + "'" + SqlTexto(TBHDMCInvoice.Text) + "'";
				}
				if ( TBPartNumber.Text != "" ) // Part Number
				{
					QueryFinal = QueryFinal + " AND p.claveproducto = " + "'" + SqlTexto(TBPartNumber.Text) + "'";
				}
				B = "(";
				for (int I1 = i; I1 <= cbDealer.Items.Count - 1; I1++)
				{
					if ( cbDealer.Items[I1].Selected )
					{
						FiltroAgregado = true;
						B = B + "'" + SqlTexto(cbDealer.Items[I1].Value) + "'" + ", ";
					}
				}
				B = Borland.Delphi.Units.System.sf(B, 0, B.Length - 2);
				if ( FiltroAgregado )
				{
					QueryFinal = QueryFinal + " AND a.OrderingDealer IN " + B + ")";
				}
				else
				{
					if ( Borland.Delphi.Units.System.rt(cmbDealer.SelectedValue , "-1") != 0 ) // Cliente
					{
						QueryFinal = QueryFinal + " AND a.OrderingDealer = " + "'" + SqlTexto(cmbDealer.SelectedValue) + "'";
					}
				}
			}
			// Stored under TipReporte, a key distinct from the TipoReporte entry set by
			// Bt_Reporte_Click. The two keys hold different values: the radio index there, the G
			// or D code here.
			Session.Add("TipReporte", TipoReporte);
			Result = QueryFinal;
			return Result;
		}
	}
}
