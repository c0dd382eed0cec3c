/*
 * Runs the main menu page of a web site that tracks motorcycles from ASN receipt through warehouse
 * stock, shipment and sale to dealers. The page signs users in against the UsuariosWeb table and
 * turns menu links on or off from the profile string kept in session. It builds report SQL and
 * hands it, with a title and sort settings, to other pages through session keys before calling
 * Server.Transfer. Page_Load runs on every request before any click handler and re-checks the
 * stored credentials, so sGrupoUsuarios.Text again holds the user's group when the handlers splice
 * it into dealer queries. Report links copy their caption into Bt_Reporte.Text, and
 * GeneraSentencia later chooses its statement from that caption.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using FlexCel.XlsAdapter;
using FlexCel.Core;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Borland.Vcl;

namespace WebForm1Motos
{
  [Borland.Delphi.TUnitName("WebForm1Motos")]
  public class TWebForm1 : System.Web.UI.Page
  {
        /// <summary>
        /// Connection string used by every database call in this class, and copied into
        /// Session["Cx"] on each load. It is assembled once per application domain, when the type
        /// is first used, from the UsuarioBD, ServidorBD and PasswordBD app settings, with the
        /// catalog fixed to Cydevex.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
    public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
    public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";
    protected LinkButton logout;
    protected LinkButton login;
    protected LinkButton LinkButton1;
    protected LinkButton ln_Consulta;
    protected TextBox Ed_Login;
    protected LinkButton ln_Pass;
    protected TextBox Ed_Pass;
    protected LinkButton ln_Go;
    protected Panel Pa_Filtro;
    protected Image Im_Rep1;
    protected LinkButton ln_Rep1;
    protected Image Im_Rep2;
    protected LinkButton ln_Rep2;
    protected Image Im_Rep3;
    protected LinkButton ln_Rep3;
    protected Image Im_Rep4;
    protected LinkButton ln_Rep4;
    protected Panel panel1;
    protected Button Bt_Reporte;
    protected LinkButton LinkButton2;
    protected Panel Panel2;
    protected Panel Panel3;
    protected LinkButton lnStatus;
    protected LinkButton LinkButton5;
    protected Panel Panel4;
    protected Panel Panel5;
    protected Panel Panel6;
    protected LinkButton lnReporting;
    protected Panel Panel7;
    protected Panel Panel8;
    protected DropDownList cmb_Dealer;
    protected Panel Panel9;
    protected Panel Panel10;
    protected Panel Panel11;
    protected DropDownList cmb_Border;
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
    protected Label Label1;
    protected Panel Panel22;
    protected Panel Panel23;
    protected Panel Panel24;
    protected Panel Panel25;
    protected Panel Panel26;
    protected Panel Panel27;
    protected Panel Panel28;
    protected Panel Panel29;
    protected Panel Panel30;
    protected Panel Panel31;
    protected Panel Panel32;
    protected TextBox TBVIN;
    protected TextBox TBFO;
    protected LinkButton lnDealers;
    protected Button btExcel;
    protected LinkButton lnShipment;
    protected Panel Panel33;
    protected Panel Panel34;
    protected Label lblUser;
    protected Label lblUser1;
    protected Image Image1;
    protected LinkButton LinkButton3;
    protected Image Im_Rep5;
    protected LinkButton ln_Rep5;
    protected Image Im_Rep6;
    protected LinkButton ln_BikeStatus;
    protected CheckBoxList cbDealer;
    protected Panel Panel35;
    protected LinkButton lnSelling;
    protected Image imBikesAtStore;
    protected Image imBikesSold;
    protected LinkButton lnBikesAtStore;
    protected LinkButton lnBikesSold;
    protected LinkButton btChangePassword;
    protected LinkButton lnAdmon;
    protected LinkButton lnSwap;
    protected Button Button1;
    protected LinkButton btMail;
    /// <summary>
    /// Its Text carries the signed-in user's GrupoUsuarios value. ValidaUsuario clears it and then
    /// fills it from the database, and every dealer-profile query in this class inserts it into a
    /// quoted WHERE condition, so it must be filled before those queries are built.
    /// </summary>
    protected LinkButton sGrupoUsuarios;
    protected LinkButton s;
    protected Label Label2;
    internal bool EsDealer;
    public string sGrupoUsuarios1;
    
    #region Web Form Designer generated code
    /// <summary>
    /// InitializeComponent attaches every control event and the Load handler before base.OnInit
    /// raises Init, so Page_Load and the click handlers are in place for the rest of the lifecycle.
    /// Several handler names do not match their controls: ln_Consulta runs LinkButton2_Click,
    /// LinkButton2 runs LinkButton2_Click1, lnStatus runs LinkButton4_Click, lnBikesAtStore runs
    /// LinkButton4_Click2 and lnSelling runs LinkButton4_Click1.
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
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.login.Click += new System.EventHandler(this.login_Click);
      this.Ed_Login.TextChanged += new System.EventHandler(this.Ed_Login_TextChanged);
      this.ln_Rep1.Click += new System.EventHandler(this.ln_Rep1_Click);
      this.ln_Rep2.Click += new System.EventHandler(this.ln_Rep2_Click);
      this.ln_Rep3.Click += new System.EventHandler(this.ln_Rep3_Click);
      this.ln_Rep4.Click += new System.EventHandler(this.ln_Rep4_Click);
      this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
      this.ln_Go.Click += new System.EventHandler(this.ln_Go_Click);
      this.logout.Click += new System.EventHandler(this.logout_Click1);
      this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
      this.ln_Consulta.Click += new System.EventHandler(this.LinkButton2_Click);
      this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click1);
      this.lnStatus.Click += new System.EventHandler(this.LinkButton4_Click);
      this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
      this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
      this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
      this.ln_Rep5.Click += new System.EventHandler(this.ln_Rep5_Click);
      this.lnBikesAtStore.Click += new System.EventHandler(this.LinkButton4_Click2);
      this.lnBikesSold.Click += new System.EventHandler(this.lnBikesSold_Click);
      this.ln_BikeStatus.Click += new System.EventHandler(this.ln_BikeStatus_Click);
      this.cbDealer.SelectedIndexChanged += new System.EventHandler(this.cbDealer_SelectedIndexChanged);
      this.lnSelling.Click += new System.EventHandler(this.LinkButton4_Click1);
      this.btChangePassword.Click += new System.EventHandler(this.LinkButton4_Click3);
      this.lnAdmon.Click += new System.EventHandler(this.LinkButton4_Click4);
      this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
      this.btMail.Click += new System.EventHandler(this.lbMail_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion

    /// <summary>
    /// Click handler of login. Visible_Acceso(true) empties both login boxes and hides the user
    /// label, change-password and mail links.
    /// </summary>
    void login_Click(object sender, System.EventArgs e)
    {
        Visible_Acceso(true);
          // The main menu links stay disabled until ln_Go_Click sets them from a successful
          // sign-in.
          ln_Consulta.Enabled = false;
          LinkButton2.Enabled = false;
          lnDealers.Enabled = false;
          lnStatus.Enabled = false;
          lnReporting.Enabled = false;
          lnShipment.Enabled = false;

    }


    /// <summary>
    /// Click handler of ln_Go. When ValidaUsuario succeeds, it has already stored perfil_usuario
    /// and nombre_usuario in session, and this method reads them to decide which menu links are
    /// enabled. ValidaSesion sets the menu again for the same profiles on a first load, and its
    /// flags differ in places. For example, the dealer profile gets ln_Consulta enabled and
    /// LinkButton2 disabled there, but the reverse here, so check both tables when changing a
    /// profile's menu.
    /// </summary>
    void ln_Go_Click(object sender, System.EventArgs e)
    {
     string S;
     if (ValidaUsuario(Ed_Login.Text,Ed_Pass.Text) )
     {
      // perfil_usuario is read from session rather than returned, so it must be stored by
      // ValidaUsuario before this line runs.
      S = Session["perfil_usuario"].ToString();
      // Each profile is tested by its own if, not an else chain. Every block whose rt call yields
      // 0 applies its flags, and a later block overrides an earlier one. A profile that reaches no
      // block leaves the links as they were.
      if (Borland.Delphi.Units.System.rt(S,"administrator") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = true;
       lnDealers.Enabled = true;
       lnStatus.Enabled = true;
       lnReporting.Enabled = true;
       lnShipment.Enabled = true;
       lnSelling.Enabled = true;
       lnSwap.Enabled = true;
       lnAdmon.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(S,"dealer") == 0)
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
      if (Borland.Delphi.Units.System.rt(S,"dealerRequest") == 0)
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
      if (Borland.Delphi.Units.System.rt(S,"hdm") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = false;
       lnDealers.Enabled = true;
       lnStatus.Enabled = false;
       lnReporting.Enabled = true;
       lnShipment.Enabled = false;
       lnSelling.Enabled = false;
       lnSwap.Enabled = false;
       lnAdmon.Enabled = false;
      }
      if (Borland.Delphi.Units.System.rt(S,"hdmc") == 0)
      {
       Visible_Acceso(false);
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
      if (Borland.Delphi.Units.System.rt(S,"3pl") == 0)
      {
       Visible_Acceso(false);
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
      // The asp profile ends with every menu link disabled.
      if (Borland.Delphi.Units.System.rt(S,"asp") == 0)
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
      // Unlike the other profile blocks, this one does not call Visible_Acceso, so the login boxes
      // keep their text. Only lnShipment is enabled.
      if (Borland.Delphi.Units.System.rt(S,"operator") == 0)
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
      // These lines run for every successful sign-in, whatever the profile. string.Format turns a
      // missing nombre_usuario into an empty string before Trim.
      lblUser.Visible = true;
      lblUser1.Visible = true;
      lblUser.Text = (SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"])));
      btChangePassword.Visible = true;
      btMail.Visible = true;
     }
     else
     {
      // A failed sign-in only empties the two boxes. Menu flags and labels keep their current
      // state.
      Ed_Login.Text = "";
      Ed_Pass.Text = "";
     }
    }

    void logout_Click(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Click handler of ln_Consulta. Dealer and dealerRequest profiles get the reduced menu of
    /// VisibleReportesDealers, and every other profile gets the full one of Visible_Reportes.
    /// Session["perfil_usuario"] must be present, because calling ToString on a missing entry
    /// throws NullReferenceException. The same holds for every handler below that reads it.
    /// </summary>
    void LinkButton2_Click(object sender, System.EventArgs e)
    {
     if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
     {
      // SortDir is stored with a leading space. Session.Add replaces any value already held under
      // a key, so each click overwrites the previous setting.
      Session.Add("SortDir"," DESC");
      VisibleReportesDealers(true);
     }
     else
     {
      Session.Add("SortDir"," DESC");
      Visible_Reportes(true);
     }
    }

    /// <summary>
    /// Shared pattern of the report links. It enables the F/O, dealer and border filters and
    /// reloads the dealer list for the current profile. It then shows the filter panel and copies
    /// this link's caption into Bt_Reporte.Text, which Bt_Reporte_Click and GeneraSentencia later
    /// use to choose the report.
    /// </summary>
    void ln_Rep1_Click(object sender, System.EventArgs e)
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
    /// Click handler of logout. It resets the menu and filter controls, then Session.Clear drops
    /// every key and Session.Abandon ends the session. Server.Transfer ends this request's
    /// processing, so any statement placed after it never runs.
    /// </summary>
    void logout_Click1(object sender, System.EventArgs e)
    {
     Visible_Acceso(false);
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
     Session.Clear();
     Session.Abandon();
     Server.Transfer("Inicio4.aspx");
    }

    /// <summary>
    /// Click handler of LinkButton1. The acounting profile goes to WebForm10PAM.aspx, and any other
    /// profile goes to WebForm1PAM.aspx.
    /// </summary>
    void LinkButton1_Click(object sender, System.EventArgs e)
    {
     string S;
     S = Session["perfil_usuario"].ToString();
     if (Borland.Delphi.Units.System.rt(S,"acounting") == 0)
     {
      Server.Transfer("WebForm10PAM.aspx");
     }
     else
     {
      Server.Transfer("WebForm1PAM.aspx");
     }
    }

    /// <summary>
    /// Click handler of LinkButton2. It hands WebForm4.aspx a fixed statement together with Titulo,
    /// which is whatever caption Bt_Reporte currently has, and with CampoLink and SortDir. The
    /// statement lists in-stock units (cantidad &gt; 0) of ordering dealer '2344' whose serial is
    /// in a fixed list. NOT EXISTS leaves out any unit with a row in apartadopt.
    /// </summary>
    void LinkButton2_Click1(object sender, System.EventArgs e)
    {
     Session.Add("Titulo",Bt_Reporte.Text);
     Session.Add("Sentencia",@"SELECT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FLlegada, 7) DateInWarehouse  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )  WHERE esl.cantidad > 0 AND a.orderingdealer = '2344' AND ad.serie IN ('5HD1FC4A5BB633616', '5HD1GX4A1BC312705', '5HD4CR2A8AC416761', '5HD1CZ3A1AC418580', '5HD1CZ3A2AC421245', '5HD1CZ3A8AC426627', '5HD1CZ3A9AC426152', '5HD1PR8C1AB951565', '5HD1GP4A8AC306768', '5HD1GP4A4AC309635', '5HD1GP4A5AC309076', '5HD1GY4A6AC307178', '5HD1GY4A0AC307001', '5HD1KH4A2AB618479', '5HD1KH4A8AB622875', '5HD1KH4A8AB608264', '5HD1KH4A8AB614078', '5HD1KH4A6AB623328', '5HD1FF4A1AB614190', '5HD1KB4A8AB617138', '5HD1JL5A5AB017779', '5HD4CR2A6AC419125', '5HD1JK5A0AB017750', '5HD1JK5AXAB013124', '5HD1JL5A4AB014727', '5HD1JM5A7AB017112', '5HD1JK5AXAB017304', '5HD4CR2A8AC418929', '5HD4CR2A1AC418772', '5HD4CR2A3AC418451', '5HD4CR2A2AC417274', '5HD4CR2A4AC418846', '5HD4CR2A1AC419176', '5HD4CR2A1AC418531', '5HD4CR2A0AC420335', '5HD4CR2AXAC418690', '5HD4CR2A9AC419037', '5HD4CR2A5AC418614', '5HD4CR2A1AC419260', '5HD1FB4A8AB623476', '5HD1FB4A1AB613484', '5HD1FB4A9AB623969', '5HD4CR2A2AC425505', '5HD1CZ3A8AC428040', '5HD1CZ3A8AC427308', '5HD1JM5119Y070252', '5HD1JM5A3AB015132', '5HD1LD6A4AC408110', '5HD1LD6A6AC404690', '5HD1LD6AXAC404899', '5HD1LD6AXAC406426', '5HD1LD6AXAC405745', '5HD1LD6A4AC406938', '5HD1LD6A5AC402316', '5HD1LD6A0AC407939', '5HD1LD6A9AC408247', '5HD1LD6A4AC404557', '5HD1LD6A3AC403643', '5HD1LD6A0AC405348', '5HD1LD6A9AC408006', '5HD1LD6A6AC408223', '5HD1LD6A8AC404206', '5HD1LD6A4AC408849', '5HD1LA6A6AC405420', '5HD1LA6A1AC415658', '5HD1LD6A9AC403386', '5HD1LA6A0AC408071', '5HD1LA6AXAC407882', '5HD1LA6A3AC407514', '5HD1CZ3A9AC406581', '5HD1LA6A7AC404437', '5HD1LA6A4AC407442', '5HD1KH4A5AB605340', '5HD1LA6149K456951', '5HD1KH4A1AB604797', '5HD1JM5179Y062771', '5HD1GP4A5AC305335', '5HD1KH4A3AB607040', '5HD1GP4A3AC305737', '5HD1GP4A3AC305902', '5HD1JM5159Y066043', '5HD1KH4A8AB614033', '5HD1JM5129Y066761', '5HD1JM5179Y065900', '5HD1FB4A3AB603345', '5HD1FB4A1AB603571', '5HD1FB4A0AB602623', '5HD1FB4A8AB602207', '5HD1FB4A5AB610863', '5HD1FB4A4AB602575', '5HD1FB4A3AB601966', '5HD1KH4A7AB606876', '5HD1JM5A7AB027185', '5HD1JD5A5AB010191', '5HD1GP4A1AC306191', '5HD1GP4A6AC306591', '5HD1GP4A6AC305537', '5HD1GP4A7AC305918', '5HD1GP4A9AC306357', '5HD1GP4AXAC305475', '5HD1GY4A6AC306547', '5HD1KH4A6AB613365', '5HD1KH4A9AB617152', '5HD1KH4A5AB608559', '5HD1KH4AXAB617001', '5HD1KH4A4AB623859', '5HD1KH4A6AB634846', '5HD1KB4A7AB618071', '5HD1KH4A1AB613984', '5HD1KH4A3AB614540', '5HD1FF4A8AB615952', '5HD1GY4A9AC300242', '5HD1KH4AXAB604541', '5HD1FB4A1AB600637', '5HD1GY4A8AC300121', '5HD1KH4A0AB600157', '5HD1KH4A6AB605914', '5HD1FR4AXAB600287', '5HD1FF4A9AB602899', '5HD1FR4A6AB602313', '5HD1LA6189K450327', '5HD1LA6149K458053', '5HD1LA6119K445650', '5HD1JK5A0AB017005', '5HD1LA6129K446192', '5HD1LA61X9K444884', '5HD1KH4AXAB605575', '5HD1JM5A2AB014912', '5HD1FR4A8AB602670', '5HD1LA6A1AC400769', '5HD1KH4A8AB616073', '5HD1LA6119K456566', '5HD1LA6109K455361', '5HD1LA6179K455521', '5HD1LA6A8AC405452', '5HD1KH4A4AB607029', '5HD1JJ5149Y045442', '5HD1LA6A9AC401457', '5HD1KH4A3AB608723', '5HD1JJ5129Y042751', '5HD1PR81X9Y950695', '5HD1JK5A1AB012752', '5HD1JJ5139Y039552', '5HD1JJ5199Y052600', '5HD1JK5A4AB016102', '5HD1KH4A1AB606727', '5HD1PR8129Y950738', '5HD1CZ3A2AC418961', '5HD1KEMA2AB672248', '5HD1JL5A1AB041982', '5HD1CZ3A5AC433440', '5HD1KEMA2AB667728', '5HD1FB4A9AB623129', '5HD1CT3AXAC432605', '5HD1CX3A4AC434714', '5HD1CZ3A5AC435236', '5HD1KEMA3AB645012', '5HD1PR8C9AB955587', '5HD1PR8139Y950733', '5HD4LE2AXAC435126', '5HD4LE2A0AC434664', '5HD4CR2A5AC417219', '5HD4LE2A2AC418823', '5HD1HHHA3AC802140', '5HD1CZ3A8AC426627', '5HD1JN5A5AB041995', '5HD1GY4A3AC307123', '5HD1FR4A4AB615304', '5HD1FB4A8AB601252', '5HD1FB4A2AB616281', '5HD1CT3A7AC417995', '5HD1MAMAXAB855545', '5HD1KEMA2AB668846', '5HD1HPHA3AC800348', '5HD1LD6A8AC407753', '5HD1KEMA9AB642440', '5HD1BX5A0AB017841', '5HD1GP4A9AC306293', '5HD1GP4A6AC306414', '5HD1FF4A8AB616146', '5HD1FC4A6AB615981', '5HD1KB4A5AB616593', '5HD1JK5AXAB012765', '5HD1JK5AXAB016296', '5HD1LA6A9AC401667', '5HD1KH4AXAB606497', '5HD1KH4AXAB609075', '5HD1JM5A5AB014578', '5HD1LC3B5AC426199', '5HD1JM5AXAB021560', '5HD1KB4A8AB617138', '5HD1FB4A8AB623476', '5HD1FB4A3AB603345', '5HD1FB4A1AB600637', '5HD1FC4A3AB605165', '5HD1FB4A9AB614821', '5HD1KEMA9AB642440', '5HD1CZ3A9AC416138', '5HD1PR8C1AB950061', '5HD1JM5A9AB012770')");
     // CampoLink names the result column that holds the serial, using the same "VIN #" text as the
     // other report statements.
     Session.Add("CampoLink","VIN #");
     Session.Add("SortDir"," DESC");
     Server.Transfer("WebForm4.aspx");
    }

    /// <summary>
    /// Same pattern as ln_Rep1_Click. ln_Rep3's caption is rewritten by Visible_Reportes and by
    /// VisibleReportesDealers. This link therefore gives the Requested Bikes In Process report or
    /// the Bikes Delivered To Dealer report, depending on which of the two menus was shown last.
    /// </summary>
    void ln_Rep3_Click(object sender, System.EventArgs e)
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
    /// Same pattern as ln_Rep1_Click, using ln_Rep2's caption.
    /// </summary>
    void ln_Rep2_Click(object sender, System.EventArgs e)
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
    /// Click handler of Bt_Reporte. The Bike Status branch opens the detail page for one VIN, and
    /// only for administrator and hdmc profiles. Any other caption builds a statement with
    /// GeneraSentencia and sends it, with Titulo and CampoLink, to WebForm5.aspx for dealer
    /// profiles or GridResultados.aspx for everyone else.
    /// </summary>
    void Bt_Reporte_Click(object sender, System.EventArgs e)
    {
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bike Status") == 0)
     {
            if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "administrator") == 0 || Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "hdmc") == 0)
            {
                // ExisteVIN looks the typed serial up in ASNDetalle. An unknown VIN just empties
                // the box, and the page stays where it is.
                if (ExisteVIN(TBVIN.Text))
          {
              // DetalleBike.aspx receives the serial under the Serie key.
              Session.Add("Serie",TBVIN.Text);
              Server.Transfer("DetalleBike.aspx");
          }
                else
          {
              TBVIN.Text = "";
              return;
          }
         }
            // Profiles other than administrator and hdmc reach this return, so for them the Bike
            // Status caption does nothing.
            return;
        }
     Session.Add("Titulo",Bt_Reporte.Text);
     // GeneraSentencia returns null when the caption reaches none of its blocks, and that null is
     // what gets stored as Sentencia.
     Session.Add("Sentencia",GeneraSentencia());
     Session.Add("CampoLink","VIN #");
        // The target grid depends only on the profile. Both pages receive the same three session
        // keys set just above.
        if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0 || Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0)
        {
            Server.Transfer("WebForm5.aspx");
        }
        else
        {
            Server.Transfer("GridResultados.aspx");
        }
    }

    /// <summary>
    /// Same pattern as ln_Rep1_Click, using ln_Rep4's caption.
    /// </summary>
    void ln_Rep4_Click(object sender, System.EventArgs e)
    {
     TBFO.Enabled = true;
     cmb_Dealer.Enabled = true;
     cmb_Border.Enabled = true;
     LlenaComboCliente();
     Pa_Filtro.Visible = true;
     Bt_Reporte.Visible = true;
     Bt_Reporte.Text = ln_Rep4.Text;
    }

    /// <summary>
    /// Click handler of lnStatus. It lists pending web orders (origen 'W', Status 'PENDIENTE') with
    /// their reserved stock unit and ASN data. It adds an Approved text from scaneado: 'N' gives
    /// Pending Approved and 'S' gives Approved, while any other value gives NULL because the CASE
    /// has no ELSE. The list is passed to ApproveRequest.aspx.
    /// </summary>
    void LinkButton4_Click(object sender, System.EventArgs e)
    {
     string S;
     S = @"SELECT (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer',  f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', p.Empresa, p.Pedido, p.AñoPed, Approved = CASE pe.scaneado WHEN 'N' THEN 'Pending Approved' WHEN 'S' THEN 'Approved' END  FROM pedido p  INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped  INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped  INNER JOIN producto pr ON dp.producto = pr.producto  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
     if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0 || Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0)
         {
             // Dealer profiles only see orders whose ASN ordering dealer belongs to their own
             // customer group. Because the group test runs on the LEFT OUTER JOINed Cliente, units
             // whose dealer has no Cliente row also drop out for them.
             S = S+" AND Cliente.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
         }
     Session.Add("Sentencia",S);
     Session.Add("SortDir"," DESC");
     Server.Transfer("ApproveRequest.aspx");
    }

    /// <summary>
    /// Click handler of lnDealers. Dealer profiles go straight to ReceiveMotosDealer.aspx, and
    /// other profiles get the dealer report menu on this page.
    /// </summary>
    void lnDealers_Click(object sender, System.EventArgs e)
    {
     if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
     {
      Server.Transfer("ReceiveMotosDealer.aspx");
     }
     else
     {
      Session.Add("SortDir"," DESC");
      VisibleReportesDealers(true);
     }
    }

    void lnReporting_Click(object sender, System.EventArgs e)
    {
     Server.Transfer("Reporteador.aspx");
    }

    void lnShipment_Click(object sender, System.EventArgs e)
    {
     Server.Transfer("ShipmentInformation.aspx");
    }

    /// <summary>
    /// Same pattern as ln_Rep1_Click, using ln_Rep5's caption.
    /// </summary>
    void ln_Rep5_Click(object sender, System.EventArgs e)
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
    /// The Bike Status link needs only the VIN box. The F/O, dealer and border filters are disabled
    /// and the dealer list is not reloaded, because Bt_Reporte_Click handles this caption itself
    /// instead of calling GeneraSentencia.
    /// </summary>
    void ln_BikeStatus_Click(object sender, System.EventArgs e)
    {
     TBFO.Enabled = false;
     cmb_Dealer.Enabled = false;
     cmb_Border.Enabled = false;
     Pa_Filtro.Visible = true;
     Bt_Reporte.Visible = true;
     Bt_Reporte.Text = ln_BikeStatus.Text;
    }

    void cbDealer_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Click handler of lnSelling.
    /// </summary>
    void LinkButton4_Click1(object sender, System.EventArgs e)
    {
     Server.Transfer("Selling.aspx");
    }

    /// <summary>
    /// Click handler of lnBikesAtStore. It follows the ln_Rep1_Click pattern, so its caption
    /// selects a BikeStatus 4 statement in GeneraSentencia.
    /// </summary>
    void LinkButton4_Click2(object sender, System.EventArgs e)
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
    /// Same pattern. Its caption selects the BikeStatus 5 statement in GeneraSentencia.
    /// </summary>
    void lnBikesSold_Click(object sender, System.EventArgs e)
    {
     TBFO.Enabled = true;
     cmb_Dealer.Enabled = true;
     cmb_Border.Enabled = true;
     LlenaComboCliente();
     Pa_Filtro.Visible = true;
     Bt_Reporte.Visible = true;
     Bt_Reporte.Text = lnBikesSold.Text;
    }

    /// <summary>
    /// Click handler of btChangePassword.
    /// </summary>
    void LinkButton4_Click3(object sender, System.EventArgs e)
    {
     Server.Transfer("ChangePassword.aspx");
    }

    /// <summary>
    /// Click handler of lnAdmon.
    /// </summary>
    void LinkButton4_Click4(object sender, System.EventArgs e)
    {
     Server.Transfer("UserAdmon.aspx");
    }

    /// <summary>
    /// Click handler of lnSwap. Only the hdmc profile is sent to ProgramaImportacion.aspx, and for
    /// any other profile the click has no effect.
    /// </summary>
    void lnSwap_Click(object sender, System.EventArgs e)
    {
     if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"hdmc") == 0)
     {
      Server.Transfer("ProgramaImportacion.aspx");
     }

    }

    void Button2_Click(object sender, System.EventArgs e)
    {
     Server.Transfer("MailSugerencias.aspx");
    }

    /// <summary>
    /// Click handler of btMail.
    /// </summary>
    void lbMail_Click(object sender, System.EventArgs e)
    {
     Server.Transfer("MailSugerencias.aspx");
    }

    void Ed_Login_TextChanged(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Page_Load runs on every request, postbacks included, and always before the click handlers.
    /// It first stores the connection string as Cx. When a password is in session, it repeats
    /// ValidaUsuario with the stored id and password, which refreshes the session keys and refills
    /// sGrupoUsuarios.Text. If those credentials no longer match, the group text is left empty and
    /// the old session keys stay.
    /// </summary>
    void Page_Load(object sender, System.EventArgs e)
    {
     Session.Add("Cx",CNXBEXT);
     // cve_usuario is expected whenever password_usuario is present, since ValidaUsuario adds both
     // in the same step.
     if (Session["password_usuario"] != null)
        ValidaUsuario(Session["cve_usuario"].ToString(),Session["password_usuario"].ToString());
     // The menu is set up only on the first, non-postback load. Postbacks keep the control state
     // the page already carries.
     if (!IsPostBack)
     {
        ValidaSesion();
     }
    }

    /// <summary>
    /// Shows or hides the full report menu. ln_Rep1 and its image stay hidden whatever the
    /// argument.
    /// </summary>
    internal void Visible_Reportes(bool fbVisible)
    {
     ln_Rep1.Visible = false;
     ln_Rep2.Visible = fbVisible;
     ln_Rep3.Visible = fbVisible;
     ln_Rep3.Enabled = fbVisible;
     // This renaming matters because the caption is later copied into Bt_Reporte.Text, where it
     // selects the Requested Bikes In Process block of GeneraSentencia.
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
    /// Passing true shows the login state: both boxes are emptied and the signed-in label,
    /// change-password and mail links are hidden. Passing false shows them. Menu Enabled flags are
    /// left to the callers.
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
    /// Reads products joined to their language description, plus a -1 row labelled No Selection,
    /// ordered by the description column. Page.DataBind then rebinds every data-bound control on
    /// the page.
    /// </summary>
    internal void LlenaComboProductos()
    {
     DataSet OdsQry = new DataSet();
     string OsSQL;
     SqlConnection MyConexionBD;
     SqlDataAdapter DaQry;
     DataTable DtqryTable;
        OsSQL = @"SELECT p.producto, claveproducto, ip.descripcion FROM producto p  INNER JOIN idiomaproducto ip ON p.producto = ip.producto Union Select -1,' No Selection',' No Selection' Order by 3";
     MyConexionBD = new SqlConnection(CNXBEXT);
     DaQry = new SqlDataAdapter(OsSQL, MyConexionBD);
     OdsQry = new DataSet();
     DaQry.Fill(OdsQry, "Wellerio");
     DtqryTable = OdsQry.Tables["Wellerio"];
     DataBind();
    }

    /// <summary>
    /// Fills cmb_Dealer, with NumeroCliente as the value and RazonSocial as the text. The UNION
    /// adds a -1 All dealers row. GeneraSentencia adds a single-dealer condition only when rt on
    /// the selected value and "-1" is nonzero.
    /// </summary>
    internal void LlenaComboCliente()
    {
        DataSet OdsQry;
        string OsSQL;
        SqlConnection MyConexionBD;
        SqlDataAdapter DaQry;
        DataTable DtqryTable;
        OsSQL="SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p ";
        if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0 || Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0)
        {
            // Dealer profiles see only customers of their own group. For group G1 the statement
            // reads: SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p  where
            // p.GrupoUsuarios='G1'  Union Select -1,' All dealers' Order by 2.
            OsSQL+=" where p.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
        }
        OsSQL+=" Union";
        OsSQL += " Select -1,"+"'"+" All dealers"+"'";
        OsSQL+=" Order by 2";
        MyConexionBD = new SqlConnection(CNXBEXT);
     DaQry = new SqlDataAdapter(OsSQL, MyConexionBD);
     OdsQry = new DataSet();
     DaQry.Fill(OdsQry, "Wellerio");
     DtqryTable = OdsQry.Tables["Wellerio"];
     cmb_Dealer.DataTextField = "RazonSocial";
     cmb_Dealer.DataValueField = "NumeroCliente";
     cmb_Dealer.DataSource = DtqryTable.DefaultView;
     // DataBind on the page rebinds every data-bound control, not just cmb_Dealer.
     DataBind();
    }

    /// <summary>
    /// Report menu for dealer profiles. ln_Rep2, ln_Rep3 and the at-store and sold links follow the
    /// argument, while ln_Rep4, ln_Rep5 and Bike Status take the opposite value. Passing true
    /// therefore shows the dealer set and hides the others.
    /// </summary>
    internal void VisibleReportesDealers(bool fbVisible)
    {
     ln_Rep1.Visible = false;
     ln_Rep2.Visible = fbVisible;
     Im_Rep1.Visible = false;
     Im_Rep2.Visible = fbVisible;
     // The rename is what makes ln_Rep3 choose the Bikes Delivered To Dealer branch once its
     // caption reaches Bt_Reporte. The link is enabled even when the argument is false.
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
    /// Doubles every single quote so that a value can sit inside a quoted SQL literal: AB'12
    /// becomes AB''12. A null argument is returned unchanged. In this class only the VIN and F/O
    /// box texts pass through it.
    /// </summary>
    internal static string TextoSQL(string AValor)
    {
     if (AValor == null)
      return AValor;
     return AValor.Replace("'", "''");
    }

    /// <summary>
    /// Builds the report statement for the current Bt_Reporte caption. Each title has its own if
    /// block, and each block assigns OSql from its own base query and then appends conditions.
    /// These are the group limit for dealer profiles, the checked cbDealer values (which take
    /// precedence over cmb_Dealer), the VIN and F/O with quotes doubled, and the border choice.
    /// When no block runs, OSql keeps its initial null and that is returned.
    /// </summary>
    internal string GeneraSentencia()
    {
     string Result;
     int I;
     SqlConnection MyConexionBd;
     SqlDataReader Dr;
     bool Hay_Item = false;
     string OSql = null, Fileter, SQLCliente, QryNo;
     SqlCommand MyComand;
     string S;
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes In US Warehouse") == 0)
     {
      Hay_Item = false;
      // Looks up the DealerNo of the session user id and keeps it, trimmed, in SQLCliente. The
      // finally block closes the connection even when the reader throws.
      QryNo = "SELECT  DealerNo FROM usuariosweb WHERE UserId = '{0}'";
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["DealerNo"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      // Dealer version of the warehouse stock query, covering units with esl.cantidad > 0 in the
      // user's group. It omits ordering dealer '2208', units model year 2013, and units on an ASN
      // of ordering dealer '2344' that has any detail with Model 2010 or later. Ordering Dealer
      // shows the customer whose order has the VIN as pedidocliente, falling back to the ASN's
      // dealer.
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
        {
            OSql = @"SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7)  'Date In Warehouse' FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer WHERE esl.cantidad > 0 AND a.orderingdealer <> '2208' "
      +"AND c.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"'  "+
      @" AND NOT EXISTS (SELECT * FROM asndetalle "+
      @" INNER JOIN ASN ON ASN.añoasn = asndetalle.añoasn  AND ASN.folioasn = asndetalle.folioasn "+
      @" WHERE asndetalle.folioasn = ad.folioasn "+
      @" AND  asndetalle.añoasn = ad.añoasn AND ASN.orderingdealer = "+"'"+"2344"+"'"+
      @" AND asndetalle.Model >= 2010 ) "+
      @" AND ad.Model <> 2013 ";
        }
      else
      {
       // Non-dealer version, which adds the invoice number, BikeValue and ConfigID. The LEFT OUTER
       // JOIN keeps units with no DatosExternosHD row, and for those BikeValue is NULL.
       OSql = @"SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', a.NumeroDocumento 'Invoice Number', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7) 'Date In Warehouse', dhd.BikeValue, ad.ConfigID  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt    "+
      @"  LEFT OUTER JOIN DatosExternosHD dhd ON dhd.VIN = esl.Serie AND dhd.NoDealer = a.OrderingDealer  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer WHERE esl.cantidad > 0 ";

      }
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       // The VIN is compared with esl.serie and the F/O below with ad.FO#. Both go through
       // TextoSQL before being quoted.
       OSql = OSql+" AND esl.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND ad.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
      // Builds the IN list from every checked cbDealer item, inserting each value unquoted. With
      // values 10 and 25 checked, Fileter becomes "(10, 25, " of length 9, and sf is called with 0
      // and 7 before the closing parenthesis is appended below. With nothing checked, Hay_Item
      // stays false and the list is not used.
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      if (Hay_Item)
      {
		  // For dealers, the lookup of the VIN's customer is also limited to their group. The
		  // isnull fallback to a.OrderingDealer follows the same rule as the Ordering Dealer
		  // column.
		  if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
          {
              OSql = OSql+" AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie and cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'), a.OrderingDealer) IN "+Fileter+")";
          }
          else
          {
              OSql += " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie ), a.OrderingDealer) IN " + Fileter + ")";
          }
      }
      else
      {
       // With no checked items, the combo's single dealer is used unless the -1 All dealers row is
       // selected. This value is quoted, unlike the cbDealer list.
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
           if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0))
           {
               OSql = OSql + " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie and cliente.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "'), a.OrderingDealer) = " + "'" + cmb_Dealer.SelectedValue + "'";
           }
           else
           {
               OSql = OSql + " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie ), a.OrderingDealer) = " + "'" + cmb_Dealer.SelectedValue + "'";
           }
        }
      }
      // Border choice: the Tijuana branch keeps only ordering dealer '7548', the Nuevo Laredo
      // branch keeps every other dealer, and any other value adds nothing.
      if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Tijuana") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+"7548"+"'";
      }
      else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Nuevo Laredo") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer <> "+"'"+"7548"+"'";
      }
     }
     // Units still on ASNs in status PENDIENTE, excluding ordering dealers '2344' and '2208',
     // listed with their planned build date.
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes In Transit To US Warehouse") == 0)
     {
      QryNo = "SELECT  DealerNo FROM usuariosweb WHERE UserId = '{0}'";
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["DealerNo"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      OSql = @"SELECT c.RazonSocial 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', ad.Color 'Color', ad.Serie 'VIN #', ad.Wheel 'Wheel', ad.SecuritySystem 'Security System', ad.FO#'FO#',  CONVERT(char(12), ad.PlannedBuildDate, 7) 'Planned Build Date' FROM ASN a  INNER JOIN ASNDetalle ad 	ON a.AñoASN = ad.AñoASN  AND a.FolioASN = ad.FolioASN  INNER JOIN producto p ON  ad.producto = p.producto  INNER JOIN FamiliaPT f ON  f.Familiapt = p.familiapt  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer  WHERE a.Status = 'PENDIENTE' AND OrderingDealer NOT IN ('2344', '2208') ";
        if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
        {
            // For dealers the group test is on the ordering dealer's own Cliente row, which the
            // INNER JOIN requires to exist.
            OSql = OSql + " AND c.GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "' ";
        }
      // Same IN-list construction as in the warehouse block. Here the filter is applied to
      // a.orderingdealer directly.
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      if (Hay_Item)
      {
       OSql = OSql+" AND a.orderingdealer IN "+Fileter+")";
      }
      else
      {
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
        OSql = OSql+" AND a.orderingdealer = "+"'"+cmb_Dealer.SelectedValue+"'";
       }
      }
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       OSql = OSql+" AND ad.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND ad.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
        if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue, "Tijuana") == 0)
        {
            OSql = OSql + " AND a.OrderingDealer = " + "'" + "7548" + "'";
        }
        else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue, "Nuevo Laredo") == 0)
        {
            OSql = OSql + " AND a.OrderingDealer <> " + "'" + "7548" + "'";
        }

     }
     // Pending web orders (origen 'W', Status 'PENDIENTE') whose reserved unit is in stock
     // records. Each row shows the import control number, the ordering dealer and the tagged
     // dealer from pe.ClientePedido.
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Requested Bikes In Process") == 0)
     {
            // Unlike the DealerNo lookups above, this one reads the internal cliente key. For
            // dealers, a user whose dealer is outside their group gets no row.
            QryNo = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       QryNo = QryNo+" AND c.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["cliente"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      OSql = @"SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE NumeroCliente = a.OrderingDealer) 'Ordering Dealer',  (SELECT RazonSocial FROM cliente WHERE Cliente = pe.ClientePedido) 'Tagged Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), e.FEntrada, 7) 'Date In Warehouse', dhd.BikeValue, ad.ConfigID  FROM pedido p  INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped  INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped  INNER JOIN producto pr ON dp.producto = pr.producto  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN      "+
      @"  LEFT OUTER JOIN DatosExternosHD dhd ON dhd.VIN = esl.Serie AND dhd.NoDealer = a.OrderingDealer  LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
         {
             OSql = OSql+" AND Cliente.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";  
         }
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      // In this report the dealer selection matches the tagged dealer of the order, found through
      // pe.ClientePedido. The border condition below still tests the ASN's ordering dealer.
      if (Hay_Item)
      {
          if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0))
          {
              // For dealers the subquery returns NULL when the tagged dealer is outside their
              // group, and a NULL never matches IN, so such orders drop out.
              OSql = OSql + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido AND GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "') IN " + Fileter + ")";
          }
          else
          {
              OSql = OSql + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido ) IN " + Fileter + ")";
          }
      }
      else
      {
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
           if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0))
           {
               OSql = OSql + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido AND GrupoUsuarios='" + sGrupoUsuarios.Text.Trim() + "') = " + "'" + cmb_Dealer.SelectedValue + "'";
           }
           else
           {
               OSql = OSql + " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido ) = " + "'" + cmb_Dealer.SelectedValue + "'";
           }
       }
      }
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       OSql = OSql+" AND ad.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND ad.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Tijuana") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+"7548"+"'";
      }
      else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Nuevo Laredo") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer <> "+"'"+"7548"+"'";
      }
     }
     //  Bikes In Transit To Dealers
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes In Transit To Dealers") == 0)
     {
      QryNo = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}' ";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       QryNo = QryNo+" AND c.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["cliente"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      // The INNER JOIN to datosexternoshd means units without an external-data row are not listed
      // in this report.
      OSql = @"SELECT a.NumeroDocumento 'HDMC', e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7)  'Date Shipped from Mexican Border', CONVERT(char(12), dhd.DateShippedFormMexicanBorder+cl.TransitTime, 7) 'Dealership ETA ', dhd.BikeValue, ad.ConfigID  FROM salida s  INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON ds.producto = pr.producto  INNER JOIN pedido pe ON esl.serie = pe.pedidocliente  INNER JOIN cliente cl ON pe.cliente = cl.cliente  INNER JOIN datosexternoshd dhd ON dhd.vin = ad.serie  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  WHERE ad.BikeStatus = 3  AND s.status <> 'CANCELADO'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       // The group limit here is on the order's customer (cl), not on the ASN's ordering dealer.
       OSql = OSql+" AND cl.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      // Same IN-list construction. Here it is matched against a.OrderingDealer.
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      if (Hay_Item)
      {
       OSql = OSql+" AND a.OrderingDealer IN "+Fileter+")";
      }
      else
      {
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
        OSql = OSql+" AND a.OrderingDealer = "+"'"+cmb_Dealer.SelectedValue+"'";
       }
      }
      // In this block and the sold blocks, the VIN and F/O filters test esl.serie and esl.FO#
      // instead of the ad columns used in the warehouse reports.
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       OSql = OSql+" AND esl.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND esl.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+cmb_Dealer.SelectedValue+"'";
      }
      if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Tijuana") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+"7548"+"'";
      }
      else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Nuevo Laredo") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer <> "+"'"+"7548"+"'";
      }
     }
     //Bikes Sold
     if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Sold") == 0)
     {
      QryNo = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       QryNo = QryNo+" AND c.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["cliente"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      // Sold units, meaning non-cancelled shipments, with customs release, received-by-dealer and
      // sold dates. The datosexternoshd join is LEFT OUTER, so units without external data still
      // appear with NULL dates and value.
      OSql = @"SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer', dhd.BikeValue, ad.ConfigID  FROM salida s  INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON ds.producto = pr.producto  INNER JOIN pedido pe ON esl.serie = pe.pedidocliente  LEFT OUTER JOIN datosexternoshd dhd ON esl.serie = dhd.VIN  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente WHERE s.status <> 'CANCELADO'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       OSql = OSql+" AND Cliente.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
                // This fragment is left open and is completed by the comparison appended by
                // whichever caption test below applies.
                OSql = OSql + " AND ad.BikeStatus ";
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Delivered To Dealer") == 0)
      {
       OSql = OSql+" IN (4, 5) ";
      }
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes At Store") == 0)
      {
       OSql = OSql+" = 4 ";
      }
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Sold") == 0)
      {
       OSql = OSql+" = 5 ";
      }
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      if (Hay_Item)
      {
       OSql = OSql+" AND a.OrderingDealer IN "+Fileter+")";
      }
      else
      {
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
        OSql = OSql+" AND a.OrderingDealer = "+"'"+cmb_Dealer.SelectedValue+"'";
       }
      }
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       OSql = OSql+" AND esl.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND esl.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Tijuana") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+"7548"+"'";
      }
      else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Nuevo Laredo") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer <> "+"'"+"7548"+"'";
      }
     }
     // Delivered, at-store and sold reports share this statement, which also shows the warehouse
     // withdrawal date. For dealers the group test runs on the LEFT OUTER JOINed Cliente, so units
     // whose ordering dealer has no Cliente row are excluded for them.
     if ((Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Delivered To Dealer") == 0) || (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes At Store") == 0) || (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Sold") == 0))
     {
      QryNo = "SELECT  c.cliente FROM usuariosweb u INNER JOIN cliente c ON u.DealerNo = c.NumeroCliente WHERE UserId = '{0}' ";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       QryNo = QryNo+" AND c.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      MyConexionBd = new SqlConnection(CNXBEXT);
            MyComand = new SqlCommand(string.Format(QryNo, Session["cve_usuario"].ToString()), MyConexionBd);
      MyConexionBd.Open();
      try
      {
       Dr = MyComand.ExecuteReader();
       Dr.Read();
       if (Dr.HasRows)
       {
        SQLCliente = SysUtils.Trim(Dr["cliente"].ToString());
       }
      }
      finally
      {
       MyConexionBd.Close();
      }
      OSql = @"SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) 'Warehouse Withdrawal Date',  CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer', dhd.BikeValue, ad.ConfigID  FROM salida s  INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON ds.producto = pr.producto  INNER JOIN pedido pe ON esl.serie = pe.pedidocliente  LEFT OUTER JOIN datosexternoshd dhd ON esl.serie = dhd.VIN  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt   LEFT OUTER JOIN Cliente ON a.OrderingDealer = Cliente.NumeroCliente WHERE s.status <> 'CANCELADO'";
      if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),"dealerRequest") == 0))
      {
       OSql = OSql+" AND Cliente.GrupoUsuarios='"+sGrupoUsuarios.Text.Trim()+"' ";
      }
      // The caption tests complete the status condition: the delivered branch appends IN (4, 5),
      // the at-store branch = 4 and the sold branch = 5. With the = 4 suffix the clause reads "
      // AND ad.BikeStatus  = 4 ".
      OSql = OSql+" AND ad.BikeStatus ";
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Delivered To Dealer") == 0)
      {
        OSql = OSql + " IN (4, 5) ";
      }
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes At Store") == 0)
      {
        OSql = OSql + " = 4 ";
      }
      if (Borland.Delphi.Units.System.rt(Bt_Reporte.Text,"Bikes Sold") == 0)
      {
       OSql = OSql+" = 5 ";
      }
      // Same IN-list construction. Here it is matched against a.OrderingDealer.
      Fileter = "(";
      for (I = 0; I <= cbDealer.Items.Count - 1; I++)
      {
       if (cbDealer.Items[I].Selected)
       {
        Hay_Item = true;
        Fileter = Fileter+cbDealer.Items[I].Value+", ";
       }
      }
      Fileter = Borland.Delphi.Units.System.sf(Fileter,0,Fileter.Length - 2);
      if (Hay_Item)
      {
       OSql = OSql+" AND a.OrderingDealer IN "+Fileter+")";
      }
      else
      {
       if (Borland.Delphi.Units.System.rt(cmb_Dealer.SelectedValue,"-1") != 0)
       {
        OSql = OSql+" AND a.OrderingDealer = "+"'"+cmb_Dealer.SelectedValue+"'";
       }
      }
      if (Borland.Delphi.Units.System.rt(TBVIN.Text,"") != 0)
      {
       OSql = OSql+" AND esl.serie = "+"'"+TextoSQL(TBVIN.Text)+"'";
      }
      if (Borland.Delphi.Units.System.rt(TBFO.Text,"") != 0)
      {
       OSql = OSql+" AND esl.FO# = "+"'"+TextoSQL(TBFO.Text)+"'";
      }
      // The border rule is identical in every block: the Tijuana branch requires dealer '7548' and
      // the Nuevo Laredo branch excludes it.
      if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Tijuana") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer = "+"'"+"7548"+"'";
      }
      else if (Borland.Delphi.Units.System.rt(cmb_Border.SelectedValue,"Nuevo Laredo") == 0)
      {
       OSql = OSql+" AND a.OrderingDealer <> "+"'"+"7548"+"'";
      }
     }
     S = OSql; 
     Result = S;
     return Result;
    }

    /// <summary>
    /// Checks a user id and password against UsuariosWeb with bound parameters, sending null
    /// arguments as empty strings. Only the first row is read. On a match, the trimmed id, name,
    /// profile and group, plus the password exactly as passed, are stored in session, and the group
    /// is also put into sGrupoUsuarios.Text. The result is computed from Name, which stays null
    /// when no row came back.
    /// </summary>
    internal bool ValidaUsuario(string AUser, string APass)
    {
     bool Result;
     string Cnexion;
     SqlDataReader Dr;
     SqlConnection MyConexionBd;
     SqlCommand MyComand;
     string User;
     string Name = null;
     string Perfil;
     string S;
     Cnexion = CNXBEXT;
     string strSQL="SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";

     // Cleared first so that a failed check does not leave a group carried over in view state from
     // an earlier request.
     sGrupoUsuarios.Text="";
     
     MyConexionBd = new SqlConnection(Cnexion);
     MyComand = new SqlCommand(strSQL, MyConexionBd);
     // The ?? operator sends an empty string when an argument is null, so the parameter always has
     // a value.
     MyComand.Parameters.AddWithValue("@UserId", AUser ?? "");
     MyComand.Parameters.AddWithValue("@Password", APass ?? "");
     MyConexionBd.Open();
     try
     {
      Dr = MyComand.ExecuteReader();
      Dr.Read();
      if (Dr.HasRows)
      {
        User = SysUtils.Trim(Dr["cve_usuario"].ToString());
    Name = SysUtils.Trim(Dr["nombre"].ToString());
    Perfil = SysUtils.Trim(Dr["Perfil"].ToString());
    sGrupoUsuarios.Text = SysUtils.Trim(Dr["GrupoUsuarios"].ToString());
    Session.Add("cve_usuario", User);
    Session.Add("nombre_usuario", Name);
    Session.Add("perfil_usuario", Perfil);
    // Stored so that Page_Load can repeat this check on every later request of the session.
    Session.Add("password_usuario",  APass );
    S = Session["perfil_usuario"].ToString();
    Session.Add("GrupoUsuarios",  sGrupoUsuarios.Text );
      }
      Result = Borland.Delphi.Units.System.rt(Name,"") != 0;
     }
     finally
     {
      // The finally block closes the connection whether or not the reader threw. The reader itself
      // is not used after this point.
      MyConexionBd.Close();
     }
     return Result;
    }

    /// <summary>
    /// First-load check. With no cve_usuario in session, the request is transferred to Inicio4.aspx
    /// and ends there. Otherwise the user label and links are shown and the menu flags are set from
    /// the profile, with acounting handled in the same block as administrator.
    /// </summary>
    internal void ValidaSesion()
    {
     string Perfil;
     if (Session["cve_usuario"] == null)
     {
      Server.Transfer("Inicio4.aspx");
     }
     else
     {
      // perfil_usuario is assumed present whenever cve_usuario is, since ValidaUsuario adds them
      // together.
      Perfil = Session["perfil_usuario"].ToString();
      lblUser.Visible = true;
      lblUser1.Visible = true;
      lblUser.Text = (SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"])));
      btChangePassword.Visible = true;
      btMail.Visible = true;
      // As in ln_Go_Click, these are independent ifs, so every block whose rt call yields 0
      // applies its flags in order.
      if ((Borland.Delphi.Units.System.rt(Perfil,"administrator") == 0) || (Borland.Delphi.Units.System.rt(Perfil,"acounting") == 0))
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = true;
       lnDealers.Enabled = true;
       lnStatus.Enabled = true;
       lnReporting.Enabled = true;
       lnShipment.Enabled = true;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = true;
       lnSwap.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(Perfil,"dealer") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = false;
       lnDealers.Enabled = true;
       lnStatus.Enabled = false;
       lnReporting.Enabled = false;
       lnShipment.Enabled = false;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(Perfil,"dealerRequest") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = true;
       lnDealers.Enabled = true;
       lnStatus.Enabled = false;
       lnReporting.Enabled = false;
       lnShipment.Enabled = false;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(Perfil,"hdm") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = false;
       lnDealers.Enabled = true;
       lnStatus.Enabled = false;
       lnReporting.Enabled = true;
       lnShipment.Enabled = false;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(Perfil,"hdmc") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = true;
       lnDealers.Enabled = true;
       lnStatus.Enabled = true;
       lnReporting.Enabled = true;
       lnShipment.Enabled = false;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = true;
       lnSwap.Enabled = true;
      }
      if (Borland.Delphi.Units.System.rt(Perfil,"3pl") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = true;
       LinkButton2.Enabled = true;
       lnDealers.Enabled = true;
       lnStatus.Enabled = true;
       lnReporting.Enabled = true;
       lnShipment.Enabled = true;
       lnSelling.Enabled = true;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = true;
      }
      // The asp profile gets every menu link disabled.
      if (Borland.Delphi.Units.System.rt(Perfil,"asp") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = false;
       LinkButton2.Enabled = false;
       lnDealers.Enabled = false;
       lnStatus.Enabled = false;
       lnReporting.Enabled = false;
       lnShipment.Enabled = false;
       lnSelling.Enabled = false;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = false;
      }
      // The operator profile can only reach lnShipment.
      if (Borland.Delphi.Units.System.rt(Perfil,"operator") == 0)
      {
       Visible_Acceso(false);
       ln_Consulta.Enabled = false;
       LinkButton2.Enabled = false;
       lnDealers.Enabled = false;
       lnStatus.Enabled = false;
       lnReporting.Enabled = false;
       lnShipment.Enabled = true;
       lnSelling.Enabled = false;
       lnAdmon.Enabled = false;
       lnSwap.Enabled = false;
      }
     }
    }

    /// <summary>
    /// Reports whether ASNDetalle has at least one row for the serial. The value is sent as a bound
    /// parameter, with null replaced by an empty string. Dr.Read is called first, but the answer
    /// comes from HasRows alone, and the finally block closes the connection even when the query
    /// throws.
    /// </summary>
    internal bool ExisteVIN(string AVIN)
    {
     bool Result;
     SqlConnection MyConexionBD;
     SqlDataReader Dr;
     SqlCommand MyCommand;
     string OsSQL;
     OsSQL = @"SELECT * FROM ASNDetalle WHERE serie = @Serie";
     MyConexionBD = new SqlConnection(CNXBEXT);
     MyCommand = new SqlCommand(OsSQL, MyConexionBD);
     MyCommand.Parameters.AddWithValue("@Serie", AVIN ?? "");
     MyConexionBD.Open();
     try
     {
      Dr = MyCommand.ExecuteReader();
      Dr.Read();
      if (Dr.HasRows)
      {
       Result = true;
      }
      else
      {
       Result = false;
      }
     }
     finally
     {
      MyConexionBD.Close();
     }

     return Result;
    }
  }
}
