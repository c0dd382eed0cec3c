/*
 * Runs a dealer-side receiving page for shipments: the user picks a folio from the combo, the
 * grids show its lines, and confirming the receipt writes received and damaged quantities back to
 * HDPAM..ASPPAM. Confirmation then stamps the receiver and date, runs a stored procedure, emails a
 * differences list when there are any, and returns a PDF proof that is also saved to disk. The
 * current folio travels between postbacks only in the lbPedimento and lbDealer labels. The fields
 * sDealer, TieneDiferencias and MasDanados live only for one request, so each handler re-reads the
 * dealer and recomputes the flags. Calls must keep their order: the labels are set before any grid
 * load, and the grids are bound before any export reads them.
 */
namespace ReceiveMotosDealer
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Web;
    using System.Web.Mail;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Borland.Vcl.Units;
    using FlexCel.Core;
    using FlexCel.Render;
    using FlexCel.Report;
    using FlexCel.XlsAdapter;
    using TMSWebControls;
    [Borland.Delphi.TUnitName("ReceiveMotosDealer")]
    public class TWebForm7 : System.Web.UI.Page
    {
        /// <summary>
        /// Connection string built once from the UsuarioBD, ServidorBD and PasswordBD application
        /// settings, with the Cydevex catalog fixed. Every query on this page uses it through a
        /// fresh SqlConnection opened and closed inside the same method, and tables in HDPAM are
        /// reached with three-part names.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        /// <summary>
        /// Built from exactly the same settings and text as CNXBEXT, so the two strings are equal.
        /// </summary>
        public static readonly string CNXBEXTHD = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton logout;
        protected System.Web.UI.WebControls.Panel Pa_Filtro;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.DropDownList cmbInvoice;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Web.UI.WebControls.TextBox TBVIN;
        protected System.Web.UI.WebControls.Panel Panel5;
        protected TMSWebControls.AdvWebGrid GrEntrega;
        protected TMSWebControls.AdvWebGrid GrEncabezadoEntrega;
        protected TMSWebControls.AdvWebGrid DynGrid21;
        protected TMSWebControls.AdvWebGrid GrDiferencias;
        protected System.Web.UI.WebControls.Label lbAviso;
        protected System.Web.UI.WebControls.Button btBack;
        protected System.Web.UI.WebControls.Button Bt_Reporte;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label lbPDF;
        protected System.Web.UI.WebControls.Label lbPedimento;
        protected System.Web.UI.WebControls.Label lbDealer;
        protected System.Web.UI.WebControls.TextBox tbAviso;
        protected System.Web.UI.WebControls.Button btBackEntregado;
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        /// <summary>
        /// Dealer number read from usuariosweb for the session user. Handlers reload it at their
        /// start because the field does not survive a postback. If the lookup finds no row, it
        /// stays null.
        /// </summary>
        internal string sDealer;
        /// <summary>
        /// Set while the receipt is processed. ExportaGridAPDF reads it to choose between the
        /// differences template and the plain one, and Bt_Reporte_Click1 uses it for the header
        /// status text and to decide whether to send the email.
        /// </summary>
        internal bool TieneDiferencias;
        /// <summary>
        /// Becomes true when any row's damaged count is larger than the count it is compared
        /// against. It stops Bt_Reporte_Click1 from stamping the receipt and shows the warning box
        /// instead.
        /// </summary>
        internal bool MasDanados;

        /// <summary>
        /// Hooks the control events to their handlers. The ln_Consulta link goes to
        /// ln_Consulta_Click1 and Bt_Reporte goes to Bt_Reporte_Click1, so these are the variants
        /// that run when those controls are clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click1);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.cmbInvoice.SelectedIndexChanged += new System.EventHandler(this.cmbInvoice_SelectedIndexChanged);
            this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click1);
            this.btBack.Click += new System.EventHandler(this.btBack_Click);
            this.btBackEntregado.Click += new System.EventHandler(this.btBackEntregado_Click);
            this.logout.Click += new System.EventHandler(this.logout_Click);
            this.DynGrid21.CellClick += new TMSWebControls.ModEventHandler(this.DynGrid21_CellClick);
            this.DynGrid21.RowClick += new TMSWebControls.RowEventHandler(this.DynGrid21_RowClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Runs when another folio is chosen. It looks up the dealer, stores the selection in the
        /// labels, and resets every line of that folio so its received quantity equals the expected
        /// CantRenglon. It then reloads the detail and header grids from the table.
        /// </summary>
        private void cmbInvoice_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SqlConnection conADO;
            SqlConnection conADO1;
            SqlCommand cmdSQL;
            SqlDataAdapter ABD1;
            SqlDataAdapter ABD2;
            DataSet mtABD1;
            DataSet mtABD2;
            DataTable BD1;
            DataTable BD2;
            string SQL;
            string Encabezado;
            string SQL2;
            SqlDataReader Qry2;
            // Looks up the dealer for the logged-in user. Read runs before HasRows is checked, and
            // when no row comes back sDealer keeps its earlier value.
            SQL2 = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO);
            // Needs Session["cve_usuario"] to be set; calling ToString on a missing value throws
            // before any query runs.
            cmdSQL.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
            conADO.Open();
            try
            {
                Qry2 = cmdSQL.ExecuteReader();
                Qry2.Read();
                if (Qry2.HasRows)
                {
                    sDealer = SysUtils.Trim(System.String.Format("{0}", Qry2["DealerNo"]));
                }
            }
            finally
            {
                conADO.Close();
            }
            Session.Add("orderingdealer", sDealer);
            Session.Add("orderingdealer", cmbInvoice.DataValueField);
            // The combo's value field is the pedimento and the dealer comes from the lookup. These
            // two labels then key every later update and select on this page.
            lbPedimento.Text = cmbInvoice.SelectedValue;
            lbDealer.Text = sDealer;
            // Overwrites any quantities captured earlier for this folio. For example, a line with
            // CantRenglon 5 and QuantityReceivedAtDealer 3 goes back to 5. The receiver name is
            // taken from TBVIN.
            SQL2 = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = CAST(CantRenglon as decimal),  NameReceivedAtDealer = @Nombre" + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
            conADO1 = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO1);
            cmdSQL.Parameters.AddWithValue("@Nombre", TBVIN.Text);
            cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            conADO1.Open();
            try
            {
                cmdSQL.ExecuteNonQuery();
            }
            finally
            {
                conADO1.Close();
            }
            // Loads the folio's lines ordered by part number. QuantityExpected is the current
            // QuantityReceivedAtDealer, and a NULL damaged count is shown as 0.
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, "
                  + "asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected, "
                  + "    asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamaged, LineItemNumber "
                  + " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                  " AND asp.orderingdealer = @Dealer" + " ORDER BY asp.PartNo";
            // Builds the header row for the proof. One row comes out per distinct CantidadDañada
            // value, because that column is in the GROUP BY. The CASE is tested in order: summed
            // received 20 against summed expected 20 gives ENTREGA COMPLETA, while 18 against 20
            // gives ENTREGA CON DIFERENCIAS.
            Encabezado =
                "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, "
                + " ProofStatus = CASE " + " WHEN " +
                " sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0 " +
                " THEN 'ENTREGA COMPLETA' " +
                "WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR " +
                "       (asp.CantidadDañada > 0 ) THEN 'ENTREGA CON DIFERENCIAS' END " + " FROM HDPAM..ASPPAM asp " +
                " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
            // Both adapters share one connection. Fill opens a closed connection itself and closes
            // it again, so the connection never has to be opened here.
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            ABD1 = new SqlDataAdapter(SQL, conADO);
            ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            ABD2 = new SqlDataAdapter(Encabezado, conADO);
            ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            mtABD1 = new DataSet();
            mtABD2 = new DataSet();
            ABD1.Fill(mtABD1, "Entrega");
            ABD2.Fill(mtABD2, "EncabezadoEntrega");
            BD1 = mtABD1.Tables["Entrega"];
            BD2 = mtABD2.Tables["EncabezadoEntrega"];
            // DynGrid21 gets only the data source. The other two grids also get their row count
            // and BuildColumns, which the export methods rely on when they read cells by index.
            DynGrid21.DataSource = BD1.DefaultView;
            GrEntrega.RowCount = BD1.Rows.Count;
            GrEntrega.DataSource = BD1.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
            GrEncabezadoEntrega.DataSource = BD2.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            // Page-level DataBind binds every data-bound control on the page at once, including
            // the combo and all the grids.
            DataBind();
            conADO.Close();
        }

        private void DGCaptura_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
        }

        /// <summary>
        /// Builds and sends the proof PDF from whatever the three grids currently hold, without
        /// querying the database first.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            ExportaGridAPDF();
        }

        /// <summary>
        /// Variant of the receipt confirmation that takes the pedimento and dealer from grid cells
        /// rather than from the labels. It stamps the receipt and the date, reloads all three grids
        /// including differences, and exports the PDF.
        /// </summary>
        private void Bt_Reporte_Click(object sender, System.EventArgs e)
        {
            string PedAct;
            string DealerAct;
            int I;
            string C;

            PedAct = "";
            DealerAct = "";
            // Cleared up front so the export template choice depends only on rows processed in
            // this request.
            TieneDiferencias = false;
            for (I = 0; I < DynGrid21.RowCount; I++)
            {
                // Keeps the last non-empty values seen in columns 5 and 6. They identify the folio
                // for the stamping update and for the reload after the loop.
                if (!System.String.IsNullOrEmpty(DynGrid21[5, I]))
                {
                    PedAct = DynGrid21[5, I];
                }

                if (!System.String.IsNullOrEmpty(DynGrid21[6, I]))
                {
                    DealerAct = DynGrid21[6, I];
                }

                // If the cells in columns 3 and 4 differ on any row, the warning box is shown and
                // the grid is hidden. The method then returns, so none of the stamping or
                // reloading below happens for that click.
                if (System.String.CompareOrdinal(DynGrid21[3, I] ?? "", DynGrid21[4, I] ?? "") != 0)
                {
                    tbAviso.Visible = true;
                    DynGrid21.Visible = false;
                    return;
                }

                if (System.String.CompareOrdinal(DynGrid21[3, I] ?? "", DynGrid21[4, I] ?? "") != 0 && !System.String.IsNullOrEmpty(DynGrid21[1, I]))
                {
                    DynGrid21.Visible = false;
                    TieneDiferencias = true;
                    // Each row is matched on order, part, pedimento, line item and dealer, so one
                    // grid row updates only its own line in ASPPAM.
                    C = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = @Cantidad" + " WHERE ordernumber = @Orden" + " AND PartNo = @Parte" + " AND pedimento = @Pedimento" + " AND LineItemNumber = @Linea" + " AND orderingdealer = @Dealer";
                    SqlConnection conADO = new SqlConnection(TWebForm7.CNXBEXT);
                    SqlCommand cmdSQL = new SqlCommand(C, conADO);
                    cmdSQL.Parameters.AddWithValue("@Cantidad", DynGrid21[3, I] ?? "");
                    cmdSQL.Parameters.AddWithValue("@Orden", DynGrid21[0, I] ?? "");
                    cmdSQL.Parameters.AddWithValue("@Parte", DynGrid21[1, I] ?? "");
                    cmdSQL.Parameters.AddWithValue("@Pedimento", DynGrid21[5, I] ?? "");
                    cmdSQL.Parameters.AddWithValue("@Linea", DynGrid21[8, I] ?? "");
                    cmdSQL.Parameters.AddWithValue("@Dealer", DynGrid21[6, I] ?? "");
                    conADO.Open();
                    try
                    {
                        cmdSQL.ExecuteNonQuery();
                    }
                    finally
                    {
                        conADO.Close();
                    }
                }
            }

            // Actualizar informacion de entrega

            C = "UPDATE HDPAM..ASPPAM SET  NameReceivedAtDealer = @Nombre" + ", " + " FReciboDealer = getdate() " + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
            // Stamps the receiver name from TBVIN and the server's current date on all lines of
            // the folio. When the grid had no rows, PedAct and DealerAct stay empty strings and
            // only rows with empty keys can match.
            SqlConnection conADO1 = new SqlConnection(TWebForm7.CNXBEXT);
            SqlCommand cmdSQL1 = new SqlCommand(C, conADO1);
            cmdSQL1.Parameters.AddWithValue("@Nombre", TBVIN.Text);
            cmdSQL1.Parameters.AddWithValue("@Pedimento", PedAct);
            cmdSQL1.Parameters.AddWithValue("@Dealer", DealerAct);
            conADO1.Open();
            try
            {
                cmdSQL1.ExecuteNonQuery();
            }
            finally
            {
                conADO1.Close();
            }

            // Command for the stored procedure, with the same folio keys passed as its two
            // parameters.
            C = "EXEC spMarcaPAMReceivedByDealer @Pedimento, @Dealer";
            SqlConnection conADO2 = new SqlConnection(TWebForm7.CNXBEXT);
            SqlCommand cmdSQL2 = new SqlCommand(C, conADO2);
            cmdSQL2.Parameters.AddWithValue("@Pedimento", PedAct);
            cmdSQL2.Parameters.AddWithValue("@Dealer", DealerAct);
            conADO2.Open();
            try
            {}
            finally
            {
                conADO2.Close();
            }

            // Same line query as the other loaders; it is rerun so the grids show the values just
            // written.
            string SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, "
                  + "asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected, "
                  + " asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamaged, LineItemNumber "
                  + " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                  " AND asp.orderingdealer = @Dealer" + " ORDER BY asp.PartNo";
            string Encabezado =
                "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, "
                + " ProofStatus = CASE " + " WHEN " +
                " sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0 " +
                " THEN 'ENTREGA COMPLETA' " +
                "WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR " +
                "       (asp.CantidadDañada > 0 ) THEN 'ENTREGA CON DIFERENCIAS' END " + " FROM HDPAM..ASPPAM asp " +
                " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";

            // Lists only lines whose expected and received counts differ or that carry damage. For
            // example, expected 10 and received 8 gives Quantity 2 with OS Faltante. Received 12
            // gives 2 with Sobrante. Equal counts with CantidadDañada 3 give 3 with Dañado.
            string Diferencias = "SELECT DISTINCT "
                                 + "        asp.PartNo PartNumber, asp.DesEsp Description, "
                                 + "       Quantity = CASE WHEN asp.CantRenglon<>asp.QuantityReceivedAtDealer "
                                 +
                                 "THEN abs(asp.CantRenglon-asp.QuantityReceivedAtDealer) WHEN asp.CantidadDañada>0 THEN asp.CantidadDañada END, "
                                 + "       OS = CASE "
                                 +
                                 " WHEN (asp.CantRenglon-asp.QuantityReceivedAtDealer)>0 THEN 'Faltante' WHEN (asp.CantRenglon-asp.QuantityReceivedAtDealer)<0 THEN 'Sobrante' WHEN asp.CantidadDañada>0 THEN 'Dañado' END, "
                                 + "       asp.OrderNumber CustomerPONumber " + " FROM HDPAM..ASPPAM asp " +
                                 " WHERE (isnull(asp.CantRenglon, 0)<>isnull(asp.QuantityReceivedAtDealer, 0) OR (asp.CantidadDañada>0)) " +
                                 " AND asp.pedimento = @Pedimento" + " AND asp.orderingdealer = @Dealer";

            SqlConnection conADO3 = new SqlConnection(TWebForm7.CNXBEXT);
            SqlDataAdapter ABD1 = new SqlDataAdapter(SQL, conADO3);
            ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", PedAct);
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", DealerAct);
            SqlDataAdapter ABD2 = new SqlDataAdapter(Encabezado, conADO3);
            ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", PedAct);
            ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", DealerAct);
            SqlDataAdapter ABD3 = new SqlDataAdapter(Diferencias, conADO3);
            // The differences adapter is keyed by the labels, while the other two use the values
            // taken from the grid. The three grids therefore agree only when both point to the
            // same folio.
            ABD3.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD3.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            DataSet mtABD = new DataSet();
            DataSet mtABD2 = new DataSet();
            DataSet mtABD3 = new DataSet();
            ABD1.Fill(mtABD, "Entrega");
            ABD2.Fill(mtABD2, "EncabezadoEntrega");
            ABD3.Fill(mtABD3, "Diferencias");
            DataTable BD = mtABD.Tables["Entrega"];
            DataTable BD2 = mtABD2.Tables["EncabezadoEntrega"];
            DataTable BD3 = mtABD3.Tables["Diferencias"];

            DynGrid21.DataSource = BD.DefaultView;
            GrEntrega.RowCount = BD.Rows.Count;
            GrEntrega.DataSource = BD.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
            GrEncabezadoEntrega.DataSource = BD2.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            GrDiferencias.RowCount = BD3.Rows.Count;
            GrDiferencias.DataSource = BD3.DefaultView;
            GrDiferencias.BuildColumns();

            DataBind();
            conADO3.Close();
            // Called after DataBind, because ExportaGridAPDF copies its rows out of the bound
            // grids.
            ExportaGridAPDF();
        }

        private void DynGrid21_CellClick(object sender, TMSWebControls.ModEventArgs e)
        {
        }

        private void DynGrid21_RowClick(object sender, TMSWebControls.RowEventArgs e)
        {
        }

        /// <summary>
        /// Server.Transfer with preserveForm set to true hands the request to the other page with
        /// the posted form values still available.
        /// </summary>
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        /// <summary>
        /// Leaves the over-damage warning. It restores the grid and the confirm button, then resets
        /// the folio: received goes back to CantRenglon and CantidadDañada is cleared to NULL.
        /// Finally it reloads the detail and header grids.
        /// </summary>
        private void btBack_Click(object sender, System.EventArgs e)
        {
            SqlConnection conADO;
            SqlConnection conADO1;
            SqlCommand cmdSQL;
            SqlDataAdapter ABD1;
            SqlDataAdapter ABD2;
            DataSet mtABD1;
            DataSet mtABD2;
            DataTable BD1;
            DataTable BD2;
            string SQL;
            string Encabezado;
            string SQL2;
            string Dealer;
            SqlDataReader Qry2;

            // Reverses the visibility that Bt_Reporte_Click1 sets when MasDanados is raised.
            tbAviso.Visible = false;
            DynGrid21.Visible = true;
            btBack.Visible = false;
            Bt_Reporte.Visible = true;

            SQL2 = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO);
            cmdSQL.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
            conADO.Open();
            try
            {
                Qry2 = cmdSQL.ExecuteReader();
                Qry2.Read();
                if (Qry2.HasRows)
                {
                    sDealer = SysUtils.Trim(System.String.Format("{0}", Qry2["DealerNo"]));
                }
            }
            finally
            {
                conADO.Close();
            }
            Dealer = cmbInvoice.SelectedValue;
            // Unlike the other reset updates, this one also sets CantidadDañada to NULL, so damage
            // typed before the warning is discarded.
            SQL2 = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = CAST(CantRenglon as decimal), CantidadDañada = NULL,  NameReceivedAtDealer = @Nombre" + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
            conADO1 = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO1);
            cmdSQL.Parameters.AddWithValue("@Nombre", TBVIN.Text);
            cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            conADO1.Open();
            try
            {
                cmdSQL.ExecuteNonQuery();
            }
            finally
            {
                conADO1.Close();
            }
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, "
                  + "asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected, "
                  + "    asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamaged, LineItemNumber "
                  + " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                  " AND asp.orderingdealer = @Dealer" + " ORDER BY asp.PartNo";
            Encabezado =
                "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, "
                + " ProofStatus = CASE " + " WHEN " +
                " sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0 " +
                " THEN 'ENTREGA COMPLETA' " +
                "WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR " +
                "       (asp.CantidadDañada > 0 ) THEN 'ENTREGA CON DIFERENCIAS' END " + " FROM HDPAM..ASPPAM asp " +
                " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            ABD1 = new SqlDataAdapter(SQL, conADO);
            ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            ABD2 = new SqlDataAdapter(Encabezado, conADO);
            ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            mtABD1 = new DataSet();
            mtABD2 = new DataSet();
            ABD1.Fill(mtABD1, "Entrega");
            ABD2.Fill(mtABD2, "EncabezadoEntrega");
            BD1 = mtABD1.Tables["Entrega"];
            BD2 = mtABD2.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = BD1.DefaultView;
            GrEntrega.RowCount = BD1.Rows.Count;
            GrEntrega.DataSource = BD1.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
            GrEncabezadoEntrega.DataSource = BD2.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            DataBind();
            conADO.Close();
        }

        /// <summary>
        /// Confirms receipt of the folio in the labels. A folio already stamped with FReciboDealer
        /// is rejected. Otherwise each grid row is checked and written, and the confirmation stops
        /// at a warning when damage is too high. If not, the method stamps the receipt, runs
        /// spMarcaMotoReceivedByDealer, reloads the grids, emails any differences, refills the
        /// combo and sends the PDF.
        /// </summary>
        private void Bt_Reporte_Click1(object sender, System.EventArgs e)
        {
            string PedAct;
            string DealerAct;
            int I;
            SqlDataReader Qry1;
            SqlConnection conADO3;
            SqlCommand cmdSQL;
            string C;
            string QuantityDamaged;
            string QuantityReceivedAtDealer;
            SqlConnection conADO;
            SqlDataAdapter ABD1;
            SqlDataAdapter ABD2;
            SqlDataAdapter ABD3;
            DataSet mtABD1;
            DataSet mtABD2;
            DataSet mtABD3;
            DataTable BD1;
            DataTable BD2;
            DataTable BD3;
            string SQL;
            string Encabezado;
            string Diferencias;
            bool FirstTime = false;
            string Mail = null;
            string Diferencia = null;

            string Notificar = "";

            // Both flags start false on every click; the loop below is the only code that sets
            // them.
            TieneDiferencias = false;
            MasDanados = false;

            // The folio comes from the labels, which keep the combo selection across postbacks.
            PedAct = lbPedimento.Text;
            DealerAct = lbDealer.Text;
            // Any line of this folio with a non-null FReciboDealer means it was already received.
            // A single row is enough to set FirstTime, despite the flag's name.
            C = "SELECT * FROM HDPAM..ASPPAM WHERE pedimento = @Pedimento" + " AND OrderingDealer = @Dealer" + " AND frecibodealer is not null ";
            SqlConnection conADOEntrega = new SqlConnection(TWebForm7.CNXBEXT);
            SqlCommand cmdSQLEntrega = new SqlCommand(C, conADOEntrega);
            cmdSQLEntrega.Parameters.AddWithValue("@Pedimento", PedAct);
            cmdSQLEntrega.Parameters.AddWithValue("@Dealer", DealerAct);
            conADOEntrega.Open();
            try
            {
                Qry1 = cmdSQLEntrega.ExecuteReader();
                Qry1.Read();
                if (Qry1.HasRows)
                {
                    FirstTime = true;
                }
            }
            finally
            {
                conADOEntrega.Close();
            }
            // For an already-received folio, nothing is written. The page shows the notice and the
            // return button, and the return button is handled by btBackEntregado_Click.
            if (FirstTime)
            {
                lbAviso.Text = "The shipment number " + lbDealer.Text + "/" + lbPedimento.Text + " has been already received at the dealer";
                lbAviso.Visible = true;
                DynGrid21.Visible = false;
                btBackEntregado.Visible = true;
                Bt_Reporte.Visible = false;
            }
            else
            {
                // Works row by row and issues the updates inside the loop. Rows before a later
                // over-damage row have therefore already been written when the warning is shown.
                for (I = 0; I < DynGrid21.RowCount; I++)
                {
                    // Column 7 holds the damaged count being checked. The row is flagged only when
                    // that column has text.
                    if (!System.String.IsNullOrEmpty(DynGrid21[7, I].ToString()))
                    {
                        // The damaged count in column 7 is compared with column 3 as integers. For
                        // example, 4 against 3 flags the row, adding its part number from column 1
                        // to Notificar and setting MasDanados. 3 against 3 passes.
                        if (SysUtils.StrToInt(DynGrid21[7, I].ToString()) > SysUtils.StrToInt(DynGrid21[3, I].ToString()))
                        {
                            Notificar = Notificar + DynGrid21[1, I].ToString() + "\r";
                            MasDanados = true;
                        }
                    }
                    // When the entered count in column 3 differs from column 4 and the row has a
                    // part number, column 3 is stored as the received quantity.
                    if (System.String.CompareOrdinal(DynGrid21[3, I] ?? "", DynGrid21[4, I] ?? "") != 0 && !System.String.IsNullOrEmpty(DynGrid21[1, I]))
                    {
                        DynGrid21.Visible = false;
                        TieneDiferencias = true;
                        // The row key also includes LineItemNumber, so the same part appearing on
                        // two lines of one order keeps separate counts.
                        C = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = @Cantidad" + " WHERE ordernumber = @Orden" + " AND PartNo = @Parte" + " AND LineItemNumber = @Linea" + " AND pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
                        SqlConnection conADO2 = new SqlConnection(TWebForm7.CNXBEXT);
                        cmdSQL = new SqlCommand(C, conADO2);
                        cmdSQL.Parameters.AddWithValue("@Cantidad", DynGrid21[3, I] ?? "");
                        cmdSQL.Parameters.AddWithValue("@Orden", DynGrid21[0, I] ?? "");
                        cmdSQL.Parameters.AddWithValue("@Parte", DynGrid21[1, I] ?? "");
                        cmdSQL.Parameters.AddWithValue("@Linea", DynGrid21[8, I] ?? "");
                        cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                        cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                        conADO2.Open();
                        try
                        {
                            cmdSQL.ExecuteNonQuery();
                        }
                        finally
                        {
                            conADO2.Close();
                        }
                    }
                    // As named here, QuantityReceivedAtDealer holds column 7 and QuantityDamaged
                    // holds column 3. Empty cells become "0" so StrToInt has a number to parse.
                    QuantityReceivedAtDealer = DynGrid21[7, I];
                    QuantityDamaged = DynGrid21[3, I];
                    if (System.String.IsNullOrEmpty(QuantityReceivedAtDealer)) QuantityReceivedAtDealer = "0";
                    if (System.String.IsNullOrEmpty(QuantityDamaged)) QuantityDamaged = "0";
                    // Damage is stored only when it is within the count and above zero. For
                    // example, column 7 = 2 and column 3 = 10 writes CantidadDañada 2 and sets
                    // TieneDiferencias. A value of 0 writes nothing, and 12 was already caught as
                    // over-damage.
                    if (SysUtils.StrToInt(QuantityReceivedAtDealer) <= SysUtils.StrToInt(QuantityDamaged) && !System.String.IsNullOrEmpty(DynGrid21[1, I])) {
                        if (SysUtils.StrToInt(QuantityReceivedAtDealer) > 0)
                        {
                            TieneDiferencias = true;
                            C = "UPDATE HDPAM..ASPPAM SET CantidadDañada = @Danada" + " WHERE ordernumber = @Orden" + " AND PartNo = @Parte" + " AND pedimento = @Pedimento" + " AND orderingdealer = @Dealer" + " AND LineItemNumber = @Linea";
                            conADO3 = new SqlConnection(TWebForm7.CNXBEXT);
                            SqlCommand cmdSQL3 = new SqlCommand(C, conADO3);
                            cmdSQL3.Parameters.AddWithValue("@Danada", QuantityReceivedAtDealer);
                            cmdSQL3.Parameters.AddWithValue("@Orden", DynGrid21[0, I] ?? "");
                            cmdSQL3.Parameters.AddWithValue("@Parte", DynGrid21[1, I] ?? "");
                            cmdSQL3.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                            cmdSQL3.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                            cmdSQL3.Parameters.AddWithValue("@Linea", DynGrid21[8, I] ?? "");
                            conADO3.Open();
                            try
                            {
                                cmdSQL3.ExecuteNonQuery();
                            }
                            finally
                            {
                                conADO3.Close();
                            }
                        }
                    }
                }
                // At least one row had more damage than its count. The page shows the part list
                // and the back button, and skips stamping, the stored procedure, the email and the
                // PDF.
                if (MasDanados)
                {
                    // Notificar holds one part number per flagged row, each followed by a carriage
                    // return.
                    tbAviso.Text = "The amount of damage can not exceed the total amount received. Please check: " + "\r" +
                        "Part No. " + "\r" + Notificar;
                    tbAviso.Visible = true;
                    DynGrid21.Visible = false;
                    btBack.Visible = true;
                    Bt_Reporte.Visible = false;
                }
                else
                {
                    // Actualizar informacion de entrega
                    C = "UPDATE HDPAM..ASPPAM SET  NameReceivedAtDealer = @Nombre" + ", " + " FReciboDealer = getdate(), POD = @Pod" + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
                    // Stamps the receiver name, today's date and the POD file name on every line
                    // of the folio. The file name dealer-pedimento.pdf is the same name
                    // ExportaGridAPDF writes the proof under.
                    SqlConnection conADO1 = new SqlConnection(TWebForm7.CNXBEXT);
                    SqlCommand cmdSQL1 = new SqlCommand(C, conADO1);
                    cmdSQL1.Parameters.AddWithValue("@Nombre", TBVIN.Text);
                    cmdSQL1.Parameters.AddWithValue("@Pod", lbDealer.Text + "-" + lbPedimento.Text + ".pdf");
                    cmdSQL1.Parameters.AddWithValue("@Pedimento", PedAct);
                    cmdSQL1.Parameters.AddWithValue("@Dealer", DealerAct);
                    conADO1.Open();
                    try
                    {
                        cmdSQL1.ExecuteNonQuery();
                    }
                    finally
                    {
                        conADO1.Close();
                    }

                    // Runs the stored procedure for the folio after the stamp is written, passing
                    // the same pedimento and dealer.
                    C = "EXEC spMarcaMotoReceivedByDealer @Pedimento, @Dealer";
                    SqlConnection conADO2 = new SqlConnection(TWebForm7.CNXBEXT);
                    SqlCommand cmdSQL2 = new SqlCommand(C, conADO2);
                    cmdSQL2.Parameters.AddWithValue("@Pedimento", PedAct);
                    cmdSQL2.Parameters.AddWithValue("@Dealer", DealerAct);
                    conADO2.Open();
                    try
                    {
                        cmdSQL2.ExecuteNonQuery();
                    }
                    finally
                    {
                        conADO2.Close();
                    }

                    // Detail for the proof shows net received units, calculated as
                    // QuantityReceivedAtDealer minus damage. Lines that net to zero or less are
                    // left out; for example, 5 received with 5 damaged drops the line.
                    SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, "
                          + "asp.DesEsp Description, asp.QuantityReceivedAtDealer-isnull(asp.CantidadDañada, 0) QuantityExpected, "
                          + "   asp.OrderNumber CustomerPONumber, LineItemNumber "
                          + " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                          " AND asp.orderingdealer = @Dealer" +
                          " AND asp.QuantityReceivedAtDealer-isnull(asp.CantidadDañada, 0) > 0 " + " ORDER BY asp.PartNo";
                    // The header status is fixed from TieneDiferencias here rather than computed
                    // in SQL. It follows what this click wrote.
                    if (TieneDiferencias)
                    {
                        Encabezado = "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, " +
                                     "'ENTREGA CON DIFERENCIAS' ProofStatus " +
                                     " FROM HDPAM..ASPPAM asp " +
                                     " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                                     " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
                    }
                    else
                    {
                        Encabezado = "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, " +
                                     "'ENTREGA COMPLETA' ProofStatus " +
                                     " FROM HDPAM..ASPPAM asp " +
                                     " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                                     " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
                    }
                    // Same differences rule as in Bt_Reporte_Click: Faltante when fewer than
                    // expected arrived, Sobrante when more arrived, and Dañado for damage on a
                    // line whose counts match.
                    Diferencias = "SELECT DISTINCT "
                          + "        asp.PartNo PartNumber, asp.DesEsp Description, "
                          + "       Quantity = CASE WHEN asp.CantRenglon<>asp.QuantityReceivedAtDealer " +
                                        "THEN abs(asp.CantRenglon-asp.QuantityReceivedAtDealer) WHEN asp.CantidadDañada>0 THEN asp.CantidadDañada END, "
                          + "       OS = CASE "
                                        + " WHEN (asp.CantRenglon-asp.QuantityReceivedAtDealer)>0 THEN 'Faltante' WHEN (asp.CantRenglon-asp.QuantityReceivedAtDealer)<0 THEN 'Sobrante' WHEN asp.CantidadDañada>0 THEN 'Dañado' END, "
                          + "       asp.OrderNumber CustomerPONumber "
                          + " FROM HDPAM..ASPPAM asp "
                          + " WHERE asp.pedimento = @Pedimento" + " AND asp.orderingdealer = @Dealer" +
                          " AND (isnull(asp.CantRenglon, 0)<>isnull(asp.QuantityReceivedAtDealer, 0) OR (asp.CantidadDañada>0)) ";
                    conADO3 = new SqlConnection(TWebForm7.CNXBEXT);
                    cmdSQL = new SqlCommand(Diferencias, conADO3);
                    cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                    cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                    conADO3.Open();
                    try
                    {
                        // HasRows is checked before reading, so Diferencia stays null when there
                        // are no differences and becomes an empty string before the first line is
                        // appended.
                        Qry1 = cmdSQL.ExecuteReader();
                        if (Qry1.HasRows)
                        {
                            Diferencia = "";
                        }
                        while (Qry1.Read()) {
                            // Each difference becomes one fixed-width text line: part number 15
                            // characters, description 39, quantity right-aligned in 5, status 12,
                            // order 30. The quantity and status pieces carry leading spaces that
                            // count toward their width.
                            Diferencia = Diferencia + "\r" + AjustaCadena(SysUtils.Trim(System.String.Format("{0}", Qry1["PartNumber"])), 15, "l") +
                                AjustaCadena(SysUtils.Trim(System.String.Format("{0}", Qry1["Description"])), 39, "l") +
                                AjustaCadena(" " + SysUtils.Trim(System.String.Format("{0}", Qry1["Quantity"])), 5, "r") +
                                AjustaCadena("  " + SysUtils.Trim(System.String.Format("{0}", Qry1["OS"])), 12, "l") +
                                AjustaCadena(SysUtils.Trim(System.String.Format("{0}", Qry1["CustomerPONumber"])), 30, "l");
                        }
                    }
                    finally
                    {
                        conADO3.Close();
                    }

                    // Reloads all three grids with the same queries, so what is exported is the
                    // state just written to the database.
                    conADO = new SqlConnection(TWebForm7.CNXBEXT);
                    ABD1 = new SqlDataAdapter(SQL, conADO);
                    ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                    ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                    ABD2 = new SqlDataAdapter(Encabezado, conADO);
                    ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                    ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                    ABD3 = new SqlDataAdapter(Diferencias, conADO);
                    ABD3.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
                    ABD3.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                    mtABD1 = new DataSet();
                    mtABD2 = new DataSet();
                    mtABD3 = new DataSet();
                    ABD1.Fill(mtABD1, "Entrega");
                    ABD2.Fill(mtABD2, "EncabezadoEntrega");
                    ABD3.Fill(mtABD3, "Diferencias");
                    BD1 = mtABD1.Tables["Entrega"];
                    BD2 = mtABD2.Tables["EncabezadoEntrega"];
                    BD3 = mtABD3.Tables["Diferencias"];
                    DynGrid21.DataSource = BD1.DefaultView;
                    GrEntrega.RowCount = BD1.Rows.Count;
                    GrEntrega.DataSource = BD1.DefaultView;
                    GrEntrega.BuildColumns();
                    GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
                    GrEncabezadoEntrega.DataSource = BD2.DefaultView;
                    GrEncabezadoEntrega.BuildColumns();
                    GrDiferencias.RowCount = BD3.Rows.Count;
                    GrDiferencias.DataSource = BD3.DefaultView;
                    GrDiferencias.BuildColumns();
                    // Binding must come before ExportaGridAPDF, which reads the grids by column
                    // index.
                    DataBind();
                    conADO.Close();
                    // Finds the dealer's email in cliente by the dealer number in the label. The
                    // Email column is read after Read, only when a row exists.
                    C = "SELECT EMail FROM cliente WHERE numerocliente = @Dealer";
                    conADO = new SqlConnection(TWebForm7.CNXBEXT);
                    cmdSQL = new SqlCommand(C, conADO);
                    cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
                    conADO.Open();
                    try
                    {
                        Qry1 = cmdSQL.ExecuteReader();
                        Qry1.Read();
                        if (Qry1.HasRows)
                        {
                            Mail = SysUtils.Trim(System.String.Format("{0}", Qry1["Email"]));
                        }
                    }
                    finally
                    {
                        conADO.Close();
                    }

                    // When the dealer has no email on file, the message goes to a fixed receiving
                    // address instead.
                    if (System.String.IsNullOrEmpty(Mail))
                    {
                        Mail = "receiving@mail.example";
                    }
                    // The email goes out only for receipts with differences. Its column header
                    // lines up with the AjustaCadena widths used to build Diferencia.
                    if (TieneDiferencias) {
                        SendEmail(Mail, "Order # " + PedAct + " for dealer " + DealerAct + " has been delivered with diferences " + "\r" + "\r" +
                            "Part No.      Desc.                                     Qty  Dif.      Order" + "\r" + Diferencia,
                            "Order " + PedAct + " with diferences.");
                    }

                    // The items are cleared first so the rebind does not add to the entries
                    // already in the list.
                    cmbInvoice.Items.Clear();
                    LlenaComboInvoice();
                    // Sends the proof to the browser; the template is chosen by TieneDiferencias
                    // from this click.
                    ExportaGridAPDF();

                    // The confirm button stays usable only while the refilled combo has at least
                    // one folio.
                    if (cmbInvoice.Items.Count == 0)
                    {
                        Bt_Reporte.Enabled = false;
                    }
                    else
                    {
                        Bt_Reporte.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Leaves the "already received" notice. It refills the combo, points the labels at the
        /// current selection, restores the grid and the confirm button, then resets received
        /// quantities to CantRenglon and reloads the grids.
        /// </summary>
        private void btBackEntregado_Click(object sender, System.EventArgs e)
        {
            // The combo is refilled before the labels are read, so SelectedValue reflects the
            // fresh list.
            LlenaComboInvoice();
            lbPedimento.Text = cmbInvoice.SelectedValue;
            lbDealer.Text = sDealer;

            lbAviso.Visible = false;
            SqlCommand cmdSQL;
            SqlConnection conADO;
            SqlConnection conADO1;
            SqlDataAdapter ABD1;
            SqlDataAdapter ABD2;
            DataSet mtABD1;
            DataSet mtABD2;
            DataTable BD1;
            DataTable BD2;
            string SQL;
            string Encabezado;
            string Dealer;
            DynGrid21.Visible = true;
            btBackEntregado.Visible = false;
            Bt_Reporte.Visible = true;

            string SQL2;
            SqlDataReader Qry2;
            SQL2 = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO);
            cmdSQL.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
            conADO.Open();
            try
            {
                Qry2 = cmdSQL.ExecuteReader();
                Qry2.Read();
                if (Qry2.HasRows)
                {
                    sDealer = SysUtils.Trim(System.String.Format("{0}", Qry2["DealerNo"]));
                }
            }
            finally
            {
                conADO.Close();
            }
            Dealer = cmbInvoice.SelectedValue;
            // Unlike btBack_Click, this reset leaves CantidadDañada as it is.
            SQL2 = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = CAST(CantRenglon as decimal),  NameReceivedAtDealer = @Nombre" + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
            conADO1 = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO1);
            cmdSQL.Parameters.AddWithValue("@Nombre", TBVIN.Text);
            cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            conADO1.Open();
            try
            {
                cmdSQL.ExecuteNonQuery();
            }
            finally
            {
                conADO1.Close();
            }
            SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, "
                  + " asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected, "
                  + "asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamaged, LineItemNumber "
                  + " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                  " AND asp.orderingdealer = @Dealer" + " ORDER BY asp.PartNo";
            Encabezado =
                "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, "
                + " ProofStatus = CASE " + " WHEN " +
                " sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0 " +
                " THEN 'ENTREGA COMPLETA' " +
                "WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR " +
                "       (asp.CantidadDañada > 0 ) THEN 'ENTREGA CON DIFERENCIAS' END " + " FROM HDPAM..ASPPAM asp " +
                " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            ABD1 = new SqlDataAdapter(SQL, conADO);
            ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            ABD2 = new SqlDataAdapter(Encabezado, conADO);
            ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            mtABD1 = new DataSet();
            mtABD2 = new DataSet();
            ABD1.Fill(mtABD1, "Entrega");
            ABD2.Fill(mtABD2, "EncabezadoEntrega");
            BD1 = mtABD1.Tables["Entrega"];
            BD2 = mtABD2.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = BD1.DefaultView;
            GrEntrega.RowCount = BD1.Rows.Count;
            GrEntrega.DataSource = BD1.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
            GrEncabezadoEntrega.DataSource = BD2.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            DataBind();
            conADO.Close();
        }

        /// <summary>
        /// Transfers to the start page without ending the session.
        /// </summary>
        private void logout_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("Inicio3.aspx");
        }

        /// <summary>
        /// This is the handler wired to ln_Consulta. It moves to the motorcycle query page and
        /// keeps the posted form.
        /// </summary>
        private void ln_Consulta_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx", true);
        }

        /// <summary>
        /// LinkButton2 and the remaining menu links all transfer to the same PAM page with the form
        /// preserved.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        /// <summary>
        /// Wired to lnShipment, but its body is empty.
        /// </summary>
        private void lnShipment_Click(object sender, System.EventArgs e)
        {}

        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx", true);
        }

        /// <summary>
        /// On the first request, it checks the session and fills the combo, which sets the labels,
        /// and then loads the grid using those labels. On a postback, it only checks again when the
        /// user key is gone, because the controls keep their state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                ValidaSesion();
                this.LlenaComboInvoice();
                LlenaGrid();
            }
            else if (Session["cve_usuario"] == null) ValidaSesion();
        }

        /// <summary>
        /// The event wiring runs before the base OnInit, so the handlers are in place for the
        /// page's Load and postback events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Reads the dealer for the session user and binds the combo to that dealer's folios. Each
        /// folio is shown as dealer/pedimento and has the pedimento as its value. It fills the
        /// labels only if they are empty and enables the confirm button when folios exist.
        /// </summary>
        internal void LlenaComboInvoice()
        {
            SqlConnection conADO;
            SqlDataReader Qry;
            DataSet mtABD;
            SqlDataAdapter ABD1;
            DataTable BD;
            string SQL;
            SqlCommand cmdSQL;
            string SQL2 = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            cmdSQL = new SqlCommand(SQL2, conADO);
            cmdSQL.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
            conADO.Open();
            try
            {
                Qry = cmdSQL.ExecuteReader();
                Qry.Read();
                if (Qry.HasRows)
                {
                    sDealer = SysUtils.Trim(System.String.Format("{0}", Qry["DealerNo"]));
                }
            }
            finally
            {
                conADO.Close();
            }

            // A folio is listed when its ASPPAM invoice matches an ASN document with a detail
            // whose bikestatus is 3. DISTINCT folds the join's repeated rows into one entry per
            // folio.
            SQL =
                "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio,    asp.pedimento  pedimento " +
                " FROM HDPAM..ASPPAM asp " + " INNER JOIN ASN a " + " ON a.NumeroDocumento = asp.InvoiceNumber " +
                " INNER JOIN ASNDetalle ad " + " ON a.añoasn = ad.añoasn " + " AND a.folioasn = ad.folioasn " +
                " AND ad.bikestatus = 3  " + " AND asp.orderingdealer = @Dealer";

            conADO = new SqlConnection(TWebForm7.CNXBEXT);
            ABD1 = new SqlDataAdapter(SQL, conADO);
            // A missing dealer is sent as an empty string, so the query still runs and returns
            // only rows with an empty dealer.
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", sDealer ?? "");
            mtABD = new DataSet();
            ABD1.Fill(mtABD, "Bext");
            BD = mtABD.Tables["Bext"];
            // The text shows dealer/pedimento, while the value is the bare pedimento that the
            // other queries filter on.
            cmbInvoice.DataTextField = "folio";
            cmbInvoice.DataValueField = "pedimento";
            cmbInvoice.DataSource = BD.DefaultView;
            // This page-wide DataBind also rebinds the grids with whatever sources they hold at
            // that moment.
            DataBind();
            lbPDF.Text = sDealer;
            Session.Add("orderingdealer", sDealer);
            Session.Add("orderingdealer", cmbInvoice.DataValueField);
            // The labels are filled only when empty, so a folio chosen earlier is kept across
            // postbacks. On the first load they take the first folio and the user's dealer.
            if (System.String.IsNullOrEmpty(lbPedimento.Text))
            {
                lbPedimento.Text = cmbInvoice.SelectedValue;
            }
            if (System.String.IsNullOrEmpty(lbDealer.Text))
            {
                lbDealer.Text = sDealer;
            }
            // With no folios to receive, the confirm button is disabled.
            if (cmbInvoice.Items.Count == 0)
            {
                Bt_Reporte.Enabled = false;
            }
            else
            {
                Bt_Reporte.Enabled = true;
            }
        }

        /// <summary>
        /// Sends a user with no session back to the portal page. Otherwise it shows the user name
        /// and copies it into TBVIN, which the updates store as NameReceivedAtDealer. It then sets
        /// which menu links are enabled for the session's profile.
        /// </summary>
        internal void ValidaSesion()
        {
            string perfil;
            // Server.Transfer hands the request to the portal page and stops this page's
            // processing.
            if (Session["cve_usuario"] == null)
            {
                // Retornar al portal
                Server.Transfer("WebForm1.aspx");
            }
            else
            {
                // Obtiene los parámetros que se enviaron desde el portal
                SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
                lblUser.Visible = true;
                lblUser1.Visible = true;
                lblUser.Text = SysUtils.Trim(System.String.Format("{0}", Session["nombre_usuario"]));
                // Prefills the receiver name with the session user's name; the stamping updates
                // read it from TBVIN.
                TBVIN.Text = SysUtils.Trim(System.String.Format("{0}", Session["nombre_usuario"]));
                // Needs Session["perfil_usuario"] to be present; a missing value throws on
                // ToString.
                perfil = Session["perfil_usuario"].ToString();
                // The administrator, dealer, dealerRequest, hdm, hdmc and 3pl profiles all get the
                // same result: only ln_Consulta is enabled. The checks are independent ifs, and a
                // profile matching none leaves the links as the markup sets them.
                if (System.String.CompareOrdinal(perfil, "administrator") == 0)
                {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (System.String.CompareOrdinal(perfil, "dealer") == 0 || System.String.CompareOrdinal(perfil, "dealerRequest") == 0)
                {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (System.String.CompareOrdinal(perfil, "hdm") == 0)
                {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (System.String.CompareOrdinal(perfil, "hdmc") == 0)
                {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                if (System.String.CompareOrdinal(perfil, "3pl") == 0)
                {
                    ln_Consulta.Enabled = true;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                // The asp profile gets every link in this list disabled.
                if (System.String.CompareOrdinal(perfil, "asp") == 0)
                {
                    ln_Consulta.Enabled = false;
                    LinkButton2.Enabled = false;
                    lnDealers.Enabled = false;
                    lnStatus.Enabled = false;
                    lnReporting.Enabled = false;
                    lnShipment.Enabled = false;
                    lnAdmon.Enabled = false;
                }
                // The operator profile gets only the shipment link. lnSwap is not set by any
                // profile.
                if (System.String.CompareOrdinal(perfil, "operator") == 0)
                {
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
        /// Resets the folio in the labels so every line's received count equals its expected
        /// CantRenglon, with the receiver name from TBVIN. It then fills the detail and header
        /// grids. It runs on the first load, after LlenaComboInvoice has set the labels.
        /// </summary>
        internal void LlenaGrid()
        {
            string C;
            // Runs before the selects so the grid starts each visit showing the expected counts as
            // received.
            C = "UPDATE HDPAM..ASPPAM SET QuantityReceivedAtDealer = CAST(CantRenglon as decimal),  NameReceivedAtDealer = @Nombre" + " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer";
            SqlConnection conADO2 = new SqlConnection(TWebForm7.CNXBEXT);
            SqlCommand cmdSQL = new SqlCommand(C, conADO2);
            cmdSQL.Parameters.AddWithValue("@Nombre", TBVIN.Text);
            cmdSQL.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            cmdSQL.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            conADO2.Open();
            try
            {
                cmdSQL.ExecuteNonQuery();
            }
            finally
            {
                conADO2.Close();
            }

            string SQL = "SELECT DISTINCT asp.pedimento, asp.orderingdealer, asp.OrderNumber, asp.PartNo PartNumber, " +
                  "asp.DesEsp Description, asp.QuantityReceivedAtDealer QuantityExpected, " +
                  "    asp.OrderNumber CustomerPONumber, isnull(asp.CantidadDañada, 0) QuantityDamaged, LineItemNumber " +
                  " FROM HDPAM..ASPPAM asp " + " WHERE asp.pedimento = @Pedimento" +
                  " AND asp.orderingdealer = @Dealer" + " ORDER BY asp.PartNo";
            string Encabezado = "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio, asp.NameReceivedAtDealer Nombre, " +
                                 " ProofStatus = CASE " + " WHEN " +
                                 " sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) = 0 " +
                                 " THEN 'ENTREGA COMPLETA' " +
                                 "WHEN (sum(isnull(QuantityReceivedAtDealer, 0))-sum(cast(rtrim(isnull(CantRenglon, 0)) as decimal(9,2))) <> 0) OR " +
                                 "       (asp.CantidadDañada > 0 ) THEN 'ENTREGA CON DIFERENCIAS' END " + " FROM HDPAM..ASPPAM asp " +
                                 " WHERE pedimento = @Pedimento" + " AND orderingdealer = @Dealer" +
                                 " GROUP BY asp.orderingdealer, asp.pedimento, asp.NameReceivedAtDealer, asp.CantidadDañada ";
            SqlConnection conADO = new SqlConnection(TWebForm7.CNXBEXT);
            SqlDataAdapter ABD1 = new SqlDataAdapter(SQL, conADO);
            ABD1.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD1.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            SqlDataAdapter ABD2 = new SqlDataAdapter(Encabezado, conADO);
            ABD2.SelectCommand.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
            ABD2.SelectCommand.Parameters.AddWithValue("@Dealer", lbDealer.Text);
            DataSet mtABD = new DataSet();
            DataSet mtABD2 = new DataSet();
            ABD1.Fill(mtABD, "Entrega");
            ABD2.Fill(mtABD2, "EncabezadoEntrega");
            DataTable BD = mtABD.Tables["Entrega"];
            DataTable BD2 = mtABD2.Tables["EncabezadoEntrega"];
            DynGrid21.DataSource = BD.DefaultView;
            GrEntrega.RowCount = BD.Rows.Count;
            GrEntrega.DataSource = BD.DefaultView;
            GrEntrega.BuildColumns();
            GrEncabezadoEntrega.RowCount = BD2.Rows.Count;
            GrEncabezadoEntrega.DataSource = BD2.DefaultView;
            GrEncabezadoEntrega.BuildColumns();
            DataBind();
            conADO.Close();
        }
        /// <summary>
        /// Sends a spreadsheet built from the detail grid and the template to the browser as an
        /// attachment. Only the Entrega table is supplied to the report.
        /// </summary>
        internal void ExportaGridAExcel()
        {
            MemoryStream MemStream;
            FlexCelReport RN;
            DataSet ds;
            string archivo = "";
            RN = new FlexCelReport();
            ds = new DataSet();

            LlenaDataSetEntrega(ds);

            // Fixed template path on the server's disk; the file is opened read-only with shared
            // read-write access.
            archivo = "C:/plantillasHDwebserver/ComprobanteEntrega1Motos.xls";
            RN.AddTable(ds);
            byte[] buffer = null;
            FileStream fls = new FileStream(archivo, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            MemStream = new MemoryStream();
            // FlexCelReport fills the template's tags from the added tables and writes the result
            // into the memory stream.
            RN.Run(fls, MemStream);
            buffer = MemStream.ToArray();
            Response.Clear();
            Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
            Response.ContentType = "application/excel";
            MemStream.Position = 0;
            Response.BinaryWrite(MemStream.ToArray());
            // Response.End ends the response here, so the spreadsheet is the whole reply.
            Response.End();
            RN.ClearConnections();
        }
        /// <summary>
        /// Builds the proof of delivery as PDF. It copies the detail, header and differences grids
        /// into three tables, runs the chosen template through FlexCel, and exports the result to
        /// PDF. The PDF is saved under dealer-pedimento.pdf in the POD folder and then sent to the
        /// browser as an attachment.
        /// </summary>
        internal void ExportaGridAPDF()
        {
            FlexCelReport RN;
            MemoryStream MemStream;
            XlsFile xls;
            DataSet ds;

            byte[] buffer = null;
            DataSet ds1;
            DataSet ds2;
            string archivo = "";
            RN = new FlexCelReport();
            ds = new DataSet();
            ds1 = new DataSet();
            ds2 = new DataSet();
            // Each table comes from a grid, so the grids must already be bound with the folio's
            // data when this runs.
            LlenaDataSetEntrega(ds);
            LlenaDataSetEncabezadoEntrega(ds1);
            LlenaDataSetDiferencias(ds2);

            // TieneDiferencias holds only what was set during this request. When nothing set it,
            // the plain template is used.
            if (TieneDiferencias) {
                archivo = "C:/plantillasHDwebserver/ComprobanteEntregaDiferenciasMotos.xls";
            } else {
                archivo = "C:/plantillasHDwebserver/ComprobanteEntrega1Motos.xls";
            }
            // Each DataSet contains one table. The report sees them by their table names: Entrega,
            // EncabezadoEntrega and Diferencia.
            RN.AddTable(ds);
            RN.AddTable(ds1);
            RN.AddTable(ds2);

            buffer = null;
            xls = null;
            // The template is loaded into an XlsFile so the report can be run and recalculated in
            // memory before export.
            FileStream fls = new FileStream(archivo, System.IO.FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            xls = new XlsFile();
            xls.Open(fls);
            MemStream = new MemoryStream();
            RN.Run(xls);
            // Recalc refreshes the workbook formulas so the PDF shows computed values, not stale
            // ones.
            xls.Recalc();
            FlexCelPdfExport export = new FlexCelPdfExport(xls);
            export.Export(MemStream);
            // The saved file name matches the POD value written in Bt_Reporte_Click1. An existing
            // file with the same name is replaced, because FileMode.Create overwrites it.
            FileStream fls2 = new FileStream(@"c:\yamahapa\Bdp_Cydevex_Dalverex  Ver 2.2\POD\" + lbDealer.Text + "-" + lbPedimento.Text + ".pdf", System.IO.FileMode.Create);            buffer = MemStream.ToArray();
            fls2.Write(buffer, 0, (int)MemStream.Length);
            fls2.Close();
            // The response buffer is cleared so the PDF bytes are the only content sent, under a
            // fixed download name.
            Response.Clear();
            Response.AddHeader("Content-Disposition", "attachment; filename=Test.pdf");
            Response.ContentType = "application/pdf";
            MemStream.Position = 0;
            Response.BinaryWrite(MemStream.ToArray());
            // Response.End finishes the request right after the PDF is written.
            Response.End();
            RN.ClearConnections();
        }
        /// <summary>
        /// Copies the detail grid into an Entrega table by cell index. The column names are the
        /// ones the template reads, and the values are copied as strings.
        /// </summary>
        internal void LlenaDataSetEntrega(DataSet Data)
        {
            int I;
            DataRow NewRow;
            DataTable newTable;

            // Tables.Add throws when the DataSet already has an Entrega table, so each call needs
            // a new DataSet.
            newTable = Data.Tables.Add("Entrega");
            newTable.Columns.Add("Description", typeof(string));
            newTable.Columns.Add("PartNumber", typeof(string));
            newTable.Columns.Add("QuantityReceived", typeof(string));
            newTable.Columns.Add("CustomerPONumber", typeof(string));

            // Uses GrEntrega.RowCount, which the loaders set before BuildColumns, so one table row
            // is produced per grid row.
            for (I = 0; I < GrEntrega.RowCount; I++)
            {
                // Crear una fila en el dataset
                NewRow = newTable.NewRow();
                NewRow["PartNumber"] = GrEntrega[8, I];
                NewRow["Description"] = GrEntrega[4, I];
                NewRow["QuantityReceived"] = GrEntrega[10, I];
                NewRow["CustomerPONumber"] = GrEntrega[3, I];
                newTable.Rows.Add(NewRow);
            }
            return;
        }
        /// <summary>
        /// Copies the header grid into an EncabezadoEntrega table with folio, Nombre and
        /// ProofStatus taken from fixed cell positions.
        /// </summary>
        internal void LlenaDataSetEncabezadoEntrega(DataSet Data)
        {
            int I;
            DataRow NewRow;
            DataTable newTable;

            newTable = Data.Tables.Add("EncabezadoEntrega");
            newTable.Columns.Add("Nombre", typeof(string));
            newTable.Columns.Add("folio", typeof(string));
            newTable.Columns.Add("ProofStatus", typeof(string));

            for (I = 0; I < GrEncabezadoEntrega.RowCount; I++)
            {
                // Crear una fila en el dataset
                NewRow = newTable.NewRow();
                NewRow["folio"] = GrEncabezadoEntrega[3, I];
                NewRow["Nombre"] = GrEncabezadoEntrega[4, I];
                NewRow["ProofStatus"] = GrEncabezadoEntrega[5, I];
                newTable.Rows.Add(NewRow);
            }
            return;
        }
        /// <summary>
        /// Copies the differences grid into a table named Diferencia. The table has order number,
        /// description, status, part number and quantity, each taken from a fixed cell position.
        /// </summary>
        internal void LlenaDataSetDiferencias(DataSet Data)
        {
            int I;
            DataRow NewRow;
            DataTable newTable;

            // The table is named in the singular here, and that is the name the report receives.
            newTable = Data.Tables.Add("Diferencia");
            newTable.Columns.Add("CustomerPONumber", typeof(string));
            newTable.Columns.Add("Description", typeof(string));
            newTable.Columns.Add("PartNumber", typeof(string));
            newTable.Columns.Add("Quantity", typeof(string));
            newTable.Columns.Add("OS", typeof(string));

            for (I = 0; I < GrDiferencias.RowCount; I++)
            {
                // Crear una fila en el dataset
                NewRow = newTable.NewRow();
                NewRow["CustomerPONumber"] = GrDiferencias[3, I];
                NewRow["Description"] = GrDiferencias[4, I];
                NewRow["OS"] = GrDiferencias[5, I];
                NewRow["PartNumber"] = GrDiferencias[6, I];
                NewRow["Quantity"] = GrDiferencias[7, I];
                newTable.Rows.Add(NewRow);
            }
        }
        /// <summary>
        /// Sends a plain-text message through System.Web.Mail from a fixed sender. The SMTP server
        /// is read from the ServidorSMTP application setting on each call, and any send failure
        /// propagates to the caller.
        /// </summary>
        internal void SendEmail(String aEmail, String aMensaje, String aSubject)
        {
            MailMessage MyMail = new MailMessage();
            MyMail.From = "support@mail.example";
            MyMail.To = aEmail;
            MyMail.Subject = aSubject;
            try
            {
                MyMail.Body = aMensaje;
            }
            finally
            {
            }
            // SmtpServer is a static setting, so it is assigned just before Send.
            SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];
            SmtpMail.Send(MyMail);
        }
        /// <summary>
        /// Fits a string to an exact width for the email text. A string longer than the width is
        /// cut to the width. A shorter one is padded with spaces, on the left for "r" and on the
        /// right for any other value.
        /// </summary>
        internal string AjustaCadena(string Acadena, int Alongitud, string Ajustificar)
        {
            int I;
            int Q;
            string AjustaCadena, Aux;

            // Truncation keeps the leading characters; for example, "ABCDEFG" at width 5 gives
            // "ABCDE".
            if (Alongitud < Acadena.Length)
            {
                AjustaCadena = Acadena.Substring(0, Alongitud);
            }
            else
            {
                Aux = "";
                I = (Alongitud - Acadena.Length) - 1;
                for (Q = 0; Q <= I; Q++)
                {
                    Aux = Aux + " ";
                }
                // Only the exact lowercase "r" right-aligns; every other value, including "l",
                // pads on the right.
                if (System.String.CompareOrdinal(Ajustificar, "r") == 0)
                {
                    AjustaCadena = Aux + Acadena;
                }
                else
                {
                    AjustaCadena = Acadena + Aux;
                }
            }
            return AjustaCadena;
        }
    }
}
