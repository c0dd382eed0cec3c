/*
 * Serves a menu page that signs users in against the UsuariosWeb table, keeps their id, name,
 * profile, password and group in Session, and enables or disables menu links by profile. Report
 * links fill a filter panel and copy their caption into Bt_Reporte. Bt_Reporte_Click then asks
 * GeneraSentencia for the SQL text tied to that caption and passes it on through the Session keys
 * "Titulo", "Sentencia", "CampoLink" and "SortDir" before a Server.Transfer. The user's group is
 * held in sGrupoUsuarios.Text, which ValidaUsuario fills in Page_Load and which the dealer filters
 * splice into SQL; ASP.NET raises Load before click events.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebForm1
{
	/// <summary>
	/// Code-behind for the page: each protected control field is matched by name to a server
	/// control in the page markup, and OnInit attaches the event handlers to them.
	/// </summary>
	[TUnitName("WebForm1")]
	public class TWebForm1 : System.Web.UI.Page
	{
	
	/// <summary>
	/// Built once, when the class is first used, from the AppSettings keys UsuarioBD, ServidorBD
	/// and PasswordBD, with the catalog fixed to Cydevex; a missing key is concatenated as an empty
	/// piece instead of throwing. Every query in this class opens its own SqlConnection with this
	/// string, and Page_Load copies it into Session under "Cx" on every request.
	/// </summary>
	public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
	/// <summary>
	/// Fixed stored procedure call texts: the first passes a flag and a date range written as text,
	/// the second passes a single flag.
	/// </summary>
	public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
	public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";
	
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
	protected System.Web.UI.WebControls.LinkButton ln_Rep2;
	protected System.Web.UI.WebControls.Image Im_Rep3;
	protected System.Web.UI.WebControls.LinkButton ln_Rep3;
	protected System.Web.UI.WebControls.Image Im_Rep4;
	protected System.Web.UI.WebControls.LinkButton ln_Rep4;
	protected System.Web.UI.WebControls.Panel panel1;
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
	protected System.Web.UI.WebControls.Label Label1;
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
	protected System.Web.UI.WebControls.TextBox TBVIN;
	protected System.Web.UI.WebControls.TextBox TBFO;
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
	/// <summary>
	/// Used only as a holder: ValidaUsuario sets its Text to the user's GrupoUsuarios value, and
	/// every dealer-profile query appends that text as a quoted GrupoUsuarios condition.
	/// </summary>
	protected System.Web.UI.WebControls.LinkButton sGrupoUsuarios;
	protected System.Web.UI.WebControls.LinkButton s;
	internal bool EsDealer;
	public string sGrupoUsuarios1;

	#region Web Form Designer generated code
	/// <summary>
	/// Several handlers attached by InitializeComponent have names that do not match their
	/// controls: ln_Consulta raises LinkButton2_Click, LinkButton2 raises LinkButton2_Click1,
	/// lnStatus raises LinkButton4_Click, lnSelling raises LinkButton4_Click1, lnBikesAtStore
	/// raises LinkButton4_Click2, btChangePassword raises LinkButton4_Click3, lnAdmon raises
	/// LinkButton4_Click4, btMail raises lbMail_Click and logout raises logout_Click1.
	/// </summary>
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		base.OnInit(e);
	}
		
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.login.Click += new System.EventHandler(this.login_Click);
		this.Ed_Login.TextChanged += new System.EventHandler(this.Ed_Login_TextChanged);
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
		this.cbDealer.SelectedIndexChanged += new System.EventHandler(this.cbDealer_SelectedIndexChanged);
		this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
		this.ln_Rep1.Click += new System.EventHandler(this.ln_Rep1_Click);
		this.ln_Rep2.Click += new System.EventHandler(this.ln_Rep2_Click);
		this.ln_Rep3.Click += new System.EventHandler(this.ln_Rep3_Click);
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
	#endregion
	
	/// <summary>
	/// Shows the sign-in fields and disables six menu links until ln_Go_Click validates the user;
	/// lnSelling, lnSwap and lnAdmon keep whatever state they already had.
	/// </summary>
	private void login_Click(object sender, EventArgs e)
	{
		Visible_Acceso(true);
		ln_Consulta.Enabled =false;
		LinkButton2.Enabled =false;
		lnDealers.Enabled =false;
		lnStatus.Enabled =false;
		lnReporting.Enabled =false;
		lnShipment.Enabled =false;
	}
	
	/// <summary>
	/// Checks the typed id and password with ValidaUsuario, which fills the Session keys read here
	/// when it finds a match. Each profile block is a separate if tested with CompareTo, so only a
	/// value equal to one of the seven profile names changes the links. An unknown profile changes
	/// none of them but still shows the user name and buttons below. On failure both boxes are
	/// cleared and no message is shown.
	/// </summary>
	private void ln_Go_Click(object sender, EventArgs e)
	{
		if(ValidaUsuario(Ed_Login.Text, Ed_Pass.Text))
		{
			// ValidaUsuario has just stored this key, because it returns true only after writing
			// the Session entries, so the lookup has a value here.
			string stPass = (string)(Session["perfil_usuario"].ToString());
			if(stPass.CompareTo("administrator") == 0)
			{
				// administrator gets every link except lnAdmon; hdmc, below, is the only profile
				// that enables lnAdmon.
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =true;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=false;
				
			}
			if(stPass.CompareTo("dealer") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =false;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=false;
			}
			if(stPass.CompareTo("hdm") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =true;
				lnStatus.Enabled =false;
				lnReporting.Enabled =true;
				lnShipment.Enabled =false;
				lnSelling.Enabled =false;
				lnSwap.Enabled =false;
				lnAdmon.Enabled=false;
			}
			if(stPass.CompareTo("hdmc") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =false;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=true;
				
			}
			if(stPass.CompareTo("3pl") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =true;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=false;
			}
			// asp signs in but gets all nine links disabled.
			if(stPass.CompareTo("asp") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =false;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =false;
				lnSelling.Enabled =false;
				lnSwap.Enabled =false;
				lnAdmon.Enabled=false;
			}
			// operator can reach only lnShipment.
			if(stPass.CompareTo("operator") == 0)
			{
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =false;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =true;
				lnSelling.Enabled =false;
				lnSwap.Enabled =false;
				lnAdmon.Enabled=false;
				
			}
			
			
			lblUser.Visible = true;
			lblUser1.Visible = true;
			// String.Format turns a missing name into an empty string before Trim, so the label
			// never receives null.
			lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));
			btChangePassword.Visible = true;
			btMail.Visible = true;
			
		}
		else
		{
			// After a failed sign-in only the two inputs are cleared; the menu stays as
			// login_Click left it.
			Ed_Login.Text = "";
			Ed_Pass.Text = "";
		}
	}
	
	private void logout_Click(object sender, EventArgs e)
	{
		
	}
	
	/// <summary>
	/// Wired to ln_Consulta. Sets the default sort direction in Session and shows the warehouse
	/// report links; Visible_Reportes also renames ln_Rep3 to the "Requested Bikes In Process"
	/// report.
	/// </summary>
	private void LinkButton2_Click(object sender, EventArgs e)
	{
		Session.Add("SortDir", " DESC");
		Visible_Reportes(true);
	}
	
	/// <summary>
	/// Prepares the filter panel for ln_Rep1's report by enabling the F/O, dealer and border
	/// filters, reloading the dealer list and copying the link's caption into Bt_Reporte. That
	/// caption is all that Bt_Reporte_Click and GeneraSentencia use to pick a query. Both
	/// Visible_Reportes and VisibleReportesDealers hide ln_Rep1.
	/// </summary>
	private void ln_Rep1_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_Rep1.Text;
		
	}
	
	/// <summary>
	/// Resets the menu, the filter panel and the signed-in controls, then abandons the session.
	/// Session values stay readable until this request ends, after which Page_Load no longer finds
	/// stored credentials.
	/// </summary>
	private void logout_Click1(object sender, EventArgs e)
	{
		Visible_Acceso(false);
		Visible_Reportes(false);
		ln_Consulta.Enabled =false;
		LinkButton2.Enabled =false;
		lnDealers.Enabled =false;
		lnStatus.Enabled =false;
		lnReporting.Enabled =false;
		lnShipment.Enabled =false;
		Pa_Filtro.Visible = false;
		Bt_Reporte.Visible = false;
		lblUser1.Visible = false;
		lblUser.Visible = false;
		btChangePassword.Visible = false;
		btMail.Visible = false;
		Session.Abandon();
	}
	
	private void LinkButton1_Click(object sender, EventArgs e)
	{
		
	}
	
	/// <summary>
	/// Wired to LinkButton2. Builds a fixed inventory list of serials that are still in stock
	/// (cantidad above zero), have no apartadopt row, belong to an ASN with ordering dealer '2344',
	/// and appear in the literal serial list. No filter from the panel is applied, and "Titulo"
	/// takes whatever caption Bt_Reporte currently shows.
	/// </summary>
	private void LinkButton2_Click1(object sender, EventArgs e)
	{
		Session.Add("Titulo", Bt_Reporte.Text);
		// The NOT EXISTS sits in the ON clause of the last INNER JOIN, where it removes rows
		// exactly as it would in WHERE. CONVERT style 7 renders the arrival date as month name,
		// day and two-digit year.
		string qry = "SELECT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FLlegada, 7) DateInWarehouse "+
			" FROM existenciaserielote esl " +
			" INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo " +
			" INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " +
			" INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " +
			" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " +
			" INNER JOIN Producto p ON esl.producto = p.producto " +
			" INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt " +
			" AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo ) " +
			" WHERE esl.cantidad > 0 AND a.orderingdealer = '2344'"+
			" AND ad.serie IN ('5HD4CR2A8AC416761', '5HD1CZ3A1AC418580', '5HD1CZ3A2AC421245', '5HD1CZ3A8AC426627', '5HD1CZ3A9AC426152', '5HD1PR8C1AB951565', '5HD1GP4A8AC306768', '5HD1GP4A4AC309635', '5HD1GP4A5AC309076', '5HD1GY4A6AC307178', '5HD1GY4A0AC307001', '5HD1KH4A2AB618479', '5HD1KH4A8AB622875', '5HD1KH4A8AB608264', '5HD1KH4A8AB614078', '5HD1KH4A6AB623328', '5HD1FF4A1AB614190', '5HD1KB4A8AB617138', '5HD1JL5A5AB017779', '5HD4CR2A6AC419125', '5HD1JK5A0AB017750', '5HD1JK5AXAB013124', '5HD1JL5A4AB014727', '5HD1JM5A7AB017112', '5HD1JK5AXAB017304', '5HD4CR2A8AC418929', '5HD4CR2A1AC418772', '5HD4CR2A3AC418451', '5HD4CR2A2AC417274', '5HD4CR2A4AC418846', '5HD4CR2A1AC419176', '5HD4CR2A1AC418531', '5HD4CR2A0AC420335', '5HD4CR2AXAC418690', '5HD4CR2A9AC419037', '5HD4CR2A5AC418614', '5HD4CR2A1AC419260', '5HD1FB4A8AB623476', '5HD1FB4A1AB613484', '5HD1FB4A9AB623969', '5HD4CR2A2AC425505', '5HD1CZ3A8AC428040', '5HD1CZ3A8AC427308', '5HD1JM5119Y070252', '5HD1JM5A3AB015132', '5HD1LD6A4AC408110', '5HD1LD6A6AC404690', '5HD1LD6AXAC404899', '5HD1LD6AXAC406426', '5HD1LD6AXAC405745', '5HD1LD6A4AC406938', '5HD1LD6A5AC402316', '5HD1LD6A0AC407939', '5HD1LD6A9AC408247', '5HD1LD6A4AC404557', '5HD1LD6A3AC403643', '5HD1LD6A0AC405348', '5HD1LD6A9AC408006', '5HD1LD6A6AC408223', '5HD1LD6A8AC404206', '5HD1LD6A4AC408849', '5HD1LA6A6AC405420', '5HD1LA6A1AC415658', '5HD1LD6A9AC403386', '5HD1LA6A0AC408071', '5HD1LA6AXAC407882', '5HD1LA6A3AC407514', '5HD1CZ3A9AC406581', '5HD1LA6A7AC404437', '5HD1LA6A4AC407442', '5HD1KH4A5AB605340', '5HD1LA6149K456951', '5HD1KH4A1AB604797', '5HD1JM5179Y062771', '5HD1GP4A5AC305335', '5HD1KH4A3AB607040', '5HD1GP4A3AC305737', '5HD1GP4A3AC305902', '5HD1JM5159Y066043', '5HD1KH4A9AB606104', '5HD1KH4A8AB614033', '5HD1JM5129Y066761', '5HD1JM5179Y065900', '5HD1FB4A3AB603345', '5HD1FB4A1AB603571', '5HD1FB4A0AB602623', '5HD1FB4A8AB602207', '5HD1FB4A5AB610863', '5HD1FB4A4AB602575', '5HD1FB4A3AB601966', '5HD1KH4A7AB606876', '5HD1JM5A7AB027185', '5HD1JD5A5AB010191', '5HD1GP4A1AC306191', '5HD1GP4A6AC306591', '5HD1GP4A6AC306042', '5HD1GP4A6AC305537', '5HD1GP4A7AC305918', '5HD1GP4A9AC306357', '5HD1GP4AXAC305475', '5HD1GY4A6AC306547', '5HD1KH4A6AB613365', '5HD1KH4A9AB617152', '5HD1KH4A5AB608559', '5HD1KH4AXAB617001', '5HD1KH4A4AB623859', '5HD1KH4A6AB634846', '5HD1KB4A7AB618071', '5HD1KH4A1AB613984', '5HD1KH4A3AB614540', '5HD1FF4A8AB615952', '5HD1GY4A9AC300242', '5HD1KH4AXAB604541', '5HD1FB4A1AB600637', '5HD1GY4A8AC300121', '5HD1KH4A0AB600157', '5HD1KH4A6AB605914', '5HD1FR4AXAB600287', '5HD1FF4A9AB602899', '5HD1FR4A6AB602313', '5HD1LA6189K450327', '5HD1LA6149K458053', '5HD1LA6119K445650', '5HD1JK5A0AB017005', '5HD1LA6129K446192', '5HD1LA61X9K444884', '5HD1KH4AXAB605575', '5HD1JM5A2AB014912', '5HD1FR4A8AB602670', '5HD1LA6A1AC400769', '5HD1KH4A8AB616073', '5HD1LA6119K456566', '5HD1LA6109K455361', '5HD1LA6179K455521', '5HD1LA6A8AC405452', '5HD1KH4A4AB607029', '5HD1JJ5149Y045442', '5HD1LA6A9AC401457', '5HD1KH4A3AB608723', '5HD1JJ5129Y042751', '5HD1PR81X9Y950695', '5HD1JK5A1AB012752', '5HD1JJ5139Y039552', '5HD1JJ5199Y052600', '5HD1JK5A4AB016102', '5HD1KH4A1AB606727', '5HD1PR8129Y950738', '5HD1PR8139Y950733')";
		
		// The query and display settings reach WebForm4.aspx only through Session; preserveForm
		// true keeps this request's form values available to that page.
		Session.Add("Sentencia", qry); 
		Session.Add("CampoLink", "VIN #"); 
		Session.Add("SortDir", " DESC");
		Server.Transfer("WebForm4.aspx", true);
	}
	/// <summary>
	/// ln_Rep3's caption is set at run time, so the report this link leads to depends on which
	/// method ran last: "Requested Bikes In Process" after Visible_Reportes, "Bikes Delivered To
	/// Dealer" after VisibleReportesDealers.
	/// </summary>
	private void ln_Rep3_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_Rep3.Text;
		
	}
	/// <summary>
	/// Same preparation as ln_Rep1_Click, but with ln_Rep2's caption as the report key.
	/// </summary>
	private void ln_Rep2_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_Rep2.Text;
		
	}
	
	/// <summary>
	/// Requires a signed-in user, because Session["perfil_usuario"] is read with ToString. For
	/// "Bike Status", only administrator and hdmc proceed: a serial found by ExisteVIN goes into
	/// Session["Serie"] before the transfer to DetalleBike.aspx, and an unknown serial clears
	/// TBVIN. Other profiles get no response for that caption. Every other caption builds its SQL
	/// through GeneraSentencia.
	/// </summary>
	private void Bt_Reporte_Click(object sender, EventArgs e)
	{
		if(Bt_Reporte.Text.CompareTo("Bike Status") == 0 && (Session["perfil_usuario"].ToString().CompareTo("administrator") == 0 || Session["perfil_usuario"].ToString().CompareTo("hdmc") == 0) )
		{
			if(ExisteVIN(TBVIN.Text))
			{
				Session.Add("Serie", TBVIN.Text);
				// Server.Transfer ends this page's processing, so the report code below does not
				// run after it.
				Server.Transfer("DetalleBike.aspx", true);
			}
			else
			{
				TBVIN.Text = "";
				return;
			}
		}
		else if(Bt_Reporte.Text.CompareTo("Bike Status") == 0)
		{
			return;
		}
		Session.Add("Titulo", Bt_Reporte.Text);
		// GeneraSentencia returns null when the caption matches none of its report names, and in
		// that case "Sentencia" holds null.
		Session.Add("Sentencia", GeneraSentencia()); 
		Session.Add("CampoLink", "VIN #"); 
		// Dealers see their results on WebForm5.aspx; every other profile sees them on
		// GridResultados.aspx.
		if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
		{
			Server.Transfer("WebForm5.aspx", true);
		}
		else
		{
			Server.Transfer("GridResultados.aspx", true);
		}
		
	}
	private void ln_Rep4_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_Rep4.Text;
	}
	
	//APPROVE REQUEST
	private void LinkButton4_Click(object sender, EventArgs e)
	{
		// Wired to lnStatus. Lists web orders (origen 'W') still in status 'PENDIENTE', one row
		// per reserved serial. The Approved column comes from pe.scaneado: 'N' gives "Pending
		// Approved", 'S' gives "Approved", and any other value leaves it NULL because the CASE has
		// no ELSE.
		string qry = 
			"SELECT (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer',  f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', p.Empresa, p.Pedido, p.AñoPed, " +
			"Approved = CASE pe.scaneado WHEN 'N' THEN 'Pending Approved' WHEN 'S' THEN 'Approved' END "+
			" FROM pedido p  "+
			" INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped  "+
			" INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  "+
			" INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped  "+
			" INNER JOIN producto pr ON dp.producto = pr.producto  "+
			" INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  "+
			" INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo  "+
			" INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  "+
			" INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  "+
			" INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  "+
			" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  "+
			" LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente "+
			"WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
		// For dealers, the ordering dealer's client row must carry the user's group. Because this
		// test is in WHERE on the LEFT OUTER JOIN's Cliente columns, orders whose ordering dealer
		// has no client row are dropped as well.
		if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
		{
			qry += " AND Cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
		}
		Session.Add("Sentencia", qry);       
		Session.Add("SortDir", " DESC");       
		Server.Transfer("ApproveRequest.aspx", true);
	}
	/// <summary>
	/// Shows the dealer set of report links; VisibleReportesDealers renames ln_Rep3 to "Bikes
	/// Delivered To Dealer".
	/// </summary>
	private void lnDealers_Click(object sender, EventArgs e)
	{
		Session.Add("SortDir", " DESC");       
		VisibleReportesDealers(true);
	}
	private void lnReporting_Click(object sender, EventArgs e)
	{
		Server.Transfer("Reporteador.aspx", true);
	}
	private void lnShipment_Click(object sender, EventArgs e)
	{
		Server.Transfer("ShipmentInformation.aspx", true);
	}
	
	private void ln_Rep5_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_Rep5.Text;
	}
	
	/// <summary>
	/// Bike Status reads only TBVIN, so the F/O, dealer and border filters are disabled and the
	/// dealer list is not reloaded.
	/// </summary>
	private void ln_BikeStatus_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = false;
		cmb_Dealer.Enabled = false;
		cmb_Border.Enabled = false;
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = ln_BikeStatus.Text;
	}
	private void cbDealer_SelectedIndexChanged(object sender, EventArgs e)
	{
		
	}
	private void LinkButton4_Click1(object sender, EventArgs e)
	{
		Server.Transfer("Selling.aspx", true);
	}
	/// <summary>
	/// Wired to lnBikesAtStore. GeneraSentencia builds a query only if the copied caption equals
	/// one of its literal report names, here "Bikes At Store".
	/// </summary>
	private void LinkButton4_Click2(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = lnBikesAtStore.Text;
	}
	/// <summary>
	/// The copied caption must equal "Bikes Sold" for GeneraSentencia to build a query.
	/// </summary>
	private void lnBikesSold_Click(object sender, EventArgs e)
	{
		TBFO.Enabled = true;
		cmb_Dealer.Enabled = true;
		cmb_Border.Enabled = true;
		LlenaComboCliente();
		Pa_Filtro.Visible = true;
		Bt_Reporte.Visible = true;
		Bt_Reporte.Text = lnBikesSold.Text;
	}
	
	private void LinkButton4_Click3(object sender, EventArgs e)
	{
		Server.Transfer("ChangePassword.aspx", true);
	}
	private void LinkButton4_Click4(object sender, EventArgs e)
	{
		Server.Transfer("UserAdmon.aspx", true);
	}
	
	/// <summary>
	/// hdmc sees serials whose BikeStatus is '1' or '2' on ASNs for ordering dealers '2344' or
	/// '2208'; every other profile sees serials whose BikeStatus is '4'. DISTINCT collapses
	/// duplicate rows, and each row starts with the literal 'Swap' column.
	/// </summary>
	private void lnSwap_Click(object sender, EventArgs e)
	{
		if (Session["perfil_usuario"].ToString().CompareTo("hdmc") == 0)
			{Session.Add("Sentencia", 
			"SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer " +
			" FROM ASNDetalle ad " +
			" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  " +
			" INNER JOIN Producto p ON ad.producto = p.producto " +
			" INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "+
			" WHERE ad.BikeStatus IN ('1', '2') AND a.orderingdealer IN ('2344', '2208')"
				); 
			}
		else
			{Session.Add("Sentencia", 
			"SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer " +
			" FROM ASNDetalle ad " +
			" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  " +
			" INNER JOIN Producto p ON ad.producto = p.producto " +
			" INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "+
			" WHERE ad.BikeStatus = '4'"
				); 
			}
		Session.Add("SortDir", " DESC");
		Server.Transfer("SwapOption.aspx", true);
	}
	private void Button2_Click(object sender, EventArgs e)
	{
		Server.Transfer("MailSugerencias.aspx", true);
	}
	private void lbMail_Click(object sender, EventArgs e)
	{
		Server.Transfer("MailSugerencias.aspx", true);
	}
	private void Ed_Login_TextChanged(object sender, EventArgs e)
	{
		
	}
	
	/// <summary>
	/// Runs on every request, before the click handlers. When a password is stored, ValidaUsuario
	/// re-reads the user and refreshes Session and sGrupoUsuarios.Text, and its return value is
	/// ignored. If the stored credentials no longer match, sGrupoUsuarios.Text is left empty while
	/// the earlier Session values remain. The menu is rebuilt from Session only on a first,
	/// non-postback request.
	/// </summary>
	private void Page_Load(object sender, EventArgs e)
	{   
		Session.Add("Cx", CNXBEXT);
		if (Session["password_usuario"] != null)
		{
			// ValidaUsuario writes cve_usuario and password_usuario together, so the id is present
			// whenever a password is.
			ValidaUsuario(Session["cve_usuario"].ToString(), Session["password_usuario"].ToString());
		}
		if (!IsPostBack)
		{
            ValidaSesion();
		}
	}
	
	/// <summary>
	/// Shows or hides the warehouse report links together with their images; ln_Rep1 and Im_Rep1
	/// are hidden in every case. Setting ln_Rep3's caption here makes ln_Rep3_Click copy "Requested
	/// Bikes In Process" into Bt_Reporte, which is a name GeneraSentencia recognises.
	/// </summary>
	internal void Visible_Reportes(bool fbVisible)
	{
		ln_Rep1.Visible = false;
		ln_Rep2.Visible = fbVisible;
		ln_Rep3.Visible = fbVisible;
		ln_Rep3.Enabled = fbVisible;
		ln_Rep3.Text = "Requested Bikes In Process";
		ln_Rep4.Visible = fbVisible;
		ln_Rep5.Visible = fbVisible;
		ln_BikeStatus.Visible = fbVisible;
		lnBikesAtStore.Visible = fbVisible;
		lnBikesSold.Visible = fbVisible;
		
		
		Im_Rep1.Visible = false;
		Im_Rep2.Visible = fbVisible;
		Im_Rep3.Visible = fbVisible;
		Im_Rep4.Visible = fbVisible;
		Im_Rep5.Visible = fbVisible;
		Im_Rep6.Visible = fbVisible;
		imBikesAtStore.Visible = fbVisible;
		imBikesSold.Visible = fbVisible;
	}
	/// <summary>
	/// Switches between the sign-in view and the signed-in view: the login inputs follow fbVisible
	/// while the user labels, change-password button and mail button take the opposite value, and
	/// both text boxes are cleared either way.
	/// </summary>
	internal void Visible_Acceso(bool fbVisible)
	{
		Ed_Login.Visible = fbVisible;
		ln_Pass.Visible = fbVisible;
		Ed_Pass.Visible = fbVisible;
		ln_Go.Visible = fbVisible;
		Ed_Login.Text = "";
		Ed_Pass.Text = "";
		lblUser.Visible = !fbVisible;
		lblUser1.Visible = !fbVisible;
		btChangePassword.Visible = !fbVisible;
		btMail.Visible = !fbVisible;
	}
	
	/// <summary>
	/// Loads product id, key and description, with an extra row (-1, ' No Selection') added by
	/// UNION and the result ordered by description. The filled table is not assigned to any control
	/// here; the page-wide DataBind rebinds only controls that already have a data source.
	/// </summary>
	internal void LlenaComboProductos()
	{
		DataSet dts = new DataSet();
		string sqlstr;
		SqlConnection conn;
		SqlDataAdapter daCargaDatos;
		DataTable dtCargaDatos;
		
		sqlstr = "SELECT p.producto, claveproducto, ip.descripcion FROM producto p " +
			" INNER JOIN idiomaproducto ip ON p.producto = ip.producto "+
			"Union " +
			"Select -1,' No Selection',' No Selection' Order by 3" ;
		
		conn = new SqlConnection(CNXBEXT);
		daCargaDatos = new SqlDataAdapter(sqlstr, conn);
		dts = new DataSet();
		daCargaDatos.Fill(dts, "Bext");
		dtCargaDatos = dts.Tables["Bext"];
		DataBind();
		
	}
	
	/// <summary>
	/// Fills cmb_Dealer with the client number as value and RazonSocial as text, and dealers see
	/// only clients of their own group. UNION adds the row (-1, ' All dealers'); -1 is the value
	/// GeneraSentencia treats as "no dealer filter". UNION also removes duplicate rows, and ORDER
	/// BY 2 sorts by the name column.
	/// </summary>
	internal void LlenaComboCliente()
	{
		DataSet dts = new DataSet();
		string sqlstr;
		SqlConnection conn;
		SqlDataAdapter daCargaDatos;
		DataTable dtCargaDatos;
		
		sqlstr = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p ";
		if(Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
		{
			sqlstr += " where p.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
		}
		
		sqlstr += " Union";
		sqlstr += " Select -1," +"'"+" All dealers"+"'";
		sqlstr += " Order by 2";
		
		
		conn = new SqlConnection(CNXBEXT);
		daCargaDatos = new SqlDataAdapter(sqlstr, conn);
		dts = new DataSet();
		daCargaDatos.Fill(dts, "Bext");
		dtCargaDatos = dts.Tables["Bext"];
		cmb_Dealer.DataTextField = "RazonSocial";
		cmb_Dealer.DataValueField = "NumeroCliente";
		cmb_Dealer.DataSource = dtCargaDatos.DefaultView;
		// Page.DataBind rebinds every bound control on the page, so each report-link click
		// rebuilds cmb_Dealer's items from this query.
		DataBind();
		
	}
	
	//Reports - Dealers
	internal void VisibleReportesDealers(bool fbVisible)
	{
		// Dealer report set: the ln_Rep2 and ln_Rep3 links, the Bikes At Store and Bikes Sold
		// links, and their images follow fbVisible, while ln_Rep4, ln_Rep5 and ln_BikeStatus take
		// the opposite value, so a call with true hides them. Unlike in Visible_Reportes, ln_Rep3
		// stays enabled in both cases.
		ln_Rep1.Visible = false;
		ln_Rep2.Visible = fbVisible;
		Im_Rep1.Visible = false;
		Im_Rep2.Visible = fbVisible;
		
		ln_Rep3.Text = "Bikes Delivered To Dealer";
		ln_Rep3.Visible = fbVisible;
		ln_Rep3.Enabled = true;
		Im_Rep3.Visible = fbVisible;
		
		ln_Rep4.Visible = !fbVisible;
		Im_Rep4.Visible = !fbVisible;
		ln_Rep5.Visible = !fbVisible;
		Im_Rep5.Visible = !fbVisible;
		ln_BikeStatus.Visible = !fbVisible;
		lnBikesAtStore.Visible = fbVisible;
		lnBikesSold.Visible = fbVisible;
		imBikesAtStore.Visible = fbVisible;
		imBikesSold.Visible = fbVisible;
	}
	
	/// <summary>
	/// Chooses the query by Bt_Reporte's caption through a chain of separate ifs. Each block reads
	/// the user's dealer or client key into sCveUsuario, starts sSentencia from a fixed SELECT, and
	/// appends filters taken from TBVIN, TBFO, cbDealer, cmb_Dealer and cmb_Border. Typed and
	/// selected values have their single quotes doubled before they are quoted into the text.
	/// </summary>
	internal string GeneraSentencia()
	{
		int i;
		SqlConnection MyConnection;
		SqlDataReader myreader;
		// MyGroup records whether any cbDealer box is checked; all blocks share it, and it only
		// ever changes from false to true.
		bool MyGroup=false;
		string result, sSentencia = null, sWhe, sCveUsuario;
		SqlCommand cmd;
		string qry;
		
		// "Bikes In US Warehouse" lists serials in stock with the date received and the days held,
		// where DATEDIFF counts whole days from FLlegada to now; a serial received ten days ago
		// shows 10.
		if (Bt_Reporte.Text.CompareTo("Bikes In US Warehouse") == 0)
		{
			MyGroup = false;
			qry = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @usuario";
			            
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			MyConnection.Open();
			try
			{
				// Only the first matching row is read. The finally block closes the connection
				// even when the query throws, which also ends the open reader.
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["DealerNo"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			// Dealer branch: limits rows to tagged dealers in the user's group and drops ordering
			// dealer '2208'. The NOT EXISTS drops every serial whose ASN has any detail line of
			// Model 2010 or later under ordering dealer '2344'. "Ordering Dealer" shows the name
			// of the client whose order names this serial in pedidocliente, and falls back to the
			// tagged dealer's name.
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				
				sSentencia =
					"SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7)  'Date In Warehouse' FROM existenciaserielote esl " +
					" INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  " +
					" INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " +
					" INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  " +
					" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  " +
					" INNER JOIN Producto p ON esl.producto = p.producto  " +
					" INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  "+
					" INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer " +
					" WHERE esl.cantidad > 0 AND a.orderingdealer <> '2208' "+
					    " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'  "+
					" AND NOT EXISTS (SELECT * FROM asndetalle "+
				        " INNER JOIN ASN ON ASN.añoasn = asndetalle.añoasn " +
				        " AND ASN.folioasn = asndetalle.folioasn " +
				    " WHERE asndetalle.folioasn = ad.folioasn "+
				    " AND  asndetalle.añoasn = ad.añoasn AND ASN.orderingdealer = "+"'"+"2344"+ "'"+
				                     " AND asndetalle.Model >= 2010) ";

			}
				
			else
			{
				// Non-dealer branch: all stock, with no group limit, plus an Invoice Number column
				// taken from the ASN's NumeroDocumento.
				sSentencia = 
					"SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', a.NumeroDocumento 'Invoice Number', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7) 'Date In Warehouse' FROM existenciaserielote esl "+
					" INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo " +
					" INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " +
					" INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " +
					" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " +
					" INNER JOIN Producto p ON esl.producto = p.producto "+
					" INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt "+
					" INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer " +
					" WHERE esl.cantidad > 0 ";
			}
			
			// The VIN and F/O filters match exactly; an empty box adds nothing.
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND ad.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			
			// Builds the IN list from the checked cbDealer items. For checked values 10 and 20,
			// "(" grows to "('10', '20', ", Substring drops the trailing ", " to leave "('10',
			// '20'", and the closing parenthesis is added where the list is used. With nothing
			// checked, Math.Max keeps the length at zero, sWhe becomes empty and MyGroup stays
			// false.
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			// Checked boxes take priority over cmb_Dealer, and the combo is used only when it is
			// not on the -1 row. The dealer is matched against the ordering client's number when
			// an order names the serial, otherwise against a.TaggedDealer. For dealers that lookup
			// also requires the user's group, so a client outside the group falls back to
			// a.TaggedDealer.
			if (MyGroup)
			{
				if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
				{
					sSentencia += 
						" AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie and cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'), a.TaggedDealer) IN "+sWhe+")";
				}
				else
				{
					sSentencia += 
						" AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie ), a.TaggedDealer) IN "+sWhe+")";
				}
				
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
				{
					sSentencia += 
						" AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie and cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'), a.TaggedDealer) = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
				}
				else
				{
					sSentencia += 
						" AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie ), a.TaggedDealer) = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
				}
				
			}
			
			// "Tijuana" limits rows to almacen '2'; any other border value adds nothing.
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND esl.almacen = "+"'"+"2"+"'";
			}
		}
		
		// "Bikes In Transit To US Warehouse" lists ASN lines still 'PENDIENTE' whose ordering
		// dealer is neither '2344' nor '2208', with the planned build date.
		if (Bt_Reporte.Text.CompareTo("Bikes In Transit To US Warehouse") == 0)
		{
			qry = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @usuario";
			
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			MyConnection.Open();
			try
			{
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["DealerNo"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			
			sSentencia =
				"SELECT c.RazonSocial 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', ad.Color 'Color', ad.Serie 'VIN #', ad.Wheel 'Wheel', ad.SecuritySystem 'Security System', ad.FO#'FO#',  CONVERT(char(12), ad.PlannedBuildDate, 7) 'Planned Build Date' FROM ASN a "+
				" INNER JOIN ASNDetalle ad "+
				" ON a.AñoASN = ad.AñoASN "+
				" AND a.FolioASN = ad.FolioASN "+
				" INNER JOIN producto p ON "+
				" ad.producto = p.producto "+
				" INNER JOIN FamiliaPT f ON "+
				" f.Familiapt = p.familiapt "+
				" INNER JOIN cliente c ON "+
				" c.NumeroCliente = a.TaggedDealer "+
				" WHERE a.Status = 'PENDIENTE' AND OrderingDealer NOT IN ('2344', '2208') ";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				sSentencia +=
					" AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			// In this block both the dealer list and the combo match a.orderingdealer directly.
			if (MyGroup)
			{
				sSentencia += " AND a.orderingdealer IN "+sWhe+")";
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				sSentencia += " AND a.orderingdealer = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
			}
			
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND ad.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND ad.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			// For this caption and those below, "Tijuana" adds a.TaggedDealer = '-1' rather than a
			// warehouse test.
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+"-1"+"'";
			}
		}
		
		// "Requested Bikes In Process" lists the same pending web orders as LinkButton4_Click,
		// shown with the import control number, the ordering dealer's name taken from
		// a.OrderingDealer and the tagged dealer's name taken from pe.ClientePedido.
		if (Bt_Reporte.Text.CompareTo("Requested Bikes In Process") == 0)
		{
			qry = "SELECT  c.cliente FROM usuariosweb u "+
				" INNER JOIN cliente c ON "+
				" u.DealerNo = c.NumeroCliente "+
				" WHERE UserId = @usuario";
			
			// @grupo is always supplied as a parameter but appears in the SQL text only for
			// dealers.
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				qry +=" AND c.GrupoUsuarios=@grupo ";
			}
			
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			cmd.Parameters.Add(new SqlParameter("@grupo", sGrupoUsuarios.Text.Trim()));
			MyConnection.Open();
			try
			{
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["cliente"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			sSentencia =
			"SELECT e.NumeroControl 'Import Control', "+
				"(SELECT RazonSocial FROM cliente WHERE NumeroCliente = a.OrderingDealer) 'Ordering Dealer', "+
				"(SELECT RazonSocial FROM cliente WHERE Cliente = pe.ClientePedido) 'Tagged Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), e.FEntrada, 7) 'Date In Warehouse' "+
				" FROM pedido p  " +
				" INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped "+
				" INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  " +
				" INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped " +
				" INNER JOIN producto pr ON dp.producto = pr.producto " +
				" INNER JOIN familiaPT f ON pr.familiapt = f.familiapt " +
				" INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo " +
				" INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  " +
				" INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " +
				" INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  " +
				" INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " +
				" LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente "+
				" WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				sSentencia += " AND Cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			// The dealer test uses a scalar subquery on pe.ClientePedido, which must return at
			// most one row. For dealers it also requires the user's group, so a client outside
			// that group yields NULL and the row fails both IN and =.
			if (MyGroup)
			{
				if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
				{
					sSentencia += " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido AND GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "') IN "+sWhe+")";
				}
				else
				{
					sSentencia += " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido ) IN "+sWhe+")";
				}
				
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
				{
					sSentencia += 
						" AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido AND GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "') = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
				}
				else
				{
					sSentencia += 
						" AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido ) = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
				}
				
			}
			
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND ad.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND ad.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+"-1"+"'";
			}
		}
		
		// "Bikes In Transit To Dealers" lists shipped serials (BikeStatus 3) on exits whose status
		// is not 'CANCELADO'; the Dealership ETA column adds the client's TransitTime to the ship
		// date.
		if (Bt_Reporte.Text.CompareTo("Bikes In Transit To Dealers") == 0)
		{
			qry = "SELECT  c.cliente FROM usuariosweb u "+
				" INNER JOIN cliente c ON "+
				" u.DealerNo = c.NumeroCliente "+
				" WHERE UserId = @usuario ";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				qry +=" AND c.GrupoUsuarios=@grupo ";
			}
			
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			cmd.Parameters.Add(new SqlParameter("@grupo", sGrupoUsuarios.Text.Trim()));
			MyConnection.Open();
			try
			{
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["cliente"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			
			sSentencia =
				"SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7)  'Date Shipped from Mexican Border', CONVERT(char(12), dhd.DateShippedFormMexicanBorder+cl.TransitTime, 7) 'Dealership ETA ' " +
				" FROM salida s  INNER JOIN detallesalida ds ON "+
				" s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON "+
				" esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON "+
				" esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON "+
				" e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON "+
				" ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON "+
				" a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON "+
				" ds.producto = pr.producto  INNER JOIN pedido pe ON "+
				" esl.serie = pe.pedidocliente  INNER JOIN cliente cl ON "+
				" pe.cliente = cl.cliente  INNER JOIN datosexternoshd dhd ON "+
				" dhd.vin = ad.serie  INNER JOIN familiaPT f ON "+
				" pr.familiapt = f.familiapt  WHERE ad.BikeStatus = 3 "+
				" AND s.status <> 'CANCELADO'";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				sSentencia +=" AND cl.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			// In this block both the dealer list and the combo match a.TaggedDealer.
			if (MyGroup)
			{
				sSentencia += " AND a.TaggedDealer IN "+sWhe+")";
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				sSentencia += " AND a.TaggedDealer = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
			}
			
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			// This combo test runs whether or not any box is checked. A combo dealer other than -1
			// is therefore always required in addition to any checked list, and with no box
			// checked the same equality appears twice.
			if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
			}
			
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+"-1"+"'";
			}
		}
		
		if (Bt_Reporte.Text.CompareTo("Bikes Sold") == 0)
		{
			qry = "SELECT  c.cliente FROM usuariosweb u "+
				" INNER JOIN cliente c ON "+
				" u.DealerNo = c.NumeroCliente "+
				" WHERE UserId = @usuario";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				qry +=" AND c.GrupoUsuarios=@grupo ";
			}
			
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			cmd.Parameters.Add(new SqlParameter("@grupo", sGrupoUsuarios.Text.Trim()));
			MyConnection.Open();
			try
			{
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["cliente"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			sSentencia =
				"SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer' " +
				" FROM salida s  INNER JOIN detallesalida ds ON "+
				" s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON "+
				" esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON "+
				" esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON "+
				" e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON "+
				" ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON "+
				" a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON "+
				" ds.producto = pr.producto  INNER JOIN pedido pe ON "+
				" esl.serie = pe.pedidocliente  LEFT OUTER JOIN datosexternoshd dhd ON "+
				" esl.serie = dhd.VIN  INNER JOIN familiaPT f ON "+
				" pr.familiapt = f.familiapt  "+
				" LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente "+
				" WHERE s.status <> 'CANCELADO'";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				sSentencia +=" AND Cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			
			sSentencia +=" AND ad.BikeStatus ";
			
			if (Bt_Reporte.Text.CompareTo("Bikes Delivered To Dealer") == 0)
			{
				sSentencia +=" IN (4, 5) ";
			}
			if (Bt_Reporte.Text.CompareTo("Bikes At Store") == 0)
			{
				sSentencia +=" = 4 ";
			}
			if (Bt_Reporte.Text.CompareTo("Bikes Sold") == 0)
			{
				sSentencia +=" = 5 ";
			}
			
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			if (MyGroup)
			{
				sSentencia += " AND a.OrderingDealer IN "+sWhe+")";
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				sSentencia += " AND a.TaggedDealer = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
			}
			
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+"-1"+"'";
			}
		}
		
		// "Bikes Delivered To Dealer", "Bikes At Store" and "Bikes Sold" list shipped serials on
		// exits not 'CANCELADO', with withdrawal, customs release, receipt and sale dates.
		// datosexternoshd is joined LEFT OUTER, so serials without that data still appear, with
		// blank dates.
		if (Bt_Reporte.Text.CompareTo("Bikes Delivered To Dealer") == 0
		   || Bt_Reporte.Text.CompareTo("Bikes At Store") == 0
		   || Bt_Reporte.Text.CompareTo("Bikes Sold") == 0)
		{
			qry = "SELECT  c.cliente FROM usuariosweb u "+
				" INNER JOIN cliente c ON "+
				" u.DealerNo = c.NumeroCliente "+
				" WHERE UserId = @usuario ";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				qry +=" AND c.GrupoUsuarios=@grupo ";
			}
			
			MyConnection = new SqlConnection(CNXBEXT);
			cmd = new SqlCommand(qry, MyConnection);
			cmd.Parameters.Add(new SqlParameter("@usuario", Session["cve_usuario"].ToString()));
			cmd.Parameters.Add(new SqlParameter("@grupo", sGrupoUsuarios.Text.Trim()));
			MyConnection.Open();
			try
			{
				myreader = cmd.ExecuteReader();
				myreader.Read();
				if (myreader.HasRows)
				{
					sCveUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["cliente"].ToString());
				}
			}
			finally
			{
				MyConnection.Close();
			}
			
			
			sSentencia =
				"SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) 'Warehouse Withdrawal Date', " +
				" CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer' " +
				" FROM salida s  INNER JOIN detallesalida ds ON "+
				" s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON "+
				" esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON "+
				" esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON "+
				" e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON "+
				" ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON "+
				" a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON "+
				" ds.producto = pr.producto  INNER JOIN pedido pe ON "+
				" esl.serie = pe.pedidocliente  LEFT OUTER JOIN datosexternoshd dhd ON "+
				" esl.serie = dhd.VIN  INNER JOIN familiaPT f ON "+
				" pr.familiapt = f.familiapt " +
				" LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente "+
				" WHERE s.status <> 'CANCELADO'";
			
			if (Session["perfil_usuario"].ToString().CompareTo("dealer") == 0)
			{
				sSentencia +=" AND Cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
			}
			
			// The caption picks the status test: "Bikes Delivered To Dealer" gives IN (4, 5),
			// "Bikes At Store" gives = 4 and "Bikes Sold" gives = 5. Exactly one of these matches
			// inside this block, which keeps the appended SQL complete.
			sSentencia +=" AND ad.BikeStatus ";
			
			if (Bt_Reporte.Text.CompareTo("Bikes Delivered To Dealer") == 0)
			{
				sSentencia +=" IN (4, 5) ";
			}
			if (Bt_Reporte.Text.CompareTo("Bikes At Store") == 0)
			{
				sSentencia +=" = 4 ";
			}
			if (Bt_Reporte.Text.CompareTo("Bikes Sold") == 0)
			{
				sSentencia +=" = 5 ";
			}
			
			sWhe = "(";
			for (i=0;i<=cbDealer.Items.Count-1;i++)
			{
				if (cbDealer.Items[i].Selected)
				{
					MyGroup = true;
					sWhe += "'"+cbDealer.Items[i].Value.ToString().Replace("'", "''")+"', ";
				}
			}  
			sWhe = sWhe.Substring(0, Math.Max(sWhe.Length-2, 0));
			// Checked boxes match a.OrderingDealer, while the combo matches a.TaggedDealer.
			if (MyGroup)
			{
				sSentencia += " AND a.OrderingDealer IN "+sWhe+")";
			}
			else if (cmb_Dealer.SelectedValue.CompareTo("-1")!= 0)
			{
				sSentencia += " AND a.TaggedDealer = "+"'"+cmb_Dealer.SelectedValue.Replace("'", "''")+"'";
			}
			
			if(TBVIN.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.serie = "+"'"+TBVIN.Text.Replace("'", "''")+"'";
			}
			if(TBFO.Text.CompareTo("") != 0)
			{
				sSentencia += " AND esl.FO# = "+"'"+TBFO.Text.Replace("'", "''")+"'";
			}
			if (cmb_Border.SelectedValue.CompareTo("Tijuana")== 0)
			{
				sSentencia +=" AND a.TaggedDealer = "+"'"+"-1"+"'";
			}
		}
		
		
		// sSentencia starts as null, so a caption that matches no block returns null.
		result = sSentencia;
		return result;
	}
	/// <summary>
	/// Looks up UserId and Password as SQL parameters and reads the first matching row. When a row
	/// is found, the trimmed id, name, profile and group, plus the given password, go into Session,
	/// and the group also goes into sGrupoUsuarios.Text; Session.Add replaces any earlier values.
	/// The group text is cleared first, so a failed lookup leaves it empty.
	/// </summary>
	internal bool ValidaUsuario(string AUser, string APass)
	{
		sGrupoUsuarios.Text = "";
		SqlDataReader myreader;
		SqlConnection MyConnection;
		SqlCommand cmd;
		bool result;
		string sUsuario, sNombre = "", sPerfil;
		//Conexion
		string source = CNXBEXT;
		//Query
		string qry = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @usuario and Password = @password";
		
		MyConnection = new SqlConnection(source);
		cmd = new SqlCommand(qry, MyConnection);
		cmd.Parameters.Add(new SqlParameter("@usuario", AUser));
		cmd.Parameters.Add(new SqlParameter("@password", APass));
		MyConnection.Open();
		
		try
		{
			myreader = cmd.ExecuteReader();
			myreader.Read();
			if (myreader.HasRows)
			{
				// Values are trimmed so that later exact comparisons such as CompareTo("dealer")
				// match.
				sUsuario = Borland.Vcl.Units.SysUtils.Trim(myreader["cve_usuario"].ToString());
				sNombre = Borland.Vcl.Units.SysUtils.Trim(myreader["nombre"].ToString());
				sPerfil = Borland.Vcl.Units.SysUtils.Trim(myreader["Perfil"].ToString());
				sGrupoUsuarios.Text = Borland.Vcl.Units.SysUtils.Trim(myreader["GrupoUsuarios"].ToString());
				Session.Add("cve_usuario", sUsuario);
				Session.Add("nombre_usuario", sNombre);
				Session.Add("perfil_usuario", sPerfil);
				Session.Add("password_usuario",APass);
				sPerfil = Session["perfil_usuario"].ToString();
				Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
				
			}
			// sNombre starts as "" and changes only when a row is read, so no row gives false. A
			// matching user with a blank Nombre also gives false, even though Session has already
			// been filled.
			result = sNombre.CompareTo("") != 0;
		}
		finally
		{
			MyConnection.Close();
		}
		return result;
	}
	/// <summary>
	/// Rebuilds the menu from Session on a first request. Without cve_usuario the sign-in fields
	/// are shown; otherwise the user label and buttons are shown and the links are set for each of
	/// the same seven profile names.
	/// </summary>
	internal void ValidaSesion()
	{
		if (Session["cve_usuario"] == null)
		{
			Visible_Acceso(true);
		}
		else
		{
			string sPerfil;
			// ValidaUsuario writes perfil_usuario together with cve_usuario, so the profile is
			// present whenever the check above passes.
			sPerfil = (string)(Session["perfil_usuario"].ToString());
			lblUser.Visible = true;
			lblUser1.Visible = true;
			lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));
			btChangePassword.Visible = true;
			btMail.Visible = true;
			if (sPerfil.CompareTo("administrator") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =true;
				lnSelling.Enabled =true;
				lnAdmon.Enabled=false;
				lnSwap.Enabled =true;
			}
			if (sPerfil.CompareTo("dealer") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =false;
				lnSelling.Enabled =true;
				lnAdmon.Enabled=false;
				lnSwap.Enabled =true;
			}
			if (sPerfil.CompareTo("hdm") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =true;
				lnStatus.Enabled =false;
				lnReporting.Enabled =true;
				lnShipment.Enabled =false;
				lnSelling.Enabled =true;
				lnAdmon.Enabled=false;
				lnSwap.Enabled =true;
			}
			if (sPerfil.CompareTo("hdmc") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =false;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=true;
			}
			if (sPerfil.CompareTo("3pl") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =true;
				LinkButton2.Enabled =true;
				lnDealers.Enabled =true;
				lnStatus.Enabled =true;
				lnReporting.Enabled =true;
				lnShipment.Enabled =true;
				lnSelling.Enabled =true;
				lnSwap.Enabled =true;
				lnAdmon.Enabled=false;
			}
			if (sPerfil.CompareTo("asp") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =false;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =false;
				lnSelling.Enabled =false;
				lnSwap.Enabled =false;
				lnAdmon.Enabled=false;
			}
			if (sPerfil.CompareTo("operator") == 0)
			{
				Visible_Acceso(false);
				ln_Consulta.Enabled =false;
				LinkButton2.Enabled =false;
				lnDealers.Enabled =false;
				lnStatus.Enabled =false;
				lnReporting.Enabled =false;
				lnShipment.Enabled =true;
				lnSelling.Enabled =false;
				lnSwap.Enabled =false;
				lnAdmon.Enabled=false;
			}
		}
	}
	
	/// <summary>
	/// Returns true when at least one ASNDetalle row has the given serial, matched exactly through
	/// a parameter; only whether a row exists matters, not its contents.
	/// </summary>
	internal bool ExisteVIN(string AVIN)
	{
		SqlConnection MyConnection;
		SqlDataReader myreader;
		SqlCommand cmd;
		bool result;
		string qry;
		qry = "SELECT * FROM ASNDetalle WHERE serie = @serie";
		
		MyConnection = new SqlConnection(CNXBEXT);
		cmd = new SqlCommand(qry, MyConnection);
		cmd.Parameters.Add(new SqlParameter("@serie", AVIN));
		MyConnection.Open();
		
		try
		{
			myreader = cmd.ExecuteReader();
			myreader.Read();
			if (myreader.HasRows)
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		finally
		{
			MyConnection.Close();
		}
		return result;
	}
	}
}
