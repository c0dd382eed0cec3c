/*
 * Lists units identified by serial (VIN) or FO# from a SQL statement kept in session, and lets the
 * user reassign a unit's ASN to another dealer. On first load the session is checked, navigation
 * links are enabled by the user's profile, and GeneraReporte runs the session statement into
 * dgResultados2, narrowed to the user's dealer when one is on file. A Swap command on a row hides
 * that grid and shows the matching unit in dgConfirma with a dealer list, saving the row's serial
 * and FO# in session. OK then calls SwapBike to update the ASN header, and both OK and Cancel
 * rebuild the main grid. Session keys such as Cx, Sentencia, SelStr, SortStr, SortDir and
 * perfil_usuario carry state between these steps and must be set before the handlers that read
 * them run, because ToString is called on them directly.
 */
namespace SwapOption {
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Security;
    using TMSWebControls;
    using FlexCel.Core;
    using FlexCel.Pdf;
    using FlexCel.Report;
    using FlexCel.Render;
    using FlexCel.XlsAdapter;
    
    /// <summary>
    /// Keeps nothing in fields between requests; what must survive a postback lives in Session, and
    /// the event handlers switch control visibility.
    /// </summary>
    [Borland.Delphi.TUnitName(@"SwapOption")]
    public class TWebForm7 : System.Web.UI.Page {
        /// <summary>
        /// The nine link buttons from here to lnSwap all transfer to WebForm1Motos.aspx;
        /// ValidaSesion only decides which of them are enabled.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        
        protected System.Web.UI.WebControls.Label lblUser1;
        
        protected System.Web.UI.WebControls.Label lblUser;
        
        protected System.Web.UI.WebControls.Label Label1;
        
        /// <summary>
        /// Main result grid, filled by GeneraReporte; its Swap command opens the confirmation
        /// controls below.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgResultados2;
        
        protected System.Web.UI.WebControls.DataGrid DGResultado;
        
        protected System.Web.UI.WebControls.Label lbConfirma1;
        
        /// <summary>
        /// Shows the rows matching the unit picked for a swap; it, lbConfirma1, lbConfirma2,
        /// cmb_Dealer, BtOK and BtCancel are made visible together and hidden together.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgConfirma;
        
        protected System.Web.UI.WebControls.Label lbConfirma2;
        
        protected System.Web.UI.WebControls.Button BtOK;
        
        protected System.Web.UI.WebControls.Button BtCancel;
        
        /// <summary>
        /// Filled by LlenaComboCliente; its selected NumeroCliente is the dealer that SwapBike
        /// writes.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList cmb_Dealer;
        
        protected System.Web.UI.WebControls.Panel Pa_Filtro;
        
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        
        /// <summary>
        /// Filled only by DGResultado3_SortCommand through ObtieneResultado; its VIN command opens
        /// the detail page.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DGResultado3;
        
