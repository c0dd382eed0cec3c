/*
 * Drives a menu page that signs users in against a user table, enables menu links according to the
 * profile stored in session, shows report links and a filter panel, and turns the chosen report
 * plus the filter controls into SQL text that other pages run. Login (ln_Go_Click through
 * ValidaUsuario) fills session keys such as perfil_usuario, nombre_usuario and GrupoUsuarios, and
 * later requests read them through EsPerfil and ValidaSesion, so those helpers assume a completed
 * login. A report link copies its own text into Bt_Reporte.Text through MuestraReporte, and that
 * text is the key that EjecutaReporte and GeneraSentencia switch on. EjecutaReporte stores the
 * SQL, title and report type in session and moves to a results page with Server.Transfer, except
 * on the e-mail request path, which writes a row to ReporteWeb instead. Most other handlers either
 * toggle control visibility or transfer to another .aspx page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace WebForm10PAM
{
    public class TWebForm1 : System.Web.UI.Page
    {
        /// <summary>
        /// Built once, when the class is first used, from the UsuarioBD, ServidorBD2 and PasswordBD
        /// appSettings; an absent key contributes an empty string, because concatenating null in C#
        /// adds nothing. LlenaComboProductos, LlenaComboCliente and the e-mail insert in
        /// EjecutaReporte connect with this string, while Page_Load and ExisteVIN get theirs from
        /// Utilidades.Units.Utilidades.CadenaCnx instead.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD2"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
        public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";

        /// <summary>
        /// Same credentials and server as CNXBEXT but a different initial catalog; only
        /// ValidaUsuario opens it, to look up the web user table.
        /// </summary>
        private static readonly string CNXUSUARIOS = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD2"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];

        /// <summary>
        /// ASP.NET assigns these protected fields to the page's server controls whose IDs match the
        /// field names. Many are only toggled through Visible or Enabled, while a few, such as
        /// Bt_Reporte and sGrupoUsuarios, also carry state from one request to the next.
        /// </summary>
        protected LinkButton login;
        protected LinkButton LinkButton1;
        protected LinkButton ln_Consulta;
        protected TextBox Ed_Login;
        protected LinkButton ln_Pass;
        protected TextBox Ed_Pass;
        protected LinkButton ln_Go;
        protected Panel Pa_Filtro;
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
        protected Panel Panel29;
        protected Panel Panel30;
        protected Panel Panel31;
        protected Panel Panel32;
        protected LinkButton lnDealers;
        protected LinkButton lnShipment;
        protected Panel Panel33;
        protected Panel Panel34;
        protected Label lblUser;
        protected Label lblUser1;
        protected Image Image1;
        protected LinkButton LinkButton3;
        protected Panel Panel35;
        protected LinkButton lnSelling;
        protected LinkButton lnAdmon;
        protected LinkButton lnSwap;
        protected Button Button1;
        protected Panel Panel36;
        protected Panel Panel37;
        protected Panel Panel38;
        protected Panel Panel39;
        protected Panel Panel40;
        protected Panel Panel41;
        protected Panel Panel42;
        protected Panel Panel43;
        protected Panel Panel44;
        protected Panel Panel45;
        protected Panel Panel46;
        protected Panel Panel47;
        protected Panel Panel48;
        protected Panel Panel49;
        protected Panel Panel50;
        protected Panel Panel51;
        protected Panel Panel52;
        protected Panel Panel53;
        protected Panel Panel54;
        protected Panel Panel55;
        protected Panel Panel56;
        protected Panel Panel57;
        protected Panel Panel58;
        protected Panel Panel59;
        protected Panel Panel60;
        /// <summary>
        /// Its Text holds the logged-in user's GrupoUsuarios value, written by ValidaUsuario.
        /// LlenaComboCliente and FiltroGrupo read it on later requests to limit dealer profiles to
        /// their own group; it is only filled at login, so those later requests depend on the
        /// control keeping its Text across postbacks.
        /// </summary>
        protected LinkButton sGrupoUsuarios;
        protected Panel Panel61;
        protected Panel Panel62;
        protected Panel Panel63;
        protected Panel Panel64;
        protected Panel Panel65;
        protected Panel Panel66;
        protected Panel Panel67;
        protected Panel Panel68;
        protected Panel Panel69;
        protected Panel Panel70;
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected DropDownList DropDownList1;
        protected CheckBoxList CheckBoxList1;
        protected DropDownList DropDownList2;
        protected Panel Panel71;
        protected Label Label79;
        protected Label Label7;
        protected Label Label8;
        protected LinkButton LinkButton61;
        protected TextBox TextBox7;
        protected LinkButton LinkButton62;
        protected TextBox TextBox8;
        protected LinkButton LinkButton63;
        protected LinkButton LinkButton64;
        protected LinkButton LinkButton65;
        protected LinkButton LinkButton66;
        protected LinkButton LinkButton67;
        protected LinkButton LinkButton68;
        protected LinkButton LinkButton69;
        protected LinkButton LinkButton70;
        protected LinkButton LinkButton71;
        protected LinkButton LinkButton72;
        protected LinkButton LinkButton73;
        protected LinkButton LinkButton74;
        /// <summary>
        /// Its SelectedValue is compared with the exact strings "General Information" and "Detailed
        /// Information". GeneraSentencia picks the grouped or the line-level query from it,
        /// EjecutaReporte uses it for the delivered-to-dealer checks, and its SelectedIndex is
        /// stored in session as TipoReporte.
        /// </summary>
        protected RadioButtonList rbInformation;
        protected TextBox TBVIN;
        protected TextBox tbCOStarts;
        protected TextBox tbCOContains;
        protected TextBox TBHDMCInvoice;
        protected TextBox TBPartNumber;
        /// <summary>
        /// Filled by LlenaComboCliente with an extra row valued -1. Every dealer filter treats the
        /// value -1 as no dealer chosen, and HayFiltros treats index 0 as that same row.
        /// </summary>
        protected DropDownList cmbDealer;
        /// <summary>
        /// Multi-select dealer list. When any item is checked, the filters match the checked values
        /// with an IN list and ignore cmbDealer.
        /// </summary>
        protected CheckBoxList cbDealer;
        /// <summary>
        /// When its value is "Tijuana", GeneraSentencia appends a fixed extra condition whose
        /// column differs by report.
        /// </summary>
        protected DropDownList cmb_Border;
        protected Label lbDateRec;
        protected Label lbFromDateRec;
        protected TMSWebControls.DatePicker DateRecIni;
        protected Label lbToDateRec;
        protected TMSWebControls.DatePicker DateRecFin;
        protected Label lbEmail;
        protected TextBox tbEmail;
        protected Panel Panel1;
        /// <summary>
        /// Its Text is set to the text of the chosen report link and is the only thing that tells
        /// EjecutaReporte and GeneraSentencia which report to build. Renaming a report link
        /// therefore means matching the string literals compared in those methods, or the query
        /// comes back null.
        /// </summary>
        protected Button Bt_Reporte;
        protected Button btExcel;
        protected Image Im_Rep1;
        protected LinkButton ln_Rep1;
        protected Image Im_Rep2;
        protected LinkButton lnPAMinUSWarehouse;
        protected Image Im_Rep3;
        protected LinkButton ln_Rep3;
        protected Image ImRepSplitPrior;
        protected LinkButton lnRepSplitPrior;
        protected Image Im_Rep4;
        protected LinkButton ln_Rep4;
        protected Image Im_Rep5;
        protected LinkButton ln_Rep5;
        protected Image imBikesAtStore;
        protected LinkButton lnBikesAtStore;
        protected Image imBikesSold;
        protected LinkButton lnBikesSold;
        protected Image Im_Rep6;
        protected LinkButton ln_BikeStatus;
        protected LinkButton btMail;
        protected LinkButton btChangePassword;
        protected LinkButton logout;

        internal bool EsDealer;

        public TWebForm1()
        {
        }

        /// <summary>
        /// Wires click handlers whose names often do not match their controls: lnStatus runs
        /// LinkButton4_Click, lnSelling runs LinkButton4_Click1, btChangePassword runs
        /// LinkButton4_Click3, lnAdmon runs LinkButton4_Click4, btMail runs lbMail_Click, lnSwap
        /// runs lnSwap_Click1 and Bt_Reporte runs Bt_Reporte_Click1.
        /// </summary>
        private void InitializeComponent()
        {
            LinkButton1.Click += new EventHandler(LinkButton1_Click1);
            ln_Consulta.Click += new EventHandler(ln_Consulta_Click);
            lnSwap.Click += new EventHandler(lnSwap_Click1);
            Bt_Reporte.Click += new EventHandler(Bt_Reporte_Click1);
            ln_Rep1.Click += new EventHandler(ln_Rep1_Click1);
            lnPAMinUSWarehouse.Click += new EventHandler(lnPAMinUSWarehouse_Click1);
            ln_Rep3.Click += new EventHandler(ln_Rep3_Click1);
            lnRepSplitPrior.Click += new EventHandler(lnRepSplitPrior_Click1);
            ln_Rep4.Click += new EventHandler(ln_Rep4_Click1);
            ln_Rep5.Click += new EventHandler(ln_Rep5_Click1);
            lnBikesAtStore.Click += new EventHandler(lnBikesAtStore_Click);
            lnBikesSold.Click += new EventHandler(lnBikesSold_Click1);
            ln_BikeStatus.Click += new EventHandler(ln_BikeStatus_Click1);
            login.Click += new EventHandler(login_Click);
            ln_Go.Click += new EventHandler(ln_Go_Click);
            LinkButton2.Click += new EventHandler(LinkButton2_Click1);
            lnStatus.Click += new EventHandler(LinkButton4_Click);
            lnReporting.Click += new EventHandler(lnReporting_Click);
            lnDealers.Click += new EventHandler(lnDealers_Click);
            lnShipment.Click += new EventHandler(lnShipment_Click);
            lnSelling.Click += new EventHandler(LinkButton4_Click1);
            lnAdmon.Click += new EventHandler(LinkButton4_Click4);
            btMail.Click += new EventHandler(lbMail_Click);
            btChangePassword.Click += new EventHandler(LinkButton4_Click3);
            logout.Click += new EventHandler(logout_Click1);
            this.Load += new EventHandler(Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            // Runs before base.OnInit so that the Load handler and every click handler are
            // attached before ASP.NET raises Load and the postback events for this request.
            InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, and replaces the Cx entry each time,
            // because Session.Add overwrites an existing key of the same name.
            Session.Add("Cx", Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
            // Session validation and the profile-based menu setup happen only on the first GET; on
            // postbacks the menu state is changed only by the event handlers below.
            if (!IsPostBack)
            {
                ValidaSesion();
            }
        }

        /// <summary>
        /// Compares the session profile with an exact, case-sensitive string.
        /// Session["perfil_usuario"] is set by ValidaUsuario; before a successful login it is null
        /// and ToString throws a NullReferenceException, so this helper and its callers may run
        /// only after login.
        /// </summary>
        private bool EsPerfil(string perfil)
        {
            return Session["perfil_usuario"].ToString() == perfil;
        }

        /// <summary>
        /// Both dealer profiles share the same data rules: filtering by GrupoUsuarios, the dealer
        /// results page and the dealer variants of some queries.
        /// </summary>
        private bool EsPerfilDealer()
        {
            return EsPerfil("dealer") || EsPerfil("dealerRequest");
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a single-quoted SQL literal, and
        /// maps null to an empty string; for example it's becomes it''s. The result is meant only
        /// for text placed between quotes, which is how FiltrosPAM, FiltroDealer,
        /// DealersSeleccionados and GeneraSentencia use it.
        /// </summary>
        private static string Sql(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns false when the date formats to "Ene 01 0001", which is how the default DateTime
        /// value prints under a culture whose January abbreviation is "Ene"; any other date counts
        /// as chosen. The outcome therefore depends on the current culture's month names.
        /// </summary>
        private static bool FechaDefinida(DateTime fecha)
        {
            return fecha.ToString("MMM dd yyyy") != "Ene 01 0001";
        }

        /// <summary>
        /// Writes an inline script straight into the response output, before the rendered page
        /// markup, so the browser shows the alert while parsing the response. The message goes
        /// inside a single-quoted JavaScript string as it is, so it must not contain a single quote
        /// or a line break.
        /// </summary>
        private void Alerta(string mensaje)
        {
            this.Page.Response.Write("<script language=\"JavaScript\">window.alert('" + mensaje + "');</script>");
        }

        /// <summary>
        /// Sets seven menu links from positional flags in the order consulta, solicitudes, dealers,
        /// embarques, venta, swap, admon, while lnStatus and lnReporting are disabled whatever the
        /// arguments. For example HabilitaMenu(false, true, true, false, true, true, false) enables
        /// only LinkButton2, lnDealers, lnSelling and lnSwap.
        /// </summary>
        private void HabilitaMenu(bool consulta, bool solicitudes, bool dealers, bool embarques, bool venta, bool swap, bool admon)
        {
            ln_Consulta.Enabled = consulta;
            LinkButton2.Enabled = solicitudes;
            lnDealers.Enabled = dealers;
            lnStatus.Enabled = false;
            lnReporting.Enabled = false;
            lnShipment.Enabled = embarques;
            lnSelling.Enabled = venta;
            lnSwap.Enabled = swap;
            lnAdmon.Enabled = admon;
        }

        /// <summary>
        /// Prepares the filter panel for one report: enables the text and combo filters, reloads
        /// cmbDealer from the database (which also runs the page-wide DataBind), shows the panel,
        /// the run button and the information selector, and writes the report title into
        /// Bt_Reporte.Text for EjecutaReporte to read on the next click.
        /// </summary>
        private void MuestraFiltros(string titulo)
        {
            tbCOStarts.Enabled = true;
            tbCOContains.Enabled = true;
            cmbDealer.Enabled = true;
            cmb_Border.Enabled = true;
            LlenaComboCliente();
            Pa_Filtro.Visible = true;
            Bt_Reporte.Visible = true;
            Bt_Reporte.Text = titulo;
            rbInformation.Visible = true;
        }

        /// <summary>
        /// Shows or hides the date pickers, their labels and the e-mail box as one group, and
        /// always clears the e-mail text, so an address typed for one report is not carried into
        /// the next one.
        /// </summary>
        private void MuestraRangoFechas(bool visible)
        {
            lbDateRec.Visible = visible;
            lbFromDateRec.Visible = visible;
            lbToDateRec.Visible = visible;
            DateRecIni.Visible = visible;
            DateRecFin.Visible = visible;
            lbEmail.Visible = visible;
            tbEmail.Visible = visible;
            tbEmail.Text = "";
        }

        /// <summary>
        /// Used by report links that never take a date range: the range and e-mail inputs are
        /// hidden and the e-mail text is cleared.
        /// </summary>
        private void MuestraReporte(string titulo)
        {
            MuestraFiltros(titulo);
            MuestraRangoFechas(false);
        }

        /// <summary>
        /// Shows the range and e-mail inputs only when "Detailed Information" is the current
        /// selection; otherwise it leaves them as they were instead of hiding them, unlike
        /// MuestraReporte.
        /// </summary>
        private void MuestraReporteConFechas(string titulo)
        {
            MuestraFiltros(titulo);
            if (rbInformation.SelectedValue == "Detailed Information")
            {
                MuestraRangoFechas(true);
            }
        }

        /// <summary>
        /// Passing true to Visible_Acceso clears the login boxes and hides the user name,
        /// password-change and mail links, giving the header its signed-out look; of the links set
        /// here only lnDealers stays enabled.
        /// </summary>
        private void login_Click(object sender, EventArgs e)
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
        /// Checks the credentials with ValidaUsuario, which fills the session on success, then
        /// enables menu links for the stored profile. The profile tests are separate ifs, not
        /// else-ifs, so a later match overrides an earlier one: "dealerRequest" first gets the
        /// dealer menu and then the wider one with requests, selling and swap. A profile that
        /// matches none of the strings keeps the menu as it was but still gets the user name shown.
        /// On failure only the two text boxes are cleared and no message is shown.
        /// </summary>
        private void ln_Go_Click(object sender, EventArgs e)
        {
            if (ValidaUsuario(Ed_Login.Text, Ed_Pass.Text))
            {
                string perfil = Session["perfil_usuario"].ToString();
                if (perfil == "administrator")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(true, false, false, false, false, false, false);
                }
                if (perfil == "dealer" || perfil == "dealerRequest")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(false, false, true, false, false, false, false);
                    // Dealer profiles never see the link for the prior split report;
                    // Visible_Reportes applies the same rule when the report links are shown
                    // later.
                    lnRepSplitPrior.Visible = false;
                }
                if (perfil == "dealerRequest")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(false, true, true, false, true, true, false);
                }
                if (perfil == "hdm")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(true, false, false, false, false, false, false);
                }
                if (perfil == "hdmc")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(true, false, false, false, false, false, true);
                }
                if (perfil == "3pl")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(true, false, false, false, false, false, false);
                }
                if (perfil == "asp")
                {
                    Visible_Acceso(false);
                    HabilitaMenu(false, false, false, false, false, false, false);
                }
                // Unlike the other profiles, "operator" does not call Visible_Acceso(false), so
                // the login boxes are not cleared here; the user label and header links are still
                // made visible just below.
                if (perfil == "operator")
                {
                    HabilitaMenu(false, false, false, true, false, false, false);
                }
                lblUser.Visible = true;
                lblUser1.Visible = true;
                // string.Format turns a null session value into an empty string before Trim, so a
                // missing name shows as blank instead of throwing.
                lblUser.Text = string.Format("{0}", Session["nombre_usuario"]).Trim();
                btChangePassword.Visible = true;
                btMail.Visible = true;
            }
            else
            {
                Ed_Login.Text = "";
                Ed_Pass.Text = "";
            }
        }

        private void logout_Click(object sender, EventArgs e)
        {
        }

        private void LinkButton2_Click(object sender, EventArgs e)
        {
            Session.Add("SortDir", " DESC");
            Visible_Reportes(true);
        }

        private void ln_Rep1_Click(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep1.Text);
        }

        /// <summary>
        /// Puts the menu and header back into a signed-out state and then moves to Inicio4.aspx on
        /// the server side; Server.Transfer does not change the address shown in the browser.
        /// </summary>
        private void logout_Click1(object sender, EventArgs e)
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
            Server.Transfer("Inicio4.aspx");
        }

        private void LinkButton1_Click(object sender, EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>
        /// Hands a fixed inventory query to WebForm4.aspx through session instead of going through
        /// GeneraSentencia. Titulo is whatever Bt_Reporte.Text holds at that moment, which may be
        /// an earlier report title or empty. The query lists existenciaserielote rows with cantidad
        /// above zero that have no matching apartadopt row, limited by a literal ordering dealer
        /// code.
        /// </summary>
        private void LinkButton2_Click1(object sender, EventArgs e)
        {
            Session.Add("Titulo", Bt_Reporte.Text);
            string sentencia = "SELECT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FLlegada, 7) DateInWarehouse  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )  WHERE esl.cantidad > 0 AND a.orderingdealer = '2344'";
            Session.Add("Sentencia", sentencia);
            Session.Add("CampoLink", "VIN #");
            Session.Add("SortDir", " DESC");
            // Passing true preserves the form and query-string collections for the target page.
            Server.Transfer("WebForm4.aspx", true);
        }

        private void ln_Rep3_Click(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep3.Text);
        }

        private void ln_Rep2_Click(object sender, EventArgs e)
        {
            MuestraReporte(lnPAMinUSWarehouse.Text);
        }

        /// <summary>
        /// Runs the report named by Bt_Reporte.Text. It first handles the single-VIN lookup, then
        /// builds the SQL with GeneraSentencia and stores it with the title and type in session,
        /// checks the delivered-to-dealer date range, and finally either records an e-mail request
        /// or transfers to a results page chosen by profile. conContabilidad lets the caller allow
        /// the accounting results page; the handler wired to Bt_Reporte passes true.
        /// </summary>
        private void EjecutaReporte(bool conContabilidad)
        {
            // For "Bike Status", only the administrator and hdmc profiles get the single-bike
            // detail: a VIN found in ASNDetalle sends them to DetalleBike.aspx, and an unknown one
            // clears the box and stops without a message. Other profiles skip this block and go on
            // to the normal report path.
            if (Bt_Reporte.Text == "Bike Status")
            {
                if (EsPerfil("administrator") || EsPerfil("hdmc"))
                {
                    if (ExisteVIN(TBVIN.Text))
                    {
                        Session.Add("Serie", TBVIN.Text);
                        // Server.Transfer ends the current request, so the session setup below
                        // does not run on this path.
                        Server.Transfer("DetalleBike.aspx", true);
                    }
                    else
                    {
                        TBVIN.Text = "";
                        return;
                    }
                }
            }
            Session.Add("Titulo", Bt_Reporte.Text);
            // GeneraSentencia also stores its G or D layout flag under the key TipReporte, while
            // TipoReporte here holds the radio button index; the two keys differ by one letter and
            // carry different values.
            Session.Add("Sentencia", GeneraSentencia());
            Session.Add("TipoReporte", rbInformation.SelectedIndex.ToString());
            Session.Add("CampoLink", "VIN #");

            // Computed once and used twice: both the range check and the e-mail path below apply
            // only to the detailed delivered-to-dealer report.
            bool entregadoDetallado = Bt_Reporte.Text == "PAM delivered to dealer" && rbInformation.SelectedValue == "Detailed Information";
            // Rejects a half-filled range: exactly one defined date gives true != false. Both
            // empty or both set pass, and when both are set GeneraSentencia has already added the
            // FReciboDealer bounds to the query.
            if (entregadoDetallado && FechaDefinida(DateRecIni.Date) != FechaDefinida(DateRecFin.Date))
            {
                Alerta("Date range must be defined.");
                return;
            }

            // A detailed delivered-to-dealer report with no filter at all is not run online;
            // instead the date range and the address go into ReporteWeb with status 'S' and the
            // user stays on this page. HayFiltros ignores the dates, so a date range on its own
            // still counts as no filter.
            if (!HayFiltros() && entregadoDetallado)
            {
                if (tbEmail.Text == "")
                {
                    Alerta("E-mail is required to send the report.");
                }
                else
                {
                    Alerta("The report will be send via e-mail");
                    SqlConnection conexion = new SqlConnection(CNXBEXT);
                    // The values are passed as parameters; the dates are sent as MM/dd/yyyy text,
                    // so when no dates were chosen the default DateTime value is formatted and
                    // stored that way.
                    SqlCommand comando = new SqlCommand("INSERT INTO ReporteWeb(FInicial, FFinal, email, status) VALUES(@FInicial, @FFinal, @Email, 'S')", conexion);
                    comando.Parameters.AddWithValue("@FInicial", DateRecIni.Date.ToString("MM/dd/yyyy"));
                    comando.Parameters.AddWithValue("@FFinal", DateRecFin.Date.ToString("MM/dd/yyyy"));
                    comando.Parameters.AddWithValue("@Email", tbEmail.Text.Trim());
                    // Open sits outside the try, so a failed open leaves nothing to close; once
                    // open, the finally block closes the connection whether or not the insert
                    // succeeds.
                    conexion.Open();
                    try
                    {
                        comando.ExecuteNonQuery();
                    }
                    finally
                    {
                        conexion.Close();
                    }
                }
            }
            else if (EsPerfilDealer())
            {
                Server.Transfer("GridResultadosPAMDealer.aspx", true);
            }
            else if (conContabilidad && EsPerfil("acounting"))
            {
                Server.Transfer("GridResultadosPAMContabilidad1.aspx", true);
            }
            else
            {
                Server.Transfer("GridResultadosPAM.aspx", true);
            }
        }

        private void Bt_Reporte_Click(object sender, EventArgs e)
        {
            EjecutaReporte(false);
        }

        private void ln_Rep4_Click(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep4.Text);
        }

        /// <summary>
        /// Lists pending requests whose origin is 'W' and hands the query to ApproveRequest.aspx
        /// through session. The "Requested Bikes In Process" block of GeneraSentencia uses the same
        /// joins and WHERE clause with different columns.
        /// </summary>
        private void LinkButton4_Click(object sender, EventArgs e)
        {
            string sentencia = "SELECT (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer',  f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', p.Empresa, p.Pedido, p.AñoPed, Approved = CASE pe.scaneado WHEN 'N' THEN 'Pending Approved' WHEN 'S' THEN 'Approved' END  FROM pedido p  INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped  INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped  INNER JOIN producto pr ON dp.producto = pr.producto  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
            Session.Add("Sentencia", sentencia);
            Session.Add("SortDir", " DESC");
            Server.Transfer("ApproveRequest.aspx", true);
        }

        /// <summary>
        /// Plain navigation handlers like this one move to another page with the form preserved and
        /// put nothing into session.
        /// </summary>
        private void lnDealers_Click(object sender, EventArgs e)
        {
            Server.Transfer("ReceivePAMDealer.aspx", true);
        }

        private void lnReporting_Click(object sender, EventArgs e)
        {
            Server.Transfer("Reporteador.aspx", true);
        }

        private void lnShipment_Click(object sender, EventArgs e)
        {
            Server.Transfer("CancelaFolioPAM.aspx", true);
        }

        private void ln_Rep5_Click(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep5.Text);
        }

        private void ln_BikeStatus_Click(object sender, EventArgs e)
        {
            Server.Transfer("ShipmentStatus.aspx", true);
        }

        private void LinkButton4_Click1(object sender, EventArgs e)
        {
            Server.Transfer("Selling.aspx", true);
        }

        private void LinkButton4_Click2(object sender, EventArgs e)
        {
            MuestraReporteConFechas(lnBikesAtStore.Text);
        }

        private void lnBikesSold_Click(object sender, EventArgs e)
        {
            MuestraReporte(lnBikesSold.Text);
        }

        private void LinkButton4_Click3(object sender, EventArgs e)
        {
            Server.Transfer("ChangePassword.aspx", true);
        }

        private void LinkButton4_Click4(object sender, EventArgs e)
        {
            Server.Transfer("UserAdmon.aspx", true);
        }

        private void lnSwap_Click(object sender, EventArgs e)
        {
            // Profile hdmc gets swap rows with BikeStatus '1' or '2' for two literal ordering
            // dealer codes, and any other profile gets the rows with BikeStatus '4'; both queries
            // go to SwapOption.aspx through Session["Sentencia"].
            if (EsPerfil("hdmc"))
            {
                Session.Add("Sentencia", "SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer  FROM ASNDetalle ad  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON ad.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  WHERE ad.BikeStatus IN ('1', '2') AND a.orderingdealer IN ('2344', '2208')");
            }
            else
            {
                Session.Add("Sentencia", "SELECT DISTINCT 'Swap' Swap, f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), DateReceivedByDealer, 7) DateReceivedByDealer  FROM ASNDetalle ad  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON ad.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  WHERE ad.BikeStatus = '4'");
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

        private void lnRepSplitPrior_Click(object sender, EventArgs e)
        {
            MuestraReporte(lnRepSplitPrior.Text);
        }

        private void lnPAMinUSWarehouse_Click(object sender, EventArgs e)
        {
            MuestraReporte(lnPAMinUSWarehouse.Text);
        }

        /// <summary>
        /// Shows the report links for the current profile and stores " DESC" under SortDir, the
        /// same value the other query handlers store.
        /// </summary>
        private void ln_Consulta_Click(object sender, EventArgs e)
        {
            Session.Add("SortDir", " DESC");
            Visible_Reportes(true);
        }

        /// <summary>
        /// The report link handlers only prepare the filter panel; nothing is queried until
        /// Bt_Reporte is clicked, and the link's own text becomes the report key.
        /// </summary>
        private void ln_Rep1_Click1(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep1.Text);
        }

        private void lnPAMinUSWarehouse_Click1(object sender, EventArgs e)
        {
            MuestraReporte(lnPAMinUSWarehouse.Text);
        }

        /// <summary>
        /// Passes true so that an "acounting" profile can reach the accounting results page.
        /// </summary>
        private void Bt_Reporte_Click1(object sender, EventArgs e)
        {
            EjecutaReporte(true);
        }

        private void ln_Rep3_Click1(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep3.Text);
        }

        private void lnRepSplitPrior_Click1(object sender, EventArgs e)
        {
            MuestraReporte(lnRepSplitPrior.Text);
        }

        private void ln_Rep4_Click1(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep4.Text);
        }

        private void ln_Rep5_Click1(object sender, EventArgs e)
        {
            MuestraReporte(ln_Rep5.Text);
        }

        /// <summary>
        /// Bikes At Store is the one wired link here that can show the date range and e-mail
        /// inputs, and only when the detailed option is already selected.
        /// </summary>
        private void lnBikesAtStore_Click(object sender, EventArgs e)
        {
            MuestraReporteConFechas(lnBikesAtStore.Text);
        }

        private void lnBikesSold_Click1(object sender, EventArgs e)
        {
            MuestraReporte(lnBikesSold.Text);
        }

        private void ln_BikeStatus_Click1(object sender, EventArgs e)
        {
            Server.Transfer("ShipmentStatus.aspx", true);
        }

        private void LinkButton1_Click1(object sender, EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>
        /// The swap menu link is wired to this handler, so it opens CausasRetraso.aspx without
        /// preparing a query.
        /// </summary>
        private void lnSwap_Click1(object sender, EventArgs e)
        {
            Server.Transfer("CausasRetraso.aspx");
        }

        /// <summary>
        /// Shows or hides the whole set of report links and their icons together; the prior-split
        /// link and its icon stay hidden for dealer profiles even when fbVisible is true. It reads
        /// the profile from session, so it needs a completed login, and ln_Rep3 is enabled or
        /// disabled along with its visibility.
        /// </summary>
        internal void Visible_Reportes(bool fbVisible)
        {
            string perfil = Session["perfil_usuario"].ToString();
            bool esDealer = perfil == "dealer" || perfil == "dealerRequest";
            ln_Rep1.Visible = fbVisible;
            lnPAMinUSWarehouse.Visible = fbVisible;
            ln_Rep3.Visible = fbVisible;
            ln_Rep3.Enabled = fbVisible;
            ln_Rep4.Visible = fbVisible;
            lnRepSplitPrior.Visible = esDealer ? false : fbVisible;
            ln_Rep5.Visible = fbVisible;
            ln_BikeStatus.Visible = fbVisible;
            lnBikesAtStore.Visible = fbVisible;
            lnBikesSold.Visible = fbVisible;
            Im_Rep1.Visible = fbVisible;
            Im_Rep2.Visible = fbVisible;
            Im_Rep3.Visible = fbVisible;
            Im_Rep4.Visible = fbVisible;
            ImRepSplitPrior.Visible = esDealer ? false : fbVisible;
            Im_Rep5.Visible = fbVisible;
            Im_Rep6.Visible = fbVisible;
            imBikesAtStore.Visible = fbVisible;
            imBikesSold.Visible = fbVisible;
        }

        /// <summary>
        /// Always clears the login boxes whatever the flag; the flag only decides whether the
        /// signed-in header items (the two user labels, password change and mail) are hidden (true)
        /// or shown (false).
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
        /// Loads every product with its description plus an extra -1 row labelled ' No Selection',
        /// ordered by the third column, where the leading space sorts that row ahead of names that
        /// start with a letter or digit; it then calls DataBind on the whole page.
        /// </summary>
        internal void LlenaComboProductos()
        {
            string sentencia = "SELECT p.producto, claveproducto, ip.descripcion FROM producto p  INNER JOIN idiomaproducto ip ON p.producto = ip.producto Union Select -1,' No Selection',' No Selection' Order by 3";
            SqlConnection conexion = new SqlConnection(CNXBEXT);
            SqlDataAdapter adaptador = new SqlDataAdapter(sentencia, conexion);
            DataSet datos = new DataSet();
            // SqlDataAdapter.Fill opens and closes the connection itself when it finds it closed,
            // so no explicit Open or Close is needed here.
            adaptador.Fill(datos, "Bext");
            DataTable tabla = datos.Tables["Bext"];
            this.DataBind();
        }

        /// <summary>
        /// Fills cmbDealer with NumeroCliente values and RazonSocial text, plus an extra -1 row
        /// labelled ' All dealers'. For dealer profiles the customer half is limited to their
        /// GrupoUsuarios through a parameter. ORDER BY 2 sorts by name, and the leading space puts
        /// the -1 row first, which HayFiltros relies on when it tests index 0.
        /// </summary>
        internal void LlenaComboCliente()
        {
            string sentencia = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p ";
            bool esDealer = EsPerfilDealer();
            if (esDealer)
            {
                // The WHERE clause must be appended before " Union" so that it restricts only the
                // Cliente half of the query and not the extra row.
                sentencia += " where p.GrupoUsuarios=@GrupoUsuarios ";
            }
            sentencia += " Union";
            sentencia += " Select -1,' All dealers'";
            sentencia += " Order by 2";
            SqlConnection conexion = new SqlConnection(CNXBEXT);
            SqlDataAdapter adaptador = new SqlDataAdapter(sentencia, conexion);
            if (esDealer)
            {
                // Added only in the dealer case, matching the clause that refers to
                // @GrupoUsuarios.
                adaptador.SelectCommand.Parameters.AddWithValue("@GrupoUsuarios", sGrupoUsuarios.Text.Trim());
            }
            DataSet datos = new DataSet();
            adaptador.Fill(datos, "Bext");
            DataTable tabla = datos.Tables["Bext"];
            cmbDealer.DataTextField = "RazonSocial";
            cmbDealer.DataValueField = "NumeroCliente";
            cmbDealer.DataSource = tabla.DefaultView;
            // Page-level DataBind binds every data-bound control on the page, not only cmbDealer.
            this.DataBind();
        }

        /// <summary>
        /// Switches the link set to a dealer view: the first three report links and the store and
        /// sold links follow fbVisible, while ln_Rep4, the prior split link, ln_Rep5 and bike
        /// status take the opposite value. It also renames ln_Rep3 to "Bikes Delivered To Dealer",
        /// which then becomes the report key matching the shared bike block in GeneraSentencia.
        /// </summary>
        internal void VisibleReportesDealers(bool fbVisible)
        {
            ln_Rep1.Visible = fbVisible;
            lnPAMinUSWarehouse.Visible = fbVisible;
            Im_Rep1.Visible = fbVisible;
            Im_Rep2.Visible = fbVisible;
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
        /// Builds an SQL list of the checked cbDealer values, each quoted and escaped, without its
        /// closing parenthesis: with A and B checked the text grows to "('A', 'B', " and the last
        /// two characters are trimmed to "('A', 'B'", after which the caller appends ")". With
        /// nothing checked the text is just "(" and an empty string comes back. hayDealers is only
        /// ever set to true, so callers must start it at false.
        /// </summary>
        private string DealersSeleccionados(bool entreComillas, ref bool hayDealers)
        {
            string lista = "(";
            foreach (ListItem item in cbDealer.Items)
            {
                if (item.Selected)
                {
                    hayDealers = true;
                    if (entreComillas)
                    {
                        lista += "'" + Sql(item.Value) + "', ";
                    }
                    else
                    {
                        lista += "'" + Sql(item.Value) + "', ";
                    }
                }
            }
            return lista.Length >= 2 ? lista.Substring(0, lista.Length - 2) : "";
        }

        /// <summary>
        /// Appends the GrupoUsuarios condition for dealer profiles and returns the SQL of other
        /// profiles unchanged. It refers to alias c, so it may only be applied to queries that join
        /// cliente as c, and it must come before any GROUP BY.
        /// </summary>
        private string FiltroGrupo(string sentencia)
        {
            if (EsPerfilDealer())
            {
                sentencia += " AND c.GrupoUsuarios='" + Sql(sGrupoUsuarios.Text.Trim()) + "'  ";
            }
            return sentencia;
        }

        /// <summary>
        /// Adds one AND condition for each non-empty filter box, each compared with an escaped
        /// literal. tbCOStarts becomes a prefix match (text%) and tbCOContains a substring match
        /// (%text%), and both may apply at once; % and _ typed by the user keep their LIKE meaning.
        /// In these reports the TBVIN box is compared with ad.OrderNumber. The conditions use
        /// aliases ad, a and p, so the target query must define them.
        /// </summary>
        private string FiltrosPAM(string sentencia)
        {
            if (TBVIN.Text != "")
            {
                sentencia += " AND ad.OrderNumber = '" + Sql(TBVIN.Text) + "'";
            }
            if (tbCOStarts.Text != "")
            {
                sentencia += " AND ad.CustomerPONumber LIKE '" + Sql(tbCOStarts.Text) + "%'";
            }
            if (tbCOContains.Text != "")
            {
                sentencia += " AND ad.CustomerPONumber LIKE '%" + Sql(tbCOContains.Text) + "%'";
            }
            if (TBPartNumber.Text != "")
            {
                sentencia += " AND p.claveproducto = '" + Sql(TBPartNumber.Text) + "'";
            }
            if (TBHDMCInvoice.Text != "")
            {
                sentencia += " AND a.NumeroDocumento = '" + Sql(TBHDMCInvoice.Text) + "'";
            }
            return sentencia;
        }

        /// <summary>
        /// Limits campo to the checked cbDealer values when any are checked, otherwise to the
        /// single cmbDealer value unless it is the -1 row. For example, checked dealers 10 and 20
        /// with campo a.OrderingDealer append " AND a.OrderingDealer IN ('10', '20')".
        /// </summary>
        private string FiltroDealer(string sentencia, string campo)
        {
            bool hayDealers = false;
            string lista = DealersSeleccionados(true, ref hayDealers);
            if (hayDealers)
            {
                // The closing parenthesis is added here because DealersSeleccionados returns the
                // list still open.
                sentencia += " AND " + campo + " IN " + lista + ")";
            }
            else if (cmbDealer.SelectedValue != "-1")
            {
                sentencia += " AND " + campo + " = '" + Sql(cmbDealer.SelectedValue) + "'";
            }
            return sentencia;
        }

        /// <summary>
        /// Returns the SQL text for the report named by Bt_Reporte.Text. The titles compared are
        /// all distinct, so at most one block runs, and a title none of them names returns null.
        /// Inside a block the base query is chosen by profile and by the General or Detailed
        /// option, then conditions are appended and, where the query aggregates, a GROUP BY goes on
        /// last, because SQL needs it after every WHERE condition. The G or D layout flag is stored
        /// in session under TipReporte.
        /// </summary>
        internal string GeneraSentencia()
        {
            bool hayDealers = false;
            string lista;
            string sentencia = null;
            // Defaults to detailed; blocks with a General or Detailed choice overwrite it, while
            // the bike reports leave it at D.
            string tipoReporte = "D";
            string reporte = Bt_Reporte.Text;
            bool general = rbInformation.SelectedValue == "General Information";
            bool tijuana = cmb_Border.SelectedValue == "Tijuana";
            // Escaped once here and reused by the bike blocks; the PAM blocks go through
            // FiltroDealer and FiltrosPAM, which escape on their own.
            string dealer = Sql(cmbDealer.SelectedValue);
            string vin = Sql(TBVIN.Text);

            if (reporte == "Bikes In US Warehouse")
            {
                hayDealers = false;
                // Dealer profiles get a variant without the invoice number column and with a
                // literal exclusion on a.orderingdealer.
                if (EsPerfilDealer())
                {
                    sentencia = "SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7)  'Date In Warehouse' FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer WHERE esl.cantidad > 0 AND a.orderingdealer <> '2208'";
                }
                else
                {
                    sentencia = "SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', a.NumeroDocumento 'Invoice Number', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7) 'Date In Warehouse' FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer WHERE esl.cantidad > 0 ";
                }
                if (TBVIN.Text != "")
                {
                    sentencia += " AND esl.serie = '" + vin + "'";
                }
                // The dealer shown is the customer of a pedido whose pedidocliente equals
                // ad.serie, falling back to a.TaggedDealer through isnull when no such order
                // exists; the dealer conditions below repeat the same expression, so the filter
                // matches what is displayed.
                lista = DealersSeleccionados(false, ref hayDealers);
                if (hayDealers)
                {
                    sentencia += " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) IN " + lista + ")";
                }
                else if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND isnull((SELECT cliente.NumeroCliente FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), a.TaggedDealer) = '" + dealer + "'";
                }
                // The border option narrows this report on esl.almacen with a literal, while the
                // other bike reports use a literal TaggedDealer condition instead.
                if (tijuana)
                {
                    sentencia += " AND esl.almacen = '2'";
                }
            }

            // Lists ASN lines still at status 'PENDIENTE' and leaves out two literal ordering
            // dealer codes; the dealer and serial filters follow the usual rule of checked list
            // first, combo second.
            if (reporte == "Bikes In Transit To US Warehouse")
            {
                sentencia = "SELECT c.RazonSocial 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model', ad.Color 'Color', ad.Serie 'VIN #', ad.Wheel 'Wheel', ad.SecuritySystem 'Security System', ad.FO#'FO#',  CONVERT(char(12), ad.PlannedBuildDate, 7) 'Planned Build Date' FROM ASN a  INNER JOIN ASNDetalle ad \tON a.AñoASN = ad.AñoASN  AND a.FolioASN = ad.FolioASN  INNER JOIN producto p ON  ad.producto = p.producto  INNER JOIN FamiliaPT f ON  f.Familiapt = p.familiapt  INNER JOIN cliente c ON  c.NumeroCliente = a.TaggedDealer  WHERE a.Status = 'PENDIENTE' AND OrderingDealer NOT IN ('2344', '2208') ";
                lista = DealersSeleccionados(false, ref hayDealers);
                if (hayDealers)
                {
                    sentencia += " AND a.orderingdealer IN " + lista + ")";
                }
                else if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND a.orderingdealer = '" + dealer + "'";
                }
                if (TBVIN.Text != "")
                {
                    sentencia += " AND ad.serie = '" + vin + "'";
                }
                if (tijuana)
                {
                    sentencia += " AND a.TaggedDealer = '-1'";
                }
            }

            if (reporte == "Requested Bikes In Process")
            {
                // The tagged dealer comes from pe.ClientePedido, and the dealer filters compare
                // the NumeroCliente behind that customer instead of an ASN column.
                sentencia = "SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE NumeroCliente = a.OrderingDealer) 'Ordering Dealer',  (SELECT RazonSocial FROM cliente WHERE Cliente = pe.ClientePedido) 'Tagged Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), e.FEntrada, 7) 'Date In Warehouse' FROM pedido p  INNER JOIN detallepedido dp ON p.Empresa = dp.Empresa AND p.Pedido = dp.Pedido AND p.Añoped = dp.Añoped  INNER JOIN pedido pe ON pe.Empresa = dp.Empresa AND pe.Pedido = dp.Pedido AND pe.Añoped = dp.Añoped  INNER JOIN pedidoapartadopt pa ON pa.Empresa = dp.Empresa AND pa.Pedido = dp.Pedido AND pa.Añoped = dp.Añoped  INNER JOIN producto pr ON dp.producto = pr.producto  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  INNER JOIN existenciaserielote esl ON esl.Almacen = pa.Almacen AND esl.Producto = pa.Producto AND esl.Consecutivo = pa.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  WHERE pe.origen = 'W' AND pe.Status = 'PENDIENTE'";
                lista = DealersSeleccionados(false, ref hayDealers);
                if (hayDealers)
                {
                    sentencia += " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) IN " + lista + ")";
                }
                else if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND (SELECT NumeroCliente FROM cliente WHERE Cliente = pe.ClientePedido) = '" + dealer + "'";
                }
                if (TBVIN.Text != "")
                {
                    sentencia += " AND ad.serie = '" + vin + "'";
                }
                if (tijuana)
                {
                    sentencia += " AND a.TaggedDealer = '-1'";
                }
            }

            if (reporte == "Bikes In Transit To Dealers")
            {
                // Dealership ETA is the border shipping date plus the customer's TransitTime from
                // cliente; only BikeStatus 3 and exits whose status is not 'CANCELADO' are listed.
                sentencia = "SELECT e.NumeroControl 'Import Control', (SELECT RazonSocial FROM cliente WHERE Cliente = pe.cliente) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'F/O #', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7)  'Date Shipped from Mexican Border', CONVERT(char(12), dhd.DateShippedFormMexicanBorder+cl.TransitTime, 7) 'Dealership ETA ' FROM salida s  INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON ds.producto = pr.producto  INNER JOIN pedido pe ON esl.serie = pe.pedidocliente  INNER JOIN cliente cl ON pe.cliente = cl.cliente  INNER JOIN datosexternoshd dhd ON dhd.vin = ad.serie  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt  WHERE ad.BikeStatus = 3  AND s.status <> 'CANCELADO'";
                lista = DealersSeleccionados(false, ref hayDealers);
                if (hayDealers)
                {
                    sentencia += " AND a.TaggedDealer IN " + lista + ")";
                }
                else if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND a.TaggedDealer = '" + dealer + "'";
                }
                if (TBVIN.Text != "")
                {
                    sentencia += " AND esl.serie = '" + vin + "'";
                }
                if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND a.TaggedDealer = '" + dealer + "'";
                }
                if (tijuana)
                {
                    sentencia += " AND a.TaggedDealer = '-1'";
                }
            }

            // The three dealer-side bike reports share one query ending in an open "ad.BikeStatus"
            // comparison; exactly one of the next three appends completes it with IN (4, 5), = 4
            // or = 5, so only these three titles produce valid SQL from this text.
            if (reporte == "Bikes Delivered To Dealer" || reporte == "Bikes At Store" || reporte == "Bikes Sold")
            {
                sentencia = "SELECT (SELECT RazonSocial FROM cliente WHERE numerocliente = a.OrderingDealer) 'Ordering Dealer', f.descripcion Family, ad.Model 'Year',  pr.Descripcion 'Model', ad.Color, ad.Serie 'VIN #', ad.Wheel,  ad.SecuritySystem 'Security System', ad.FO# 'FO#', CONVERT(char(12), dhd.DateShippedFormMexicanBorder, 7) 'Warehouse Withdrawal Date',  CONVERT(char(12), dhd.CustomsReleaseDate, 7)  'Customs Release Date', CONVERT(char(12), ad.DateReceivedByDealer, 7)  'Date Received By Dealer', CONVERT(char(12), ad.DateSelling, 7)  'Date Sold By Dealer' FROM salida s  INNER JOIN detallesalida ds ON s.Almacen = ds.Almacen AND s.AñoSPT = ds.AñoSPT AND s.SalidaPT = ds.SalidaPT  INNER JOIN existenciaserielote esl ON esl.Almacen = ds.Almacen AND esl.Producto = ds.Producto AND esl.Consecutivo = ds.Consecutivo  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN producto pr ON ds.producto = pr.producto  INNER JOIN pedido pe ON esl.serie = pe.pedidocliente  LEFT OUTER JOIN datosexternoshd dhd ON esl.serie = dhd.VIN  INNER JOIN familiaPT f ON pr.familiapt = f.familiapt   WHERE s.status <> 'CANCELADO' AND ad.BikeStatus ";
                if (reporte == "Bikes Delivered To Dealer")
                {
                    sentencia += " IN (4, 5) ";
                }
                if (reporte == "Bikes At Store")
                {
                    sentencia += " = 4 ";
                }
                if (reporte == "Bikes Sold")
                {
                    sentencia += " = 5 ";
                }
                lista = DealersSeleccionados(false, ref hayDealers);
                if (hayDealers)
                {
                    sentencia += " AND a.OrderingDealer IN " + lista + ")";
                }
                else if (cmbDealer.SelectedValue != "-1")
                {
                    sentencia += " AND a.TaggedDealer = '" + dealer + "'";
                }
                if (TBVIN.Text != "")
                {
                    sentencia += " AND esl.serie = '" + vin + "'";
                }
                if (tijuana)
                {
                    sentencia += " AND a.TaggedDealer = '-1'";
                }
            }

            // General gives one row per dealer, invoice, order and PO with summed line values;
            // Detailed gives one row per ASN line with part data and class lookups from PARTD.
            // Both read PAMStatus = 1, and the G or D set here is what GeneraSentencia stores as
            // TipReporte.
            if (reporte == "PAM in transit to Warehouse")
            {
                if (general)
                {
                    sentencia = "SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, CONVERT(char(12), a.DateShipped, 7) DateShipped,  CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, CAST(a.DateShipped AS datetime) ds,  CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta  , sum(ad.TotalValueOfLine) [ProductValue]   FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  INNER JOIN paisesISO piso  ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus = 1  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL  AND ip.descripcion  <> '' AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    sentencia = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, CONVERT(char(12), a.DateShipped, 7) DateShipped, piso.DigitCode3 CountryOfOrigin,  p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,  CONVERT(char(12), getdate(), 7) DateReceived, '1' DaysInWarehouse, CAST(a.DateShipped AS datetime) ds,  CAST(dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento) AS datetime) eta,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ( SELECT sum(TotalValueOfLine) FROM ASNDetalle WHERE ASNDetalle.producto = ad.producto AND ASNDetalle.añoasn = ad.añoasn AND ASNDetalle.folioasn = ad.folioasn  ) [ProductValue]  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  INNER JOIN paisesISO piso  ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus = 1  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL  AND ip.descripcion  <> '' AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                // FiltroGrupo, FiltrosPAM and FiltroDealer all add WHERE conditions, so they must
                // run before the GROUP BY below; a condition appended after it would no longer be
                // part of the WHERE clause.
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                if (general)
                {
                    // The grouped columns are the non-aggregated columns of the general SELECT, so
                    // adding a column there means adding it here too.
                    sentencia += " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " + " ad.CustomerPONumber, a.DateShipped ";
                }
            }

            // PAMStatus 2 rows. DiasHabilesInWH subtracts two days for each week boundary crossed:
            // received on a Monday and viewed on the Friday of the following week gives 11 - 1*2 =
            // 9.
            if (reporte == "PAM in US Warehouse")
            {
                if (general)
                {
                    sentencia = "SELECT DISTINCT  c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber, CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived, CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived,   CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,  DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse,  datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH,  CAST(a.DateShipped AS datetime) ds, CAST(DateReceivedInWarehouse AS datetime) dr  , sum(ad.TotalValueOfLine) [ProductValue], a.ControlFH   FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus IN (2)  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    // The detailed query LEFT JOINs paisesISO, so lines without a matching country
                    // still appear, with an empty CountryOfOrigin.
                    sentencia = "SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin,  p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,  CONVERT(char(12), DateReceivedInWarehouse, 7) DateReceived,  DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse,  datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH,  CAST(a.DateShipped AS datetime) ds, CAST(DateReceivedInWarehouse AS datetime) dr,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ad.TotalValueOfLine [ProductValue]  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  LEFT OUTER JOIN paisesISO piso  ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus IN (2)  AND OrderNumber <> '' AND OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                if (general)
                {
                    // ControlFH and both date columns are grouped because the general query
                    // selects them outside the SUM.
                    sentencia += " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " + " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped, a.ControlFH ";
                }
            }

            // PAMStatus 3 rows joined to EntradaScannerPAM by invoice number and product; the
            // detailed variant also requires es.partida to equal ad.InvoiceLineNum.
            if (reporte == "PAM Inspected in US Warehouse")
            {
                if (general)
                {
                    sentencia = " SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber,         CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,         CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse,  datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH , CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(CONVERT(char(12), es.fReciboFactura, 7) AS datetime) fr, CONVERT(char(12), es.fReciboFactura, 7) DateInspected  , sum(ad.TotalValueOfLine) [ProductValue], a.ControlFH  FROM ASN a       INNER JOIN ASNDetalle ad       ON a.añoasn = ad.añoasn       AND a.folioasn = ad.folioasn       INNER JOIN cliente c       ON c.numerocliente  = a.OrderingDealer       INNER JOIN EntradaScannerPAM es       ON es.NoFactura = a.NumeroDocumento       AND es.producto = ad.producto  WHERE PAMStatus = 3        AND OrderNumber <> ''       AND OrderingDealer IS NOT NULL AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    sentencia = " SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin,         p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,         CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse,  datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH,         es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected , CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(es.fReciboFactura AS datetime) fr,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,   (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ( SELECT sum(TotalValueOfLine) FROM ASNDetalle WHERE ASNDetalle.producto = ad.producto AND ASNDetalle.añoasn = ad.añoasn AND ASNDetalle.folioasn = ad.folioasn  ) [ProductValue]  FROM ASN a       INNER JOIN ASNDetalle ad       ON a.añoasn = ad.añoasn       AND a.folioasn = ad.folioasn       INNER JOIN producto p       ON p.producto = ad.producto       INNER JOIN idiomaproducto ip       ON p.producto = ip.producto       INNER JOIN paisesISO piso       ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer       INNER JOIN EntradaScannerPAM es       ON es.NoFactura = a.NumeroDocumento       AND es.producto = ad.producto  and es.partida = ad.InvoiceLineNum  WHERE PAMStatus = 3        AND OrderNumber <> ''       AND OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                if (general)
                {
                    sentencia += " GROUP BY c.razonsocial, a.NumeroDocumento, ad.OrderNumber, " + " ad.CustomerPONumber, DateReceivedInWarehouse, a.DateShipped, es.fReciboFactura, a.ControlFH ";
                }
            }

            // PAMStatus 4 rows; the NOT EXISTS subquery leaves out any ASN that has a line with
            // reasonforsplit 9 received before a fixed cutoff.
            if (reporte == "Split PAM in US Warehouse")
            {
                if (general)
                {
                    sentencia = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, ad.OrderNumber, ad.CustomerPONumber,         CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,         CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse,  datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH,         datepart(week, a.DateReceivedInWarehouse) WeekReceived,         datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived,         datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr  , (SELECT sum(ASNDetalle.TotalValueOfLine) FROM ASNDetalle WHERE ASNDetalle.añoasn = a.añoasn AND ASNDetalle.FolioASN = a.FolioASN AND ASNDetalle.PAMStatus = 4     AND ad.OrderNumber = ASNDetalle.OrderNumber AND ASNDetalle.producto NOT IN (764, 456)) [ProductValue], CONVERT(char(12), a.InvoiceDate, 7) InvoiceDate, CONVERT(char(12), a.FAvisoSplit , 7) FAvisoSplit, a.ControlFH  FROM ASN a       INNER JOIN ASNDetalle ad       ON a.añoasn = ad.añoasn       AND a.folioasn = ad.folioasn       INNER JOIN producto p       ON p.producto = ad.producto       INNER JOIN idiomaproducto ip       ON p.producto = ip.producto       INNER JOIN paisesISO piso       ON piso.DigitCode2 = ad.CountryOfOrigin       INNER JOIN EntradaScannerPAM es       ON es.NoFactura = a.NumeroDocumento      AND es.producto = ad.producto      INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus = 4        AND OrderNumber <> ''       AND OrderingDealer IS NOT NULL  AND  NOT EXISTS (SELECT *  FROM ASNDetalle  INNER JOIN ASN   ON ASN.añoasn = ASNDetalle.añoasn  AND ASN.folioasn = ASNDetalle.folioasn  WHERE pamstatus = 4  AND reasonforsplit = 9  AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn  AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    // Dealer profiles get zero unit and extended prices and a profit center from
                    // PRFTCNTR, while other profiles see ad.uniteprice multiplied by the summed
                    // split quantity.
                    if (EsPerfilDealer())
                    {
                        sentencia = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin,         p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,         CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse,         es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected,         sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived,         datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived,         ad.FHIHTSCode, '0' UnitPrice, '0' ExtendedPrice, rs.Description ReasonForSplit,         datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRFTCNTR FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ad.TotalValueOfLine [ProductValue]  FROM ASN a       INNER JOIN ASNDetalle ad       ON a.añoasn = ad.añoasn       AND a.folioasn = ad.folioasn       INNER JOIN producto p       ON p.producto = ad.producto       INNER JOIN idiomaproducto ip       ON p.producto = ip.producto       INNER JOIN paisesISO piso       ON piso.DigitCode2 = ad.CountryOfOrigin       INNER JOIN EntradaScannerPAM es       ON es.NoFactura = a.NumeroDocumento      AND es.producto = ad.producto          AND es.partida = ad.InvoiceLineNum      INNER JOIN ReasonForSplit rs ON  rs.Reason = ad.ReasonForSplit  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus = 4        AND OrderNumber <> ''       AND OrderingDealer IS NOT NULL  AND  NOT EXISTS (SELECT *  FROM ASNDetalle  INNER JOIN ASN   ON ASN.añoasn = ASNDetalle.añoasn  AND ASN.folioasn = ASNDetalle.folioasn  WHERE pamstatus = 4  AND reasonforsplit = 9  AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn  AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
                    }
                    else
                    {
                        // The non-dealer variant LEFT JOINs paisesISO, keeping lines with no
                        // country match, and leaves out two literal product codes.
                        sentencia = " SELECT DISTINCT a.folioasn, c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber, piso.DigitCode3 CountryOfOrigin,         p.claveproducto PartNumber, ip.descripcion Description, ad.cantidad ASNQuantity, CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder,         CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, a.DateReceivedInWarehouse, getdate()) DaysInWarehouse,         es.cantidadScanner QuantityReceived, es.ubicacion UnitOfMeasurment, CONVERT(char(12), es.fReciboFactura, 7) DateInspected,         sum(ad.QuantitySplit) QuantitySplit, datepart(week, a.DateReceivedInWarehouse) WeekReceived,         datepart(day, a.DateReceivedInWarehouse) DayReceived, datepart(year, a.DateReceivedInWarehouse) YearReceived,         ad.FHIHTSCode, ad.uniteprice UnitPrice, ad.uniteprice*sum(ad.QuantitySplit) ExtendedPrice, rs.Description ReasonForSplit,         datepart(week, a.DateShipped) WeekShipped, datepart(year, a.DateShipped) YearShipped, CONVERT(char(12), a.DateShipped, 7) DateShipped , CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, ad.hts,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ( SELECT sum(ASNDetalle.TotalValueOfLine) FROM ASNDetalle WHERE ASNDetalle.producto = ad.producto AND ASNDetalle.añoasn = ad.añoasn AND ASNDetalle.folioasn = ad.folioasn AND ASNDetalle.InvoiceLineNum = ad.InvoiceLineNum ) [ProductValue],  CONVERT(char(12), a.InvoiceDate, 7) InvoiceDate, CONVERT(char(12), a.FAvisoSplit , 7) FAvisoSplit   FROM ASN a       INNER JOIN ASNDetalle ad       ON a.añoasn = ad.añoasn       AND a.folioasn = ad.folioasn       INNER JOIN producto p       ON p.producto = ad.producto       INNER JOIN idiomaproducto ip       ON p.producto = ip.producto       LEFT OUTER JOIN paisesISO piso       ON piso.DigitCode2 = ad.CountryOfOrigin       INNER JOIN EntradaScannerPAM es       ON es.NoFactura = a.NumeroDocumento      AND es.producto = ad.producto          AND es.partida = ad.InvoiceLineNum      INNER JOIN ReasonForSplit rs ON  rs.Reason = ad.ReasonForSplit  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer  WHERE PAMStatus = 4        AND OrderNumber <> ''       AND OrderingDealer IS NOT NULL  AND ad.producto NOT IN (764, 456)  AND  NOT EXISTS (SELECT *  FROM ASNDetalle  INNER JOIN ASN   ON ASN.añoasn = ASNDetalle.añoasn  AND ASN.folioasn = ASNDetalle.folioasn  WHERE pamstatus = 4  AND reasonforsplit = 9  AND ASN.DateReceivedInWarehouse < 'Aug 16 2011' AND ASNDetalle.añoasn = ad.añoasn  AND ASNDetalle.folioasn = ad.folioasn ) AND ad.cantidad > 0 ";
                    }
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                // Here the GROUP BY goes on the detailed query, because only it aggregates with
                // sum(ad.QuantitySplit); the general query gets its total from a correlated
                // subquery and needs no grouping.
                if (tipoReporte != "G")
                {
                    // The list covers the non-aggregated columns of both detailed variants, plus
                    // the key columns the correlated value subquery refers to, so the dealer and
                    // the non-dealer SELECT both stay valid against it.
                    sentencia += " GROUP BY a.folioasn, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento, piso.DigitCode3, "
                        + " p.claveproducto, ip.descripcion, ad.cantidad, "
                        + " es.cantidadScanner, es.ubicacion, ad.FHIHTSCode, ad.uniteprice, a.DateShipped, "
                        + " a.DateReceivedInWarehouse, es.fReciboFactura, a.DateShipped, ad.HTS, rs.Description, ad.TotalValueOfLine, a.InvoiceDate, a.FAvisoSplit "
                        + " , ad.Producto, ad.AñoASN, ad.FolioASN, ad.InvoiceLineNum ";
                }
            }

            // Reads only CISplit2010Agrupada, Split2010Backup and SubeReturnedToACE2010, and fills
            // the ASN-based columns with blanks so that the column names line up with the split
            // report.
            if (reporte == "Split PAM in US Warehouse Prior To 2010")
            {
                if (general)
                {
                    sentencia = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' ETABorder,         CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse,         datepart(week, sb.DateReceivedAtFHI) WeekReceived,         datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived,         '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' DiasHabilesInWH, '' ControlFH  FROM CISplit2010Agrupada ci  LEFT OUTER JOIN (SELECT DISTINCT *                   FROM Split2010Backup) sb  ON ci.Invoice = sb.InvoiceNo  AND ci.PartNo = sb.PartNo  AND ci.Cantidad = sb.Qty  LEFT OUTER JOIN cliente c  ON c.razonsocial = ci.Dealer  WHERE NOT EXISTS (SELECT *                  FROM SubeReturnedToACE2010                  WHERE ci.Invoice = SubeReturnedToACE2010.Invoice                  AND ci.PartNo = SubeReturnedToACE2010.PartNumber                  AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
                    tipoReporte = "G";
                }
                else
                {
                    sentencia = " SELECT DISTINCT '' folioasn, ci.Dealer OrderingDealer, '' OrderNumber, '' CustomerPONumber, ci.Invoice HDMCInvoiceNumber, '' CountryOfOrigin,         ci.PartNo PartNumber, ' ' Description, ci.cantidad ASNQuantity, '' ETABorder,         CONVERT(char(12), sb.DateReceivedAtFHI, 7) DateReceived, DATEDIFF(day, sb.DateReceivedAtFHI, getdate()) DaysInWarehouse,         ci.Cantidad QuantityReceived, ''  UnitOfMeasurment, '' DateInspected,         ci.Cantidad QuantitySplit, datepart(week, sb.DateReceivedAtFHI) WeekReceived,         datepart(day, sb.DateReceivedAtFHI) DayReceived, datepart(year, sb.DateReceivedAtFHI) YearReceived,         sb.FHIHTSCode, ' ' UnitPrice, ' ' ExtendedPrice, ' ' ReasonForSplit,         '' WeekShipped, '' YearShipped, '' DateShipped,  '' ds, CAST(sb.DateReceivedAtFHI AS datetime) dr, '' hts, ' ' SalesClass, ' ' ProfitCenter  FROM CISplit2010Agrupada ci  LEFT OUTER JOIN (SELECT DISTINCT *                   FROM Split2010Backup) sb  ON ci.Invoice = sb.InvoiceNo  AND ci.PartNo = sb.PartNo  AND ci.Cantidad = sb.Qty  LEFT OUTER JOIN cliente c  ON c.razonsocial = ci.Dealer  WHERE NOT EXISTS (SELECT *                  FROM SubeReturnedToACE2010                  WHERE ci.Invoice = SubeReturnedToACE2010.Invoice                  AND ci.PartNo = SubeReturnedToACE2010.PartNumber                  AND ci.Cantidad = SubeReturnedToACE2010.QuantityShipped ) ";
                    tipoReporte = "D";
                }
                // FiltrosPAM is not used here because its aliases ad, a and p do not exist in this
                // query; the invoice and part filters are written against ci instead, and the
                // TBVIN and customer PO boxes have no effect.
                if (TBHDMCInvoice.Text != "")
                {
                    sentencia += " AND ci.Invoice = '" + Sql(TBHDMCInvoice.Text) + "'";
                }
                if (TBPartNumber.Text != "")
                {
                    sentencia += " AND ci.PartNo = '" + Sql(TBPartNumber.Text) + "'";
                }
                // Dealer filtering goes through the LEFT JOIN on cliente by RazonSocial, so once a
                // dealer is chosen, rows whose dealer name has no cliente match drop out because
                // c.numerocliente is NULL for them.
                sentencia = FiltroDealer(sentencia, "c.numerocliente");
                if (tijuana)
                {
                    sentencia += " AND c.numerocliente = '5000'";
                }
            }

            // PAMStatus 5 rows joined to ASPPAM by invoice and ordering dealer; dbo.ETADealer is
            // applied to the customs release date, once formatted for display and once raw as
            // zETAdealer.
            if (reporte == "PAM in transit to dealer")
            {
                if (general)
                {
                    sentencia = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber,        ad.CustomerPONumber CustomerPONumber,  CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds,  CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd  , sum(ad.TotalValueOfLine) [ProductValue]  , CONVERT(char(12), dbo.ETADealer(a.OrderingDealer, ad.CustomsReleaseDate), 7) ETADealer, dbo.ETADealer(a.OrderingDealer, ad.CustomsReleaseDate) zETAdealer  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer      INNER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.OrderingDealer = a.OrderingDealer  WHERE PAMStatus = 5  AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    // Detailed rows also join ASPPAM on part number, so each ASN line is paired
                    // with the ASPPAM rows for its invoice, dealer and part.
                    sentencia = "SELECT DISTINCT a.ControlFH ImportControlNo, c.razonsocial OrderingDealer, ad.OrderNumber OrderNumber,        ad.CustomerPONumber CustomerPONumber, asp.PartNo PartNumber,        ip.Descripcion Description, ad.Cantidad ASNQuantity, asp.CantRenglon QuantityShippedFromMexicanBorder,        asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.DateShippedFromMexicanBorder AS datetime) ds,  CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CAST(ad.CustomsReleaseDate AS datetime) crd,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ad.TotalValueOfLine [ProductValue] FROM ASN a      INNER JOIN ASNDetalle ad      ON a.añoasn = ad.añoasn      AND a.folioasn = ad.folioasn      INNER JOIN producto p      ON p.producto = ad.producto      INNER JOIN idiomaproducto ip      ON p.producto = ip.producto      INNER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.OrderingDealer = a.OrderingDealer      AND asp.PartNo = p.claveproducto      INNER JOIN cliente c      ON c.numerocliente  = a.OrderingDealer WHERE ad.PAMStatus = 5       AND ad.OrderNumber <> ''      AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                if (general)
                {
                    sentencia += " GROUP BY a.ControlFH, c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, " + " ad.DateShippedFromMexicanBorder, a.NumeroDocumento, ad.DateShippedFromMexicanBorder, " + " ad.CustomsReleaseDate, a.OrderingDealer ";
                }
            }

            // PAMStatus 6 rows. The general query builds an HTML anchor around the POD value in
            // SQL, so the results receive markup as data.
            if (reporte == "PAM delivered to dealer")
            {
                if (general)
                {
                    sentencia = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber,  CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate, CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd, '' CantidadDañada , '<a href=/hd3/POD/'+POD+'>'+POD+'</a>' POD  , sum(ad.TotalValueOfLine) [ProductValue], a.ControlFH, a.NumeroDocumento HDMC  FROM ASN a      INNER JOIN ASNDetalle ad      ON a.añoasn = ad.añoasn      AND a.folioasn = ad.folioasn      INNER JOIN producto p      ON p.producto = ad.producto      INNER JOIN cliente c      ON c.numerocliente  = a.OrderingDealer      INNER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.PartNo = p.claveproducto WHERE PAMStatus = 6       AND ad.OrderNumber <> ''      AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "G";
                }
                else
                {
                    sentencia = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber,        asp.PartNo PartNumber, p.descripcion Description, asp.CantRenglon QuantityShippedFromMexicanBorder,        asp.QuantityReceivedAtDealer, asp.UOMComercializacion UnitOfMeasurement, CONVERT(char(12), ad.CustomsReleaseDate, 7) CustomsReleaseDate,  CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, a.NumeroDocumento HDMCInvoiceNumber, CAST(ad.CustomsReleaseDate AS datetime) crd, CAST(asp.FReciboDealer AS datetime) drd,  asp.CantidadDañada,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,  (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , ad.TotalValueOfLine [ProductValue] FROM ASN a      INNER JOIN ASNDetalle ad      ON a.añoasn = ad.añoasn      AND a.folioasn = ad.folioasn      INNER JOIN producto p      ON p.producto = ad.producto      INNER JOIN cliente c      ON c.numerocliente  = a.OrderingDealer      INNER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.PartNo = p.claveproducto WHERE PAMStatus = 6       AND ad.OrderNumber <> ''      AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                    sentencia = FiltroGrupo(sentencia);
                    tipoReporte = "D";
                }
                sentencia = FiltrosPAM(sentencia);
                // Both dates must be defined for the range to apply, and EjecutaReporte has
                // already rejected a range with only one end. The bounds are inclusive and are
                // sent as MM/dd/yyyy text for SQL Server to convert.
                if (FechaDefinida(DateRecIni.Date) && FechaDefinida(DateRecFin.Date))
                {
                    sentencia += " AND cast(asp.FReciboDealer as datetime) >= '" + DateRecIni.Date.ToString("MM/dd/yyyy") + "'";
                    sentencia += " AND cast(asp.FReciboDealer as datetime) <= '" + DateRecFin.Date.ToString("MM/dd/yyyy") + "'";
                }
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
                if (general)
                {
                    // POD is grouped because the anchor expression in the general SELECT is built
                    // from it.
                    sentencia += "GROUP BY c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, " + " ad.CustomsReleaseDate, asp.FReciboDealer, POD, a.ControlFH, a.NumeroDocumento ";
                }
            }

            // PAMStatus 7 rows, combined by UNION with the rows of SubeReturnedToACE2010, whose
            // columns are padded with blanks and a zero ProductValue to line up; UNION also drops
            // duplicate rows. FiltroGrupo is applied inside the first SELECT before its GROUP BY,
            // and no text-box or dealer filter is appended afterwards, so those controls do not
            // narrow this report.
            if (reporte == "PAM returned to ACE")
            {
                if (general)
                {
                    sentencia = FiltroGrupo("SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber,  ad.OrderNumber, ad.CustomerPONumber, CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse  , sum(ad.TotalValueOfLine) [ProductValue]  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  INNER JOIN paisesISO piso  ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer      LEFT OUTER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.PartNo = p.claveproducto  WHERE PAMStatus = 7  AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ") + " GROUP BY c.razonsocial, a.NumeroDocumento,  ad.OrderNumber, ad.CustomerPONumber, ad.DateShippedFromUSWarehouse  UNION  SELECT DISTINCT ' ' OrderingDealer, race.Invoice HDMCInvoiceNumber, ' ' OrderNumber, ' ' CustomerPONumber,                     CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse  , 0 [ProductValue]  FROM SubeReturnedToACE2010 race ";
                    tipoReporte = "G";
                }
                else
                {
                    sentencia = FiltroGrupo("SELECT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber,  p.claveproducto PartNumber, ip.descripcion Description, sum(ad.QuantityShippedFromUSWarehouse) QuantityShippedFromUSWarehouse, asp.UOMComercializacion UnitOfMeasure,  CONVERT(char(12), ad.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber,  (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = p.claveproducto) SalesClass,   (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = p.claveproducto) ProfitCenter  , sum(ad.TotalValueOfLine) [ProductValue]  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN idiomaproducto ip  ON p.producto = ip.producto  INNER JOIN paisesISO piso  ON piso.DigitCode2 = ad.CountryOfOrigin  INNER JOIN cliente c  ON c.numerocliente  = a.OrderingDealer      LEFT OUTER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.PartNo = p.claveproducto  WHERE PAMStatus = 7  AND ad.OrderNumber <> '' AND a.OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ") + " GROUP BY c.razonsocial, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento,  p.claveproducto, ip.descripcion, asp.UOMComercializacion,   ad.DateShippedFromUSWarehouse, ad.Carrier, ad.Pronumber  UNION  SELECT ' ' OrderingDealer, ' ' OrderNumber, ' ' CustomerPONumber, race.Invoice HDMCInvoiceNumber,                     race.PartNumber,         (SELECT TOP 1 Descripcion FROM Producto WHERE claveproducto = race.PartNumber)  Description,         race.QuantityShipped QuantityShippedFromUSWarehouse, ' ' UnitOfMeasure,                     CONVERT(char(12), race.DateShippedFromUSWarehouse, 7) DateShippedFromUSWarehouse, race.Carrier, race.Pronumber,                     (SELECT TOP 1 SLSCLS FROM  PARTD WHERE ITMID = race.PartNumber) SalesClass,                     (SELECT TOP 1 PRDGRP FROM  PARTD WHERE ITMID = race.PartNumber) ProfitCenter  , 0 [ProductValue]  FROM SubeReturnedToACE2010 race ";
                    tipoReporte = "D";
                }
            }

            // Has no General or Detailed split and no GROUP BY, so the three filter helpers are
            // simply chained, and tipoReporte keeps its default D.
            if (reporte == "Shipment Status")
            {
                sentencia = "SELECT DISTINCT c.razonsocial OrderingDealer, ad.OrderNumber, ad.CustomerPONumber, a.NumeroDocumento HDMCInvoiceNumber,        p.claveproducto PartNumber, p.descripcion Description, ad.cantidad ASNQuantity,        es.cantidadScanner QuantityReceivedAtUSBorder, '' QuantityShippedFromMexicanBorder,        ad.QuantitySplit QuantityInSplitStatus, ad.QuantityShippedFromUSWarehouse QuantityReturnedToACE,        asp.QuantityReceivedAtDealer, es.ubicacion UnitOfMeasure, CONVERT(char(12), DateShipped, 7) DateShippedToUSBorder,        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceivedAtUSWarehouse,        CONVERT(char(12), es.fReciboFactura, 7) DateInspectedAtUSWarehouse,        '' DateShippedFromMexicanBorder, CONVERT(char(12), ad.DateReceivedByDealer, 7) DateReceivedByDealer FROM ASN a       INNER JOIN ASNDetalle ad      ON a.añoasn = ad.añoasn      AND a.folioasn = ad.folioasn      INNER JOIN producto p      ON p.producto = ad.producto      INNER JOIN cliente c      ON c.numerocliente  = a.OrderingDealer      INNER JOIN EntradaScannerPAM es      ON es.NoFactura = a.NumeroDocumento      AND es.producto = ad.producto      LEFT OUTER JOIN ASPPAM asp      ON asp.InvoiceNumber = a.NumeroDocumento      AND asp.PartNo = p.claveproducto WHERE OrderNumber <> ''      AND OrderingDealer IS NOT NULL  AND ad.cantidad > 0 ";
                sentencia = FiltroGrupo(sentencia);
                sentencia = FiltrosPAM(sentencia);
                sentencia = FiltroDealer(sentencia, "a.OrderingDealer");
            }

            // Stored even when sentencia is null, so TipReporte always reflects the last call.
            Session.Add("TipReporte", tipoReporte);
            return sentencia;
        }

        /// <summary>
        /// Looks up a UsuariosWeb row with the given user id and password through parameters,
        /// sending null arguments as empty strings. On a match it copies id, name, profile,
        /// password and group into session and the group into sGrupoUsuarios. It returns true only
        /// when the name read is non-empty, so a matching row with a blank name fails the login yet
        /// still leaves its values in session.
        /// </summary>
        internal bool ValidaUsuario(string AUser, string APass)
        {
            // Cleared first so that a failed attempt does not leave the previous user's group in
            // the control.
            sGrupoUsuarios.Text = "";
            string nombre = null;
            SqlConnection conexion = new SqlConnection(CNXUSUARIOS);
            SqlCommand comando = new SqlCommand("SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password", conexion);
            comando.Parameters.AddWithValue("@UserId", AUser ?? "");
            comando.Parameters.AddWithValue("@Password", APass ?? "");
            conexion.Open();
            try
            {
                SqlDataReader lector = comando.ExecuteReader();
                // Only the first row is read; if several rows matched, the rest are ignored.
                lector.Read();
                // HasRows reports whether the result has any row at all, independent of the Read
                // call before it.
                if (lector.HasRows)
                {
                    string usuario = lector["cve_usuario"].ToString().Trim();
                    nombre = lector["nombre"].ToString().Trim();
                    string perfil = lector["Perfil"].ToString().Trim();
                    sGrupoUsuarios.Text = lector["GrupoUsuarios"].ToString().Trim();
                    Session.Add("cve_usuario", usuario);
                    Session.Add("nombre_usuario", nombre);
                    Session.Add("perfil_usuario", perfil);
                    Session.Add("password_usuario", APass);
                    Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
                }
                // nombre stays null when no row matched, which gives false.
                return !string.IsNullOrEmpty(nombre);
            }
            finally
            {
                conexion.Close();
            }
        }

        /// <summary>
        /// Called on the first GET of the page. It hides the date range and e-mail inputs, sends
        /// visitors without cve_usuario in session to Inicio4.aspx, and otherwise shows the header
        /// and enables menu links per profile. Unlike ln_Go_Click it sets single links instead of
        /// calling HabilitaMenu: administrator and acounting get ln_Consulta and lnSwap, dealer
        /// profiles ln_Consulta and lnDealers, operator only lnShipment.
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
            if (Session["cve_usuario"] == null)
            {
                // Server.Transfer ends this request, so the profile code below never runs for a
                // visitor without a session.
                Server.Transfer("Inicio4.aspx");
            }
            else
            {
                string perfil = Session["perfil_usuario"].ToString();
                lblUser.Visible = true;
                lblUser1.Visible = true;
                lblUser.Text = string.Format("{0}", Session["nombre_usuario"]).Trim();
                btChangePassword.Visible = true;
                btMail.Visible = true;
                if (perfil == "administrator" || perfil == "acounting")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = true;
                    lnDealers.Enabled = false;
                    lnSwap.Enabled = true;
                }
                if (perfil == "dealer" || perfil == "dealerRequest")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = true;
                    lnDealers.Enabled = true;
                }
                if (perfil == "hdm")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = true;
                    lnDealers.Enabled = false;
                }
                if (perfil == "hdmc")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = true;
                    lnDealers.Enabled = false;
                }
                if (perfil == "3pl")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = true;
                    lnDealers.Enabled = false;
                }
                if (perfil == "asp")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = false;
                    lnDealers.Enabled = false;
                }
                if (perfil == "operator")
                {
                    Visible_Acceso(false);
                    ln_Consulta.Enabled = false;
                    lnDealers.Enabled = false;
                    lnShipment.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns whether any ASNDetalle row has serie equal to the given text, compared through a
        /// parameter so no escaping is needed. It connects with the string returned by
        /// CadenaCnx("CNXBEXT") instead of the CNXBEXT field.
        /// </summary>
        internal bool ExisteVIN(string AVIN)
        {
            SqlConnection conexion = new SqlConnection(Utilidades.Units.Utilidades.CadenaCnx("CNXBEXT"));
            SqlCommand comando = new SqlCommand("SELECT * FROM ASNDetalle WHERE serie = @Serie", conexion);
            comando.Parameters.AddWithValue("@Serie", AVIN ?? "");
            conexion.Open();
            try
            {
                SqlDataReader lector = comando.ExecuteReader();
                lector.Read();
                // HasRows is true as soon as the query produced a row, whether or not Read moved
                // onto it.
                return lector.HasRows;
            }
            finally
            {
                conexion.Close();
            }
        }

        /// <summary>
        /// True when any text filter has content or a dealer is chosen. cmbDealer index 0 stands
        /// for the -1 all-dealers row that LlenaComboCliente sorts first, and
        /// cbDealer.SelectedIndex is -1 only when no box is checked. The date pickers, the border
        /// combo and the e-mail box are not considered.
        /// </summary>
        internal bool HayFiltros()
        {
            if (TBVIN.Text == "" && tbCOStarts.Text == "" && tbCOContains.Text == "" && TBHDMCInvoice.Text == "" && TBPartNumber.Text == "" && cmbDealer.SelectedIndex == 0 && cbDealer.SelectedIndex == -1)
            {
                return false;
            }
            return true;
        }
    }
}
