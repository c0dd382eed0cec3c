/*
 * Drives the page's menu and its report filter panel. A sign-in checks the user against
 * UsuariosWeb, stores the user's identity and profile in session, and enables menu links by
 * profile. Each report link fills the filter panel and copies its own text into Bt_Reporte.Text.
 * The report button then calls GeneraSentencia, which picks a SQL SELECT template by that title
 * and by the Information radio choice, and appends conditions from the filter controls. The
 * handler saves the result and related keys in session, then transfers to a results page chosen by
 * profile. Session is the state shared between requests: ValidaUsuario writes it, and Page_Load,
 * ValidaSesion, LlenaComboCliente and GeneraSentencia read it back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace WebForm1PAM
{
	/// <summary>
	/// Code-behind page class. ASP.NET fills the protected control fields below from the page
	/// markup by matching IDs. InitializeComponent, called from OnInit, attaches the event
	/// handlers.
	/// </summary>
	public class TWebForm1 : System.Web.UI.Page
	{
		/// <summary>
		/// Connection string built once, when the class is first used, from the AppSettings keys
		/// UsuarioBD, ServidorBD and PasswordBD, with the catalog fixed to HDPAM. Because it is
		/// static readonly, a change to those settings takes effect only after the application
		/// domain restarts.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		/// <summary>
		/// Constant texts of stored-procedure calls with fixed arguments; the call text is kept
		/// whole rather than built from parameters.
		/// </summary>
		public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
		public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";

		/// <summary>
		/// Server controls declared by ID. A field's type must match the control type in the
		/// markup, and a field whose ID has no matching control stays null.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.Panel Pa_Filtro;
		protected System.Web.UI.WebControls.Image Im_Rep1;
		protected System.Web.UI.WebControls.LinkButton ln_Rep1;
		protected System.Web.UI.WebControls.Image Im_Rep2;
		protected System.Web.UI.WebControls.Image Im_Rep3;
		protected System.Web.UI.WebControls.LinkButton ln_Rep3;
		protected System.Web.UI.WebControls.LinkButton ln_Rep4;
		protected System.Web.UI.WebControls.Panel panel1;
		/// <summary>
		/// The Text of this button is the switch for the whole report flow. Each report link copies
		/// its own text here, and GeneraSentencia and the click handlers compare this text,
		/// case-sensitively, against fixed report titles.
		/// </summary>
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.Panel Panel6;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.Panel Panel7;
		protected System.Web.UI.WebControls.Panel Panel8;
		/// <summary>
		/// A SelectedValue of "Tijuana" adds an extra fixed condition in several of the unit
		/// reports and in the pre-2010 split report. Any other value adds nothing.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList cmb_Dealer;
		protected System.Web.UI.WebControls.Panel Panel9;
		protected System.Web.UI.WebControls.Panel Panel10;
		protected System.Web.UI.WebControls.Panel Panel11;
		protected System.Web.UI.WebControls.DropDownList cmb_Border;
		protected System.Web.UI.WebControls.Panel Panel12;
		protected System.Web.UI.WebControls.Panel Panel13;
		protected System.Web.UI.WebControls.Panel Panel14;
		protected System.Web.UI.WebControls.Panel Panel15;
		protected System.Web.UI.WebControls.Panel Panel16;
		protected System.Web.UI.WebControls.Panel Panel17;
		protected System.Web.UI.WebControls.Panel Panel18;
		protected System.Web.UI.WebControls.Panel Panel19;
		protected System.Web.UI.WebControls.Panel Panel20;
		protected System.Web.UI.WebControls.Panel Panel21;
		protected System.Web.UI.WebControls.Panel Panel22;
		protected System.Web.UI.WebControls.Panel Panel23;
		protected System.Web.UI.WebControls.Panel Panel24;
		protected System.Web.UI.WebControls.Panel Panel25;
		protected System.Web.UI.WebControls.Panel Panel26;
		protected System.Web.UI.WebControls.Panel Panel27;
		protected System.Web.UI.WebControls.Panel Panel28;
		protected System.Web.UI.WebControls.Panel Panel29;
		protected System.Web.UI.WebControls.Panel Panel30;
		protected System.Web.UI.WebControls.Panel Panel31;
		protected System.Web.UI.WebControls.Panel Panel32;
		/// <summary>
		/// Free-text key whose meaning depends on the report: a VIN for the unit (bike) reports, an
		/// order number for the PAM reports, and the VIN looked up by ExisteVIN for "Bike Status".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TBVIN;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.Button btExcel;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.Panel Panel33;
		protected System.Web.UI.WebControls.Panel Panel34;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.Image Im_Rep5;
		protected System.Web.UI.WebControls.LinkButton ln_Rep5;
		protected System.Web.UI.WebControls.Image Im_Rep6;
		protected System.Web.UI.WebControls.LinkButton ln_BikeStatus;
		/// <summary>
		/// Multi-select dealer list. When one or more boxes are checked, their values become a SQL
		/// IN list, and the single-dealer drop-down is then ignored by the if/else in each report
		/// branch.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList cbDealer;
		protected System.Web.UI.WebControls.Panel Panel35;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.Image imBikesAtStore;
		protected System.Web.UI.WebControls.Image imBikesSold;
		protected System.Web.UI.WebControls.LinkButton lnBikesAtStore;
		protected System.Web.UI.WebControls.LinkButton lnBikesSold;
		protected System.Web.UI.WebControls.LinkButton btChangePassword;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.LinkButton btMail;
		protected System.Web.UI.WebControls.Panel Panel36;
		protected System.Web.UI.WebControls.Panel Panel37;
		protected System.Web.UI.WebControls.Panel Panel38;
		protected System.Web.UI.WebControls.Panel Panel39;
		protected System.Web.UI.WebControls.Panel Panel40;
		protected System.Web.UI.WebControls.Panel Panel41;
		protected System.Web.UI.WebControls.Panel Panel42;
		protected System.Web.UI.WebControls.Panel Panel43;
		protected System.Web.UI.WebControls.Panel Panel44;
		protected System.Web.UI.WebControls.Panel Panel45;
		protected System.Web.UI.WebControls.Panel Panel46;
		protected System.Web.UI.WebControls.Panel Panel47;
		protected System.Web.UI.WebControls.Panel Panel48;
		protected System.Web.UI.WebControls.Panel Panel49;
		protected System.Web.UI.WebControls.Panel Panel50;
		/// <summary>
		/// Invoice filter, matched by exact equality against a.NumeroDocumento (or ci.Invoice in
		/// the pre-2010 split report).
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TBHDMCInvoice;
		protected System.Web.UI.WebControls.Panel Panel51;
		protected System.Web.UI.WebControls.TextBox TBPartNumber;
		protected System.Web.UI.WebControls.Panel Panel52;
		protected System.Web.UI.WebControls.Panel Panel53;
		/// <summary>
		/// Single-dealer drop-down filled by LlenaComboCliente. Its extra row with value -1 means
		/// no dealer filter.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList cmbDealer;
		protected System.Web.UI.WebControls.Panel Panel54;
		/// <summary>
		/// Chooses between the "General Information" and "Detailed Information" query shapes. Any
		/// selected value other than "General Information" takes the detailed branch.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbInformation;
		protected System.Web.UI.WebControls.Panel Panel55;
		protected System.Web.UI.WebControls.Panel Panel56;
		/// <summary>
		/// Customer PO prefix filter, turned into LIKE 'text%'.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox tbCOStarts;
		protected System.Web.UI.WebControls.Panel Panel57;
		protected System.Web.UI.WebControls.Panel Panel58;
		protected System.Web.UI.WebControls.Panel Panel59;
		/// <summary>
		/// Customer PO substring filter, turned into LIKE '%text%'.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox tbCOContains;
		protected System.Web.UI.WebControls.Panel Panel60;
		protected System.Web.UI.WebControls.Image Im_Rep4;
		protected System.Web.UI.WebControls.LinkButton lnRepSplitPrior;
		protected System.Web.UI.WebControls.Image ImRepSplitPrior;
		/// <summary>
		/// Holds the user's group code as its Text. ValidaUsuario sets it at sign-in and Page_Load
		/// resets it from session on every request. Dealer profiles use it to restrict both the
		/// dealer list and report rows to their own group.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton sGrupoUsuarios;
		protected System.Web.UI.WebControls.Panel Panel61;
		protected System.Web.UI.WebControls.Panel Panel62;
		protected System.Web.UI.WebControls.Panel Panel63;
		protected System.Web.UI.WebControls.Panel Panel64;
		protected System.Web.UI.WebControls.Panel Panel65;
		protected System.Web.UI.WebControls.Panel Panel66;
		/// <summary>
		/// Start and end pickers for the dealer-receipt date range. They are used only by the "PAM
		/// delivered to dealer" detailed report and its e-mail request.
		/// </summary>
		protected TMSWebControls.DatePicker DateRecIni;
		protected TMSWebControls.DatePicker DateRecFin;
		protected System.Web.UI.WebControls.Panel Panel67;
		protected System.Web.UI.WebControls.Panel Panel68;
		protected System.Web.UI.WebControls.Label lbDateRec;
		protected System.Web.UI.WebControls.Label lbFromDateRec;
		protected System.Web.UI.WebControls.Label lbToDateRec;
		protected System.Web.UI.WebControls.Label lbEmail;
		protected System.Web.UI.WebControls.Panel Panel69;
		/// <summary>
		/// Address stored with an e-mail report request in ReporteWeb. It is passed as a SQL
		/// parameter and trimmed first.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox tbEmail;
		protected System.Web.UI.WebControls.Panel Panel70;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.Panel Panel71;
		protected System.Web.UI.WebControls.LinkButton lnPAMinUSWarehouse;
		
		#region Web Form Designer generated code

		/// <summary>
		/// Handler names do not always follow control names. For example, ln_Consulta goes to
		/// LinkButton2_Click, LinkButton2 to LinkButton2_Click1, lnStatus to LinkButton4_Click,
		/// lnSelling to LinkButton4_Click1, lnBikesAtStore to LinkButton4_Click2, btChangePassword
		/// to LinkButton4_Click3, lnAdmon to LinkButton4_Click4 and btMail to lbMail_Click. Check
		/// this list before renaming a method.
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
			this.rbInformation.Load += new System.EventHandler(this.rbInformation_Load);
			this.rbInformation.DataBinding += new System.EventHandler(this.rbInformation_DataBinding);
			this.rbInformation.Unload += new System.EventHandler(this.rbInformation_Unload);
			this.rbInformation.SelectedIndexChanged += new System.EventHandler(this.rbInformation_SelectedIndexChanged);
			this.rbInformation.PreRender += new System.EventHandler(this.rbInformation_PreRender);
			this.rbInformation.Init += new System.EventHandler(this.rbInformation_Init);
			this.rbInformation.Disposed += new System.EventHandler(this.rbInformation_Disposed);
			this.TBHDMCInvoice.TextChanged += new System.EventHandler(this.TBHDMCInvoice_TextChanged);
			this.TBPartNumber.TextChanged += new System.EventHandler(this.TBPartNumber_TextChanged);
			this.tbEmail.TextChanged += new System.EventHandler(this.tbEmail_TextChanged);
			this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
			this.btExcel.Click += new System.EventHandler(this.btExcel_Click);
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
		/// Attaches the handlers before the base class raises Init. The subscriptions are then in
		/// place before the page's Load and postback events fire later in the lifecycle.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		internal bool EsDealer;

		#region Métodos

		/// <summary>
		/// Puts the page into sign-in mode. Visible_Acceso(true) clears the credential boxes and
		/// hides the user name, password and mail links. Of the menu links touched here, lnDealers
		/// is the one left enabled.
		/// </summary>
		private void login_Click(object sender, System.EventArgs e)
		{
			Visible_Acceso(true);

			ln_Consulta.Enabled = false;
			LinkButton2.Enabled = false;
			lnDealers.Enabled = true;
			lnStatus.Enabled = false;
			lnReporting.Enabled = false;
			lnShipment.Enabled = false;
		}

		/// <summary>
		/// Signs the user in and sets menu link states by profile. The profile checks are separate
		/// if statements, not an else-if chain, so a profile matching several blocks ends with the
		/// settings of the last one. A profile matching none, such as "acounting", keeps the
		/// current link states but still gets the user name shown.
		/// </summary>
		private void ln_Go_Click(object sender, System.EventArgs e)
		{
			// ValidaUsuario queries UsuariosWeb with parameters and, on success, writes
			// cve_usuario, nombre_usuario, perfil_usuario, password_usuario and GrupoUsuarios to
			// session.
			if (ValidaUsuario(Ed_Login.Text, Ed_Pass.Text))
			{
				// ValidaUsuario returns true only after reading a row, and that read stores
				// perfil_usuario. So the entry exists here.
				string perfil_usuario2 = Session["perfil_usuario"].ToString();
				// string.Compare with two arguments is case-sensitive, so the stored profile must
				// match these literals exactly, for example "administrator" and not
				// "Administrator".
				if (string.Compare(perfil_usuario2, "administrator") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
				// "dealerRequest" enters this block first and then the next one. This block hides
				// lnRepSplitPrior, and the next one re-enables LinkButton2, lnSelling and lnSwap
				// on top of it.
				if (string.Compare(perfil_usuario2, "dealer") == 0 || string.Compare(perfil_usuario2, "dealerRequest") == 0)
				{
					Visible_Acceso(false);

					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
					lnRepSplitPrior.Visible = false;
				}
				// The final state for "dealerRequest": everything a "dealer" gets, plus
				// LinkButton2, lnSelling and lnSwap.
				if (string.Compare(perfil_usuario2, "dealerRequest") == 0)
				{
					Visible_Acceso(false);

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
				// "hdm" and "3pl" end with the same link states as "administrator": ln_Consulta is
				// the one enabled link.
				if (string.Compare(perfil_usuario2, "hdm") == 0)
				{
					Visible_Acceso(false);

					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
				// "hdmc" matches the administrator set, except that lnAdmon (the user
				// administration page) is also enabled.
				if (string.Compare(perfil_usuario2, "hdmc") == 0)
				{
					Visible_Acceso(false);

					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = true;
				}
				if (string.Compare(perfil_usuario2, "3pl") == 0)
				{
					Visible_Acceso(false);

					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
				// "asp" signs in with every menu link in this list disabled. The user label and
				// the password and mail links still appear below.
				if (string.Compare(perfil_usuario2, "asp") == 0)
				{
					Visible_Acceso(false);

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


				// Unlike the other profiles, this block does not call Visible_Acceso, so the
				// credential boxes keep their text. lnShipment is the one link it enables.
				if (string.Compare(perfil_usuario2, "operator") == 0)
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


				// Runs for any successful sign-in, whatever the profile. It shows the trimmed user
				// name from session and the change-password and mail links.
				lblUser.Visible = true;
				lblUser1.Visible = true;
				lblUser.Text = string.Format("{0}", Session["nombre_usuario"]).Trim();
				btChangePassword.Visible = true;
				btMail.Visible = true;
			}
			else
			{
				// A failed sign-in clears both boxes and leaves all other controls unchanged; no
				// message is written.
				Ed_Login.Text = "";
				Ed_Pass.Text = "";
			}

		}

		/// <summary>
		/// Empty. The logout button is attached to logout_Click1 instead.
		/// </summary>
		private void logout_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Shows the report links for the current profile. SortDir is seeded as descending for the
		/// results pages that read it.
		/// </summary>
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			// HttpSessionState.Add overwrites an existing key, so repeating this call across
			// clicks just resets the value.
			Session.Add("SortDir", " DESC");
			Visible_Reportes(true);
		}

		/// <summary>
		/// Prepares the filter panel for this report. It enables the text and dealer filters,
		/// refills the dealer list, shows the button titled with this link's text, and hides the
		/// date and e-mail controls.
		/// </summary>
		private void ln_Rep1_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			// Reads perfil_usuario from session, so it expects a signed-in user; a missing entry
			// makes ToString throw.
			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			// This copy is what later selects the query in GeneraSentencia, so the link's markup
			// text must equal one of the titles compared there.
			Bt_Reporte.Text = ln_Rep1.Text;

			rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;

			lbEmail.Visible = false;
			tbEmail.Visible = false;
			// Clearing the address keeps an old value from carrying into a report that does not
			// use it.
			tbEmail.Text = "";		
		}

		/// <summary>
		/// Resets the menu, the report links, the filter panel and the user controls, then
		/// transfers to the start page. Session entries are not removed here.
		/// </summary>
		private void logout_Click1(object sender, System.EventArgs e)
		{
			Visible_Acceso(false);
			// Visible_Reportes reads perfil_usuario from session, so logging out with a lost
			// session throws at this call.
			Visible_Reportes(false);

			ln_Consulta.Enabled = false;
			LinkButton2.Enabled = false;
			lnDealers.Enabled = false;
			lnStatus.Enabled = false;
			lnReporting.Enabled = false;
			lnShipment.Enabled = false;

			Pa_Filtro.Visible = false;
			Bt_Reporte.Visible = false;

			lblUser1.Visible = false;
			lblUser.Visible = false;

			btChangePassword.Visible = false;
			btMail.Visible = false;

			// Server.Transfer ends processing of the current request, so no code after it in a
			// handler runs.
			Server.Transfer("Inicio4.aspx");
		}

		/// <summary>
		/// Goes straight to the motorcycle page; no session keys are set first.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}

		/// <summary>
		/// Builds a fixed query of in-stock units for one ordering dealer and hands it to the
		/// generic grid page through session. No user filter is applied.
		/// </summary>
		private void LinkButton2_Click1(object sender, System.EventArgs e)
		{
			// Uses whatever title the report button holds at this moment, which may be left over
			// from an earlier report selection.
			Session.Add("Titulo", Bt_Reporte.Text);

			string sSQL = "SELECT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel, ";
			sSQL = sSQL + " ad.SecuritySystem, ";
			sSQL = sSQL + " ad.FO#, CONVERT(char(12), e.FLlegada, 7) DateInWarehouse ";
			sSQL = sSQL + " FROM existenciaserielote esl ";
			sSQL = sSQL + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo ";
			sSQL = sSQL + " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT ";
			sSQL = sSQL + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie ";
			sSQL = sSQL + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN ";
			sSQL = sSQL + " INNER JOIN Producto p ON esl.producto = p.producto ";
			sSQL = sSQL + " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt ";
			// This NOT EXISTS sits in the ON clause of the last inner join. For an inner join that
			// drops reserved units (rows present in apartadopt) just as a WHERE clause would.
			sSQL = sSQL + " AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )";
			// cantidad > 0 keeps units that still have stock on hand.
			sSQL = sSQL + " WHERE esl.cantidad > 0 AND a.orderingdealer = '2344'";

			// The results page receives the SQL text, the link column name and the sort direction
			// through these session keys.
			Session.Add("Sentencia", sSQL);
			Session.Add("CampoLink", "VIN #");
			Session.Add("SortDir", " DESC");

			Server.Transfer("WebForm4.aspx");
		}

		/// <summary>
		/// Same panel setup as ln_Rep1_Click, titled with ln_Rep3's text. VisibleReportesDealers
		/// may have changed that text to "Bikes Delivered To Dealer".
		/// </summary>
		private void ln_Rep3_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = ln_Rep3.Text;

			rbInformation.Visible = true;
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
		/// Same body as lnPAMinUSWarehouse_Click; it titles the button with lnPAMinUSWarehouse's
		/// text, not with a link of its own.
		/// </summary>
		private void ln_Rep2_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = lnPAMinUSWarehouse.Text;

			rbInformation.Visible = true;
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
		/// Runs the selected report. "Bike Status" for administrator and hdmc users jumps to a
		/// detail page by VIN. Otherwise the query and its metadata are stored in session, an
		/// unfiltered detailed "PAM delivered to dealer" request is queued for e-mail, and every
		/// other request is transferred to a grid page chosen by profile.
		/// </summary>
		private void Bt_Reporte_Click(object sender, System.EventArgs e)
		{
			SqlConnection myConnection;
			SqlCommand myCommand;
			string connectionString;
			string SQL;
			// Placeholder value; every path that uses label3 assigns a message to it first.
			string label3 = "hola";

			// For any other profile, a "Bike Status" title falls through to the general flow.
			// GeneraSentencia has no branch for that title and returns null as the query.
			if (string.Compare(Bt_Reporte.Text, "Bike Status") == 0)
			{
				if (string.Compare(Session["perfil_usuario"].ToString(), "administrator") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "hdmc") == 0)
				{
					// ExisteVIN counts the VIN as found when ASNDetalle has at least one row with
					// that serie. An empty box is looked up as an empty string.
					if (ExisteVIN(TBVIN.Text) == true)
					{
						// The detail page reads the VIN from the "Serie" key; the return after
						// Transfer is not reached because Transfer ends the request.
						Session.Add("Serie", TBVIN.Text);
						Server.Transfer("DetalleBike.aspx");
						return;
					}
					else
					{
						// An unknown VIN just clears the box and re-renders the page without a
						// message.
						TBVIN.Text = "";
						return;
					}
				}
			}

			Session.Add("Titulo", Bt_Reporte.Text);
			// GeneraSentencia runs before the checks below, so session is updated, including the
			// TipReporte key it writes, even when validation then stops the request.
			Session.Add("Sentencia", GeneraSentencia());
			// TipoReporte is the radio list's index as text: "0" or "1", or "-1" when nothing is
			// selected.
			Session.Add("TipoReporte", rbInformation.SelectedIndex.ToString());
			Session.Add("CampoLink", "VIN #");

			// The date range matters only for the detailed "PAM delivered to dealer" report, the
			// one whose query adds a receipt-date filter.
			if (string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				// Rejects a half-filled range. A picker counts as unset when its date formats as
				// "Ene 01 0001". Start set with end unset, or end set with start unset, shows the
				// alert; both set or both unset pass.
				if (string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 || string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0)
				{
					label3 = "Date range must be defined.";
					// The alert script is written straight into the response stream ahead of the
					// page markup. The return keeps the page from transferring, so the user sees
					// it.
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
					return;
				}
			}

			// An unfiltered detailed "PAM delivered to dealer" request is not shown on screen. It
			// is queued for e-mail delivery instead, and the page stays in place.
			if (HayFiltros() == false && string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				// An empty address only shows an alert. Nothing is queued, and the else-if chain
				// below is skipped, so no transfer happens either.
				if (string.Compare(tbEmail.Text, "") == 0)
				{
					label3 = "E-mail is required to send the report.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
				}
				else
				{
					// The alert is written before the insert runs, so it appears even if the
					// insert then throws.
					label3 = "The report will be send via e-mail";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");


					connectionString = CNXBEXT;
					// Dates are embedded as MM/dd/yyyy text and the status column gets the fixed
					// value 'S'. The address is the one value bound as a parameter.
					SQL = "INSERT INTO ReporteWeb(FInicial, FFinal, email, status) VALUES('" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'" + ", " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'" + ", " + "@Email" + ", " + "'" + "S" + "'" + ")";

					myConnection = new SqlConnection(connectionString);
					myCommand = new SqlCommand(SQL, myConnection);
					// The address is trimmed before it is stored, so surrounding spaces never
					// reach ReporteWeb.
					myCommand.Parameters.AddWithValue("@Email", tbEmail.Text.Trim());

					// Open sits outside the try, so a failed open throws without reaching the
					// finally. Once open, the finally closes the connection even if the insert
					// throws.
					myConnection.Open();
					try
					{
						myCommand.ExecuteNonQuery();
					}
					finally
					{
						myConnection.Close();
					}


				}
			}

			else if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			{

				// Dealer profiles get their own grid page. This chain is the else of the e-mail
				// test, so it runs for every request not queued for e-mail.
				Server.Transfer("GridResultadosPAMDealer.aspx");

			}
			else if (string.Compare(Session["perfil_usuario"].ToString(), "acounting") == 0)
			{

				// The profile literal must read exactly "acounting" for this page to be chosen.
				Server.Transfer("GridResultadosPAMRenrovik.aspx");

			}

			else
			{
				// Any other profile, including administrator, hdm, hdmc, 3pl and operator, uses
				// the general grid page.
				Server.Transfer("GridResultadosPAM.aspx");
			}

		}

		/// <summary>
		/// Same panel setup as ln_Rep1_Click, titled with ln_Rep4's text.
		/// </summary>
		private void ln_Rep4_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = ln_Rep4.Text;

			rbInformation.Visible = true;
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
		/// Builds the list of web-origin ("W") orders still in status PENDIENTE and sends it to the
		/// approval page. The fixed query applies no user filters.
		/// </summary>
		private void LinkButton4_Click(object sender, System.EventArgs e)
		{
			string sSQL = "SELECT (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', ";
			sSQL = sSQL + " f.descripcion Family, ad.Model 'Year', ";
			sSQL = sSQL + " pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',";
			sSQL = sSQL + " ad.Wheel, ";
			// Approved is derived from pe.scaneado: 'N' gives "Pending Approved" and 'S' gives
			// "Approved"; any other value yields NULL.
			sSQL = sSQL + " ad.SecuritySystem 'Security System', ad.FO# 'F/O #', p.Empresa, p.Pedido, p.AñoPed, Approved = CASE pe.scaneado WHEN 'N' THEN 'Pending Approved' WHEN 'S' THEN 'Approved' END ";
			sSQL = sSQL + " FROM pedido p  ";
			sSQL = sSQL + " INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped ";
			// The second join to pedido as pe uses the same key as p, so both aliases name the
			// same order row.
			sSQL = sSQL + " INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped ";
			sSQL = sSQL + " INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped ";
			sSQL = sSQL + " INNER JOIN producto pr ON dp.producto = pr.producto  ";
			sSQL = sSQL + " INNER JOIN familiaPT f ON pr.familiapt = f.familiapt ";
			sSQL = sSQL + " INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo ";
			sSQL = sSQL + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo ";
			sSQL = sSQL + " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT ";
			sSQL = sSQL + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie ";
			sSQL = sSQL + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN ";
			sSQL = sSQL + " WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE' ";

			Session.Add("Sentencia", sSQL);
			Session.Add("SortDir", " DESC");

			// ApproveRequest.aspx is expected to read the Sentencia and SortDir keys set just
			// above.
			Server.Transfer("ApproveRequest.aspx");
		}

		/// <summary>
		/// Plain navigation; these handlers set no session keys before transferring.
		/// </summary>
		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("ReceivePAMDealer.aspx");
		}

		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("Reporteador.aspx");
		}

		/// <summary>
		/// The shipment link, enabled for operator users, goes to the folio cancellation page.
		/// </summary>
		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("CancelaFolioPAM.aspx");
		}

		/// <summary>
		/// Same panel setup as ln_Rep1_Click, titled with ln_Rep5's text.
		/// </summary>
		private void ln_Rep5_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = ln_Rep5.Text;

			rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;

			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}

		private void ln_BikeStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("ShipmentStatus.aspx");
		}

		private void LinkButton4_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("Selling.aspx");
		}

		/// <summary>
		/// Like the other report links, but the date pickers and e-mail box are shown when the
		/// radio list already has "Detailed Information" selected. Otherwise this handler leaves
		/// their visibility as it was.
		/// </summary>
		private void LinkButton4_Click2(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = lnBikesAtStore.Text;

			rbInformation.Visible = true;
			// SelectedValue is read as posted back, so the choice made before clicking this link
			// decides which controls appear.
			if (string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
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
		/// Same panel setup as ln_Rep1_Click, titled with lnBikesSold's text. It matches the "Bikes
		/// Sold" branches in GeneraSentencia when that text is "Bikes Sold".
		/// </summary>
		private void lnBikesSold_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = lnBikesSold.Text;

			rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;

			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}

		private void LinkButton4_Click3(object sender, System.EventArgs e)
		{
			Server.Transfer("ChangePassword.aspx");
		}

		/// <summary>
		/// The user administration page; lnAdmon is enabled for the hdmc profile at sign-in.
		/// </summary>
		private void LinkButton4_Click4(object sender, System.EventArgs e)
		{

			Server.Transfer("UserAdmon.aspx");
		}

		/// <summary>
		/// Stores a swap candidate query chosen by profile and opens SwapOption.aspx. hdmc users
		/// see units with BikeStatus '1' or '2' for two fixed ordering dealers. Every other profile
		/// sees BikeStatus '4' units from any dealer.
		/// </summary>
		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			// Session["perfil_usuario"].ToString() throws if the session has no profile, for
			// example after the session has expired.
			if (string.Compare(Session["perfil_usuario"].ToString(), "hdmc") == 0)
			{
				Session.Add("Sentencia", "SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel, "
					+ " ad.SecuritySystem, " + " ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer "
					+ " FROM ASNDetalle ad " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " INNER JOIN Producto p ON ad.producto = p.producto "
					+ " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "
					+ " WHERE ad.BikeStatus IN ('1', '2') AND a.orderingdealer IN ('2344', '2208')");
			}
			else
			{
				Session.Add("Sentencia", "SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel, "
					+ " ad.SecuritySystem, " + " ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer "
					+ " FROM ASNDetalle ad " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " INNER JOIN Producto p ON ad.producto = p.producto "
					+ " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "
					+ " WHERE ad.BikeStatus = '4'");
			}
			// The Sentencia key is replaced on each click, since Session.Add overwrites.
			Session.Add("SortDir", " DESC");

			Server.Transfer("SwapOption.aspx");
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("MailSugerencias.aspx");
		}

		/// <summary>
		/// The mail button is attached to this handler. Button2_Click above has the same body.
		/// </summary>
		private void lbMail_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("MailSugerencias.aspx");
		}

		/// <summary>
		/// Same panel setup as ln_Rep1_Click, titled with lnRepSplitPrior's text. Visible_Reportes
		/// hides this link from dealer profiles.
		/// </summary>
		private void lnRepSplitPrior_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = lnRepSplitPrior.Text;

			rbInformation.Visible = true;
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
		/// These empty handlers give the TextChanged and rbInformation subscriptions in
		/// InitializeComponent a target; they do nothing when raised.
		/// </summary>
		private void TBPartNumber_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void tbEmail_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_Init(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_Unload(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_DataBinding(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_Disposed(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_Load(object sender, System.EventArgs e)
		{
		}

		private void rbInformation_PreRender(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Same panel setup as ln_Rep1_Click, titled with lnPAMinUSWarehouse's text, one of the PAM
		/// titles GeneraSentencia matches.
		/// </summary>
		private void lnPAMinUSWarehouse_Click(object sender, System.EventArgs e)
		{
			tbCOStarts.Enabled = true;
			tbCOContains.Enabled = true;
			cmbDealer.Enabled = true;
			cmb_Border.Enabled = true;

			LlenaComboCliente();
			Pa_Filtro.Visible = true;
			Bt_Reporte.Visible = true;
			Bt_Reporte.Text = lnPAMinUSWarehouse.Text;

			rbInformation.Visible = true;
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;

			lbEmail.Visible = false;
			tbEmail.Visible = false;
			tbEmail.Text = "";
		}

		private void TBHDMCInvoice_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Attached to btExcel. Its body repeats Bt_Reporte_Click step for step, so a change to one
		/// of these report flows has to be repeated in each copy.
		/// </summary>
		private void btExcel_Click(object sender, System.EventArgs e)
		{
			SqlConnection myConnection;
			SqlCommand myCommand;
			string connectionString;
			string SQL;
			string label3 = "hola";

			if (string.Compare(Bt_Reporte.Text, "Bike Status") == 0)
			{
				if (string.Compare(Session["perfil_usuario"].ToString(), "administrator") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "hdmc") == 0)
				{
					if (ExisteVIN(TBVIN.Text) == true)
					{
						Session.Add("Serie", TBVIN.Text);
						Server.Transfer("DetalleBike.aspx");
						return;
					}
					else
					{
						TBVIN.Text = "";
						return;
					}
				}
			}

			Session.Add("Titulo", Bt_Reporte.Text);
			Session.Add("Sentencia", GeneraSentencia());
			Session.Add("TipoReporte", rbInformation.SelectedIndex.ToString());
			Session.Add("CampoLink", "VIN #");

			if (string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 || string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0)
				{
					label3 = "Date range must be defined.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
					return;
				}
			}

			if (HayFiltros() == false && string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(tbEmail.Text, "") == 0)
				{
					label3 = "E-mail is required to send the report.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
				}
				else
				{
					label3 = "The report will be send via e-mail";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");


					connectionString = CNXBEXT;
					SQL = "INSERT INTO ReporteWeb(FInicial, FFinal, email, status) VALUES('" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'" + ", " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'" + ", " + "@Email" + ", " + "'" + "S" + "'" + ")";

					myConnection = new SqlConnection(connectionString);
					myCommand = new SqlCommand(SQL, myConnection);
					myCommand.Parameters.AddWithValue("@Email", tbEmail.Text.Trim());

					myConnection.Open();
					try
					{
						myCommand.ExecuteNonQuery();
					}
					finally
					{
						myConnection.Close();
					}


				}
			}

			else if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			{

				Server.Transfer("GridResultadosPAMDealer.aspx");

			}
			else if (string.Compare(Session["perfil_usuario"].ToString(), "acounting") == 0)
			{

				Server.Transfer("GridResultadosPAMRenrovik.aspx");

			}

			else
			{
				Server.Transfer("GridResultadosPAM.aspx");
			}

		}

		/// <summary>
		/// Another copy of the Bt_Reporte_Click flow with the same checks, session keys, e-mail
		/// insert and profile-based transfer.
		/// </summary>
		private void Button2_Click1(object sender, System.EventArgs e)
		{
			SqlConnection myConnection;
			SqlCommand myCommand;
			string connectionString;
			string SQL;
			string label3 = "hola";

			if (string.Compare(Bt_Reporte.Text, "Bike Status") == 0)
			{
				if (string.Compare(Session["perfil_usuario"].ToString(), "administrator") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "hdmc") == 0)
				{
					if (ExisteVIN(TBVIN.Text) == true)
					{
						Session.Add("Serie", TBVIN.Text);
						Server.Transfer("DetalleBike.aspx");
						return;
					}
					else
					{
						TBVIN.Text = "";
						return;
					}
				}
			}

			Session.Add("Titulo", Bt_Reporte.Text);
			Session.Add("Sentencia", GeneraSentencia());
			Session.Add("TipoReporte", rbInformation.SelectedIndex.ToString());
			Session.Add("CampoLink", "VIN #");

			if (string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 || string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0)
				{
					label3 = "Date range must be defined.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
					return;
				}
			}

			if (HayFiltros() == false && string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(tbEmail.Text, "") == 0)
				{
					label3 = "E-mail is required to send the report.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
				}
				else
				{
					label3 = "The report will be send via e-mail";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");


					connectionString = CNXBEXT;
					SQL = "INSERT INTO ReporteWeb(FInicial, FFinal, email, status) VALUES('" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'" + ", " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'" + ", " + "@Email" + ", " + "'" + "S" + "'" + ")";

					myConnection = new SqlConnection(connectionString);
					myCommand = new SqlCommand(SQL, myConnection);
					myCommand.Parameters.AddWithValue("@Email", tbEmail.Text.Trim());

					myConnection.Open();
					try
					{
						myCommand.ExecuteNonQuery();
					}
					finally
					{
						myConnection.Close();
					}


				}
			}

			else if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			{

				Server.Transfer("GridResultadosPAMDealer.aspx");

			}
			else if (string.Compare(Session["perfil_usuario"].ToString(), "acounting") == 0)
			{

				Server.Transfer("GridResultadosPAMRenrovik.aspx");

			}

			else
			{
				Server.Transfer("GridResultadosPAM.aspx");
			}

		}

		/// <summary>
		/// A third copy of the Bt_Reporte_Click flow; it ends without the trailing blank line the
		/// others have but behaves the same.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			SqlConnection myConnection;
			SqlCommand myCommand;
			string connectionString;
			string SQL;
			string label3 = "hola";

			if (string.Compare(Bt_Reporte.Text, "Bike Status") == 0)
			{
				if (string.Compare(Session["perfil_usuario"].ToString(), "administrator") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "hdmc") == 0)
				{
					if (ExisteVIN(TBVIN.Text) == true)
					{
						Session.Add("Serie", TBVIN.Text);
						Server.Transfer("DetalleBike.aspx");
						return;
					}
					else
					{
						TBVIN.Text = "";
						return;
					}
				}
			}

			Session.Add("Titulo", Bt_Reporte.Text);
			Session.Add("Sentencia", GeneraSentencia());
			Session.Add("TipoReporte", rbInformation.SelectedIndex.ToString());
			Session.Add("CampoLink", "VIN #");

			if (string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 || string.Compare(DateRecIni.Date.ToString("MMM dd yyyy"), "Ene 01 0001") == 0 && string.Compare(DateRecFin.Date.ToString("MMM dd yyyy"), "Ene 01 0001") != 0)
				{
					label3 = "Date range must be defined.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
					return;
				}
			}

			if (HayFiltros() == false && string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0 && string.Compare(rbInformation.SelectedValue, "Detailed Information") == 0)
			{
				if (string.Compare(tbEmail.Text, "") == 0)
				{
					label3 = "E-mail is required to send the report.";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");
				}
				else
				{
					label3 = "The report will be send via e-mail";
					this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + label3 + "');</script>");


					connectionString = CNXBEXT;
					SQL = "INSERT INTO ReporteWeb(FInicial, FFinal, email, status) VALUES('" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'" + ", " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'" + ", " + "@Email" + ", " + "'" + "S" + "'" + ")";

					myConnection = new SqlConnection(connectionString);
					myCommand = new SqlCommand(SQL, myConnection);
					myCommand.Parameters.AddWithValue("@Email", tbEmail.Text.Trim());

					myConnection.Open();
					try
					{
						myCommand.ExecuteNonQuery();
					}
					finally
					{
						myConnection.Close();
					}


				}
			}

			else if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			{

				Server.Transfer("GridResultadosPAMDealer.aspx");

			}
			else if (string.Compare(Session["perfil_usuario"].ToString(), "acounting") == 0)
			{

				Server.Transfer("GridResultadosPAMRenrovik.aspx");

			}

			else
			{
				Server.Transfer("GridResultadosPAM.aspx");
			}
		}

		/// <summary>
		/// Runs on every request, before any click handler in the same postback. The values it sets
		/// are therefore ready by the time GeneraSentencia or LlenaComboCliente reads them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Stores the connection string from Utilidades under "Cx", presumably for the other
			// pages of the site.
			Session.Add("Cx", Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
			// Restores the group code into sGrupoUsuarios from session on every request.
			// Convert.ToString turns a missing entry into an empty string instead of throwing.
			sGrupoUsuarios.Text = Convert.ToString(Session["GrupoUsuarios"]);
			// Session checks and default control states are applied on the first GET only. On
			// postbacks the controls keep their view-state values.
			if (!IsPostBack)
			{
				ValidaSesion();
			}
		}


		#endregion

		#region Routines

		/// <summary>
		/// Shows or hides the report links and their icons together. Dealer profiles never see the
		/// split-prior link or its icon, even when fbVisible is true.
		/// </summary>
		internal void Visible_Reportes(bool fbVisible)
		{
			// The variable is named NombreUsuario but holds the profile, not the user name.
			string NombreUsuario = Session["perfil_usuario"].ToString();
			ln_Rep1.Visible = fbVisible;
			lnPAMinUSWarehouse.Visible = fbVisible;
			ln_Rep3.Visible = fbVisible;
			// ln_Rep3 is also enabled or disabled with its visibility, which reverses the Enabled
			// = true set by VisibleReportesDealers.
			ln_Rep3.Enabled = fbVisible;
			ln_Rep4.Visible = fbVisible;
			if (string.Compare(NombreUsuario, "dealer") == 0 || string.Compare(NombreUsuario, "dealerRequest") == 0)
			{
				lnRepSplitPrior.Visible = false;
			}
			else
			{
				lnRepSplitPrior.Visible = fbVisible;
			}
			ln_Rep5.Visible = fbVisible;
			ln_BikeStatus.Visible = fbVisible;
			lnBikesAtStore.Visible = fbVisible;
			lnBikesSold.Visible = fbVisible;

			Im_Rep1.Visible = fbVisible;
			Im_Rep2.Visible = fbVisible;
			Im_Rep3.Visible = fbVisible;
			Im_Rep4.Visible = fbVisible;
			if (string.Compare(NombreUsuario, "dealer") == 0 || string.Compare(NombreUsuario, "dealerRequest") == 0)
			{
				ImRepSplitPrior.Visible = false;
			}
			else
			{
				ImRepSplitPrior.Visible = fbVisible;
			}
			Im_Rep5.Visible = fbVisible;
			Im_Rep6.Visible = fbVisible;

			imBikesAtStore.Visible = fbVisible;
			imBikesSold.Visible = fbVisible;
		}

		/// <summary>
		/// Clears both credential boxes, then shows the signed-in user's label and the password and
		/// mail links when fbVisible is false, hiding them when true.
		/// </summary>
		internal void Visible_Acceso(bool fbVisible)
		{
			Ed_Login.Text = "";
			Ed_Pass.Text = "";
			lblUser.Visible = !fbVisible;
			lblUser1.Visible = !fbVisible;
			btChangePassword.Visible = !fbVisible;

			btMail.Visible = !fbVisible;
		}

		/// <summary>
		/// Runs the product query into a DataSet, then calls this.DataBind(), which data-binds the
		/// page and every child control that has a data source.
		/// </summary>
		internal void LlenaComboProductos()
		{
			DataSet DsBext;
			SqlConnection myConnection;
			SqlDataAdapter myCommand;
			DataTable dt;
			// The UNION adds a row with id -1 and text " No Selection". The leading space usually
			// sorts it ahead of real descriptions under ORDER BY 3, the description column.
			string sSQL = "SELECT p.producto, claveproducto, ip.descripcion FROM producto p " + " INNER JOIN idiomaproducto ip ON p.producto = ip.producto" + " Union" + " Select -1,' No Selection',' No Selection' Order by 3";
			myConnection = new SqlConnection(CNXBEXT);
			myCommand = new SqlDataAdapter(sSQL, myConnection);
			DsBext = new DataSet();
			myCommand.Fill(DsBext, "Bext");
			dt = DsBext.Tables["Bext"];
			this.DataBind();
		}

		/// <summary>
		/// Refills cmbDealer with clients plus an "All dealers" row valued -1. For dealer profiles
		/// the client rows are limited to the user's group taken from sGrupoUsuarios.
		/// </summary>
		internal void LlenaComboCliente()
		{
			DataSet DsBext;
			SqlConnection myConnection;
			SqlDataAdapter myCommand;
			DataTable dt;
			string sSQL = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p ";

			if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
			{
				// The group code comes from sGrupoUsuarios.Text, set from session in Page_Load
				// earlier in this request.
				sSQL += " where p.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			// The -1 row is the "no dealer" choice that GeneraSentencia skips. Its leading space
			// normally sorts it first under ORDER BY 2, which is what HayFiltros assumes when it
			// tests SelectedIndex == 0.
			sSQL = sSQL + " Union" + " Select -1," + "'" + " All dealers" + "'" + " Order by 2";
			myConnection = new SqlConnection(CNXBEXT);
			myCommand = new SqlDataAdapter(sSQL, myConnection);
			DsBext = new DataSet();
			myCommand.Fill(DsBext, "Bext");
			dt = DsBext.Tables["Bext"];
			// The text column shows names and the value column carries NumeroCliente, which the
			// reports compare against the dealer columns.
			cmbDealer.DataTextField = "RazonSocial";
			cmbDealer.DataValueField = "NumeroCliente";
			cmbDealer.DataSource = dt.DefaultView;
			// this.DataBind() binds the whole page, not just cmbDealer, so any other control with
			// a data source is rebound here too.
			this.DataBind();
		}

		/// <summary>
		/// Switches the report links to the dealer layout. The first three reports and the store
		/// and sold links follow fbVisible, while ln_Rep4, the split-prior and ln_Rep5 links and
		/// the bike status link get the opposite value.
		/// </summary>
		internal void VisibleReportesDealers(bool fbVisible)
		{
			ln_Rep1.Visible = fbVisible;
			lnPAMinUSWarehouse.Visible = fbVisible;
			Im_Rep1.Visible = fbVisible;
			Im_Rep2.Visible = fbVisible;

			// Renaming ln_Rep3 here changes the title its click copies into Bt_Reporte, which
			// routes it to the "Bikes Delivered To Dealer" query in GeneraSentencia.
			ln_Rep3.Text = "Bikes Delivered To Dealer";
			ln_Rep3.Visible = fbVisible;
			ln_Rep3.Enabled = true;
			Im_Rep3.Visible = fbVisible;
			ln_Rep4.Visible = !fbVisible;
			Im_Rep4.Visible = !fbVisible;
			lnRepSplitPrior.Visible = !fbVisible;
			ImRepSplitPrior.Visible = !fbVisible;
			ln_Rep5.Visible = !fbVisible;
			Im_Rep5.Visible = !fbVisible;
			ln_BikeStatus.Visible = !fbVisible;

			lnBikesAtStore.Visible = fbVisible;
			lnBikesSold.Visible = fbVisible;

			imBikesAtStore.Visible = fbVisible;
			imBikesSold.Visible = fbVisible;
		}

		/// <summary>
		/// Escapes a value for use inside a single-quoted SQL literal by doubling each quote:
		/// O'Hara becomes O''Hara. Null is returned as null.
		/// </summary>
		internal static string SqlText(string AValue)
		{
			if (AValue == null)
			{
				return AValue;
			}
			return AValue.Replace("'", "''");
		}

		/// <summary>
		/// Builds the SQL text for the report whose title is in Bt_Reporte.Text. Each block below
		/// matches one or more titles, builds a base SELECT, then appends filter conditions in a
		/// fixed order, and a later matching block replaces the text from an earlier one. A title
		/// that matches no block returns null. The chosen shape ("G" general or "D" detailed) is
		/// stored in session as TipReporte.
		/// </summary>
		internal string GeneraSentencia()
		{
			int i;
			string cbSeleccion;
			bool GroupDealer = false;
			SqlConnection myConnection;
			string connectionString, sDealerNo;
			string SQLUser;
			SqlCommand myCommand;
			SqlDataReader myReader;
			string sQuery = null;
			// Defaults to "D". The unit (bike) report blocks never change it, so they always
			// record the detailed shape.
			string sTipo = "D";

			//INVENTARIO EN ALMACEN US
			if (string.Compare(Bt_Reporte.Text, "Bikes In US Warehouse") == 0)
			{
				// GroupDealer starts false and is set by the checkbox loop of whichever block
				// runs.
				GroupDealer = false;

				// Reads the DealerNo of the signed-in user into sDealerNo. The reader is disposed
				// with the connection closed in finally, and an empty result leaves sDealerNo
				// unassigned.
				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  DealerNo FROM usuariosweb WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				// The user id is placed into the text by string.Format. It comes from session,
				// where ValidaUsuario stored it after a parameterized login.
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["DealerNo"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// Dealer profiles get a query without the invoice column and with one fixed
				// ordering dealer excluded. Other profiles also see a.NumeroDocumento as "Invoice
				// Number".
				if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
				{
					// Ordering Dealer takes the name from the order whose pedidocliente equals the
					// VIN, and falls back to the ASN's TaggedDealer client when no such order
					// exists.
					sQuery = "SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', " + " f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', "
					+ " ad.Color, esl.Serie 'VIN #', " + " ad.Wheel, " + " ad.SecuritySystem 'Security System', "
					+ " ad.FO# 'FO#', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7)  'Date In Warehouse'"
					+ " FROM existenciaserielote esl " + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
					+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie "
					+ " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " INNER JOIN Producto p ON esl.producto = p.producto " + " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "
					+ " INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer"
					+ " WHERE esl.cantidad > 0 AND a.orderingdealer <> '2208'" ;
				}
				else
				{
					sQuery = "SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', " + " f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', "
					+ " ad.Color, esl.Serie 'VIN #', " + " ad.Wheel, " + " ad.SecuritySystem 'Security System', "
					+ " ad.FO# 'FO#', a.NumeroDocumento 'Invoice Number', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7) 'Date In Warehouse'"
					+ " FROM existenciaserielote esl " + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
					+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie "
					+ " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " INNER JOIN Producto p ON esl.producto = p.producto " + " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "
					+ " INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer"
					+ " WHERE esl.cantidad > 0 " ;
				}

				// A typed VIN narrows the result to that unit; quotes in it are escaped through
				// SqlText.
				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND esl.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}

				// Builds an IN list from the checked dealers. With values 10 and 20 checked it
				// grows "(" to "('10', " to "('10', '20', ". Dropping the last two characters
				// gives "('10', '20'", and the closing parenthesis is added where the list is
				// used. With none checked, Math.Max keeps the Substring length at 0.
				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				// Math.Max stops a negative length when nothing was appended: "(" has length 1,
				// and 1 - 2 would be -1.
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				// Checked dealers win over the drop-down. The single-dealer equality applies only
				// when no box is checked and the drop-down is not on its -1 row.
				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					// Compares against the same order-or-tagged-dealer expression used for the
					// displayed Ordering Dealer column.
					sQuery = sQuery + " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				// "Tijuana" limits rows to warehouse (almacen) '2'.
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND esl.almacen = " + "'" + "2" + "'";
				}

			}

			//INVENTARIO EN TRANSITO A EPTl
			if (string.Compare(Bt_Reporte.Text, "Bikes In Transit To US Warehouse") == 0)
			{

				// Same DealerNo lookup as in the US warehouse block; the value read goes into
				// sDealerNo.
				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  DealerNo FROM usuariosweb WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["DealerNo"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// Pending ASNs not yet received, excluding two fixed ordering dealers, with the
				// planned build date shown.
				sQuery = "SELECT c.RazonSocial 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', "
				+ " ad.Color 'Color', ad.Serie 'VIN #', ad.Wheel 'Wheel', ad.SecuritySystem 'Security System', ad.FO#'FO#',  CONVERT(char(12), ad.PlannedBuildDate, 7) 'Planned Build Date'"
				+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.AñoASN = ad.AñoASN "
				+ " AND a.FolioASN = ad.FolioASN " + " INNER JOIN producto p ON  ad.producto = p.producto "
				+ " INNER JOIN FamiliaPT f ON  f.Familiapt = p.familiapt " + " INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer"
				+ " WHERE a.Status = 'PENDIENTE' AND OrderingDealer NOT IN ('2344', '2208') ";

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				// For this report both dealer filters test a.orderingdealer, while the displayed
				// dealer name comes from TaggedDealer.
				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.orderingdealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.orderingdealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				// "Tijuana" adds a fixed TaggedDealer value of -1 here and in the next several
				// unit reports.
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}

			}

			//ORDENES REQUERIDAS EN PROCESO
			if (string.Compare(Bt_Reporte.Text, "Requested Bikes In Process") == 0)
			{

				// This lookup joins to cliente and reads the internal client key rather than
				// DealerNo.
				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["cliente"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// Lists pending web-origin orders with reserved units, showing the import control
				// number, ordering dealer, tagged dealer and warehouse entry date.
				sQuery = "SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE NumeroCliente = a.OrderingDealer) 'Ordering Dealer', "
				+ " (SELECT RazonSocial FROM cliente WHERE Cliente = pe.ClientePedido) 'Tagged Dealer', f.descripcion Family, ad.Model 'Year', "
				+ "pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel, " + " ad.SecuritySystem 'Security System', ad.FO# 'F/O #', "
				+ " CONVERT(char(12), e.FEntrada, 7) 'Date In Warehouse' " + " FROM pedido p "
				+ "INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped " + " INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped "
				+ " INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped " + " INNER JOIN producto pr ON dp.producto = pr.producto " + " INNER JOIN familiaPT f ON pr.familiapt = f.familiapt "
				+ " INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo " + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
				+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie "
				+ " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE' ";

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					// Dealer filters here match the NumeroCliente of the order's ClientePedido,
					// the same client shown as Tagged Dealer.
					sQuery = sQuery + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}

			}

			//INVENTARIO EN TRANSITO DE EPT A DEALERS
			if (string.Compare(Bt_Reporte.Text, "Bikes In Transit To Dealers") == 0)
			{

				// Same client lookup as for "Requested Bikes In Process".
				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["cliente"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// Dealership ETA adds the client's TransitTime to the border shipping date. SQL
				// Server adds an integer to a datetime as days, so a shipment with TransitTime 3
				// shows an ETA three days later.
				sQuery = "SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year', "
				+ " pr.Descripcion 'Model', ad.Color,  ad.Serie 'VIN #', " + " ad.Wheel, " + " ad.SecuritySystem 'Security System', "
				+ " ad.FO# 'F/O #', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7)  'Date Shipped from Mexican Border', CONVERT(char(12), dhd.DateShippedFormMexicanBorder+cl.TransitTime, 7) 'Dealership ETA ' "
				+ " FROM salida s " + " INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT "
				+ " INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo "
				+ " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
				+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT "
				+ " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN "
				+ " INNER JOIN producto pr ON ds.producto = pr.producto " + " INNER JOIN pedido pe ON esl.serie = pe.pedidocliente "
				+ " INNER JOIN cliente cl ON pe.cliente = cl.cliente "
				+ " INNER JOIN datosexternoshd dhd ON dhd.vin = ad.serie "
				+ " INNER JOIN familiaPT f ON pr.familiapt = f.familiapt "
				+ " WHERE ad.BikeStatus = 3 " + " AND s.status <> 'CANCELADO'";

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.TaggedDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND esl.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				// This test sits outside the if/else above. With the drop-down set it appends a
				// TaggedDealer equality every time, so with no box checked the same condition is
				// appended twice, and with boxes checked it is ANDed with the IN list.
				if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}
			//ORDENES VENDIDAS
			if (string.Compare(Bt_Reporte.Text, "Bikes Sold") == 0)
			{

				// For "Bikes Sold" the query built in this block is replaced by the block that
				// follows, which also matches that title. The text left when the method returns
				// comes from the later block.
				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["cliente"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// The WHERE ends in "ad.BikeStatus " so that one of the status tests below
				// completes the condition.
				sQuery = "SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year', "
				+ " pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel, "
				+ " ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', "
				+ " CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer' " + " FROM salida s "
				+ " INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT "
				+ " INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo "
				+ " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
				+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT "
				+ " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN "
				+ " INNER JOIN producto pr ON ds.producto = pr.producto " + " INNER JOIN pedido pe ON esl.serie = pe.pedidocliente "
				+ " LEFT OUTER JOIN datosexternoshd dhd ON esl.serie = dhd.VIN "
				+ " INNER JOIN familiaPT f ON pr.familiapt = f.familiapt "
				+ " WHERE s.status <> 'CANCELADO' AND ad.BikeStatus " ;

				// Within this block the title is already "Bikes Sold", so the " = 5 " test below
				// is the one that completes the BikeStatus condition.
				if (string.Compare(Bt_Reporte.Text, "Bikes Delivered To Dealer") == 0)
				{
					sQuery = sQuery + " IN (4, 5) ";
				}
				if (string.Compare(Bt_Reporte.Text, "Bikes At Store") == 0)
				{
					sQuery = sQuery + " = 4 ";
				}
				if (string.Compare(Bt_Reporte.Text, "Bikes Sold") == 0)
				{
					sQuery = sQuery + " = 5 ";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND esl.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}

			// Shared query for the three delivered-unit reports: "Bikes Delivered To Dealer" keeps
			// BikeStatus 4 or 5, "Bikes At Store" keeps 4, and "Bikes Sold" keeps 5. It adds a
			// warehouse withdrawal date to the columns.
			if (string.Compare(Bt_Reporte.Text, "Bikes Delivered To Dealer") == 0 || string.Compare(Bt_Reporte.Text, "Bikes At Store") == 0 || string.Compare(Bt_Reporte.Text, "Bikes Sold") == 0)
			{

				connectionString = Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT");
				SQLUser = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
				myConnection = new SqlConnection(connectionString);
				myCommand = new SqlCommand(string.Format(SQLUser, Session["cve_usuario"].ToString()), myConnection);
				myConnection.Open();
				try
				{
					myReader = myCommand.ExecuteReader();
					myReader.Read();
					if (myReader.HasRows)
					{
						sDealerNo = myReader["cliente"].ToString().Trim();
					}
				}
				finally
				{
					myConnection.Close();
				}

				// datosexternoshd is a left join, so units without external data still appear,
				// with empty withdrawal and customs dates.
				sQuery = "SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year', "
				+ " pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel, "
				+ " ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) 'Warehouse Withdrawal Date',  CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', "
				+ " CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer' " + " FROM salida s "
				+ " INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT "
				+ " INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo "
				+ " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo "
				+ " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT "
				+ " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN "
				+ " INNER JOIN producto pr ON ds.producto = pr.producto " + " INNER JOIN pedido pe ON esl.serie = pe.pedidocliente "
				+ " LEFT OUTER JOIN datosexternoshd dhd ON esl.serie = dhd.VIN "
				+ " INNER JOIN familiaPT f ON pr.familiapt = f.familiapt "
				+ " WHERE s.status <> 'CANCELADO' AND ad.BikeStatus " ;

				// Exactly one of these three tests is true for the titles that reach this block,
				// so the BikeStatus condition is always completed.
				if (string.Compare(Bt_Reporte.Text, "Bikes Delivered To Dealer") == 0)
				{
					sQuery = sQuery + " IN (4, 5) ";
				}
				if (string.Compare(Bt_Reporte.Text, "Bikes At Store") == 0)
				{
					sQuery = sQuery + " = 4 ";
				}
				if (string.Compare(Bt_Reporte.Text, "Bikes Sold") == 0)
				{
					sQuery = sQuery + " = 5 ";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				// Checked dealers are compared with OrderingDealer, but a drop-down choice is
				// compared with TaggedDealer.
				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND esl.serie = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND a.TaggedDealer = " + "'" + "-1" + "'";
				}
			}

			// PAM reports use the radio choice. "General Information" gives a DISTINCT summary per
			// order and sets sTipo "G"; anything else gives part-level rows and sets "D". This one
			// keeps ASN lines with PAMStatus 1.
			if (string.Compare(Bt_Reporte.Text, "PAM in transit to Warehouse") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{

					// ETABorder and the raw eta column both come from dbo.SiguienteDiaHabil
					// applied to the ship date and invoice number. ds and eta are datetime copies
					// of the formatted text columns.
					sQuery = " SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, "
					+ " CONVERT(char(12), a.DateShipped, 7) DateShipped, " + " CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, "
					+ " CAST(a.DateShipped AS datetime) ds, " + " CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta  "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN producto p " + " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip "
					+ " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso " + " ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus = 1 "
					+ " AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " + " AND ip.descripcion  <> '' AND ad.cantidad > 0 ";

					// Dealer profiles see only clients of their own group, taken from
					// sGrupoUsuarios.
					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{

					// The detailed shape adds part number, description, quantity, country of
					// origin, and SalesClass and ProfitCenter from the first PARTD row for the
					// part.
					sQuery = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, CONVERT(char(12), a.DateShipped, 7) DateShipped, piso.DigitCode3 CountryOfOrigin, "
					+ " p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, "
					+ " CONVERT(char(12), getdate(), 7) DateReceived, '1' DaysInWarehouse, CAST(a.DateShipped AS datetime) ds, "
					+ " CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN producto p " + " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip "
					+ " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso " + " ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus = 1 "
					+ " AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " + " AND ip.descripcion  <> '' AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";

				}


				// In the PAM reports the VIN box filters by order number, not by serial.
				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				// A prefix "AB" becomes LIKE 'AB%', matching POs that start with AB. The contains
				// box below turns "AB" into LIKE '%AB%'.
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}

				// Same checkbox-to-IN-list construction as in the unit reports, compared here with
				// a.OrderingDealer.
				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// PAM lines received in the US warehouse (PAMStatus 2), with days since receipt.
			if (string.Compare(Bt_Reporte.Text, "PAM in US Warehouse") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{
					// DiasHabilesInWH subtracts two days for each week boundary crossed. Received
					// on a Monday and viewed the following Monday gives 7 calendar days minus 1 ×
					// 2, which is 5 working days.
					sQuery = "SELECT DISTINCT  c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived, CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived, "
					+ "  CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " + " DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, "
					+ " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, "
					+ " CAST(a.DateShipped AS datetime) ds, CAST(DateReceivedInWarehouse AS datetime) dr  "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus IN (2) "
					+ " AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{

					// This detailed branch left-joins paisesISO, so lines with an unknown country
					// code still appear, where the general and transit branches would drop them.
					sQuery = "SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, "
					+ " p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " + " CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived, " + " DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, "
					+ " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, "
					+ " CAST(a.DateShipped AS datetime) ds, CAST(DateReceivedInWarehouse AS datetime) dr, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN producto p " + " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip "
					+ " ON p.producto = ip.producto " + " LEFT OUTER JOIN paisesISO piso " + " ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus IN (2) "
					+ " AND OrderNumber <> '' AND OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";
				}


				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// PAM lines inspected in the warehouse (PAMStatus 3). They are joined to scanner
			// receipts (EntradaScannerPAM) by invoice number and product.
			if (string.Compare(Bt_Reporte.Text, "PAM Inspected in US Warehouse") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{

					// The fr column converts fReciboFactura to text and back to datetime, which
					// keeps the date and drops the time of day.
					sQuery = " SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, "
					+ "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, "
					+ "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, "
					+ " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH , "
					+ "        CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, "
					+ " CAST(CONVERT(char(12), es.fReciboFactura, 7) AS datetime) fr, CONVERT(char(12), es.fReciboFactura, 7) DateInspected"
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn " + "      AND a.folioasn = ad.folioasn "
					+ "      INNER JOIN cliente c " + "      ON c.numerocliente  = a.OrderingDealer "
					+ "      INNER JOIN EntradaScannerPAM es " + "      ON es.NoFactura = a.NumeroDocumento "
					+ "      AND es.producto = ad.producto " + " WHERE PAMStatus = 3 " + "      AND OrderNumber <> '' "
					+ "      AND OrderingDealer IS NOT NULL AND ad.cantidad > 0 ";


					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{

					// The detailed form also matches the scanner line (partida) to the ASN invoice
					// line, so each ASN line pairs with its own scan.
					sQuery = " SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, "
					+ "        p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, "
					+ "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, "
					+ " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, "
					+ "        es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected , "
					+ "        CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(es.fReciboFactura AS datetime) fr, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn " + "      AND a.folioasn = ad.folioasn "
					+ "      INNER JOIN producto p " + "      ON p.producto = ad.producto " + "      INNER JOIN idiomaproducto ip "
					+ "      ON p.producto = ip.producto " + "      INNER JOIN paisesISO piso " + "      ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer "
					+ "      INNER JOIN EntradaScannerPAM es " + "      ON es.NoFactura = a.NumeroDocumento "
					+ "      AND es.producto = ad.producto " + " and es.partida = ad.InvoiceLineNum " + " WHERE PAMStatus = 3 " + "      AND OrderNumber <> '' "
					+ "      AND OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";
				}


				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// PAM lines in split status (PAMStatus 4). ASNs that have any line with split reason 9
			// received before a fixed cutoff are left out, and the query ends with a GROUP BY.
			if (string.Compare(Bt_Reporte.Text, "Split PAM in US Warehouse") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{
					// The NOT EXISTS removes an ASN as a whole: one qualifying line in the same
					// año/folio drops all its lines.
					sQuery = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, "
					+ "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, "
					+ "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, "
					+ " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH, "
					+ "        datepart(week, a.DateReceivedInWarehouse) WeekReceived, "
					+ "        datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, "
					+ "        datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , "
					+ " CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr "
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn " + "      AND a.folioasn = ad.folioasn "
					+ "      INNER JOIN producto p " + "      ON p.producto = ad.producto " + "      INNER JOIN idiomaproducto ip "
					+ "      ON p.producto = ip.producto " + "      INNER JOIN paisesISO piso " + "      ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ "      INNER JOIN EntradaScannerPAM es " + "      ON es.NoFactura = a.NumeroDocumento " + " AND es.producto = ad.producto "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus = 4 " + "      AND OrderNumber <> '' "
					+ "      AND OrderingDealer IS NOT NULL " + " AND  NOT EXISTS (SELECT * "
					+ " FROM ASNDetalle " + " INNER JOIN ASN  " + " ON ASN.añoasn = ASNDetalle.añoasn " + " AND ASN.folioasn = ASNDetalle.folioasn "
					+ " WHERE pamstatus = 4 " + " AND reasonforsplit = 9 " + " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011'"
					+ " AND ASNDetalle.añoasn = ad.añoasn " + " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{
					// The two detailed queries differ by profile. Dealers see UnitPrice and
					// ExtendedPrice as '0' and lose lines with split reason 11, while other
					// profiles get ad.uniteprice times the summed QuantitySplit.
					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, "
					+ "        p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " + " CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse, "
					+ " es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected, "
					+ " sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived, "
					+ " datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, " + " ad.FHIHTSCode, '0' UnitPrice, '0' ExtendedPrice, rs.Description ReasonForSplit,"
					+ " datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , "
					+ " CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN producto p " + " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip "
					+ " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso " + " ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN EntradaScannerPAM es " + " ON es.NoFactura = a.NumeroDocumento " + " AND es.producto = ad.producto "
					+ "     and es.partida = ad.InvoiceLineNum"
					+ " INNER JOIN ReasonForSplit rs ON  rs.Reason = ad.ReasonForSplit "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus = 4 " + " AND OrderNumber <> '' "
					+ " AND OrderingDealer IS NOT NULL " + " AND  NOT EXISTS (SELECT * "
					+ " FROM ASNDetalle " + " INNER JOIN ASN  " + " ON ASN.añoasn = ASNDetalle.añoasn " + " AND ASN.folioasn = ASNDetalle.folioasn "
					+ " WHERE pamstatus = 4 " + " AND reasonforsplit = 9 " + " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011'"
					+ " AND ASNDetalle.añoasn = ad.añoasn " + " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.reasonforsplit <> 11  AND ad.cantidad > 0 ";
					}
					else
					{
						// ExtendedPrice is the unit price times the summed split quantity. A price
						// of 4 with split rows of 2 and 3 gives 4 × 5 = 20.
						sQuery = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin, "
					+ "        p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " + " CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse, "
					+ " es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected, "
					+ " sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived, "
					+ " datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived, " + " ad.FHIHTSCode, ad.uniteprice UnitPrice, ad.uniteprice*sum(ad.QuantitySplit) ExtendedPrice, rs.Description ReasonForSplit,"
					+ " datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , "
					+ " CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn "
					+ " INNER JOIN producto p " + " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip "
					+ " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso " + " ON piso.DigitCode2 = ad.CountryOfOrigin "
					+ " INNER JOIN EntradaScannerPAM es " + " ON es.NoFactura = a.NumeroDocumento " + " AND es.producto = ad.producto "
					+ "     and es.partida = ad.InvoiceLineNum"
					+ " INNER JOIN ReasonForSplit rs ON  rs.Reason = ad.ReasonForSplit "
					+ " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer " + " WHERE PAMStatus = 4 " + " AND OrderNumber <> '' "
					+ " AND OrderingDealer IS NOT NULL " + " AND  NOT EXISTS (SELECT * "
					+ " FROM ASNDetalle " + " INNER JOIN ASN  " + " ON ASN.añoasn = ASNDetalle.añoasn " + " AND ASN.folioasn = ASNDetalle.folioasn "
					+ " WHERE pamstatus = 4 " + " AND reasonforsplit = 9 " + " AND ASN.DateReceivedInWarehouse < 'Aug 16 2011'"
					+ " AND ASNDetalle.añoasn = ad.añoasn " + " AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
					}

					// The group restriction is appended to either detailed query.
					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";
				}


				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				// The GROUP BY has to come after every WHERE condition, so any new filter for this
				// report must be added above this point. The detailed form also groups by
				// rs.Description, which the general query does not select.
				if (string.Compare(sTipo, "G") == 0)
				{
					sQuery = sQuery + " GROUP BY a.folioasn, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, piso.DigitCode3, "
					+ " p.claveproducto, ip.descripcion, ad.cantidad, " + " es.cantidadScanner, es.ubicacion, ad.FHIHTSCode, ad.uniteprice, a.DateShipped, "
					+ " a.DateReceivedInWarehouse, es.fReciboFactura, a.DateShipped, ad.HTS ";
				}
				else
				{
					sQuery = sQuery + " GROUP BY a.folioasn, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, piso.DigitCode3, "
					+ " p.claveproducto, ip.descripcion, ad.cantidad, " + " es.cantidadScanner, es.ubicacion, ad.FHIHTSCode, ad.uniteprice, a.DateShipped, "
					+ " a.DateReceivedInWarehouse, es.fReciboFactura, a.DateShipped, ad.HTS, rs.Description ";
				}
			}

			// Reads pre-2010 split data from the CISplit2010Agrupada table. Rows also found in
			// SubeReturnedToACE2010 with the same invoice, part and quantity are excluded, and
			// most PAM columns are filled with blanks so the result has the columns the split grid
			// reads.
			if (string.Compare(Bt_Reporte.Text, "Split PAM in US Warehouse Prior To 2010") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{
					// cliente is joined by name (razonsocial = Dealer) as a left join, so the
					// dealer filters below can compare c.numerocliente even though the source rows
					// carry only a name.
					sQuery = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' ETABorder, "
					+ "        CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse, "
					+ "        datepart(week, sb.DateReceivedAtFHI) WeekReceived, "
					+ "        datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived, "
					+ "        '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' DiasHabilesInWH "
					+ " FROM CISplit2010Agrupada ci " + " LEFT OUTER JOIN (SELECT DISTINCT *  "
					+ "                  FROM Split2010Backup) sb " + " ON ci.Invoice = sb.InvoiceNo " + " AND ci.PartNo = sb.PartNo "
					+ " AND ci.Cantidad = sb.Qty " + " LEFT OUTER JOIN cliente c " + " ON c.razonsocial = ci.Dealer " + " WHERE NOT EXISTS (SELECT * "
					+ "                 FROM SubeReturnedToACE2010 "
					+ "                 WHERE ci.Invoice = SubeReturnedToACE2010.Invoice " + "                 AND ci.PartNo = SubeReturnedToACE2010.PartNumber "
					+ "                 AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
					sTipo = "G";
				}
				else
				{
					sQuery = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' CountryOfOrigin, "
					+ "        ci.PartNo PartNumber, ' ' Description, ci.cantidad ASNQuantity, '' ETABorder, "
					+ "        CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse, "
					+ "        ci.Cantidad QuantityReceived, ''  UnitOfMeasurment, '' DateInspected, "
					+ "        ci.Cantidad QuantitySplit, datepart(week, sb.DateReceivedAtFHI) WeekReceived, "
					+ "        datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived, "
					+ "        sb.FHIHTSCode, ' ' UnitPrice, ' ' ExtendedPrice, ' ' ReasonForSplit,"
					+ "        '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' hts, ' ' SalesClass, ' ' ProfitCenter "
					+ " FROM CISplit2010Agrupada ci " + " LEFT OUTER JOIN (SELECT DISTINCT *  "
					+ "                  FROM Split2010Backup) sb " + " ON ci.Invoice = sb.InvoiceNo " + " AND ci.PartNo = sb.PartNo "
					+ " AND ci.Cantidad = sb.Qty " + " LEFT OUTER JOIN cliente c " + " ON c.razonsocial = ci.Dealer " + " WHERE NOT EXISTS (SELECT * "
					+ "                 FROM SubeReturnedToACE2010 "
					+ "                 WHERE ci.Invoice = SubeReturnedToACE2010.Invoice " + "                 AND ci.PartNo = SubeReturnedToACE2010.PartNumber "
					+ "                 AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
					sTipo = "D";
				}

				// This report takes no group restriction for dealers and no VIN or PO filters;
				// invoice and part number are its text filters.
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND ci.Invoice = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND ci.PartNo = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND c.numerocliente IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND c.numerocliente = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}

				// "Tijuana" limits the rows to one fixed client number.
				if (string.Compare(cmb_Border.SelectedValue, "Tijuana") == 0)
				{
					sQuery = sQuery + " AND c.numerocliente = " + "'" + "5000" + "'";
				}
			}

			// PAM lines in transit to the dealer (PAMStatus 5), joined to ASPPAM shipping records
			// by invoice and ordering dealer.
			if (string.Compare(Bt_Reporte.Text, "PAM in transit to dealer") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{

					// Both a text and a datetime copy of the border ship date and the customs
					// release date are selected: ds and crd hold the datetime values.
					sQuery = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber, "
					+ "       ad.CustomerPONumber CustomerPONumber, " + " CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds, "
					+ " CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd " + " FROM ASN a "
					+ " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn " + " INNER JOIN producto p "
					+ " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip " + " ON p.producto = ip.producto " + " INNER JOIN cliente c "
					+ " ON c.numerocliente  = a.OrderingDealer "
					+ "     INNER JOIN ASPPAM asp "
					+ "     ON asp.InvoiceNumber = a.NumeroDocumento "
					+ "     AND asp.OrderingDealer = a.OrderingDealer "
					+ " WHERE PAMStatus = 5 " + " AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL "
					+ " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{

					// The detailed join also matches ASPPAM.PartNo to the product code, so each
					// row pairs a part with its own shipment line.
					sQuery = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber, "
					+ "       ad.CustomerPONumber CustomerPONumber, asp.PartNo PartNumber, "
					+ "       ip.Descripcion Description, ad.Cantidad ASNQuantity, asp.CantRenglon QuantityShippedFromMexicanBorder, "
					+ "       asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds, "
					+ " CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd, "
					+ " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter"
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn "
					+ "      AND a.folioasn = ad.folioasn " + "      INNER JOIN producto p " + "      ON p.producto = ad.producto "
					+ "      INNER JOIN idiomaproducto ip " + "      ON p.producto = ip.producto " + "      INNER JOIN ASPPAM asp "
					+ "      ON asp.InvoiceNumber = a.NumeroDocumento " + "      AND asp.OrderingDealer = a.OrderingDealer "
					+ "      AND asp.PartNo = p.claveproducto "
					+ "      INNER JOIN cliente c " + "      ON c.numerocliente  = a.OrderingDealer"
					+ " WHERE ad.PAMStatus = 5 " + "      AND ad.OrderNumber <> '' "
					+ "     AND a.OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// PAM lines delivered to the dealer (PAMStatus 6). This is the report whose unfiltered
			// detailed form the click handlers queue for e-mail instead of showing.
			if (string.Compare(Bt_Reporte.Text, "PAM delivered to dealer") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{

					// The POD column holds link markup built around the POD value, so the grid
					// must render it as HTML for the link to work. CantidadDañada is blank in the
					// general form.
					sQuery = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, " + " CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd, '' CantidadDañada , '<a href=/hd3/POD/'+POD+'>'+POD+'</a>' POD "
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn " + "      AND a.folioasn = ad.folioasn "
					+ "      INNER JOIN producto p " + "      ON p.producto = ad.producto " + "      INNER JOIN cliente c "
					+ "      ON c.numerocliente  = a.OrderingDealer " + "      INNER JOIN ASPPAM asp " + "      ON asp.InvoiceNumber = a.NumeroDocumento "
					+ "      AND asp.PartNo = p.claveproducto" + " WHERE PAMStatus = 6 " + "      AND ad.OrderNumber <> '' "
					+ "      AND a.OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "G";
				}
				else
				{
					sQuery = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, "
					+ "       asp.PartNo PartNumber, p.descripcion Description, asp.CantRenglon QuantityShippedFromMexicanBorder, "
					+ "       asp.QuantityReceivedAtDealer, asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, " + " CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd, "
					+ " asp.CantidadDañada,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass, "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter"
					+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn "
					+ "      AND a.folioasn = ad.folioasn " + "      INNER JOIN producto p " + "      ON p.producto = ad.producto "
					+ "      INNER JOIN cliente c " + "      ON c.numerocliente  = a.OrderingDealer " + "      INNER JOIN ASPPAM asp "
					+ "      ON asp.InvoiceNumber = a.NumeroDocumento " + "      AND asp.PartNo = p.claveproducto" + " WHERE PAMStatus = 6 " + "      AND ad.OrderNumber <> '' "
					+ "      AND a.OrderingDealer IS NOT NULL " + " AND ad.cantidad > 0 ";

					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					sTipo = "D";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}
				// The date range is applied only when both pickers are set. Each date is written
				// as MM/dd/yyyy and compared inclusively against asp.FReciboDealer cast to
				// datetime.
				if (DateRecIni.Date.ToString("MMM dd yyyy") != "Ene 01 0001")
				{
					if (DateRecFin.Date.ToString("MMM dd yyyy") != "Ene 01 0001")
					{
						sQuery = sQuery + " AND cast(asp.FReciboDealer as datetime) >= " + "'" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'";
						sQuery = sQuery + " AND cast(asp.FReciboDealer as datetime) <= " + "'" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'";
					}
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// PAM lines returned (PAMStatus 7), combined by UNION with rows from
			// SubeReturnedToACE2010, which have blank dealer and order columns.
			if (string.Compare(Bt_Reporte.Text, "PAM returned to ACE") == 0)
			{
				if (string.Compare(rbInformation.SelectedValue, "General Information") == 0)
				{

					// ASPPAM is a left join here, so lines without a shipping record still appear.
					sQuery = "SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, "
					+ " ad.OrderNumber, ad.CustomerPONumber, " + " CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse " + " FROM ASN a "
					+ " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn " + " INNER JOIN producto p "
					+ " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip " + " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso "
					+ " ON piso.DigitCode2 = ad.CountryOfOrigin " + " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer "
					+ "     LEFT OUTER JOIN ASPPAM asp "
					+ "     ON asp.InvoiceNumber = a.NumeroDocumento "
					+ "     AND asp.PartNo = p.claveproducto "
					+ " WHERE PAMStatus = 7 " + " AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL "
					+ " AND ad.cantidad > 0 ";
					// The group restriction is added before the UNION, so it limits the first
					// SELECT only; the rows from SubeReturnedToACE2010 appear for every profile.
					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					// After the UNION no text, VIN, PO, invoice, part or dealer filter is appended
					// for this report.
					sQuery = sQuery + " UNION "
					+ " SELECT DISTINCT ' ' OrderingDealer, race.Invoice HDMCInvoiceNumber, ' ' OrderNumber, ' ' CustomerPONumber, " + "                     CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse  "
					+ " FROM SubeReturnedToACE2010 race ";
					sTipo = "G";
				}
				else
				{

					// The detailed shape sums QuantityShippedFromUSWarehouse per part, grouped by
					// the GROUP BY placed just before the UNION.
					sQuery = "SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, " + " p.claveproducto PartNumber, ip.descripcion Description, sum(ad.QuantityShippedFromUSWarehouse) QuantityShippedFromUSWarehouse, asp.UOMComercializacion UnitOfMeasure, "
					+ " CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber, " + " (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  "
					+ " (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter "
					+ " FROM ASN a " + " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn " + " INNER JOIN producto p "
					+ " ON p.producto = ad.producto " + " INNER JOIN idiomaproducto ip " + " ON p.producto = ip.producto " + " INNER JOIN paisesISO piso "
					+ " ON piso.DigitCode2 = ad.CountryOfOrigin " + " INNER JOIN cliente c " + " ON c.numerocliente  = a.OrderingDealer "
					+ "     LEFT OUTER JOIN ASPPAM asp "
					+ "     ON asp.InvoiceNumber = a.NumeroDocumento "
					+ "     AND asp.PartNo = p.claveproducto "
					+ " WHERE PAMStatus = 7 " + " AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL "
					+ " AND ad.cantidad > 0 ";
					if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
					{
						sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
					}
					// The second SELECT looks up each part's description and PARTD classes with
					// TOP 1 subqueries, since those rows have no ASN line to join.
					sQuery = sQuery + " GROUP BY c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, " + " p.claveproducto, ip.descripcion, asp.UOMComercializacion,  "
					+ " ad.DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber " + " UNION "
					+ " SELECT ' ' OrderingDealer, ' ' OrderNumber, ' ' CustomerPONumber, race.Invoice HDMCInvoiceNumber, " + "                     race.PartNumber, "
					+ "         (SELECT TOP 1 Descripcion FROM Producto WHERE claveproducto = race.PartNumber)  Description, "
					+ "         race.QuantityShipped QuantityShippedFromUSWarehouse, ' ' UnitOfMeasure, " + "                     CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, race.Carrier, race.Pronumber, "
					+ "                     (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = race.PartNumber) SalesClass, "
					+ "                     (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = race.PartNumber) ProfitCenter "
					+ " FROM SubeReturnedToACE2010 race ";
					sTipo = "D";
				}
			}

			// Shows each ASN line's quantities and dates across its stages, from received at the
			// US border to received by the dealer. It ignores the radio choice, so sTipo stays
			// "D".
			if (string.Compare(Bt_Reporte.Text, "Shipment Status") == 0)
			{

				// Quantities and dates shipped from the Mexican border are returned as empty text
				// columns.
				sQuery = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, "
				+ "       p.claveproducto PartNumber, p.descripcion Description, ad.cantidad ASNQuantity,"
				+ "       es.cantidadScanner QuantityReceivedAtUSBorder, '' QuantityShippedFromMexicanBorder,"
				+ "       ad.QuantitySplit QuantityInSplitStatus, ad.QuantityShippedFromUSWarehouse QuantityReturnedToACE,"
				+ "       asp.QuantityReceivedAtDealer, es.ubicacion UnitOfMeasure, CONVERT(char(12), DateShipped, 7) DateShippedToUSBorder,"
				+ "       CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceivedAtUSWarehouse,"
				+ "       CONVERT(char(12), es.fReciboFactura, 7) DateInspectedAtUSWarehouse,"
				+ "       '' DateShippedFromMexicanBorder,"
				+ "       CONVERT(char(12), ad.DateReceivedByDealer, 7) DateReceivedByDealer"
				+ " FROM ASN a " + "      INNER JOIN ASNDetalle ad " + "      ON a.añoasn = ad.añoasn "
				+ "      AND a.folioasn = ad.folioasn " + "      INNER JOIN producto p " + "      ON p.producto = ad.producto "
				+ "      INNER JOIN cliente c " + "      ON c.numerocliente  = a.OrderingDealer " + "      INNER JOIN EntradaScannerPAM es "
				+ "      ON es.NoFactura = a.NumeroDocumento " + "      AND es.producto = ad.producto "
				+ "      LEFT OUTER JOIN ASPPAM asp " + "      ON asp.InvoiceNumber = a.NumeroDocumento "
				+ "      AND asp.PartNo = p.claveproducto" + " WHERE OrderNumber <> '' " + "      AND OrderingDealer IS NOT NULL "
				+ " AND ad.cantidad > 0 ";

				if (string.Compare(Session["perfil_usuario"].ToString(), "dealer") == 0 || string.Compare(Session["perfil_usuario"].ToString(), "dealerRequest") == 0)
				{
					sQuery = sQuery + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  ";
				}

				if (string.Compare(TBVIN.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.OrderNumber = " + "'" + SqlText(TBVIN.Text) + "'";
				}
				if (string.Compare(tbCOStarts.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(tbCOStarts.Text) + "%" + "'";
				}
				if (string.Compare(tbCOContains.Text, "") != 0)
				{
					sQuery = sQuery + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(tbCOContains.Text) + "%" + "'";
				}
				if (string.Compare(TBHDMCInvoice.Text, "") != 0)
				{
					sQuery = sQuery + " AND a.NumeroDocumento = " + "'" + SqlText(TBHDMCInvoice.Text) + "'";
				}
				if (string.Compare(TBPartNumber.Text, "") != 0)
				{
					sQuery = sQuery + " AND p.claveproducto = " + "'" + SqlText(TBPartNumber.Text) + "'";
				}

				cbSeleccion = "(";
				for(i = 0; i <= cbDealer.Items.Count - 1; i++)
				{
					if (cbDealer.Items[i].Selected == true)
					{
						GroupDealer = true;
						cbSeleccion = cbSeleccion + "'" + SqlText(cbDealer.Items[i].Value) + "'" + ", ";
					}
				}
				cbSeleccion = cbSeleccion.Substring(0, Math.Max(cbSeleccion.Length - 2, 0));

				if (GroupDealer == true)
				{
					sQuery = sQuery + " AND a.OrderingDealer IN " + cbSeleccion + ")";
				}
				else if (string.Compare(cmbDealer.SelectedValue, "-1") != 0)
				{
					sQuery = sQuery + " AND a.OrderingDealer = " + "'" + SqlText(cmbDealer.SelectedValue) + "'";
				}
			}

			// Stored as "TipReporte", a key separate from the "TipoReporte" index the click
			// handlers store.
			Session.Add("TipReporte", sTipo);
			// Null when no block matched the title, and the callers store that null in session
			// unchanged.
			string GeneraSentencia = sQuery;
			return GeneraSentencia;
		}

		/// <summary>
		/// Checks a user id and password against UsuariosWeb in the Cydevex catalog, using bound
		/// parameters. On a match it loads the user's identity, profile and group into session and
		/// into sGrupoUsuarios.
		/// </summary>
		internal bool ValidaUsuario(string AUser, string APass)
		{
			bool ValidaUsuario;

			// Cleared first so a failed sign-in leaves no group from an earlier user in the
			// control.
			sGrupoUsuarios.Text = "";

			SqlDataReader myReader;
			SqlConnection myConnection;
			SqlCommand myCommand;
			string cve_usuario;
			string nombre_usuario = "";
			string perfil_usuario;
			// Built like CNXBEXT from the same AppSettings keys, but pointed at the Cydevex
			// catalog.
			string connectionString = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
			string sSQL = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
			myConnection = new SqlConnection(connectionString);
			myCommand = new SqlCommand(sSQL, myConnection);
			myCommand.Parameters.AddWithValue("@UserId", AUser);
			myCommand.Parameters.AddWithValue("@Password", APass);
			myConnection.Open();
			try
			{
				myReader = myCommand.ExecuteReader();
				myReader.Read();
				// Read moves to the first row. If several rows matched, the first one is used.
				if (myReader.HasRows)
				{
					cve_usuario = myReader["cve_usuario"].ToString().Trim();
					nombre_usuario = myReader["nombre"].ToString().Trim();
					perfil_usuario = myReader["Perfil"].ToString().Trim();
					sGrupoUsuarios.Text = myReader["GrupoUsuarios"].ToString().Trim();
					Session.Add("cve_usuario", cve_usuario);
					Session.Add("nombre_usuario", nombre_usuario);
					Session.Add("perfil_usuario", perfil_usuario);
					// The password text as typed is also kept in session under password_usuario.
					Session.Add("password_usuario", APass);

					// Re-reads the profile back from session; the local variable is not used after
					// this line.
					perfil_usuario = Session["perfil_usuario"].ToString();

					// Page_Load restores sGrupoUsuarios from this entry on later requests.
					Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);

				}
				// Success means a non-empty name was read. A matching row whose Nombre is blank
				// returns false, although the session keys above have already been written.
				ValidaUsuario = string.Compare(nombre_usuario, "") != 0;
			}
			finally
			{
				// The finally closes the connection, which also releases the open reader, whether
				// or not reading throws.
				myConnection.Close();
			}

			return ValidaUsuario;
		}

		/// <summary>
		/// Runs on the first GET. It hides the date and e-mail controls, sends visitors with no
		/// cve_usuario in session to the start page, and otherwise restores the user label and
		/// enables links by profile, much like ln_Go_Click but with fewer links set.
		/// </summary>
		internal void ValidaSesion()
		{
			lbDateRec.Visible = false;
			lbFromDateRec.Visible = false;
			lbToDateRec.Visible = false;
			DateRecIni.Visible = false;
			DateRecFin.Visible = false;

			lbEmail.Visible = false;
			tbEmail.Visible = false;

			// cve_usuario is written only by a successful ValidaUsuario, so its absence means no
			// sign-in in this session.
			if (Session["cve_usuario"] == null)
			{
				// Transfer ends the request, so the else branch is not reached for users who are
				// not signed in.
				Server.Transfer("Inicio4.aspx");
			}
			else
			{
				string perfil_usuario = Session["perfil_usuario"].ToString();

				lblUser.Visible = true;
				lblUser1.Visible = true;
				lblUser.Text = string.Format("{0}", Session["nombre_usuario"]).Trim();
				btChangePassword.Visible = true;
				btMail.Visible = true;

				// As in ln_Go_Click, the checks are independent ifs; a profile not listed, such as
				// "acounting", keeps the default link states from the markup.
				if (string.Compare(perfil_usuario, "administrator") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					lnDealers.Enabled = false;
				}
				// Here both dealer profiles get ln_Consulta enabled, unlike at sign-in, where
				// ln_Go_Click disables it for them.
				if (string.Compare(perfil_usuario, "dealer") == 0 || string.Compare(perfil_usuario, "dealerRequest") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					lnDealers.Enabled = true;
				}
				if (string.Compare(perfil_usuario, "hdm") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					lnDealers.Enabled = false;
				}
				if (string.Compare(perfil_usuario, "hdmc") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					lnDealers.Enabled = false;
				}
				if (string.Compare(perfil_usuario, "3pl") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					lnDealers.Enabled = false;
				}
				if (string.Compare(perfil_usuario, "asp") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = false;
					lnDealers.Enabled = false;
				}
				// Here operator users get Visible_Acceso(false) like the others, with lnShipment
				// enabled.
				if (string.Compare(perfil_usuario, "operator") == 0)
				{
					Visible_Acceso(false);
					ln_Consulta.Enabled = false;
					lnDealers.Enabled = false;
					lnShipment.Enabled = true;
				}

			}
		}

		/// <summary>
		/// Returns true when ASNDetalle has at least one row whose serie equals the given VIN,
		/// using a bound parameter; an empty string is looked up like any other value.
		/// </summary>
		internal bool ExisteVIN(string AVIN)
		{
			bool ExisteVIN;
			SqlConnection myConnection;
			SqlDataReader myReader;
			SqlCommand myCommand;
			string sSQL = "SELECT * FROM ASNDetalle WHERE serie = @Serie";
			myConnection = new SqlConnection(Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
			myCommand = new SqlCommand(sSQL, myConnection);
			myCommand.Parameters.AddWithValue("@Serie", AVIN);
			myConnection.Open();
			try
			{
				myReader = myCommand.ExecuteReader();
				myReader.Read();
				// HasRows reflects the whole result, so the row read just before does not affect
				// the answer.
				if (myReader.HasRows == true)
				{
					ExisteVIN = true;
				}
				else
				{
					ExisteVIN = false;
				}
			}
			finally
			{
				myConnection.Close();
			}
			return ExisteVIN;
		}

		/// <summary>
		/// Reports whether the user set any narrowing filter: any text box, a drop-down choice
		/// other than the first row, or a checked dealer. The date pickers and cmb_Border are not
		/// considered, so a request with only a date range counts as unfiltered and goes to e-mail.
		/// </summary>
		internal bool HayFiltros()
		{
			bool HayFiltros;

			// cbDealer.SelectedIndex is -1 when no box is checked. cmbDealer index 0 is the first
			// row, normally " All dealers" by the sort in LlenaComboCliente.
			if (string.Compare(TBVIN.Text, "") == 0 && string.Compare(tbCOStarts.Text, "") == 0 && string.Compare(tbCOContains.Text, "") == 0 && string.Compare(TBHDMCInvoice.Text, "") == 0 && string.Compare(TBPartNumber.Text, "") == 0 && cmbDealer.SelectedIndex == 0 && cbDealer.SelectedIndex == -1)
			{
				HayFiltros = false;
			}
			else
			{
				HayFiltros = true;
			}

			return HayFiltros;
		}

		#endregion
	}
}