        /// <summary>
        /// Attaches every handler, Page_Load included, so the page does nothing on load unless
        /// OnInit calls this first; the attachments are not kept across requests and are redone on
        /// each one.
        /// </summary>
        private void InitializeComponent() {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.dgResultados2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgResultados2_ItemCommand);
            this.dgResultados2.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgResultados2_SortCommand);
            this.dgResultados2.SelectedIndexChanged += new System.EventHandler(this.dgResultados2_SelectedIndexChanged);
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            this.BtCancel.Click += new System.EventHandler(this.BtCancel_Click);
            this.DGResultado3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado3_ItemCommand);
            this.DGResultado3.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado3_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        
        /// <summary>
        /// Handles the Swap command from a main-grid row. The profile picks the lookup key: hdmc
        /// users search ASNDetalle by the FO# in cell 8, with a blank warehouse date, while other
        /// profiles search stock by the serial in cell 5, joined to the entry tables for the date
        /// and excluding serials that have an apartadopt row. Column positions are fixed, so
        /// reordering the grid's columns changes which values are read.
        /// </summary>
        private void dgResultados2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            string VIN = "";
            
            // Appending the same suffix to both sides turns a null CommandName into a plain string
            // so CompareTo cannot throw; the check is a culture-sensitive equality test, used the
            // same way throughout the page.
            if ( (e.CommandName+"x").CompareTo("Swap"+"x") == 0  ) {
                this.dgResultados2.Visible = false;
                DataTable t = default(DataTable);
                string Sql = default(string);
                string Clave = default(string);
                VIN = e.Item.Cells[10].Text.ToString();
                if ( (Session["perfil_usuario"].ToString()+"x").CompareTo("hdmc"+"x") == 0  ) {
                    Sql = "SELECT DISTINCT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, ad.Serie VIN, ad.Wheel, " +
                    " ad.SecuritySystem, " +
                    " ad.FO#, ' ' DateInWarehouse " +
                    " FROM ASNDetalle ad " +
                    " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " +
                    " INNER JOIN Producto p ON ad.producto = p.producto " +
                    " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt " +
                    " WHERE ad.fo#  = @Clave";
                    Clave = e.Item.Cells[8].Text.ToString();
                }else {
                    Sql = "SELECT DISTINCT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel, " +
                    " ad.SecuritySystem, " +
                    " ad.FO#, CONVERT(char(12), e.FEntrada, 7) DateInWarehouse " +
                    " FROM existenciaserielote esl " +
                    " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo " +
                    " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " +
                    " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " +
                    " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " +
                    " INNER JOIN Producto p ON esl.producto = p.producto " +
                    " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt " +
                    " AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )" +
                    " WHERE esl.serie  = @Clave";
                    Clave = e.Item.Cells[5].Text.ToString();
                }
                // The key goes in as @Clave, so the cell text is sent as a parameter value rather
                // than spliced into the statement.
                SqlConnection cn = new SqlConnection(Session["Cx"].ToString());
                SqlDataAdapter da = new SqlDataAdapter(Sql, cn);
                da.SelectCommand.Parameters.Add(new SqlParameter("@Clave", Clave));
                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again afterwards.
                da.Fill(ds, "Bext");
                t = ds.Tables["Bext"];
                this.dgConfirma.Visible = true;
                this.dgConfirma.DataSource = t.DefaultView;
                // Page-level DataBind rebinds every data-bound control, so dgConfirma's source
                // must be set before this call; LlenaComboCliente binds the page a second time
                // after loading the dealer list.
                this.DataBind();
                cn.Close();
                this.lbConfirma1.Visible = true;
                this.lbConfirma2.Visible = true;
                this.LlenaComboCliente();
                this.cmb_Dealer.Visible = true;
                this.BtOK.Visible = true;
                this.BtCancel.Visible = true;
                // Both keys are saved whatever the profile, so BtOK can pick serial or FO# later;
                // cells 5 and 8 are the same positions the lookup above reads for other profiles
                // and for hdmc.
                Session.Remove("VinP");
                Session.Remove("FOP");
                Session.Add("VinP", e.Item.Cells[5].Text.ToString());
                Session.Add("FOP", e.Item.Cells[8].Text.ToString());
            }
        }
        
        /// <summary>
        /// Leaves the swap without changes: restores SelStr from the base statement, keeps any
        /// SortStr from an earlier sort, and rebuilds the main grid before hiding the confirmation
        /// controls.
        /// </summary>
        private void BtCancel_Click(object sender, System.EventArgs e) {
            string SQL = Session["Sentencia"].ToString();
            
            Session.Add("SelStr", SQL);
            this.GeneraReporte(Session["Cx"].ToString(), "");
            this.dgResultados2.Visible = true;
            this.lbConfirma1.Visible = false;
            this.lbConfirma2.Visible = false;
            this.dgConfirma.Visible = false;
            this.BtOK.Visible = false;
            this.BtCancel.Visible = false;
            this.cmb_Dealer.Visible = false;
        }
        
        /// <summary>
        /// Confirms the swap. Dealer and dealerRequest users swap by the serial saved as VinP and
        /// hdmc users by the FO# saved as FOP, matching the key SwapBike searches for each profile;
        /// any other profile only refreshes the grid. In every branch the grid is rebuilt after any
        /// update and the confirmation controls are hidden.
        /// </summary>
        private void BtOK_Click(object sender, System.EventArgs e) {
            if ( (Session["perfil_usuario"].ToString()+"x").CompareTo("dealer"+"x") == 0  || (Session["perfil_usuario"].ToString()+"x").CompareTo("dealerRequest"+"x") == 0  ) {
                // SelectedValue is the NumeroCliente of the chosen dealer list entry.
                this.SwapBike(this.cmb_Dealer.SelectedValue.ToString(), Session["VinP"].ToString());
                this.GeneraReporte(Session["Cx"].ToString(), "");
                this.dgResultados2.Visible = true;
                this.lbConfirma1.Visible = false;
                this.lbConfirma2.Visible = false;
                this.dgConfirma.Visible = false;
                this.BtOK.Visible = false;
                this.BtCancel.Visible = false;
                this.cmb_Dealer.Visible = false;
            }else {
                if ( (Session["perfil_usuario"].ToString()+"x").CompareTo("hdmc"+"x") == 0  ) {
                    this.SwapBike(this.cmb_Dealer.SelectedValue.ToString(), Session["FOP"].ToString());
                    this.GeneraReporte(Session["Cx"].ToString(), "");
                    this.dgResultados2.Visible = true;
                    this.lbConfirma1.Visible = false;
                    this.lbConfirma2.Visible = false;
                    this.dgConfirma.Visible = false;
                    this.BtOK.Visible = false;
                    this.BtCancel.Visible = false;
                    this.cmb_Dealer.Visible = false;
                }else {
                    this.GeneraReporte(Session["Cx"].ToString(), "");
                    this.dgResultados2.Visible = true;
                    this.lbConfirma1.Visible = false;
                    this.lbConfirma2.Visible = false;
                    this.dgConfirma.Visible = false;
                    this.BtOK.Visible = false;
                    this.BtCancel.Visible = false;
                    this.cmb_Dealer.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// Each navigation link ends this page and runs WebForm1Motos.aspx on the server in the
        /// same request, so the browser address does not change.
        /// </summary>
        private void lnSwap_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void ln_Consulta_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void LinkButton2_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnStatus_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnReporting_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnDealers_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnShipment_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnSelling_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        private void lnAdmon_Click(object sender, System.EventArgs e) {
            Server.Transfer(@"WebForm1Motos.aspx");
        }
        
        /// <summary>
        /// Re-sorts the main grid. A sort expression not declared on one of the grid's columns is
        /// ignored, so only column-defined text reaches the SQL. Session["SortDir"] must already
        /// hold " ASC" or " DESC"; neither Page_Load nor ValidaSesion sets it, a missing key throws
        /// on ToString, and any other value is left unchanged.
        /// </summary>
        private void dgResultados2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            string OrderBy = default(string);
            
            if ( !this.EsOrdenDeColumna(this.dgResultados2, e.SortExpression) ) {
                return;
            }
            // Flips the stored direction on each click, " ASC" to " DESC" and back; the one key is
            // shared by all columns and by DGResultado3.
            if ( (Session["SortDir"].ToString()+"x").CompareTo(" ASC"+"x") == 0  ) {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }else {
                if ( (Session["SortDir"].ToString()+"x").CompareTo(" DESC"+"x") == 0  ) {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            }
            // For expression Model and stored direction " DESC" this yields " Model  DESC";
            // GeneraReporte appends it to the statement as is, without adding ORDER BY.
            OrderBy = " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SortStr", OrderBy);
            // SelStr is not reset here, so the sort is applied to whatever statement the last
            // handler left in it.
            this.GeneraReporte(Session["Cx"].ToString(), "");
        }
        
        private void dgResultados2_SelectedIndexChanged(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// Opens the detail page for a row of DGResultado3 when its VIN command is used, passing
        /// the serial from cell 10 in Session["Serie"].
        /// </summary>
        private void DGResultado3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            string VIN = "";
            
            if ( (e.CommandName+"x").CompareTo("VIN"+"x") == 0  ) {
                VIN = e.Item.Cells[10].Text.ToString();
                // Empty cell text skips the transfer and leaves the page as it is.
                if ( (VIN+"x").CompareTo(""+"x") != 0  ) {
                    Session.Add("Serie", VIN);
                    // The true argument keeps the form and query string values for
                    // DetalleBike.aspx.
                    Server.Transfer(@"DetalleBike.aspx", true);
                }
            }
        }
        
        /// <summary>
        /// Sorts DGResultado3 with the same column check and SortDir toggle as the main grid, but
        /// builds the statement itself and runs it through ObtieneResultado with no dealer filter
        /// and no SortStr. It overwrites SelStr, which later GeneraReporte calls read.
        /// </summary>
        private void DGResultado3_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            string SQL = default(string);
            
            if ( !this.EsOrdenDeColumna(this.DGResultado3, e.SortExpression) ) {
                return;
            }
            if ( (Session["SortDir"].ToString()+"x").CompareTo(" ASC"+"x") == 0  ) {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }else {
                if ( (Session["SortDir"].ToString()+"x").CompareTo(" DESC"+"x") == 0  ) {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            }
            // With Sentencia S, expression VIN and stored direction " ASC" this gives S + " VIN
            // ASC".
            SQL = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SQL);
            this.ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }
        
        /// <summary>
        /// Returns true only when AExpresion is non-empty and equals, by case-sensitive ordinal
        /// comparison, the SortExpression of at least one column of AGrid; a null or empty
        /// expression, or no matching column, gives false.
        /// </summary>
        private bool EsOrdenDeColumna(System.Web.UI.WebControls.DataGrid AGrid, string AExpresion) {
            if ( AExpresion == null || AExpresion.Length == 0 ) {
                return false;
            }
            foreach ( System.Web.UI.WebControls.DataGridColumn col in AGrid.Columns ) {
                if ( col.SortExpression != null && string.CompareOrdinal(col.SortExpression, AExpresion) == 0 ) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Fills the grid only on first load. It takes the base statement from "Sentencia" and clears any
        /// earlier sort. The statement must already be in session, or ToString throws. A postback
        /// without a session goes to ValidaSesion.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            string SQL = default(string);
            
            if ( !IsPostBack ) {
                // With no user in session ValidaSesion transfers away and this request stops
                // there, so the lines below run only for a signed-in user.
                this.ValidaSesion();
                Session.Add("SortStr", "");
                SQL = Session["Sentencia"].ToString();
                Session.Add("SelStr", SQL);
                // The dealer filter and sort are added by GeneraReporte; SelStr keeps the bare
                // statement.
                this.GeneraReporte(Session["Cx"].ToString(), "");
            }
            else if (Session["cve_usuario"] == null) this.ValidaSesion();
        }
        
        /// <summary>
        /// Runs on every request, postbacks included, so the handlers wired by InitializeComponent
        /// are in place before Load and the postback events are raised.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        public TWebForm7() {
        }
        
        static TWebForm7() {
            // Forces the static constructor of SwapOption.Units.SwapOption to run before this page
            // type is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SwapOption.Units.SwapOption).TypeHandle);
        }
        
        /// <summary>
        /// Sends a request with no cve_usuario in session to WebForm1Motos.aspx. Otherwise it
        /// clears SortStr, shows the user name and sets the Enabled state of the nine navigation
        /// links from perfil_usuario. The profile tests are exact matches in independent ifs; a
        /// profile matching none of them leaves the links as the markup set them, and hdm and hdmc
        /// are separate cases.
        /// </summary>
        internal void ValidaSesion() {
            string PerfilUsuario = default(string);
            
            if ( Session["cve_usuario"] == null ) {
                Server.Transfer(@"WebForm1Motos.aspx");
            }else {
                Session.Add("SortStr", "");
                Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
                this.lblUser.Visible = true;
                this.lblUser1.Visible = true;
                // string.Format turns a missing nombre_usuario into an empty string instead of
                // throwing, before it is trimmed.
                this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
                // Unlike nombre_usuario, perfil_usuario must be present, because ToString is
                // called on it directly.
                PerfilUsuario = Session["perfil_usuario"].ToString();
                // Administrators get every link except lnAdmon.
                if ( (PerfilUsuario+"x").CompareTo("administrator"+"x") == 0  ) {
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
                if ( (PerfilUsuario+"x").CompareTo("dealer"+"x") == 0  || (PerfilUsuario+"x").CompareTo("dealerRequest"+"x") == 0  ) {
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
                if ( (PerfilUsuario+"x").CompareTo("hdm"+"x") == 0  ) {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = true;
                    this.lnSwap.Enabled = true;
                    this.lnAdmon.Enabled = false;
                }
                // hdmc differs from hdm in also enabling LinkButton2, lnStatus and lnAdmon.
                if ( (PerfilUsuario+"x").CompareTo("hdmc"+"x") == 0  ) {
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
                // 3pl is the only profile here with all nine links enabled.
                if ( (PerfilUsuario+"x").CompareTo("3pl"+"x") == 0  ) {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = true;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = true;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = true;
                    this.lnSelling.Enabled = true;
                    this.lnSwap.Enabled = true;
                    this.lnAdmon.Enabled = true;
                }
                // asp disables every link; operator below keeps only lnShipment.
                if ( (PerfilUsuario+"x").CompareTo("asp"+"x") == 0  ) {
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
                if ( (PerfilUsuario+"x").CompareTo("operator"+"x") == 0  ) {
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
        
        internal void GeneraReporte(string AConexion, string AReporte) {
            SqlConnection cn = default(SqlConnection);
            SqlDataReader Rst = default(SqlDataReader);
            DataSet ds = default(DataSet);
            SqlDataAdapter da = default(SqlDataAdapter);
            DataTable t = default(DataTable);
            string SQL = default(string);
            string CDealer = default(string);
            SqlCommand xSQL = default(SqlCommand);
            string TmpSQL = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
            
            cn = new SqlConnection(AConexion);
            xSQL = new SqlCommand(TmpSQL, cn);
            // cve_usuario must be in session; it is passed as @UserId.
            xSQL.Parameters.Add(new SqlParameter("@UserId", Session["cve_usuario"].ToString()));
            cn.Open();
            try {
                Rst = xSQL.ExecuteReader();
                Rst.Read();
                // With no usuariosweb row CDealer stays null; null plus the suffix equals the
                // empty string plus the suffix, so no dealer filter is added. A DealerNo of only
                // spaces is trimmed to empty with the same result.
                if ( Rst.HasRows ) {
                    CDealer = Borland.Vcl.Units.SysUtils.Trim(Rst["DealerNo"].ToString());
                }
            }finally {
                // The finally closes the connection even if the lookup throws.
                cn.Close();
            }
            SQL = Session["SelStr"].ToString();
            if ( (CDealer+"x").CompareTo(""+"x") != 0  ) {
                SQL += " AND a.orderingDealer = @Dealer";
            }
            // Example: with a dealer found and SortStr " Model  DESC", SQL becomes SelStr + " AND
            // a.orderingDealer = @Dealer Model  DESC".
            if ( (Session["SortStr"].ToString()+"x").CompareTo(""+"x") != 0  ) {
                SQL += Session["SortStr"].ToString();
            }
            // A fresh connection is used; Fill opens and closes it as needed.
            cn = new SqlConnection(AConexion);
            da = new SqlDataAdapter(SQL, cn);
            if ( (CDealer+"x").CompareTo(""+"x") != 0  ) {
                da.SelectCommand.Parameters.Add(new SqlParameter("@Dealer", CDealer));
            }
            ds = new DataSet();
            da.Fill(ds, "Bext");
            t = ds.Tables["Bext"];
            this.dgResultados2.Visible = true;
            this.dgResultados2.DataSource = t.DefaultView;
            // Binds the whole page, not just this grid.
            this.DataBind();
            cn.Close();
        }
        
        /// <summary>
        /// Fills cmb_Dealer with NumeroCliente values shown by RazonSocial and ordered by that name
        /// column. hdmc users get two fixed customer numbers only; every other profile gets all
        /// customers except one of those two. The statement takes no parameters.
        /// </summary>
        internal void LlenaComboCliente() {
            DataSet ds = default(DataSet);
            SqlConnection cn = default(SqlConnection);
            SqlDataAdapter da = default(SqlDataAdapter);
            DataTable t = default(DataTable);
            string SQL = default(string);
            
            if ( (Session["perfil_usuario"].ToString()+"x").CompareTo("hdmc"+"x") == 0  ) {
                SQL = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p " +
                " WHERE p.NumeroCliente IN (\'2208\', \'2344\') ORDER BY 2";
            }else {
                SQL = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p " +
                " WHERE p.NumeroCliente <> \'2344\' ORDER BY 2";
            }
            cn = new SqlConnection(Session["Cx"].ToString());
            da = new SqlDataAdapter(SQL, cn);
            ds = new DataSet();
            da.Fill(ds, "Bext");
            t = ds.Tables["Bext"];
            this.cmb_Dealer.DataTextField = "RazonSocial";
            this.cmb_Dealer.DataValueField = "NumeroCliente";
            this.cmb_Dealer.DataSource = t.DefaultView;
            // Whole-page bind, which also rebinds dgConfirma when its source was set earlier in
            // the request.
            this.DataBind();
        }
        
        /// <summary>
        /// Moves the ASN holding the given unit to another dealer. AVIN is an FO# for hdmc users
        /// and a serial for all others, matching what BtOK passes. The first query reads the folio
        /// and year of one ASN header holding that detail; TOP 1 without ORDER BY takes whichever
        /// matching row the server returns first. The update then sets orderingdealer and
        /// TaggedDealer on that header row, so it applies to every detail row joined to that folio
        /// and year.
        /// </summary>
        internal void SwapBike(string ADealer, string AVIN) {
            SqlConnection cn = default(SqlConnection);
            SqlDataReader Rst = default(SqlDataReader);
            string AnioAsn = default(string);
            SqlCommand xSQL = default(SqlCommand);
            string ASQL = default(string);
            string FolioAsn = default(string);
            
            if ( (Session["perfil_usuario"].ToString()+"x").CompareTo("hdmc"+"x") == 0  ) {
                ASQL = "SELECT TOP 1 a.FolioASN, a.AñoASN FROM ASN a INNER JOIN ASNDetalle ad " +
                " ON a.FolioASN = ad.FolioASN AND a.AñoASN = ad.AñoASN WHERE ad.fo# = @VIN";
            }else {
                ASQL = "SELECT TOP 1 a.FolioASN, a.AñoASN FROM ASN a INNER JOIN ASNDetalle ad " +
                " ON a.FolioASN = ad.FolioASN AND a.AñoASN = ad.AñoASN WHERE ad.serie = @VIN";
            }
            cn = new SqlConnection(Session["Cx"].ToString());
            xSQL = new SqlCommand(ASQL, cn);
            xSQL.Parameters.Add(new SqlParameter("@VIN", AVIN));
            cn.Open();
            try {
                Rst = xSQL.ExecuteReader();
                Rst.Read();
                if ( Rst.HasRows ) {
                    AnioAsn = Borland.Vcl.Units.SysUtils.Trim(Rst["AñoASN"].ToString());
                }
                FolioAsn = Borland.Vcl.Units.SysUtils.Trim(Rst["FolioASN"].ToString());
            }finally {
                cn.Close();
            }
            // The update runs on the same connection object, reopened after the lookup closed it;
            // @Dealer appears twice in the text but is added once.
            ASQL = "UPDATE ASN SET orderingdealer = @Dealer" +
            ", TaggedDealer = @Dealer" +
            " WHERE FolioASN = @Folio" +
            " AND AÑOasn = @Anio";
            xSQL = new SqlCommand(ASQL, cn);
            xSQL.Parameters.Add(new SqlParameter("@Dealer", ADealer));
            xSQL.Parameters.Add(new SqlParameter("@Folio", FolioAsn));
            xSQL.Parameters.Add(new SqlParameter("@Anio", AnioAsn));
            cn.Open();
            try {
                xSQL.ExecuteNonQuery();
            }finally {
                cn.Close();
            }
        }
        
        /// <summary>
        /// Runs AReporte as given into DGResultado3 and binds the whole page; unlike GeneraReporte
        /// it adds no dealer filter or sort and takes no parameters, so AReporte must be complete
        /// SQL.
        /// </summary>
        internal void ObtieneResultado(string AConexion, string AReporte) {
            SqlConnection cn = new SqlConnection(AConexion);
            DataSet ds = default(DataSet);
            SqlDataAdapter da = new SqlDataAdapter(AReporte, cn);
            ds = new DataSet();
            da.Fill(ds, "Bext");
            DataTable t = ds.Tables["Bext"];
            this.DGResultado3.Visible = true;
            this.DGResultado3.DataSource = t.DefaultView;
            this.DataBind();
            cn.Close();
        }
    }
}
