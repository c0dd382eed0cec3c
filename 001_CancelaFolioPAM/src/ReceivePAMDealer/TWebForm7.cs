/*
 * Lets a logged-in dealer user pick a shipment still awaiting receipt, shows its part lines with
 * the received quantity preset to the line quantity, and records the quantities and damaged counts
 * typed into the editable grid. On submit it stamps the shipment as received and logs the event,
 * e-mails a table of differences, and streams a PDF receipt that is also saved to disk. Every
 * entry point first resolves the dealer number from usuariosweb through the session user id, then
 * reads and writes ASPPAM keyed by pedimento and dealer. Between postbacks those keys travel in
 * the lbPedimento and lbDealer labels. The grids must be loaded before the PDF export, because the
 * export rebuilds its DataSets from grid cells rather than from the database.
 */
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using FlexCel.Render;

namespace ReceivePAMDealer {
    public class TWebForm7 : Page {
        
        /// <summary>
        /// Connection string for the HDPAM catalog, assembled from the UsuarioBD, ServidorBD and
        /// PasswordBD app settings. It is built once, when the type is first used, and it serves
        /// every ASPPAM, BitacoraPOD and cliente query on the page.
        /// </summary>
        public static readonly String CNXBEXT = 
            "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial " +
            "catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        
        /// <summary>
        /// Same server and credentials as CNXBEXT, but for the Cydevex catalog. It is used only for
        /// the usuariosweb lookup that maps the session user id to a dealer number.
        /// </summary>
        public static readonly String CNXBEXTHD = 
            "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial " +
            "catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        
        protected LinkButton ln_Consulta;
        
        protected LinkButton LinkButton2;
        
        protected LinkButton lnStatus;
        
        protected LinkButton lnReporting;
        
        protected LinkButton lnDealers;
        
        protected LinkButton lnShipment;
        
        protected LinkButton lnAdmon;
        
        protected LinkButton lnSwap;
        
        protected Label lblUser1;
        
        protected Label lblUser;
        
        protected Label Label1;
        
        protected LinkButton logout;
        
        protected Panel Pa_Filtro;
        
        protected Panel Panel1;
        
        protected Panel Panel2;
        
        protected Panel Panel3;
        
        protected DropDownList cmbInvoice;
        
        protected Panel Panel4;
        
        protected TextBox TBVIN;
        
        protected Panel Panel5;
        
        protected TMSWebControls.AdvWebGrid GrEntrega;
        
        protected TMSWebControls.AdvWebGrid GrEncabezadoEntrega;
        
        /// <summary>
        /// The editable grid the user fills in. The submit handlers read its cells by fixed column
        /// index, so changing its column layout changes which values those indexes pick up.
        /// </summary>
        protected TMSWebControls.AdvWebGrid DynGrid21;
        
        /// <summary>
        /// Bound to the differences query; LlenaDataSetDiferencias reads it back by column index to
        /// feed the PDF template.
        /// </summary>
        protected TMSWebControls.AdvWebGrid GrDiferencias;
        
        protected Label lbAviso;
        
        protected Button btBack;
        
        protected Button Bt_Reporte;
        
        protected TextBox TextBox1;
        
        protected Label lbPDF;
        
        protected Label lbPedimento;
        
        protected Label lbDealer;
        
        protected TextBox tbAviso;
        
        protected Button btBackEntregado;
        
        /// <summary>
        /// Dealer number set by the usuariosweb lookup in this request. A fresh page instance
        /// starts with null here, so it stays null when no usuariosweb row matches, and
        /// AgregaParametro then sends an empty string.
        /// </summary>
        internal String sDealer;

        /// <summary>
        /// Set by the submit handlers when any row's quantity or damage differs. ExportaGridAPDF
        /// uses it to choose the receipt template, and Bt_Reporte_Click1 uses it to choose the
        /// header status and to decide whether to send mail.
        /// </summary>
        internal bool TieneDiferencias;

        /// <summary>
        /// Set when a row's damaged count is greater than its received count; it makes
        /// Bt_Reporte_Click1 stop before the shipment is stamped as received.
        /// </summary>
        internal bool MasDanados;
        
        /// <summary>
        /// Attaches the handlers to the controls. OnInit calls it before base.OnInit so that
        /// Page_Load is hooked before the Load event fires. Bt_Reporte's click goes to
        /// Bt_Reporte_Click1.
        /// </summary>
        private void InitializeComponent() {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.cmbInvoice.SelectedIndexChanged += new System.EventHandler(this.cmbInvoice_SelectedIndexChanged);
            this.DynGrid21.CellClick += new TMSWebControls.ModEventHandler(this.DynGrid21_CellClick);
            this.DynGrid21.RowClick += new TMSWebControls.RowEventHandler(this.DynGrid21_RowClick);
            this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click1);
            this.btBack.Click += new System.EventHandler(this.btBack_Click);
            this.btBackEntregado.Click += new System.EventHandler(this.btBackEntregado_Click);
            this.logout.Click += new System.EventHandler(this.logout_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        
        /// <summary>
        /// Runs when the user picks another folio. It looks up the dealer, remembers the chosen
        /// pedimento and dealer in the labels, resets every line's received quantity to its line
        /// quantity, and reloads the detail and header grids. Unlike btBack_Click, it leaves any
        /// stored CantidadDañada values in place.
        /// </summary>
        private void cmbInvoice_SelectedIndexChanged(object sender, System.EventArgs e) {
            SqlConnection Cdealer;
            SqlConnection conexion;
            SqlConnection C1;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            SqlCommand Comm;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            String Sqldealer;
            String SQL;
            String SQLEE;
            SqlDataReader redealer;
            // Maps the session user id to a dealer number. Session["cve_usuario"] must be set, or
            // ToString throws before the query runs.
            Sqldealer = "SELECT  DealerNo FROM " +
                "usuariosweb WHERE UserId = @usuario";
            Cdealer = new SqlConnection(CNXBEXTHD) ; 
            Comm = new SqlCommand(Sqldealer, Cdealer) ; 
            AgregaParametro(Comm, "@usuario", Session["cve_usuario"].ToString());
            Cdealer.Open();
            try {
                redealer = Comm.ExecuteReader() ; 
                // HasRows reports whether the reader has any row at all, so only the first
                // matching DealerNo is used. With no row, sDealer keeps its earlier value.
                redealer.Read();
                if (redealer.HasRows) {
                    sDealer = SysUtils.Trim(redealer["DealerNo"].ToString());
                }
            }
            finally {
                Cdealer.Close();
            }
            // Both Add calls use the same key; HttpSessionState.Add replaces an existing item, so
            // the session keeps the value from the second call.
            Session.Add("orderingdealer", this.sDealer);
            Session.Add("orderingdealer", cmbInvoice.DataValueField);
            // From here on, the labels rather than sDealer or the combo are what the later
            // handlers and the PDF export read as the shipment key.
            lbPedimento.Text = cmbInvoice.SelectedValue;
            lbDealer.Text = sDealer;
            // Presets the received quantity of every line in this shipment to CantRenglon cast to
            // decimal; for example, a stored '12' becomes 12. Text that does not convert makes
            // ExecuteNonQuery throw, and the grids are then not reloaded.
            Sqldealer = "UPDATE asppam SET QuantityReceivedAtDealer = CAST(CantRenglon as decimal)," + 
                        "  NameReceivedAtDealer = @nombre" + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            conexion = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(Sqldealer, conexion) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            conexion.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                conexion.Close();
            }
            // Detail lines for the grid, ordered by part number. The received quantity is exposed
            // as QuantityExpected, and a null CantidadDañada shows as 0.
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo P" +
                "artNumber, asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected" +
                ",                 asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada," +
                " 0) QuantityDamaged, LineItemNumber  FROM ASPPAM asp  WHERE asp.pedimento = @pedimento" + 
                        " AND asp.orderingdealer = @dealer" + 
                        " ORDER BY asp.PartNo";
            // Header row or rows with folio text dealer/pedimento. The status compares the summed
            // received and line quantities within each group. Because the grouping includes
            // CantidadDañada, lines with different damage values form separate rows. CASE takes
            // the first true branch, so a group whose sums match reads 'ENTREGA COMPLETA' even
            // when its CantidadDañada is above zero.
            SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                "ceivedAtDealer Nombre,  ProofStatus = CASE  WHEN  sum(isnull(QuantityReceivedAtD" +
                "ealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0  THEN \'EN" +
                "TREGA COMPLETA\' WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isn" +
                "ull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR        (asp.CantidadDañada > 0 ) THEN" +
                " \'ENTREGA CON DIFERENCIAS\' END  FROM ASPPAM asp  WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer" + 
                        " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, a" +
                "sp.CantidadDañada ";
            // Both adapters share one connection. SqlDataAdapter.Fill opens a closed connection
            // itself and closes it again afterwards.
            C1 = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, C1) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, C1) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            // The explicit RowCount fixes how many rows the LlenaDataSet methods copy out of each
            // grid when the PDF is built later.
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            // Page.DataBind binds every control on the page, so the combo and grids pick up their
            // current DataSource in this one call.
            this.DataBind();
            C1.Close();
        }
        
        private void DGCaptura_ItemCommand(object source, DataGridCommandEventArgs e) {
        }
        
        /// <summary>
        /// Exports whatever the grids already hold; no query runs first, so the PDF reflects the
        /// rows bound in this request.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e) {
            this.ExportaGridAPDF();
        }
        
        /// <summary>
        /// Walks DynGrid21 and carries forward the last non-empty pedimento and dealer found in
        /// columns 5 and 6. It halts with the tbAviso notice at the first row whose columns 3 and 4
        /// differ. Otherwise it stamps the name and FReciboDealer, reloads the three grids and
        /// exports the PDF.
        /// </summary>
        private void Bt_Reporte_Click(object sender, System.EventArgs e) {
            int I;
            String RealizaEntregas;
            String sdePEdimento = null;
            String sDealer = null;
            SqlConnection CU;
            SqlCommand Comm;
            I = 0;
            TieneDiferencias = false;
            // If columns 5 and 6 are empty in every row, the two keys stay null and reach the
            // queries as empty strings, so the updates match no rows.
            while (I < DynGrid21.RowCount) {
                if (CompareStr(DynGrid21[5, I], "") != 0) {
                    sdePEdimento = DynGrid21[5, I];
                }
                if (CompareStr(DynGrid21[6, I], "") != 0) {
                    sDealer = DynGrid21[6, I];
                }
                // The early return happens before any row or header update, so a mismatch leaves
                // the database unchanged. Only the notice replaces the grid.
                if (CompareStr(DynGrid21[3, I], DynGrid21[4, I]) != 0) {
                    tbAviso.Visible = true;
                    DynGrid21.Visible = false;
                    return;
                }
                if ((CompareStr(DynGrid21[3, I], DynGrid21[4, I]) != 0) 
                            && (CompareStr(DynGrid21[1, I], "") != 0)) {
                    DynGrid21.Visible = false;
                    TieneDiferencias = true;
                    RealizaEntregas = "UPDATE asppam SET QuantityReceivedAtDealer = @cantidad" + 
                                " WHERE ordernumber = @orden" + 
                                " AND PartNo = @parte" + 
                                " AND pedimento = @pedimento" + 
                                " AND LineItemNumber = @linea" + 
                                " AND orderingdealer = @dealer";
                    CU = new SqlConnection(CNXBEXT) ; 
                    Comm = new SqlCommand(RealizaEntregas, CU) ; 
                    AgregaParametro(Comm, "@cantidad", DynGrid21[3, I]);
                    AgregaParametro(Comm, "@orden", DynGrid21[0, I]);
                    AgregaParametro(Comm, "@parte", DynGrid21[1, I]);
                    AgregaParametro(Comm, "@linea", DynGrid21[8, I]);
                    AgregaParametrosEntrega(Comm, DynGrid21[5, I], DynGrid21[6, I]);
                    CU.Open();
                    try {
                        Comm.ExecuteNonQuery();
                    }
                    finally {
                        CU.Close();
                    }
                }
                I += 1;
            }
            // Setting FReciboDealer is what later drops this folio from LlenaComboInvoice, which
            // filters on frecibodealer IS NULL. Bt_Reporte_Click1 also checks this column to
            // report "already received".
            RealizaEntregas = "UPDATE asppam SET  NameReceivedAtDealer = @nombre" + 
                        ", " + 
                        " FReciboDealer = getdate() " + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            CU = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(RealizaEntregas, CU) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametrosEntrega(Comm, sdePEdimento, sDealer);
            CU.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                CU.Close();
            }
            RealizaEntregas = "spMarcaPAMReceivedByDealer @pedimento, @dealer";
            CU = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(RealizaEntregas, CU) ; 
            AgregaParametrosEntrega(Comm, sdePEdimento, sDealer);
            CU.Open();
            try {
            }
            finally {
                CU.Close();
            }
            SqlConnection Conector;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            SqlDataAdapter AdapterDI;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataSet DSdiferencias;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            DataTable DTPAMDIF;
            String SQL;
            String SQLEE;
            String SQLs;
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo" +
                " PartNumber, asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpecte" +
                "d,  asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamage" +
                "d, LineItemNumber  FROM ASPPAM asp  WHERE asp.pedimento = @pedimento" + 
                        " AND asp.orderingdealer = @dealer" + 
                        " ORDER BY asp.PartNo";
            SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                "ceivedAtDealer Nombre,  ProofStatus = CASE  WHEN  sum(isnull(QuantityReceivedAtD" +
                "ealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0  THEN \'EN" +
                "TREGA COMPLETA\' WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isn" +
                "ull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR        (asp.CantidadDañada > 0 ) TH" +
                "EN \'ENTREGA CON DIFERENCIAS\' END  FROM ASPPAM asp  WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer" + 
                        " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer," +
                " asp.CantidadDañada ";
            // Difference lines. Quantity is the absolute gap when the counts differ, otherwise the
            // damaged count. OS gives 'Faltante' for a short line, 'Sobrante' for an extra one,
            // and 'Dañado' for damage. For example, CantRenglon 10 with 8 received gives 2 and
            // 'Faltante'; 12 received gives 2 and 'Sobrante'; 10 received with 3 damaged gives 3
            // and 'Dañado'. When a line has both a gap and damage, the gap branch wins.
            SQLs = "SELECT DISTINCT         asp.PartNo PartNumber, asp.DesEsp Des" +
                "cription,        Quantity = CASE WHEN asp.CantRenglon<>asp.QuantityReceivedAtDe" +
                "aler THEN abs(asp.CantRenglon-asp.QuantityReceivedAtDealer) WHEN asp.CantidadDaña" +
                "da>0 THEN asp.CantidadDañada END,        OS = CASE  WHEN (asp.CantRenglon-asp.Qu" +
                "antityReceivedAtDealer)>0 THEN \'Faltante\' WHEN (asp.CantRenglon-asp.QuantityRecei" +
                "vedAtDealer)<0 THEN \'Sobrante\' WHEN asp.CantidadDañada>0 THEN \'Dañado\' END,        asp" +
                ".OrderNumber CustomerPONumber, asp.InvoiceNumber  FROM ASPPAM asp  WHERE (isnull(a" +
                "sp.CantRenglon, 0)<>isnull(asp.QuantityReceivedAtDealer, 0) OR (asp.CantidadDañada" +
                ">0))  AND asp.pedimento = @pedimento" + 
                        " AND asp.orderingdealer = @dealer";
            Conector = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, Conector) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, Conector) ; 
            AdapterDI = new SqlDataAdapter(SQLs, Conector) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, sdePEdimento, sDealer);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, sdePEdimento, sDealer);
            // Unlike the two queries above, which use the keys read from the grid, this one is
            // keyed by the labels.
            AgregaParametrosEntrega(AdapterDI.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            DSdiferencias = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            AdapterDI.Fill(DSdiferencias, "Diferencias");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DTPAMDIF = DSdiferencias.Tables["Diferencias"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            GrDiferencias.RowCount = DTPAMDIF.Rows.Count;
            GrDiferencias.DataSource = DTPAMDIF.DefaultView;
            GrDiferencias.BuildColumns();
            this.DataBind();
            Conector.Close();
            // The export goes last because it writes the response and ends it.
            this.ExportaGridAPDF();
        }
        
        private void DynGrid21_CellClick(object sender, TMSWebControls.ModEventArgs e) {
        }
        
        private void DynGrid21_RowClick(object sender, TMSWebControls.RowEventArgs e) {
        }
        
        private void ln_Consulta_Click(object sender, System.EventArgs e) {
            Server.Transfer("WebForm1PAM.aspx", true);
        }
        
        /// <summary>
        /// Returns from the damage warning shown by Bt_Reporte_Click1. It restores the grid and
        /// submit button, resets received quantities to the line quantities, and reloads the grids.
        /// </summary>
        private void btBack_Click(object sender, System.EventArgs e) {
            tbAviso.Visible = false;
            DynGrid21.Visible = true;
            btBack.Visible = false;
            Bt_Reporte.Visible = true;
            SqlConnection Cdealer;
            SqlConnection conexion;
            SqlConnection C1;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            SqlCommand Comm;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            String Sqldealer;
            String SQL;
            String SQLEE;
            SqlDataReader redealer;
            Sqldealer = "SELECT  DealerNo FROM " +
                "usuariosweb WHERE UserId = @usuario";
            Cdealer = new SqlConnection(CNXBEXTHD) ; 
            Comm = new SqlCommand(Sqldealer, Cdealer) ; 
            AgregaParametro(Comm, "@usuario", Session["cve_usuario"].ToString());
            Cdealer.Open();
            try {
                redealer = Comm.ExecuteReader() ; 
                redealer.Read();
                if (redealer.HasRows) {
                    sDealer = SysUtils.Trim(redealer["DealerNo"].ToString());
                }
            }
            finally {
                Cdealer.Close();
            }
            // Also clears CantidadDañada, so damage counts saved before the warning are dropped
            // and the grid shows 0 damaged again.
            Sqldealer = "UPDATE asppam SET QuantityReceivedAtDealer = CAST(CantRenglon as decima" +
                "l), CantidadDañada = NULL,  NameReceivedAtDealer = @nombre" + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            conexion = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(Sqldealer, conexion) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            conexion.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                conexion.Close();
            }
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo P" +
                "artNumber, asp.DesEsp Description, asp.QuantityReceivedAtDealer" +
                " QuantityExpected,                 asp.OrderNumber CustomerPONumber, isnull(a" +
                "sp.CantidadDañada, 0) QuantityDamaged, LineItemNumber  FROM ASPPAM asp  WHERE asp." +
                "pedimento = @pedimento" + 
                        " AND asp.orderingdealer = @dealer" + 
                        " ORDER BY asp.PartNo";
            SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                "ceivedAtDealer Nombre,  ProofStatus = CASE  WHEN  sum(isnull(QuantityReceivedAtD" +
                "ealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0  THEN \'EN" +
                "TREGA COMPLETA\' WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isn" +
                "ull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR        (asp.CantidadDañada > 0 ) TH" +
                "EN \'ENTREGA CON DIFERENCIAS\' END  FROM ASPPAM asp  WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer" + 
                        " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, a" +
                "sp.CantidadDañada ";
            C1 = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, C1) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, C1) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            this.DataBind();
            C1.Close();
        }
        
        /// <summary>
        /// Main submit. First it refuses a shipment already stamped as received. Then, row by row,
        /// it saves changed quantities and valid damage counts, and it aborts with a warning if any
        /// damage exceeds the received amount. Otherwise it stamps the shipment, calls
        /// spMarcaPAMReceivedByDealer, logs BitacoraPOD, reloads the grids, mails the differences,
        /// refills the combo and streams the PDF.
        /// </summary>
        private void Bt_Reporte_Click1(object sender, System.EventArgs e) {
            int I = 0;
            String RealizaEntregas;
            String sdePEdimento;
            String sDealer;
            SqlDataReader rePM;
            bool BExiste = false;
            TieneDiferencias = false;
            MasDanados = false;
            String Sqldealer;
            String sVIN;
            String sCantidad;
            String AvisosPM = null;
            String CorreoC = null;
            String sMensaje;
            String SQL;
            String SQLEE;
            String SQLs;
            String SQLP;
            SqlConnection CU;
            SqlCommand Comm;
            sMensaje = "";
            sdePEdimento = lbPedimento.Text;
            sDealer = lbDealer.Text;
            // Any ASPPAM row of this shipment with FReciboDealer set counts as already received;
            // only the presence of a row is checked.
            Sqldealer = "SELECT * FROM ASPPAM WHERE pedimento = @pedimento" + 
                        " AND OrderingDealer = @dealer" + 
                        " AND frecibodealer is not null ";
            CU = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(Sqldealer, CU) ; 
            AgregaParametrosEntrega(Comm, sdePEdimento, sDealer);
            CU.Open();
            try {
                rePM = Comm.ExecuteReader() ; 
                rePM.Read();
                if (rePM.HasRows) {
                    BExiste = true;
                }
            }
            finally {
                CU.Close();
            }
            // The already-received view swaps Bt_Reporte for btBackEntregado, whose handler later
            // restores the grid for the first pending folio.
            if (BExiste) {
                lbAviso.Text = "The shipment number " + lbDealer.Text + 
                            "/" + lbPedimento.Text + 
                            " has been already received at the dealer";
                lbAviso.Visible = true;
                DynGrid21.Visible = false;
                btBackEntregado.Visible = true;
                Bt_Reporte.Visible = false;
                return;
            }
            while (I < DynGrid21.RowCount) {
                // Column 7 holds the damaged count and column 3 the received count. With received
                // "4" and damaged "6", the test 6 > 4 holds, the part number from column 1 is
                // appended to sMensaje with a carriage return, and MasDanados is set. The loop
                // keeps going so that every offending part is listed.
                if ((CompareStr(DynGrid21[7, I].ToString(), "") != 0) 
                            && (SysUtils.StrToInt(DynGrid21[7, I].ToString()) > SysUtils.StrToInt(DynGrid21[3, I].ToString()))) {
                    sMensaje += DynGrid21[1, I].ToString() + ("\r");
                    MasDanados = true;
                }
                // Empty cells count as 0 for the comparison. Non-empty cells must hold integer
                // text for StrToInt.
                int canttotal;
                if (CompareStr(DynGrid21[3, I].ToString(), "") == 0) {
                    canttotal = 0;
                }
                else {
                    canttotal = SysUtils.StrToInt(DynGrid21[3, I].ToString());
                }
                int sintotal;
                if (CompareStr(DynGrid21[4, I].ToString(), "") == 0) {
                    sintotal = 0;
                }
                else {
                    sintotal = SysUtils.StrToInt(DynGrid21[4, I].ToString());
                }
                // Rows with an empty part number in column 1 are skipped. When columns 3 and 4
                // differ, for example "8" against "10", the row's received quantity is saved as
                // the raw text of column 3.
                if ((canttotal != sintotal) 
                            && (CompareStr(DynGrid21[1, I], "") != 0)) {
                    DynGrid21.Visible = false;
                    TieneDiferencias = true;
                    RealizaEntregas = "UPDATE asppam SET QuantityReceivedAtDealer = @cantidad" + 
                                " WHERE ordernumber = @orden" + 
                                " AND PartNo = @parte" + 
                                " AND LineItemNumber = @linea" + 
                                " AND pedimento = @pedimento" + 
                                " AND orderingdealer = @dealer";
                    CU = new SqlConnection(CNXBEXT) ; 
                    Comm = new SqlCommand(RealizaEntregas, CU) ; 
                    AgregaParametro(Comm, "@cantidad", DynGrid21[3, I]);
                    AgregaParametro(Comm, "@orden", DynGrid21[0, I]);
                    AgregaParametro(Comm, "@parte", DynGrid21[1, I]);
                    AgregaParametro(Comm, "@linea", DynGrid21[8, I]);
                    AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
                    CU.Open();
                    try {
                        Comm.ExecuteNonQuery();
                    }
                    finally {
                        CU.Close();
                    }
                }
                // An empty damaged or quantity cell is treated as "0".
                sVIN = DynGrid21[7, I];
                sCantidad = DynGrid21[3, I];
                if (CompareStr(sVIN, "") == 0) {
                    sVIN = "0";
                }
                if (CompareStr(sCantidad, "") == 0) {
                    sCantidad = "0";
                }
                // Damage is saved only when 0 < damaged <= received; for example, "2" against "8"
                // stores CantidadDañada '2'. A damaged value of 0 or empty skips the update, so an
                // earlier stored damage count stays as it was.
                if ((SysUtils.StrToInt(sVIN) <= SysUtils.StrToInt(sCantidad)) 
                            && ((CompareStr(DynGrid21[1, I], "") != 0) 
                            && (SysUtils.StrToInt(sVIN) > 0))) {
                    TieneDiferencias = true;
                    RealizaEntregas = "UPDATE asppam SET CantidadDañada = @danados" + 
                                " WHERE ordernumber = @orden" + 
                                " AND PartNo = @parte" + 
                                " AND pedimento = @pedimento" + 
                                " AND orderingdealer = @dealer" + 
                                " AND LineItemNumber = @linea";
                    CU = new SqlConnection(CNXBEXT) ; 
                    Comm = new SqlCommand(RealizaEntregas, CU) ; 
                    AgregaParametro(Comm, "@danados", sVIN);
                    AgregaParametro(Comm, "@orden", DynGrid21[0, I]);
                    AgregaParametro(Comm, "@parte", DynGrid21[1, I]);
                    AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
                    // Parameters are matched by name, so adding @linea after the shipment pair
                    // does not matter.
                    AgregaParametro(Comm, "@linea", DynGrid21[8, I]);
                    CU.Open();
                    try {
                        Comm.ExecuteNonQuery();
                    }
                    finally {
                        CU.Close();
                    }
                }
                I += 1;
            }
            // The warning return comes after the loop, so quantity updates and valid damage counts
            // written for rows earlier in the loop are already saved. FReciboDealer is still null,
            // so the folio stays pending.
            if (MasDanados) {
                tbAviso.Text = "The amount of damage can not exceed the total amount received. Pleas" +
                    "e check: \rPart No. \r" + 
                    sMensaje;
                tbAviso.Visible = true;
                DynGrid21.Visible = false;
                btBack.Visible = true;
                Bt_Reporte.Visible = false;
                return;
            }
            // Stamps the name, the receipt time and the POD file name for every line of the
            // shipment. The POD name, dealer-pedimento.pdf (for example 123-456.pdf), is the same
            // name ExportaGridAPDF writes under the POD folder.
            RealizaEntregas = "UPDATE asppam SET  NameReceivedAtDealer = @nombre" + 
                        ", " + 
                        " FReciboDealer = getdate(), POD = @pod" + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            CU = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(RealizaEntregas, CU) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametro(Comm, "@pod", lbDealer.Text + "-" + lbPedimento.Text + ".pdf");
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            CU.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                CU.Close();
            }
            // With the default text command type, a procedure name at the start of a batch runs
            // without EXEC, and the two named parameters are passed positionally.
            RealizaEntregas = "spMarcaPAMReceivedByDealer @pedimento, @dealer";
            CU = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(RealizaEntregas, CU) ; 
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            CU.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                CU.Close();
            }
            // Adds one audit row per successful submit, with the fixed event text 'Creación' and
            // the user name from TBVIN.
            Sqldealer = "INSERT INTO BitacoraPOD (Pedimento, Dealer, Evento, Nombre, FEvento)  " +
                "VALUES(@pedimento" + 
                        ", @dealer" + 
                        ", " + "\'" + "Creación" + "\'" + 
                        ", @nombre" + 
                        ", getdate())";
            SqlConnection cnn = new SqlConnection(CNXBEXT) ; 
            SqlCommand cmm = new SqlCommand(Sqldealer, cnn) ; 
            AgregaParametrosEntrega(cmm, lbPedimento.Text, lbDealer.Text);
            AgregaParametro(cmm, "@nombre", TBVIN.Text);
            cnn.Open();
            try {
                cmm.ExecuteNonQuery();
            }
            finally {
                cnn.Close();
            }
            // After submit, the detail grid shows the net good quantity, received minus damaged.
            // For example, 10 received with 3 damaged shows 7, while 2 received with 2 damaged
            // yields 0, and such lines are left out. This shape has no QuantityDamaged column.
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.Part" +
                "No PartNumber, asp.DesEsp Description, asp.QuantityReceivedAtDealer-isnull(asp.Ca" +
                "ntidadDañada, 0) QuantityExpected, asp.OrderNumber CustomerPONumber, LineItemNumb" +
                "er  FROM ASPPAM asp  WHERE asp.pedimento = @pedimento" + 
                        " AND asp.orderingdealer = @dealer" + 
                        " AND asp.QuantityReceivedAtDealer-isnull(asp.CantidadDañada, 0) > 0 " + 
                        " ORDER BY asp.PartNo";
            // The header status here comes from TieneDiferencias in this request rather than from
            // the CASE used elsewhere.
            if (TieneDiferencias) {
                SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                    "ceivedAtDealer Nombre, \'ENTREGA CON DIFERENCIAS\' ProofStatus  FROM ASPPAM asp " +
                    " WHERE pedimento = @pedimento" + 
                            " AND orderingdealer = @dealer" + 
                            " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer" +
                    ", asp.CantidadDañada ";
            }
            else {
                SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                    "ceivedAtDealer Nombre, \'ENTREGA COMPLETA\' ProofStatus  FROM ASPPAM asp  WHERE p" +
                    "edimento = @pedimento" + 
                            " AND orderingdealer = @dealer" + 
                            " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer" +
                    ", asp.CantidadDañada ";
            }
            // The same differences query serves two uses: it is read once to build the mail text
            // and filled again into GrDiferencias.
            SQLs = "SELECT DISTINCT         asp.PartNo PartNumber, asp.Des" +
                "cEsp Description,        Quantity = CASE WHEN asp.CantRenglon<>asp.QuantityReceiv" +
                "edAtDealer THEN abs(asp.CantRenglon-asp.QuantityReceivedAtDealer) WHEN asp.Cantid" +
                "adDañada>0 THEN asp.CantidadDañada END,        OS = CASE  WHEN (asp.CantRenglon-a" +
                "sp.QuantityReceivedAtDealer)>0 THEN \'Faltante\' WHEN (asp.CantRenglon-asp.QuantityR" +
                "eceivedAtDealer)<0 THEN \'Sobrante\' WHEN asp.CantidadDañada>0 THEN \'Dañado\' END,        a" +
                "sp.OrderNumber CustomerPONumber, asp.InvoiceNumber  FROM ASPPAM asp  WHERE asp.ped" +
                "imento = @pedimento" + 
                                " AND asp.orderingdealer = @dealer" + 
                                " AND (isnull(asp.CantRenglon, 0)<>isnull(asp.QuantityReceivedAtDealer," +
                " 0) OR (asp.CantidadDañada>0)) ";
            SqlConnection Conector = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(SQLs, Conector) ; 
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            Conector.Open();
            try {
                rePM = Comm.ExecuteReader() ; 
                // CorreoC starts null and becomes "" only when there are rows. Each row adds a
                // carriage return and fixed-width fields of 15, 39, 5, 12, 17 and 30 characters,
                // padded or cut by AjustaCadena.
                if (rePM.HasRows) {
                    CorreoC = "";
                }
                while (rePM.Read()) {
                    // Quantity is right-aligned: " 2" padded to 5 becomes "    2". The other
                    // fields are left-aligned, so "AB12" in 15 becomes "AB12" followed by 11
                    // spaces.
                    CorreoC = CorreoC + "\r" + this.AjustaCadena(SysUtils.Trim(rePM["PartNumber"].ToString()), 15, "l") + this.AjustaCadena(SysUtils.Trim(rePM["Description"].ToString()), 39, "l")
                                + this.AjustaCadena(" " + SysUtils.Trim(rePM["Quantity"].ToString()), 5, "r")
                                + this.AjustaCadena("  " + SysUtils.Trim(rePM["OS"].ToString()), 12, "l")
                                + this.AjustaCadena(SysUtils.Trim(rePM["CustomerPONumber"].ToString()), 17, "l")
                                + this.AjustaCadena(SysUtils.Trim(rePM["InvoiceNumber"].ToString()), 30, "l");
                }
            }
            finally {
                Conector.Close();
            }
            SqlConnection oConnection1;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            SqlDataAdapter AdapterDI;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataSet DSdiferencias;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            DataTable DTPAMDIF;
            oConnection1 = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, oConnection1) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, oConnection1) ; 
            AdapterDI = new SqlDataAdapter(SQLs, oConnection1) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterDI.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            DSdiferencias = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            AdapterDI.Fill(DSdiferencias, "Diferencias");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DTPAMDIF = DSdiferencias.Tables["Diferencias"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            GrDiferencias.RowCount = DTPAMDIF.Rows.Count;
            GrDiferencias.DataSource = DTPAMDIF.DefaultView;
            GrDiferencias.BuildColumns();
            this.DataBind();
            oConnection1.Close();
            // Looks up the dealer's mail address in cliente. The first row wins, and an empty or
            // missing value falls back to the fixed address below, because CompareStr treats null
            // as "".
            SQLP = "SELECT EMail FROM cliente WHERE numerocliente = @dealer";
            oConnection1 = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(SQLP, oConnection1) ; 
            AgregaParametro(Comm, "@dealer", lbDealer.Text);
            oConnection1.Open();
            try {
                rePM = Comm.ExecuteReader() ; 
                rePM.Read();
                if (rePM.HasRows) {
                    AvisosPM = SysUtils.Trim(rePM["Email"].ToString());
                }
            }
            finally {
                oConnection1.Close();
            }
            if (CompareStr(AvisosPM, "") == 0) {
                AvisosPM = "staff01@provider.example";
            }
            // Mail goes out only when differences were recorded and the column table has content.
            // The body starts with a header line whose spacing lines up with the AjustaCadena
            // widths above.
            if (TieneDiferencias && CompareStr(SysUtils.Trim(CorreoC), "") != 0) {
                this.SendEmail(AvisosPM, "Order # " + sdePEdimento + " for dealer " + sDealer + " has bee" +
                    "n delivered with diferences " + "\r" + "\r" + "Part No.      Desc.           " +
                    "                          Qty  Dif.      Order            Invoice" + 
                    "\r" + CorreoC, "Order " + sdePEdimento + " with diferences.");
            }
            // Because FReciboDealer is now set, the refill leaves this folio out of the combo.
            cmbInvoice.Items.Clear();
            this.LlenaComboInvoice();
            // ExportaGridAPDF ends the response, so it has to be the last step that produces
            // output.
            this.ExportaGridAPDF();
            if (cmbInvoice.Items.Count == 0) {
                Bt_Reporte.Enabled = false;
            }
            else {
                Bt_Reporte.Enabled = true;
            }
        }
        
        /// <summary>
        /// Leaves the already-received view. It refills the combo, then overwrites the labels with
        /// the combo's current value and the dealer found by LlenaComboInvoice. Only then does it
        /// reset and reload that shipment, so the grid moves on to a pending folio.
        /// </summary>
        private void btBackEntregado_Click(object sender, System.EventArgs e) {
            this.LlenaComboInvoice();
            // LlenaComboInvoice sets lbPedimento only when it is empty. This line forces the label
            // to the combo's current value, which after a fresh bind is normally the first folio,
            // or "" when none is pending.
            lbPedimento.Text = cmbInvoice.SelectedValue;
            lbDealer.Text = sDealer;
            lbAviso.Visible = false;
            DynGrid21.Visible = true;
            btBackEntregado.Visible = false;
            Bt_Reporte.Visible = true;
            SqlConnection Cdealer;
            SqlConnection conexion;
            SqlConnection C1;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            SqlCommand Comm;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            String Sqldealer;
            String SQL;
            String SQLEE;
            SqlDataReader redealer;
            Sqldealer = "SELECT  DealerNo FROM " +
                "usuariosweb WHERE UserId = @usuario";
            Cdealer = new SqlConnection(CNXBEXTHD) ; 
            Comm = new SqlCommand(Sqldealer, Cdealer) ; 
            AgregaParametro(Comm, "@usuario", Session["cve_usuario"].ToString());
            Cdealer.Open();
            try {
                redealer = Comm.ExecuteReader() ; 
                redealer.Read();
                if (redealer.HasRows) {
                    sDealer = SysUtils.Trim(redealer["DealerNo"].ToString());
                }
            }
            finally {
                Cdealer.Close();
            }
            // Like cmbInvoice_SelectedIndexChanged, this presets received quantities but keeps
            // stored damage counts.
            Sqldealer = "UPDATE asppam SET QuantityReceivedAtDealer = CAST(CantRenglon as decima" +
                "l),  NameReceivedAtDealer = @nombre" + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            conexion = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(Sqldealer, conexion) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            conexion.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                conexion.Close();
            }
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo P" +
                "artNumber,  asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected" +
                ", asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamag" +
                "ed, LineItemNumber  FROM ASPPAM asp  WHERE asp.pedimento = @pedimento" + 
                                " AND asp.orderingdealer = @dealer" + 
                                " ORDER BY asp.PartNo";
            SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                "ceivedAtDealer Nombre,  ProofStatus = CASE  WHEN  sum(isnull(QuantityReceivedAtD" +
                "ealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0  THEN \'EN" +
                "TREGA COMPLETA\' WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isn" +
                "ull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR        (asp.CantidadDañada > 0 ) TH" +
                "EN \'ENTREGA CON DIFERENCIAS\' END  FROM ASPPAM asp  WHERE pedimento = @pedimento" + 
                                " AND orderingdealer = @dealer" + 
                                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer" +
                ", asp.CantidadDañada ";
            C1 = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, C1) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, C1) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            this.DataBind();
            C1.Close();
        }
        
        /// <summary>
        /// Server.Transfer hands processing to Inicio4.aspx and ends the current request; the
        /// session is not touched here.
        /// </summary>
        private void logout_Click(object sender, System.EventArgs e) {
            Server.Transfer("Inicio4.aspx");
        }
        
        private void LinkButton2_Click(object sender, System.EventArgs e) {
        }
        
        private void lnShipment_Click(object sender, System.EventArgs e) {
        }
        
        private void lnSwap_Click(object sender, System.EventArgs e) {
        }
        
        /// <summary>
        /// On the first request, the order matters: ValidaSesion checks the user, LlenaComboInvoice
        /// sets sDealer and the labels, and LlenaGrid then uses those labels. On postbacks only a
        /// lost session is rechecked; the handlers do their own loading.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            if (! this.IsPostBack) {
                this.ValidaSesion();
                this.LlenaComboInvoice();
                this.LlenaGrid();
            }
            else if (Session["cve_usuario"] == null) this.ValidaSesion();
        }
        
        /// <summary>
        /// Handlers are attached here, before base.OnInit raises Init, so they are in place for
        /// Load and the postback events.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// Fills the combo with this dealer's shipments that are not yet received. It joins ASPPAM
        /// to ASN on invoice number, and ASN to ASNDetalle lines with pamstatus 5. DISTINCT leaves
        /// one entry per pedimento, shown as dealer/pedimento text, for example "123/456", with the
        /// pedimento as value.
        /// </summary>
        internal void LlenaComboInvoice() {
            SqlConnection Cdealer;
            SqlDataReader redealer;
            DataSet ds;
            SqlDataAdapter AdapterEP;
            DataTable DTped;
            String SQL;
            SqlCommand Comm;
            String Sqldealer;
            Sqldealer = "SELECT  DealerNo FROM " +
                "usuariosweb WHERE UserId = @usuario";
            Cdealer = new SqlConnection(CNXBEXTHD) ; 
            Comm = new SqlCommand(Sqldealer, Cdealer) ; 
            AgregaParametro(Comm, "@usuario", Session["cve_usuario"].ToString());
            Cdealer.Open();
            try {
                redealer = Comm.ExecuteReader() ; 
                redealer.Read();
                if (redealer.HasRows) {
                    sDealer = SysUtils.Trim(redealer["DealerNo"].ToString());
                }
            }
            finally {
                Cdealer.Close();
            }
            SQL = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio,    asp.pedi" +
                "mento  pedimento  FROM ASPPAM asp  INNER JOIN ASN a  ON a.NumeroDocumento = asp.I" +
                "nvoiceNumber  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioas" +
                "n = ad.folioasn  AND ad.pamstatus = 5  AND asp.orderingdealer = @dealer" + 
                        " AND asp.frecibodealer IS NULL ";
            Cdealer = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, Cdealer) ; 
            // With no dealer found, sDealer is null and the parameter becomes "", so the combo
            // ends up empty.
            AgregaParametro(AdapterEP.SelectCommand, "@dealer", sDealer);
            ds = new DataSet() ; 
            AdapterEP.Fill(ds, "Bext");
            DTped = ds.Tables["Bext"];
            cmbInvoice.DataTextField = "folio";
            cmbInvoice.DataValueField = "pedimento";
            cmbInvoice.DataSource = DTped.DefaultView;
            // Page.DataBind also rebinds every other control that has a DataSource set at this
            // point.
            this.DataBind();
            lbPDF.Text = sDealer;
            Session.Add("orderingdealer", this.sDealer);
            Session.Add("orderingdealer", cmbInvoice.DataValueField);
            // The labels are filled only when empty, so on later calls they keep the shipment
            // already chosen instead of jumping to the first folio.
            if (CompareStr(lbPedimento.Text, "") == 0) {
                lbPedimento.Text = cmbInvoice.SelectedValue;
            }
            if (CompareStr(lbDealer.Text, "") == 0) {
                lbDealer.Text = sDealer;
            }
            // The submit button is enabled only while at least one folio is pending.
            if (cmbInvoice.Items.Count == 0) {
                Bt_Reporte.Enabled = false;
            }
            else {
                Bt_Reporte.Enabled = true;
            }
        }
        
        /// <summary>
        /// Without cve_usuario, Server.Transfer sends the request to the login page and ends it.
        /// Otherwise it shows the user name, copies it into TBVIN for the updates, and sets the
        /// seven menu links by profile. Session["perfil_usuario"] must be present or ToString
        /// throws.
        /// </summary>
        internal void ValidaSesion() {
            if (Session["cve_usuario"] == null) {
                Server.Transfer("WebForm1.aspx");
            }
            else {
                String Sperfil;
                lblUser.Visible = true;
                lblUser1.Visible = true;
                lblUser.Text = SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));
                TBVIN.Text = SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));
                Sperfil = Session["perfil_usuario"].ToString();
                // Profiles are compared ordinally and case-sensitively. administrator, dealer,
                // dealerRequest, hdm, hdmc and 3pl enable only ln_Consulta; asp enables none of
                // the seven; operator enables only lnShipment. Any other profile leaves the markup
                // defaults, and lnSwap is never changed.
                if (CompareStr(Sperfil, "administrator") == 0) {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if ((CompareStr(Sperfil, "dealer") == 0) 
                            || (CompareStr(Sperfil, "dealerRequest") == 0)) {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (CompareStr(Sperfil, "hdm") == 0) {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (CompareStr(Sperfil, "hdmc") == 0) {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (CompareStr(Sperfil, "3pl") == 0) {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (CompareStr(Sperfil, "asp") == 0) {
                    ln_Consulta.Enabled = false;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (CompareStr(Sperfil, "operator") == 0) {
                    ln_Consulta.Enabled = false;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = true;
                    lnAdmon.Enabled = false;
                }
            }
        }
        
        /// <summary>
        /// Used on the first request. It presets the labelled shipment's received quantities to the
        /// line quantities and binds the detail and header grids. If the labels are empty, the
        /// update and queries match no rows and the grids come up empty.
        /// </summary>
        internal void LlenaGrid() {
            SqlConnection conexion;
            SqlConnection C1;
            DataSet DSentrega;
            DataSet DSencabezado;
            DataTable DTPAMPARTS;
            DataTable DTPAMClosed;
            SqlDataAdapter AdapterEP;
            SqlDataAdapter AdapterEE;
            SqlCommand Comm;
            String SQL;
            String SQLEE;
            String RealizaEntregas;
            RealizaEntregas = "UPDATE asppam SET QuantityReceivedAtDealer = CAST(CantRenglon as dec" +
                "imal),  NameReceivedAtDealer = @nombre" + 
                        " WHERE pedimento = @pedimento" + 
                        " AND orderingdealer = @dealer";
            conexion = new SqlConnection(CNXBEXT) ; 
            Comm = new SqlCommand(RealizaEntregas, conexion) ; 
            AgregaParametro(Comm, "@nombre", TBVIN.Text);
            AgregaParametrosEntrega(Comm, lbPedimento.Text, lbDealer.Text);
            conexion.Open();
            try {
                Comm.ExecuteNonQuery();
            }
            finally {
                conexion.Close();
            }
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo P" +
                "artNumber, asp.DesEsp Description, asp.QuantityReceivedAtDealer" +
                " QuantityExpected,                 asp.OrderNumber CustomerPONumber, isnull(a" +
                "sp.CantidadDañada, 0) QuantityDamaged, LineItemNumber  FROM ASPPAM asp  WHERE asp." +
                "pedimento = @pedimento" + 
                                " AND asp.orderingdealer = @dealer" + 
                                " ORDER BY asp.PartNo";
            SQLEE = "SELECT DISTINCT asp.orderingdealer + \'/\' + asp.pedimento folio, asp.NameRe" +
                "ceivedAtDealer Nombre,  ProofStatus = CASE  WHEN  sum(isnull(QuantityReceivedAtD" +
                "ealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0  THEN \'EN" +
                "TREGA COMPLETA\' WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isn" +
                "ull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR        (asp.CantidadDañada > 0 ) TH" +
                "EN \'ENTREGA CON DIFERENCIAS\' END  FROM ASPPAM asp  WHERE pedimento = @pedimento" + 
                                " AND orderingdealer = @dealer" + 
                                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer" +
                ", asp.CantidadDañada ";
            C1 = new SqlConnection(CNXBEXT) ; 
            AdapterEP = new SqlDataAdapter(SQL, C1) ; 
            AdapterEE = new SqlDataAdapter(SQLEE, C1) ; 
            AgregaParametrosEntrega(AdapterEP.SelectCommand, lbPedimento.Text, lbDealer.Text);
            AgregaParametrosEntrega(AdapterEE.SelectCommand, lbPedimento.Text, lbDealer.Text);
            DSentrega = new DataSet() ; 
            DSencabezado = new DataSet() ; 
            AdapterEP.Fill(DSentrega, "Entrega");
            AdapterEE.Fill(DSencabezado, "EncabezadoEntrega");
            DTPAMPARTS = DSentrega.Tables["Entrega"];
            DTPAMClosed = DSencabezado.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.RowCount = DTPAMPARTS.Rows.Count;
            GrEntrega.DataSource = DTPAMPARTS.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = DTPAMClosed.Rows.Count;
            GrEncabezadoEntrega.DataSource = DTPAMClosed.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            this.DataBind();
            C1.Close();
        }
        
        /// <summary>
        /// Runs a FlexCel report that fills the fixed Entrega template with the GrEntrega rows and
        /// sends the result as a Test.xls attachment. Response.End stops the request after the
        /// write.
        /// </summary>
        internal void ExportaGridAExcel() {
            MemoryStream ms;
            FlexCelReport fr;
            DataSet data;
            String rutaorigen;
            rutaorigen = "";
            fr = new FlexCelReport() ; 
            data = new DataSet() ; 
            this.LlenaDataSetEntrega(data);
            rutaorigen = "C:/plantillasHDwebserver/ComprobanteEntrega1.xls";
            fr.AddTable(data);
            Byte[] buffer = null;
            FileStream fsp;
            fsp = new FileStream(rutaorigen, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) ; 
            ms = new MemoryStream() ; 
            fr.Run(fsp, ms);
            buffer = ms.ToArray();
            Response.Clear();
            Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
            Response.ContentType = "application/excel";
            ms.Position = 0;
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            fr.ClearConnections();
        }
        
        /// <summary>
        /// Builds the three report tables from the grids, not from the database. It picks the
        /// receipt template by TieneDiferencias, fills it, recalculates, and renders it to PDF in
        /// memory. It then saves a copy under the POD folder as dealer-pedimento.pdf and streams
        /// the same bytes as Test.pdf.
        /// </summary>
        internal void ExportaGridAPDF() {
            FlexCelReport fr;
            MemoryStream ms;
            FileStream fs;
            ExcelFile xls;
            DataSet DSEntrega;
            DataSet DSENcabezado;
            DataSet DSDiferencias;
            String rutaorigen;
            rutaorigen = "";
            fr = new FlexCelReport() ; 
            DSEntrega = new DataSet() ; 
            DSENcabezado = new DataSet() ; 
            DSDiferencias = new DataSet() ; 
            this.LlenaDataSetEntrega(DSEntrega);
            this.LlenaDataSetEncabezadoEntrega(DSENcabezado);
            this.LlenaDataSetDiferencias(DSDiferencias);
            if (TieneDiferencias == true) {
                rutaorigen = "C:/plantillasHDwebserver/ComprobanteEntregaDiferencias.xls";
            }
            else {
                rutaorigen = "C:/plantillasHDwebserver/ComprobanteEntrega1.xls";
            }
            fr.AddTable(DSEntrega);
            fr.AddTable(DSENcabezado);
            fr.AddTable(DSDiferencias);
            Byte[] buffer = null;
            fs = new FileStream(rutaorigen, FileMode.Open, FileAccess.Read, FileShare.ReadWrite) ; 
            xls = new XlsFile() ; 
            xls.Open(fs);
            ms = new MemoryStream() ; 
            // The report fills the opened workbook in place. Recalc then updates formulas over the
            // inserted rows so that the PDF shows computed totals.
            fr.Run(xls);
            xls.Recalc();
            FlexCelPdfExport Pdf;
            Pdf = new FlexCelPdfExport(xls) ; 
            Pdf.Export(ms);
            FileStream fileStreamD;
            // GetFullPath normalizes both the folder and the combined name, so a label holding
            // something like ..\ resolves to its real location. The StartsWith check then refuses
            // any name that lands outside the folder, answering with HTTP 400.
            String carpetaPOD = Path.GetFullPath(@"c:\yamahapa\Bdp_Cydevex_Dalverex  Ver 2.2\POD\");
            String rutaPOD = Path.GetFullPath(Path.Combine(carpetaPOD, lbDealer.Text + "-" + lbPedimento.Text + ".pdf"));
            if (!rutaPOD.StartsWith(carpetaPOD, StringComparison.OrdinalIgnoreCase)) {
                throw new HttpException(400, "Invalid proof of delivery file name.");
            }
            // FileMode.Create overwrites an earlier receipt for the same dealer and pedimento.
            fileStreamD = new FileStream(rutaPOD, FileMode.Create) ; 
            buffer = ms.ToArray();
            fileStreamD.Write(buffer, 0, ((int)(ms.Length)));
            fileStreamD.Close();
            Response.Clear();
            Response.AddHeader("Content-Disposition", "attachment; filename=Test.pdf");
            Response.ContentType = "application/pdf";
            ms.Position = 0;
            Response.BinaryWrite(ms.ToArray());
            // Response.End aborts the rest of the request, so statements after a call to this
            // method do not run once the PDF has been sent.
            Response.End();
            fr.ClearConnections();
        }
        
        /// <summary>
        /// Copies GrEntrega cells 8, 4, 10 and 3 of each row into a table named Entrega. The
        /// template binds that name and these column names, so both must stay in step with it.
        /// </summary>
        internal void LlenaDataSetEntrega(DataSet Data) {
            int I;
            DataRow DRFacturas;
            DataTable TablaFacturas = Data.Tables.Add("Entrega");
            TablaFacturas.Columns.Add("Description", typeof(String));
            TablaFacturas.Columns.Add("PartNumber", typeof(String));
            TablaFacturas.Columns.Add("QuantityReceived", typeof(String));
            TablaFacturas.Columns.Add("CustomerPONumber", typeof(String));
            for (I = 0; I < GrEntrega.RowCount; I++) {
                DRFacturas = TablaFacturas.NewRow();
                DRFacturas["PartNumber"] = GrEntrega[8, I];
                DRFacturas["Description"] = GrEntrega[4, I];
                DRFacturas["QuantityReceived"] = GrEntrega[10, I];
                DRFacturas["CustomerPONumber"] = GrEntrega[3, I];
                TablaFacturas.Rows.Add(DRFacturas);
            }
        }
        
        /// <summary>
        /// Header table named EncabezadoEntrega, built from cells 3, 4 and 5 of each
        /// GrEncabezadoEntrega row.
        /// </summary>
        internal void LlenaDataSetEncabezadoEntrega(DataSet Data) {
            int I;
            DataRow DRFacturas;
            DataTable TablaFacturas = Data.Tables.Add("EncabezadoEntrega");
            TablaFacturas.Columns.Add("Nombre", typeof(String));
            TablaFacturas.Columns.Add("folio", typeof(String));
            TablaFacturas.Columns.Add("ProofStatus", typeof(String));
            for (I = 0; I < GrEncabezadoEntrega.RowCount; I++) {
                DRFacturas = TablaFacturas.NewRow();
                DRFacturas["folio"] = GrEncabezadoEntrega[3, I];
                DRFacturas["Nombre"] = GrEncabezadoEntrega[4, I];
                DRFacturas["ProofStatus"] = GrEncabezadoEntrega[5, I];
                TablaFacturas.Rows.Add(DRFacturas);
            }
        }
        
        /// <summary>
        /// The template sees this table under the name Diferencia. Its columns come from cells 3,
        /// 4, 6, 7 and 8 of each GrDiferencias row; when the grid has no rows, the table is empty.
        /// </summary>
        internal void LlenaDataSetDiferencias(DataSet Data) {
            int I;
            DataRow DRFacturas;
            DataTable TablaFacturas = Data.Tables.Add("Diferencia");
            TablaFacturas.Columns.Add("CustomerPONumber", typeof(String));
            TablaFacturas.Columns.Add("Description", typeof(String));
            TablaFacturas.Columns.Add("PartNumber", typeof(String));
            TablaFacturas.Columns.Add("Quantity", typeof(String));
            TablaFacturas.Columns.Add("OS", typeof(String));
            for (I = 0; I < GrDiferencias.RowCount; I++) {
                DRFacturas = TablaFacturas.NewRow();
                DRFacturas["CustomerPONumber"] = GrDiferencias[3, I];
                DRFacturas["Description"] = GrDiferencias[4, I];
                DRFacturas["OS"] = GrDiferencias[6, I];
                DRFacturas["PartNumber"] = GrDiferencias[7, I];
                DRFacturas["Quantity"] = GrDiferencias[8, I];
                TablaFacturas.Rows.Add(DRFacturas);
            }
        }
        
        /// <summary>
        /// Sends a plain-text message through System.Web.Mail with a fixed sender and a fixed
        /// blind-copy list. The SMTP host is set from the ServidorSMTP app setting on a static
        /// property shared by the whole application. Any send failure propagates to the caller.
        /// </summary>
        internal void SendEmail(String aEmail, String aMensaje, String aSubject) {
            System.Web.Mail.MailMessage Message;
            // Se instancia el Objeto
            Message = new System.Web.Mail.MailMessage() ; 
            // Se detalla los parámetros del remitente y el receptor
            Message.From = "soporte@mailer.example";
            Message.To = aEmail;
            Message.Bcc = "contact01@customer.example, contact02@customer.example" +
                ", contact03@customer.example, contact04@customer.example, contact05@custo" +
                "mer.example, contact06@customer.example, staff01@provider.example, staff02@pr" +
                "ovider.example, staff03@provider.example, staff04@provider.example, contact07@" +
                "customer.example ";
            Message.Subject = aSubject;
            try {
                Message.Body = aMensaje;
            }
            finally {
            }
            System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];
            System.Web.Mail.SmtpMail.Send(Message);
        }
        
        /// <summary>
        /// Pads or truncates text to a fixed width. Text longer than Alongitud is cut to the first
        /// Alongitud characters; for example, "ABCDEFGH" at 5 becomes "ABCDE". Otherwise it adds
        /// Alongitud minus length spaces, on the left for "r" and on the right for anything else.
        /// Text exactly as long as the width is returned unchanged.
        /// </summary>
        internal String AjustaCadena(String Acadena, int Alongitud, String Ajustificar) {
            int K;
            int Longitud;
            String Mystring = "";
            Longitud = (Acadena == null) ? 0 : Acadena.Length;
            if (Alongitud < Longitud) {
                Mystring = Acadena.Substring(0, Math.Max(Alongitud, 0));
            }
            else {
                // K is one less than the number of spaces needed, because the loop counts down to
                // 0 inclusive. For a width of 15 and a length of 4, K is 10, which gives 11
                // spaces.
                K = (Alongitud - Longitud) - 1;
                for (int S = K, S_ub = 0; S >= S_ub; S += -1) {
                    Mystring = Mystring + " ";
                }
                if (CompareStr(Ajustificar, "r") == 0) {
                    Mystring = Mystring + Acadena;
                }
                else {
                    Mystring = Acadena + Mystring;
                }
            }
            return Mystring;
        }
        
        /// <summary>
        /// Ordinal comparison in which null counts as "". CompareStr(null, "") is therefore 0,
        /// which is how the handlers test for empty cells and missing values.
        /// </summary>
        private static int CompareStr(String S1, String S2) {
            return String.CompareOrdinal(S1 == null ? "" : S1, S2 == null ? "" : S2);
        }
        
        /// <summary>
        /// Adds a string parameter through AddWithValue, turning null into "". Every value reaches
        /// SQL Server as string text, and the server converts it to the column type.
        /// </summary>
        private static void AgregaParametro(SqlCommand Comm, String Nombre, String Valor) {
            Comm.Parameters.AddWithValue(Nombre, Valor == null ? "" : Valor);
        }
        
        private static void AgregaParametrosEntrega(SqlCommand Comm, String Pedimento, String Dealer) {
            AgregaParametro(Comm, "@pedimento", Pedimento);
            AgregaParametro(Comm, "@dealer", Dealer);
        }
    }
}
