/*
 * Shows the rows of a report query chosen through session values, and lets the user page, sort,
 * open detail pages and export to Excel. Page_Load and every paging and sort handler end in
 * ObtieneResultado, which runs the SQL in Session["SelStr"] against the connection string in
 * Session["Cx"]. It binds the result to the DataGrid and AdvWebGrid that Session["Titulo"]
 * selects. ExportaGridAExcel later copies that AdvWebGrid into a named DataTable through one
 * LlenaDataSet method and fills a FlexCel template with it. Row commands store a VIN or part
 * number in session and transfer to a detail page, and item-bound handlers colour rows from day
 * counts or compared values.
 */
namespace GridResultadosPAM
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using FlexCel.Report;

    /// <summary>
    /// TWebForm6 rebuilds its result on each paging or sort event from values held in session: the
    /// query text, the connection string, the title, the sort direction and the report kind. The
    /// protected fields below are the page's server controls, which ASP.NET matches to the markup
    /// by name, plus one connection-string constant at the end.
    /// </summary>
    [Borland.Delphi.TUnitName("GridResultadosPAM")]
    public class TWebForm6 : System.Web.UI.Page
    {
        /// <summary>
        /// Attaches every server-side handler. Several grids send events to methods with a "1"
        /// suffix. DGResultado's paging goes to DataGrid1_PageIndexChanged, while DataGrid1's
        /// paging goes to DataGrid1_PageIndexChanged1, so a method's name does not always tell
        /// which grid it serves; check this list before editing a handler. Grids that are missing
        /// here, such as DGShipmentStatus and the DGDiferencias grids, raise no sort, page or
        /// command events into code. DGResultado7 and later grids have no paging handler at all.
        /// </summary>
        private void InitializeComponent()
        {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click1);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click1);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click1);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click1);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click1);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click1);
            this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.DGResultado.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado_ItemCommand);
            this.DGResultado.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
            this.DGResultado.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado_SortCommand);
            this.DGResultado.DataBinding += new System.EventHandler(this.DGResultado_DataBinding);
            this.DGResultado.SelectedIndexChanged += new System.EventHandler(this.DGResultado_SelectedIndexChanged);
            this.DGResultado2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado2_ItemCommand);
            this.DGResultado2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado2_PageIndexChanged);
            this.DGResultado2.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado2_SortCommand);
            this.DGResultado2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado2_ItemDataBound);
            this.DGResultado2.SelectedIndexChanged += new System.EventHandler(this.DGResultado2_SelectedIndexChanged);
            this.DGResultado3.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado3_ItemCommand);
            this.DGResultado3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado3_PageIndexChanged);
            this.DGResultado3.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado3_SortCommand);
            this.DGResultado4.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado4_ItemCommand1);
            this.DGResultado4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado4_PageIndexChanged1);
            this.DGResultado4.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado4_SortCommand1);
            this.DGResultado4.SelectedIndexChanged += new System.EventHandler(this.DGResultado4_SelectedIndexChanged);
            this.DGResultado6.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado6_ItemCommand);
            this.DGResultado6.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado6_PageIndexChanged);
            this.DGResultado6.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado6_SortCommand);
            this.DGResultado5.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado5_ItemCommand);
            this.DGResultado5.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado5_PageIndexChanged);
            this.DGResultado5.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado5_SortCommand);
            this.DGResultado5.SelectedIndexChanged += new System.EventHandler(this.DGResultado5_SelectedIndexChanged);
            this.DGResultado7.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado7_ItemCommand);
            this.DGResultado7.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado7_SortCommand);
            this.DGResultado7.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado7_ItemDataBound);
            this.DGResultado15.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado15_SortCommand);
            this.DGResultado8.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado8_ItemCommand);
            this.DGResultado8.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado8_SortCommand);
            this.DGResultado8.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado8_ItemDataBound);
            this.DGResultado16.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado16_SortCommand);
            this.DGResultado16.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado16_ItemDataBound);
            this.DGResultado9.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado9_ItemCommand);
            this.DGResultado9.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado9_SortCommand);
            this.DGResultado9.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado9_ItemDataBound);
            this.DGResultado17.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado17_SortCommand);
            this.DGResultado17.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado17_ItemDataBound);
            this.DGResultado17.SelectedIndexChanged += new System.EventHandler(this.DGResultado17_SelectedIndexChanged);
            this.DGResultado10.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado10_ItemCommand);
            this.DGResultado10.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado10_SortCommand);
            this.DGResultado18.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado18_SortCommand);
            this.DGResultado11.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado11_ItemCommand);
            this.DGResultado11.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado11_SortCommand);
            this.DGResultado19.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado19_SortCommand);
            this.DGResultado19.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado19_ItemDataBound);
            this.DGResultado21.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado21_SortCommand);
            this.DGResultado21.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado21_ItemDataBound);
            this.DGResultado20.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado20_SortCommand);
            this.DGResultado12.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado12_ItemCommand);
            this.DGResultado12.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado12_SortCommand);
            this.DGResultado12.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado12_ItemDataBound);
            this.DGResultado13.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado13_ItemCommand);
            this.DGResultado13.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado13_SortCommand);
            this.DGResultado14.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado14_ItemCommand);
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged1);
            this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #region Web Form Designer generated code
        /// <summary>
        /// Hooks up every control and page handler through InitializeComponent during
        /// initialisation. That runs before Load and before any postback event is raised, so each
        /// click, sort or page event of the current request finds its handler attached.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion
        /// <summary>
        /// The numbered DGResultado grids are the on-screen result tables. ObtieneResultado makes
        /// one of them visible for each report title, or two for "Bikes Sold", and gives it the
        /// result's DefaultView. It leaves the others as they are.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DGResultado;
        protected System.Web.UI.WebControls.DataGrid DGResultado2;
        protected System.Web.UI.WebControls.DataGrid DGResultado3;
        protected System.Web.UI.WebControls.Button Button1;
        /// <summary>
        /// Each AdvWebGrid is fed the same DefaultView as its DataGrid, with RowCount set to the
        /// row count before BuildColumns. The LlenaDataSet methods read cells back out of these
        /// grids by column and row index. The export therefore depends on the query's columns
        /// staying in the order BuildColumns laid them out.
        /// </summary>
        protected TMSWebControls.AdvWebGrid GrBikesInTransitToUSWarehouse;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DataGrid DGResultado4;
        protected TMSWebControls.AdvWebGrid GrBikesInUSWarehouse;
        protected TMSWebControls.AdvWebGrid GrRequestedBikesInProcess;
        protected TMSWebControls.AdvWebGrid GrBikesInTransitToDealers;
        protected System.Web.UI.WebControls.DataGrid DGResultado5;
        protected TMSWebControls.AdvWebGrid GrBikesDeiveredToDealers;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.LinkButton LinkButton4;
        protected System.Web.UI.WebControls.LinkButton LinkButton5;
        protected System.Web.UI.WebControls.LinkButton LinkButton6;
        protected System.Web.UI.WebControls.LinkButton LinkButton7;
        protected System.Web.UI.WebControls.LinkButton LinkButton8;
        protected System.Web.UI.WebControls.LinkButton LinkButton9;
        protected System.Web.UI.WebControls.LinkButton LinkButton10;
        protected System.Web.UI.WebControls.LinkButton LinkButton11;
        protected System.Web.UI.WebControls.LinkButton LinkButton12;
        protected System.Web.UI.WebControls.LinkButton LinkButton13;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        /// <summary>
        /// The navigation links. ValidaSesion sets Enabled on all of them except lnSwap, according
        /// to the user profile. Every click handler attached to them in InitializeComponent
        /// transfers to WebForm1PAM.aspx.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        /// <summary>
        /// lblUser receives the trimmed session user name in ValidaSesion. Both labels are made
        /// visible only when a user key is present in session.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        protected System.Web.UI.WebControls.DataGrid DGResultado6;
        protected TMSWebControls.AdvWebGrid GrSoldBikes;
        protected System.Web.UI.WebControls.DataGrid DGResultado7;
        protected System.Web.UI.WebControls.DataGrid DGResultado8;
        protected System.Web.UI.WebControls.DataGrid DGResultado9;
        protected System.Web.UI.WebControls.DataGrid DGResultado10;
        protected System.Web.UI.WebControls.DataGrid DGResultado11;
        protected System.Web.UI.WebControls.DataGrid DGResultado12;
        protected System.Web.UI.WebControls.DataGrid DGResultado13;
        protected System.Web.UI.WebControls.DataGrid DGResultado14;
        protected TMSWebControls.AdvWebGrid GrPamInTransitToWarehouse;
        protected TMSWebControls.AdvWebGrid GrPamInUSWarehouse;
        /// <summary>
        /// Label11 shows Session["Titulo"] in upper case and is set once, on the first request.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DataGrid DGResultado15;
        protected System.Web.UI.WebControls.DataGrid DGResultado16;
        protected System.Web.UI.WebControls.DataGrid DGResultado17;
        protected System.Web.UI.WebControls.DataGrid DGResultado18;
        protected System.Web.UI.WebControls.DataGrid DGResultado19;
        protected TMSWebControls.AdvWebGrid GrPamInTransitToWarehouseG;
        protected System.Web.UI.WebControls.DataGrid DGDiscrepancias;
        /// <summary>
        /// lbDiscrepancies gets its heading text and its visibility only in the "Shipment Status"
        /// branch of ObtieneResultado.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbDiscrepancies;
        /// <summary>
        /// DGShipmentStatus shows the main query result for the "Shipment Status" title. The three
        /// DGDiferencias grids show the extra quantity queries that run in that same branch.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DGShipmentStatus;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias1;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias2;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias3;
        /// <summary>
        /// Label1, Label6 and Label7 are made visible together with the DGDiferencias grids. Their
        /// text is not set anywhere in code.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.DataGrid DGResultado20;
        protected TMSWebControls.AdvWebGrid GrPamInUSWarehouseG;
        protected TMSWebControls.AdvWebGrid GrPAMInspectedInUSWarehouseG;
        protected TMSWebControls.AdvWebGrid GrPAMInspectedInUSWarehouse;
        protected TMSWebControls.AdvWebGrid GrSplitPAMInUSWarehouseG;
        protected TMSWebControls.AdvWebGrid GrSplitPAMInUSWarehouse;
        protected TMSWebControls.AdvWebGrid GrPAMInTransitToDealer;
        protected TMSWebControls.AdvWebGrid GrPAMInTransitToDealerG;
        protected TMSWebControls.AdvWebGrid GrPAMDeliveredToDealerG;
        protected TMSWebControls.AdvWebGrid GrPAMDeliveredToDealer;
        protected TMSWebControls.AdvWebGrid GrPAMReturnedToACEG;
        protected TMSWebControls.AdvWebGrid GrPAMReturnedToACE;
        protected System.Web.UI.WebControls.DataGrid DGResultado21;
        /// <summary>
        /// Wired to DGResultado's PageIndexChanged, despite the name. The new page index must be
        /// stored before the data is fetched again, because the DataBind inside ObtieneResultado
        /// renders the rows of whatever CurrentPageIndex holds at that moment.
        /// </summary>
        private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado.CurrentPageIndex = e.NewPageIndex;
            // Fetches again with SelStr rather than Sentencia, so a sort chosen earlier survives
            // paging. Page_Load resets SelStr only on a first request.
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Flips the sort direction kept in session and runs the base query again with the clicked
        /// column appended. Session["SortDir"] must hold " ASC" or " DESC"; any other value is
        /// appended unchanged and never flips. One SortDir is shared by all grids and all sort
        /// handlers, so a sort on one grid continues the alternation left by another instead of
        /// starting fresh.
        /// </summary>
        private void DGResultado_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Rejects a sort expression that no column of the grid that raised the event declares,
            // so only expressions from the grid's own column definitions are added to the SQL
            // text. An empty expression also stops here.
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            // The stored values carry a leading space, so they can be joined straight onto the
            // column name.
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            // Example: Sentencia is "SELECT ... ORDER BY", SortExpression is "VIN" and SortDir is
            // " ASC" before the click. The direction flips to " DESC", and SelMod becomes "SELECT
            // ... ORDER BY VIN  DESC", with two spaces: one from the separator and one from the
            // stored value. Sentencia must end where a column name can follow. SelMod is always
            // built from Sentencia, so a second sort replaces the first rather than adding to it.
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            // Session.Add replaces any earlier SelStr. The paging handlers then reuse this sorted
            // query for later pages.
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Opens the bike detail page for the row whose VIN link was clicked. Paging and sort
        /// clicks also raise ItemCommand, with other command names, and pass through here without
        /// effect.
        /// </summary>
        private void DGResultado_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;
              
        
                // Cell 10 must hold the serial in DGResultado's column layout. Other grids use 11
                // or 12, so a column added or removed in the markup shifts these indexes.
                SSerie = e.Item.Cells[10].Text;
                // A grid cell with no value usually renders as "&nbsp;", which passes this test
                // and is sent on as the Serie.
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    // With preserveForm set to true, Server.Transfer keeps the posted form values
                    // available to DetalleBike.aspx. It also stops this page from running, so
                    // nothing after the call executes.
                    Server.Transfer("DetalleBike.aspx",true);
                    
                }
            }
        }

        private void DGResultado_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// The same VIN drill-down as DGResultado's, except that DGResultado2 keeps the serial in
        /// cell 12.
        /// </summary>
        private void DGResultado2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// DGResultado3's VIN drill-down, which reads the serial from cell 12.
        /// </summary>
        private void DGResultado3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// Reads the serial from cell 11, the same cell that DGResultado4_ItemCommand1 reads.
        /// InitializeComponent attaches DGResultado4_ItemCommand1 to DGResultado4.
        /// </summary>
        private void DGResultado4_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// Moves DGResultado2 to the requested page and fetches again with the current SelStr. The
        /// whole page is rebound, not only this grid.
        /// </summary>
        private void DGResultado2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado2.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Paging for DGResultado3, in the same order: the index is set first, then the data is
        /// fetched and bound.
        /// </summary>
        private void DGResultado3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado3.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// The same paging steps as DGResultado4_PageIndexChanged1, which is the handler
        /// InitializeComponent attaches for DGResultado4.
        /// </summary>
        private void DGResultado4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado4.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Sort for DGResultado2. It toggles the shared SortDir and runs Sentencia again with the
        /// clicked expression, exactly as DGResultado_SortCommand does.
        /// </summary>
        private void DGResultado2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
        if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado3, with the same steps as the DGResultado2 handler above it.
        /// </summary>
        private void DGResultado3_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Appends the sort expression with no direction and leaves SortDir untouched, so the
        /// database's default ascending order applies. Example: the expression "Model" gives
        /// "&lt;Sentencia&gt; Model".
        /// </summary>
        private void DGResultado4_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Returns to WebForm1PAM.aspx, the same target used by every navigation handler in this
        /// class.
        /// </summary>
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            
        }

        private void DGResultado4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
      
        }

        /// <summary>
        /// Button2 and ImageButton1 both start the same export. What gets exported depends only on
        /// session values, not on which control was clicked.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            ExportaGridAExcel();
        }

        /// <summary>
        /// Marks DGResultado2 rows whose day count in cell 10 is above 30 with a dark red
        /// background and light text. Other rows keep their default colours.
        /// </summary>
        private void DGResultado2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string NoDays;

            NoDays = e.Item.Cells[10].Text;
            // An empty cell renders as "&nbsp;", so both forms count as 0 before conversion.
            // StrToInt still raises on any other non-numeric text, including header and footer
            // cells if they carry text.
            if (NoDays == "" || NoDays == "&nbsp;")
                NoDays = "0";
            // Example: "31" turns the row red and "30" does not, because the test is strictly
            // greater than 30.
            if (SysUtils.StrToInt(NoDays)> (30) )
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        private void DGResultado2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// The VIN drill-down that InitializeComponent attaches to DGResultado4. The serial sits in
        /// cell 11.
        /// </summary>
        private void DGResultado4_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// DGResultado4 paging. It sets the page and then fetches with SelStr, so the current sort
        /// order is kept.
        /// </summary>
        private void DGResultado4_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado4.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// The sort handler attached to DGResultado4. Unlike DGResultado4_SortCommand, it flips
        /// SortDir and appends it after the expression.
        /// </summary>
        private void DGResultado4_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }


        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void DGResultado_DataBinding(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// VIN drill-down for DGResultado5, the grid shared by the delivered, at-store and sold
        /// titles. The serial is in cell 12.
        /// </summary>
        private void DGResultado5_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// Pages DGResultado5 and fetches again with the stored, possibly sorted, query.
        /// </summary>
        private void DGResultado5_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado5.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Sort for DGResultado5. A "Bikes Sold" page also shows DGResultado6, so both grids are
        /// rebound with the new order.
        /// </summary>
        private void DGResultado5_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        private void DGResultado5_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// DataGrid1's VIN drill-down, which reads the serial from cell 12.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// Wired to DataGrid1. DataGrid1_PageIndexChanged, by contrast, serves DGResultado.
        /// </summary>
        private void DataGrid1_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
        DataGrid1.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Sort for DataGrid1, with the same toggling steps as the other sort handlers.
        /// </summary>
        private void DataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// The image-button entry to the same Excel export that Button2 starts.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ExportaGridAExcel();
        }

        /// <summary>
        /// Every attached navigation click, from ln_Consulta through lnSwap, transfers to
        /// WebForm1PAM.aspx. Which links the user can press is decided in ValidaSesion.
        /// </summary>
        private void ln_Consulta_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void LinkButton2_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnStatus_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnReporting_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnDealers_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnShipment_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnSelling_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }
        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1PAM.aspx");
        }

        /// <summary>
        /// VIN drill-down for DGResultado6, which is shown only for "Bikes Sold". The serial is in
        /// cell 11.
        /// </summary>
        private void DGResultado6_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "VIN")
            {
                string SSerie;


                SSerie = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(SSerie))
                {
                    Session.Add("Serie", SSerie);
                    Server.Transfer("DetalleBike.aspx", true);

                }
            }
        }

        /// <summary>
        /// Pages DGResultado6. The refetch also rebinds DGResultado5, which shows the same rows.
        /// </summary>
        private void DGResultado6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado6.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Sort for DGResultado6, using the shared SortDir toggle.
        /// </summary>
        private void DGResultado6_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// Opens the part detail page for a row of DGResultado7. The part number comes from cell 10
        /// and the invoice from cell 3. pagAnterior is set to this page's file name for the page
        /// that follows. For the dealer and dealerRequest profiles the values are still written to
        /// session, but no transfer happens and this page simply renders again.
        /// </summary>
        private void DGResultado7_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                // The invoice is read and stored even when it is blank. Only an empty part number
                // stops the drill-down.
                SPartNumber = e.Item.Cells[10].Text;
                SHDMCInvoice = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    // Requires perfil_usuario in session. Any profile other than the two dealer
                    // values, including one not handled in ValidaSesion, is transferred.
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                        

                }
            }
        }

        /// <summary>
        /// DGResultado8's part drill-down: part number in cell 10, invoice in cell 3, with the same
        /// dealer-profile rule.
        /// </summary>
        private void DGResultado8_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;

                SPartNumber = e.Item.Cells[10].Text;
                SHDMCInvoice = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }


        /// <summary>
        /// DGResultado10 puts the invoice near the front: the part number comes from cell 19 and
        /// the invoice from cell 1.
        /// </summary>
        private void DGResultado10_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[19].Text;
                SHDMCInvoice = e.Item.Cells[1].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// DGResultado11 reads the part number from cell 11 and the invoice from cell 12, the
        /// reverse of most grids' order.
        /// </summary>
        private void DGResultado11_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[11].Text;
                SHDMCInvoice = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// DGResultado12 uses cell 10 for the part number and cell 11 for the invoice.
        /// </summary>
        private void DGResultado12_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[10].Text;
                SHDMCInvoice = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// DGResultado13's drill-down: part number in cell 11, invoice in cell 3.
        /// </summary>
        private void DGResultado13_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[11].Text;
                SHDMCInvoice = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// DGResultado14's drill-down: part number in cell 10, invoice in cell 3.
        /// </summary>
        private void DGResultado14_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[10].Text;
                SHDMCInvoice = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                    
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// DGResultado9 keeps the part number in cell 13 and the invoice in cell 3. Cell 14, next
        /// to the part number, holds the day count that DGResultado9_ItemDataBound tests.
        /// </summary>
        private void DGResultado9_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "PartNumber")
            {
                string SPartNumber, SHDMCInvoice;


                SPartNumber = e.Item.Cells[13].Text;
                SHDMCInvoice = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(SPartNumber))
                {
                    Session.Add("PartNumber", SPartNumber);
                    Session.Add("HDMCInvoice", SHDMCInvoice);
                    Session.Add("pagAnterior", "GridResultados.aspx");
                                        
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                                }
            }
        }

        /// <summary>
        /// Sort for DGResultado7, the detail grid for parts in transit to the warehouse.
        /// </summary>
        private void DGResultado7_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado8. DGResultado8_ItemDataBound applies its colouring again to each
        /// row bound in the new order.
        /// </summary>
        private void DGResultado8_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        private void DGResultado7_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

        }

        /// <summary>
        /// Highlights DGResultado8 rows whose day count in cell 11 is above 3. Example: "4" marks
        /// the row, while "3" and an empty cell do not.
        /// </summary>
        private void DGResultado8_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string DiasWH;
            DiasWH = e.Item.Cells[11].Text;
            if (DiasWH == "" || DiasWH == "&nbsp;")
                DiasWH = "0";
            if (SysUtils.StrToInt(DiasWH) > (3))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado9. Its rows are coloured again during binding by
        /// DGResultado9_ItemDataBound.
        /// </summary>
        private void DGResultado9_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());

        }

        /// <summary>
        /// The same threshold of 3 for DGResultado9, read from cell 14.
        /// </summary>
        private void DGResultado9_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string DiasWH;
            DiasWH = e.Item.Cells[14].Text;
            if (DiasWH == "" || DiasWH == "&nbsp;")
                DiasWH = "0";
            if (SysUtils.StrToInt(DiasWH) > (3))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado13, the detail grid for returned parts.
        /// </summary>
        private void DGResultado13_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        private void DGResultado17_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Sort for DGResultado15, the grid ObtieneResultado fills when TipoReporte is "0" for
        /// parts in transit to the warehouse.
        /// </summary>
        private void DGResultado15_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado16, the "0" variant of "PAM in US Warehouse".
        /// </summary>
        private void DGResultado16_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// DGResultado16 takes its day count from cell 6 and uses the threshold of 3. Example: "5"
        /// turns the row red.
        /// </summary>
        private void DGResultado16_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string DiasWH;
            DiasWH = e.Item.Cells[6].Text;
            if (DiasWH == "" || DiasWH == "&nbsp;")
                DiasWH = "0";
            if (SysUtils.StrToInt(DiasWH) > (3))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado17, the "0" variant of the inspected report.
        /// </summary>
        private void DGResultado17_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// DGResultado17 reads its day count from cell 7 and uses the same threshold of 3.
        /// </summary>
        private void DGResultado17_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string DiasWH;
            DiasWH = e.Item.Cells[7].Text;
            if (DiasWH == "" || DiasWH == "&nbsp;")
                DiasWH = "0";
            if (SysUtils.StrToInt(DiasWH) > (3))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }

        }

        /// <summary>
        /// Sort for DGResultado18, the "0" grid for both split titles.
        /// </summary>
        private void DGResultado18_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado10, the detail grid for both split titles.
        /// </summary>
        private void DGResultado10_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado19, the "0" grid for parts in transit to dealers.
        /// </summary>
        private void DGResultado19_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado12. The new order is coloured again by DGResultado12_ItemDataBound.
        /// </summary>
        private void DGResultado12_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado20, the "0" grid for the returned-parts report.
        /// </summary>
        private void DGResultado20_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado11, the detail grid for parts in transit to dealers.
        /// </summary>
        private void DGResultado11_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado21, the "0" grid for parts delivered to dealers.
        /// </summary>
        private void DGResultado21_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (!EsOrdenDeColumna(source, e.SortExpression))
                return;
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else if (Session["SortDir"].ToString() == " DESC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " ASC");
            }
            string SelMod = Session["Sentencia"].ToString() + " " + e.SortExpression.ToString() + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", SelMod);
            ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
        }

        /// <summary>
        /// Colours DGResultado12 rows by comparing cells 5 and 6 as numbers, then marks rows that
        /// have a positive value in cell 12. Later rules overwrite earlier ones: the yellow
        /// background replaces red or green, while the light text set by those rules stays.
        /// </summary>
        private void DGResultado12_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string FechaInsp, FechaLlegada, DDPP;

            FechaInsp = e.Item.Cells[5].Text;
            FechaLlegada = e.Item.Cells[6].Text;
            DDPP = e.Item.Cells[12].Text;
            if (DDPP == "" || DDPP == "&nbsp;")
                DDPP = "0";

            if (FechaInsp == "" || FechaInsp == "&nbsp;")
                FechaInsp = "0";
            if (FechaLlegada == "" || FechaLlegada == "&nbsp;")
                FechaLlegada = "0";
            // StrToFloat parses with the server's number format, so both cells must render as
            // plain numbers. Example: 12 against 10 gives red, and 8 against 10 gives green. Equal
            // values leave the row's default colours.
            if (SysUtils.StrToFloat(FechaInsp) > SysUtils.StrToFloat(FechaLlegada))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
            if (SysUtils.StrToFloat(FechaInsp) < SysUtils.StrToFloat(FechaLlegada))
            {
                e.Item.BackColor = System.Drawing.Color.Green;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
            // Example: a value of "2" in cell 12, on a row already red, sets a yellow background
            // and keeps the WhiteSmoke text from the earlier rule. A value of "0" changes nothing.
            if (SysUtils.StrToInt(DDPP) > 0)
            {
                e.Item.BackColor = System.Drawing.Color.Yellow;

            }

        }

        /// <summary>
        /// DGResultado21, the "0" variant of "PAM delivered to dealer", applies only the yellow
        /// rule, read from cell 5.
        /// </summary>
        private void DGResultado21_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string DDPP;
       
            DDPP = e.Item.Cells[5].Text;
            if (DDPP == "" || DDPP == "&nbsp;")
                DDPP = "0";
            if (SysUtils.StrToInt(DDPP) > 0)
            {
                e.Item.BackColor = System.Drawing.Color.Yellow;

            }
        }

        private void DGResultado19_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

        }

        /// <summary>
        /// Builds the page only on the first request. On postbacks the grids keep their contents
        /// from view state until a paging or sort handler fetches the data again.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // When no user key is in session, ValidaSesion transfers to WebForm1PAM.aspx,
                // which ends this request before the query runs.
                ValidaSesion();
                // SelStr is reset to the unsorted base query, so coming back to this page forgets
                // an earlier sort. SortDir keeps its last value.
                string SelMod = Session["Sentencia"].ToString();
                Session.Add("SelStr", SelMod);
                // Runs the reset query straight away, so the first render already shows the rows
                // for the chosen title.
                ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
                string xx = Session["Titulo"].ToString();
                // Upper-cases the title only for display. The comparisons elsewhere use Titulo in
                // its original case, for example "PAM in US Warehouse".
                Label11.Text = xx != null ? xx.ToUpper() : "";
            }
        }

        /// <summary>
        /// Copies GrSoldBikes, row by row, into a "BikesSold" table with twelve string columns.
        /// RowCount bounds the loop, so an empty result yields a table with columns and no rows.
        /// </summary>
        internal void LlenaDataSetBikesSold(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("BikesSold");
            if (Session["Titulo"].ToString() == "Bikes Sold")
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateReceivedByDealer", typeof(string));
                BindImageData.Columns.Add("DateSoldByDealer", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            
            }

            // Reads grid columns 3 to 14 into the twelve columns in the order they are declared.
            // Indexes 0 to 2 are never read.
            for (i = 0; i <= GrSoldBikes.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["Color"] = this.GrSoldBikes[3, i];
                    DataRow["CustomsReleaseDate"] = this.GrSoldBikes[4, i];
                    DataRow["DateReceivedByDealer"] = this.GrSoldBikes[5, i];
                    DataRow["DateSoldByDealer"] = this.GrSoldBikes[6, i];
                    DataRow["Family"] = this.GrSoldBikes[7, i];
                    DataRow["FO"] = this.GrSoldBikes[8, i];
                    DataRow["Model"] = this.GrSoldBikes[9, i];
                    DataRow["OrderingDealer"] = this.GrSoldBikes[10, i];
                    DataRow["SecuritySystem"] = this.GrSoldBikes[11, i];
                    DataRow["VIN"] = this.GrSoldBikes[12, i];
                    DataRow["Wheel"] = this.GrSoldBikes[13, i];
                    DataRow["Year"] = this.GrSoldBikes[14, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        }



        /// <summary>
        /// Runs one query and shows its result. AConexion is a connection string and AReporte is
        /// the complete SQL text. The result goes into table "Bext" of a new DataSet on each call,
        /// and Session["Titulo"] chooses which DataGrid and AdvWebGrid receive it. More than one
        /// title test can match. "Shipment Status" runs three more queries on the same connection.
        /// The method ends by binding the whole page.
        /// </summary>
        internal void ObtieneResultado(string AConexion, string AReporte)
        {
            SqlConnection xx = new SqlConnection(AConexion);
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(AReporte, xx);
            DataSet ds = new DataSet();
            System.Data.DataTable Tabla;
            // CommandTimeout is in seconds, so 64000 lets a query run for close to eighteen hours
            // before ADO.NET stops waiting.
            da.SelectCommand.CommandTimeout = 64000;
            // Fill opens the connection if it is closed and closes it again afterwards, so no
            // explicit Open is needed. Each later Fill on xx behaves the same way.
            da.Fill(ds, "Bext");
            Tabla = ds.Tables["Bext"];

            // The title tests are separate ifs, not else-ifs, so every matching branch runs.
            // Titles are compared with case: "PAM in US Warehouse" matches, but "PAM In US
            // Warehouse" would not.
            if ((Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse"))
            {
                DGResultado.Visible = true;
                DGResultado.DataSource = Tabla.DefaultView;
                // RowCount is set before DataSource and BuildColumns. The LlenaDataSet loops later
                // use this RowCount as their upper bound.
                GrBikesInTransitToUSWarehouse.RowCount = Tabla.Rows.Count;
                GrBikesInTransitToUSWarehouse.DataSource = Tabla.DefaultView;
                GrBikesInTransitToUSWarehouse.BuildColumns();
            }
            if ((Session["Titulo"].ToString() == "Bikes In US Warehouse"))
            {
                DGResultado2.Visible = true;
                DGResultado2.DataSource = Tabla.DefaultView;
                GrBikesInUSWarehouse.RowCount = Tabla.Rows.Count;
                GrBikesInUSWarehouse.DataSource = Tabla.DefaultView;
                GrBikesInUSWarehouse.BuildColumns();
            }
            if ((Session["Titulo"].ToString() == "Requested Bikes In Process"))
            {
                DGResultado3.Visible = true;
                DGResultado3.DataSource = Tabla.DefaultView;
                GrRequestedBikesInProcess.RowCount = Tabla.Rows.Count;
                GrRequestedBikesInProcess.DataSource = Tabla.DefaultView;
                GrRequestedBikesInProcess.BuildColumns();
            }
            if ((Session["Titulo"].ToString() == "Bikes In Transit To Dealers"))
            {
                DGResultado4.Visible = true;
                DGResultado4.DataSource = Tabla.DefaultView;
                GrBikesInTransitToDealers.RowCount = Tabla.Rows.Count;
                GrBikesInTransitToDealers.DataSource = Tabla.DefaultView;
                GrBikesInTransitToDealers.BuildColumns();
            }

            // Three titles share DGResultado5 and GrBikesDeiveredToDealers. For the same reason,
            // LlenaDataSetBikesDeliveredToDealer accepts all three titles.
            if ((Session["Titulo"].ToString() == "Bikes Delivered To Dealer") || (Session["Titulo"].ToString() == "Bikes At Store") || (Session["Titulo"].ToString() == "Bikes Sold"))
            {
                DGResultado5.Visible = true;
                DGResultado5.DataSource = Tabla.DefaultView;
                GrBikesDeiveredToDealers.RowCount = Tabla.Rows.Count;
                GrBikesDeiveredToDealers.DataSource = Tabla.DefaultView;
                GrBikesDeiveredToDealers.BuildColumns();
            }

            // For "Bikes Sold" this branch runs in addition to the one above. DGResultado5 and
            // DGResultado6 then show the same rows, and both AdvWebGrids are filled.
            if ((Session["Titulo"].ToString() == "Bikes Sold"))
            {
                DGResultado6.Visible = true;
                DGResultado6.DataSource = Tabla.DefaultView;
                GrSoldBikes.RowCount = Tabla.Rows.Count;
                GrSoldBikes.DataSource = Tabla.DefaultView;
                GrSoldBikes.BuildColumns();
            }

            if ((Session["Titulo"].ToString() == "PAM in transit to Warehouse"))
            {
                // A TipoReporte of "0" selects the G grids: DGResultado15 to 21 and the
                // AdvWebGrids whose names end in G. Any other value, "1" for instance, selects the
                // detail grids DGResultado7 to 13. The export reads a different key, TipReporte,
                // with the values "D" and "G". The export only finds rows if TipReporte points at
                // the grid pair filled here.
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado15.Visible = true;
                    DGResultado15.DataSource = Tabla.DefaultView;
                    GrPamInTransitToWarehouseG.RowCount = Tabla.Rows.Count;
                    GrPamInTransitToWarehouseG.DataSource = Tabla.DefaultView;
                    GrPamInTransitToWarehouseG.BuildColumns();
                }
                else
                {
                    DGResultado7.Visible = true;
                    DGResultado7.DataSource = Tabla.DefaultView;
                    GrPamInTransitToWarehouse.RowCount = Tabla.Rows.Count;
                    GrPamInTransitToWarehouse.DataSource = Tabla.DefaultView;
                    GrPamInTransitToWarehouse.BuildColumns();
                }
            }

            if ((Session["Titulo"].ToString() == "PAM in US Warehouse"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado16.Visible = true;
                    DGResultado16.DataSource = Tabla.DefaultView;
                    GrPamInUSWarehouseG.RowCount = Tabla.Rows.Count;
                    GrPamInUSWarehouseG.DataSource = Tabla.DefaultView;
                    GrPamInUSWarehouseG.BuildColumns();
                }
                else
                {
                    DGResultado8.Visible = true;
                    DGResultado8.DataSource = Tabla.DefaultView;
                    GrPamInUSWarehouse.RowCount = Tabla.Rows.Count;
                    GrPamInUSWarehouse.DataSource = Tabla.DefaultView;
                    GrPamInUSWarehouse.BuildColumns();
                }
            }
            if ((Session["Titulo"].ToString() == "PAM Inspected in US Warehouse"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado17.Visible = true;
                    DGResultado17.DataSource = Tabla.DefaultView;
                    GrPAMInspectedInUSWarehouseG.RowCount = Tabla.Rows.Count;
                    GrPAMInspectedInUSWarehouseG.DataSource = Tabla.DefaultView;
                    GrPAMInspectedInUSWarehouseG.BuildColumns();
                }
                else
                {
                    DGResultado9.Visible = true;
                    DGResultado9.DataSource = Tabla.DefaultView;
                    GrPAMInspectedInUSWarehouse.RowCount = Tabla.Rows.Count;
                    GrPAMInspectedInUSWarehouse.DataSource = Tabla.DefaultView;
                    GrPAMInspectedInUSWarehouse.BuildColumns();
                }
            }
            // Both split titles use the same grids here, and the same templates in the export.
            if ((Session["Titulo"].ToString() == "Split PAM in US Warehouse") || (Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado18.Visible = true;
                    DGResultado18.DataSource = Tabla.DefaultView;
                    GrSplitPAMInUSWarehouseG.RowCount = Tabla.Rows.Count;
                    GrSplitPAMInUSWarehouseG.DataSource = Tabla.DefaultView;
                    GrSplitPAMInUSWarehouseG.BuildColumns();
                }
                else
                {
                    DGResultado10.Visible = true;
                    DGResultado10.DataSource = Tabla.DefaultView;
                    GrSplitPAMInUSWarehouse.RowCount = Tabla.Rows.Count;
                    GrSplitPAMInUSWarehouse.DataSource = Tabla.DefaultView;
                    GrSplitPAMInUSWarehouse.BuildColumns();
                }
            }
            if ((Session["Titulo"].ToString() == "PAM in transit to dealer"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado19.Visible = true;
                    DGResultado19.DataSource = Tabla.DefaultView;
                    GrPAMInTransitToDealerG.RowCount = Tabla.Rows.Count;
                    GrPAMInTransitToDealerG.DataSource = Tabla.DefaultView;
                    GrPAMInTransitToDealerG.BuildColumns();
                }
                else
                {
                    DGResultado11.Visible = true;
                    DGResultado11.DataSource = Tabla.DefaultView;
                    GrPAMInTransitToDealer.RowCount = Tabla.Rows.Count;
                    GrPAMInTransitToDealer.DataSource = Tabla.DefaultView;
                    GrPAMInTransitToDealer.BuildColumns();
                }
            }
            if ((Session["Titulo"].ToString() == "PAM delivered to dealer"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado21.Visible = true;
                    DGResultado21.DataSource = Tabla.DefaultView;
                    GrPAMDeliveredToDealerG.RowCount = Tabla.Rows.Count;
                    GrPAMDeliveredToDealerG.DataSource = Tabla.DefaultView;
                    GrPAMDeliveredToDealerG.BuildColumns();
                }
                else
                {
                    DGResultado12.Visible = true;
                    DGResultado12.DataSource = Tabla.DefaultView;
                    GrPAMDeliveredToDealer.RowCount = Tabla.Rows.Count;
                    GrPAMDeliveredToDealer.DataSource = Tabla.DefaultView;
                    GrPAMDeliveredToDealer.BuildColumns();
                }
            }
            if ((Session["Titulo"].ToString() == "PAM returned to ACE"))
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado20.Visible = true;
                    DGResultado20.DataSource = Tabla.DefaultView;
                    GrPAMReturnedToACEG.RowCount = Tabla.Rows.Count;
                    GrPAMReturnedToACEG.DataSource = Tabla.DefaultView;
                    GrPAMReturnedToACEG.BuildColumns();
                }
                else
                {
                    DGResultado13.Visible = true;
                    DGResultado13.DataSource = Tabla.DefaultView;
                    GrPAMReturnedToACE.RowCount = Tabla.Rows.Count;
                    GrPAMReturnedToACE.DataSource = Tabla.DefaultView;
                    GrPAMReturnedToACE.BuildColumns();
                }
            }
            // Binds the main result to DGShipmentStatus, then fills three DGDiferencias grids from
            // fixed queries that do not use AReporte.
            if ((Session["Titulo"].ToString() == "Shipment Status"))
            {
                DGShipmentStatus.Visible = true;
                DGShipmentStatus.DataSource = Tabla.DefaultView;

                string Query;
                SqlDataAdapter da1;
                SqlDataAdapter da2;
                SqlDataAdapter da3;
                
                
                DataSet ds1;
                DataSet ds2;
                DataSet ds3;                
                
                System.Data.DataTable Tabla1;
                System.Data.DataTable Tabla2;
                System.Data.DataTable Tabla3;

                // Lists scanned entries whose ASN detail quantity differs from the scanned
                // quantity; the join condition excludes pairs where the two are equal. OS labels
                // the difference ASN quantity minus scanned quantity. Example: 10 expected and 7
                // scanned gives 3, "Shortage"; 10 and 12 gives -2, "Overage". DISTINCT drops rows
                // repeated by the joins.
                Query = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber," +
       " p.claveproducto PartNumber, es.cantidadScanner Quantity," +
       " OS = CASE " +
       " WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END " +
       " FROM ASN a " +
       " INNER JOIN ASNDetalle ad " +
       " ON a.añoasn = ad.añoasn " +
       " AND a.folioasn = ad.folioasn " +
       " INNER JOIN producto p " +
       " ON p.producto = ad.producto " +
       " INNER JOIN EntradaScannerPAM es " +
       " ON es.NoFactura = a.NumeroDocumento " +
       " AND es.producto = ad.producto " +
       " AND ad.cantidad <> es.cantidadScanner";

                // Each extra query gets its own adapter and DataSet, so the table name "Bext" is
                // reused without clashing with the main result.
                da1 = new System.Data.SqlClient.SqlDataAdapter(Query, xx);
                ds1 = new DataSet();
                da1.Fill(ds1, "Bext");
                Tabla1 = ds1.Tables["Bext"];
                
                // The heading text is set here in code, and only for this title.
                lbDiscrepancies.Text = "Differences in Quantities";
                lbDiscrepancies.Visible = true;

                DGDiferencias1.Visible = true;
                DGDiferencias1.DataSource = Tabla1.DefaultView;

                string Query2;

                // Joins the same tables but keeps the rows whose ASN detail quantity is above
                // 5000, whether or not that quantity matches the scanned one. When the quantities
                // are equal, the CASE has no ELSE branch, so OS comes back NULL and shows as an
                // empty cell.
                Query2 =
                @"SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber,
       p.claveproducto PartNumber, es.cantidadScanner Quantity,
       OS = CASE
       WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END
       FROM ASN a
       INNER JOIN ASNDetalle ad
       ON a.añoasn = ad.añoasn
       AND a.folioasn = ad.folioasn
       INNER JOIN producto p
       ON p.producto = ad.producto
       INNER JOIN EntradaScannerPAM es
       ON es.NoFactura = a.NumeroDocumento
       AND es.producto = ad.producto
       AND ad.cantidad > 5000";
                da2 =  new System.Data.SqlClient.SqlDataAdapter(Query2, xx);
                ds2 = new DataSet();
                da2.Fill(ds2, "Bext");
                Tabla2 = ds2.Tables["Bext"];

                DGDiferencias2.Visible = true;
                DGDiferencias2.DataSource = Tabla2.DefaultView;


                // Uses the same joins and the over-5000 quantity filter. Its result is bound to
                // DGDiferencias3.
                string Query3 = 
                @"SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber,
       p.claveproducto PartNumber, es.cantidadScanner Quantity,
       OS = CASE
       WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END
       FROM ASN a
       INNER JOIN ASNDetalle ad
       ON a.añoasn = ad.añoasn
       AND a.folioasn = ad.folioasn
       INNER JOIN producto p
       ON p.producto = ad.producto
       INNER JOIN EntradaScannerPAM es
       ON es.NoFactura = a.NumeroDocumento
       AND es.producto = ad.producto
       AND ad.cantidad >5000";
                da3 =  new System.Data.SqlClient.SqlDataAdapter(Query3, xx);
                ds3 = new DataSet();
                da3.Fill(ds3, "Bext");
                Tabla3 = ds3.Tables["Bext"];

                DGDiferencias3.Visible = true;
                DGDiferencias3.DataSource = Tabla3.DefaultView;

                Label1.Visible = true;
                Label6.Visible = true;
                Label7.Visible = true;

            }

            // Binds every control on the page, so every grid that was given a DataSource above
            // renders its rows. DataGrid paging uses each grid's CurrentPageIndex as it stands at
            // this point. A handler that changes the page index must therefore do so before it
            // calls this method.
            this.DataBind();
            // Each Fill left the connection closed. Close is allowed on a closed connection and
            // then has no effect.
            xx.Close();
        }

        /// <summary>
        /// Exports the current report as an Excel download. The title and TipReporte pick one
        /// LlenaDataSet method, which copies the filled AdvWebGrid into a DataTable in ds, and one
        /// template path. FlexCel then expands the template with ds in memory, and the bytes are
        /// written as the response. The rows come from the AdvWebGrid rather than the database, so
        /// the grid must already hold the rows shown by ObtieneResultado for the same title.
        /// </summary>
        internal void ExportaGridAExcel()
        {
            DataSet ds;

            MemoryStream dest;

             FlexCelReport FlexCelReport1;

            FileStream src;
            byte[] result;
            string Plantilla;
            string TipReporte;

            // TipReporte is a different key from the TipoReporte that ObtieneResultado reads. Only
            // "D" and "G" select a parts export; any other value leaves the parts titles without a
            // template.
            TipReporte = Session["TipReporte"].ToString();
            // Plantilla stays empty when no title branch matches, for example a dealer profile on
            // "Bikes In US Warehouse". The export then ends without opening a template.
            Plantilla = "";
            // A new report object and a new DataSet are created for each export, so nothing
            // carries over between downloads.
            FlexCelReport1 = new FlexCelReport();
            ds = new DataSet();

            // Each branch fills a table whose name the matching template must use, because FlexCel
            // finds the data by table name, not by the method that filled it.
            if ((Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse"))
            {

                LlenaDataSetBikesInTransitToUSWarehouse(ds);
                Plantilla = "C:/plantillasHDwebserver/BikesInTransitToUSWarehouseLorena.xls";
            }
            if ((Session["Titulo"].ToString() == "Bikes In US Warehouse") && (Session["perfil_usuario"].ToString() != "dealer") && (Session["perfil_usuario"].ToString() != "dealerRequest"))
            {

                LlenaDataSetBikesInUSWarehouse(ds);
                Plantilla = "C:/plantillasHDwebserver/BikesInUSWarehouseLorena.xls";
            }
            if ((Session["Titulo"].ToString() == "Requested Bikes In Process"))
            {

                LlenaDataSetRequestedBikesInProcess(ds);
                Plantilla = "C:/plantillasHDwebserver/RequestedBikesInProcessLorena.xls";

            }
            if ((Session["Titulo"].ToString() == "Bikes In Transit To Dealers"))
            {
            
                LlenaDataSetBikesInTransitToDealers(ds);
                Plantilla = "C:/plantillasHDwebserver/BikesInTransitToDealersLorena.xls";
            }
            // All three titles share one template, just as they share one grid pair in
            // ObtieneResultado.
            if ((Session["Titulo"].ToString() == "Bikes Delivered To Dealer") || (Session["Titulo"].ToString() == "Bikes At Store") || (Session["Titulo"].ToString() == "Bikes Sold"))
            {
            
                LlenaDataSetBikesDeliveredToDealer(ds);
                Plantilla = "C:/plantillasHDwebserver/BikesDeliveredToDealerLorena3.xls";
            }

            if ((Session["Titulo"].ToString() == "PAM in transit to Warehouse"))
            {
                // "D" selects the detail export, read from GrPamInTransitToWarehouse. "G" selects
                // the export read from GrPamInTransitToWarehouseG, which ObtieneResultado fills
                // when TipoReporte is "0".
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInTransitToWarehouse(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouse.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMInTransitToWarehouseG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouseG.xls";
                }

            }

            if ((Session["Titulo"].ToString() == "PAM in US Warehouse"))
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInUSWarehouse(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInUSWarehouse.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMInUSWarehouseG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInUSWarehouseG.xls";
                }
            }
            if ((Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")) 
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInspectedUSWarehouse(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouse.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMInspectedUSWarehouseG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouseG.xls";
                }
            }
            if ((Session["Titulo"].ToString() == "Split PAM in US Warehouse") || (Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010"))
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetSplitPAMInUSWarehouse(ds);
                    Plantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouse.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetSplitPAMInUSWarehouseG(ds);
                    Plantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouseG.xls";
                }
            }
            if ((Session["Titulo"].ToString() == "PAM in transit to dealer")) //PAM in Transit to Dealer
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInTransitToDealer(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInTransitToDealer.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMInTransitToDealerG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMInTransitToDealerG.xls";
                }
            }
            if ((Session["Titulo"].ToString() == "PAM delivered to dealer"))
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMDeliveredToDealer(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealer.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMDeliveredToDealerG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealerG.xls";
                }
            }
            if ((Session["Titulo"].ToString() == "PAM returned to ACE"))
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMReturnedToACE(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMReturnedToACE.xls";
                }
                else if (TipReporte == "G")
                {
                    LlenaDataSetPAMReturnedToACEG(ds);
                    Plantilla = "C:/plantillasHDwebserver/PAMReturnedToACEG.xls";
                }
            }


             // AddTable registers every table in ds with the report. It runs before the template
             // check, so it also runs when no table was filled.
             FlexCelReport1.AddTable(ds); 
             result = null;
             // With no template chosen, the method returns before anything is written to the
             // response, and the page renders as a normal postback.
             if (Plantilla == "")
                 return;
             // FileShare.ReadWrite lets the template open even while another process has it open
             // for writing.
             src = new FileStream(Plantilla, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
             dest = new MemoryStream();
             // Run reads the template from src and writes the filled workbook to dest. All of this
             // happens in memory, and no file is written on the server.
             FlexCelReport1.Run(src, dest);
             result = dest.ToArray();      
            
             // Clear discards the page output buffered so far, so the download holds only the
             // workbook bytes.
             Response.Clear();
             // The file name is fixed, so every export downloads under the same name whatever the
             // report.
             Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
             Response.ContentType = "application/excel";
             dest.Position = 0;
             Response.BinaryWrite(dest.ToArray());
             // Response.End sends the response and stops page processing, so the page's own HTML
             // is never appended to the workbook.
             Response.End();
         
            FlexCelReport1.ClearConnections();
        }

        /// <summary>
        /// Copies GrBikesInTransitToUSWarehouse into the table "BikesInTransitToUSWarehouse", with
        /// ten string columns. The title test repeats the one in ExportaGridAExcel, so the columns
        /// exist whenever the export calls this method.
        /// </summary>
        internal void LlenaDataSetBikesInTransitToUSWarehouse(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("BikesInTransitToUSWarehouse");
            if (Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse") 
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("PlannedBuildDate", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            }

            // Loops up to the RowCount set by ObtieneResultado. Zero rows leave a table that has
            // only its columns, and the template still runs.
            for (i = 0; i <= GrBikesInTransitToUSWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    // The names are paired with grid indexes 3 to 12 in alphabetical name order.
                    // If a column is added to or renamed in the query, the indexes shift and
                    // values land under the wrong header.
                    DataRow["OrderingDealer"] = this.GrBikesInTransitToUSWarehouse[7, i];
                    DataRow["Family"] = this.GrBikesInTransitToUSWarehouse[4, i];
                    DataRow["Year"] = this.GrBikesInTransitToUSWarehouse[12, i];
                    DataRow["Model"] = this.GrBikesInTransitToUSWarehouse[6, i];
                    DataRow["Color"] = this.GrBikesInTransitToUSWarehouse[3, i];
                    DataRow["VIN"] = this.GrBikesInTransitToUSWarehouse[10, i];
                    DataRow["Wheel"] = this.GrBikesInTransitToUSWarehouse[11, i];
                    DataRow["SecuritySystem"] = this.GrBikesInTransitToUSWarehouse[9, i];
                    DataRow["FO"] = this.GrBikesInTransitToUSWarehouse[5, i];
                    DataRow["PlannedBuildDate"] = this.GrBikesInTransitToUSWarehouse[8, i];
                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 


        /// <summary>
        /// Copies GrBikesInUSWarehouse into "BikesInUSWarehouse": twelve columns read from grid
        /// indexes 3 to 14, in the order the columns are declared.
        /// </summary>
        internal void LlenaDataSetBikesInUSWarehouse(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("BikesInUSWarehouse");
            if (Session["Titulo"].ToString() == "Bikes In US Warehouse")
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("DateInWarehouse", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("InvoiceNumber", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            }

            for (i = 0; i <= GrBikesInUSWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["Color"] = this.GrBikesInUSWarehouse[3, i];
                    DataRow["DateInWarehouse"] = this.GrBikesInUSWarehouse[4, i];
                    DataRow["DaysInWarehouse"] = this.GrBikesInUSWarehouse[5, i];
                    DataRow["Family"] = this.GrBikesInUSWarehouse[6, i];
                    DataRow["FO"] = this.GrBikesInUSWarehouse[7, i];
                    DataRow["InvoiceNumber"] = this.GrBikesInUSWarehouse[8, i];
                    DataRow["Model"] = this.GrBikesInUSWarehouse[9, i];
                    DataRow["OrderingDealer"] = this.GrBikesInUSWarehouse[10, i];
                    DataRow["SecuritySystem"] = this.GrBikesInUSWarehouse[11, i];
                    DataRow["VIN"] = this.GrBikesInUSWarehouse[12, i];
                    DataRow["Wheel"] = this.GrBikesInUSWarehouse[13, i];
                    DataRow["Year"] = this.GrBikesInUSWarehouse[14, i];

                    BindImageData.Rows.Add(DataRow);
                
                }
            }
        } 

        /// <summary>
        /// Fills "RequestedBikesInProcess" from GrRequestedBikesInProcess, using grid indexes 3 to
        /// 14.
        /// </summary>
        internal void LlenaDataSetRequestedBikesInProcess(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("RequestedBikesInProcess");
            if (Session["Titulo"].ToString() == "Requested Bikes In Process")
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("DateInWarehouse", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("ImportControl", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("TaggedDealer", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            }

            for (i = 0; i <= GrRequestedBikesInProcess.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["Color"] = this.GrRequestedBikesInProcess[3, i];
                    DataRow["DateInWarehouse"] = this.GrRequestedBikesInProcess[4, i];
                    // Family is read from index 6 and FO from index 5, the reverse of their order
                    // in the column list above. Keep that pairing when the query changes.
                    DataRow["Family"] = this.GrRequestedBikesInProcess[6, i];
                    DataRow["FO"] = this.GrRequestedBikesInProcess[5, i];
                    DataRow["ImportControl"] = this.GrRequestedBikesInProcess[7, i];
                    DataRow["Model"] = this.GrRequestedBikesInProcess[8, i];
                    DataRow["OrderingDealer"] = this.GrRequestedBikesInProcess[9, i];
                    DataRow["SecuritySystem"] = this.GrRequestedBikesInProcess[10, i];
                    DataRow["TaggedDealer"] = this.GrRequestedBikesInProcess[11, i];
                    DataRow["VIN"] = this.GrRequestedBikesInProcess[12, i];
                    DataRow["Wheel"] = this.GrRequestedBikesInProcess[13, i];
                    DataRow["Year"] = this.GrRequestedBikesInProcess[14, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// Fills "BikesInTransitToDealers" from GrBikesInTransitToDealers, using indexes 3 to 14.
        /// </summary>
        internal void LlenaDataSetBikesInTransitToDealers(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("BikesInTransitToDealers");
            if (Session["Titulo"].ToString() == "Bikes In Transit To Dealers")
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                BindImageData.Columns.Add("DealershipETA", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("ImportControl", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            }

            for (i = 0; i <= GrBikesInTransitToDealers.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["Color"] = this.GrBikesInTransitToDealers[3, i];
                    // As in the requested-bikes export, FO is read from index 6 and Family from
                    // index 7, swapped relative to the column list.
                    DataRow["DateShippedFromMexicanBorder"] = this.GrBikesInTransitToDealers[4, i];
                    DataRow["DealershipETA"] = this.GrBikesInTransitToDealers[5, i];
                    DataRow["Family"] = this.GrBikesInTransitToDealers[7, i];
                    DataRow["FO"] = this.GrBikesInTransitToDealers[6, i];
                    DataRow["ImportControl"] = this.GrBikesInTransitToDealers[8, i];
                    DataRow["Model"] = this.GrBikesInTransitToDealers[9, i];
                    DataRow["OrderingDealer"] = this.GrBikesInTransitToDealers[10, i];
                    DataRow["SecuritySystem"] = this.GrBikesInTransitToDealers[11, i];
                    DataRow["VIN"] = this.GrBikesInTransitToDealers[12, i];
                    DataRow["Wheel"] = this.GrBikesInTransitToDealers[13, i];
                    DataRow["Year"] = this.GrBikesInTransitToDealers[14, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// Fills "BikesDeliveredToDealer" with thirteen columns from indexes 3 to 15. It serves any
        /// of the three titles that share GrBikesDeiveredToDealers.
        /// </summary>
        internal void LlenaDataSetBikesDeliveredToDealer(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("BikesDeliveredToDealer");
            if ((Session["Titulo"].ToString() == "Bikes Delivered To Dealer") || (Session["Titulo"].ToString() == "Bikes At Store") || (Session["Titulo"].ToString() == "Bikes Sold"))
            {
                BindImageData.Columns.Add("Color", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateReceivedByDealer", typeof(string));
                BindImageData.Columns.Add("DateSoldByDealer", typeof(string));
                BindImageData.Columns.Add("Family", typeof(string));
                BindImageData.Columns.Add("FO", typeof(string));
                BindImageData.Columns.Add("Model", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("SecuritySystem", typeof(string));
                BindImageData.Columns.Add("VIN", typeof(string));
                BindImageData.Columns.Add("WarehouseWithdrawalDate", typeof(string));
                BindImageData.Columns.Add("Wheel", typeof(string));
                BindImageData.Columns.Add("Year", typeof(string));
            }
            for (i = 0; i <= GrBikesDeiveredToDealers.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["Color"] = this.GrBikesDeiveredToDealers[3, i];
                    DataRow["CustomsReleaseDate"] = this.GrBikesDeiveredToDealers[4, i];
                    DataRow["DateReceivedByDealer"] = this.GrBikesDeiveredToDealers[5, i];
                    DataRow["DateSoldByDealer"] = this.GrBikesDeiveredToDealers[6, i];
                    DataRow["Family"] = this.GrBikesDeiveredToDealers[7, i];
                    DataRow["FO"] = this.GrBikesDeiveredToDealers[8, i];
                    DataRow["Model"] = this.GrBikesDeiveredToDealers[9, i];
                    DataRow["OrderingDealer"] = this.GrBikesDeiveredToDealers[10, i];
                    DataRow["SecuritySystem"] = this.GrBikesDeiveredToDealers[11, i];
                    DataRow["VIN"] = this.GrBikesDeiveredToDealers[12, i];
                    DataRow["WarehouseWithdrawalDate"] = this.GrBikesDeiveredToDealers[13, i];
                    DataRow["Wheel"] = this.GrBikesDeiveredToDealers[14, i];
                    DataRow["Year"] = this.GrBikesDeiveredToDealers[15, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 


        /// <summary>
        /// Fills "PAMInTransitToWarehouse" from the detail grid GrPamInTransitToWarehouse. Indexes
        /// 6, 8, 10 and 11 are not read, so those grid columns do not reach the workbook.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToWarehouse(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");
            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {
                BindImageData.Columns.Add("ASNQuantity", typeof(string));
                BindImageData.Columns.Add("CountryOfOrigin", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateShipped", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("eta", typeof(string));
                BindImageData.Columns.Add("ETABorder", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
            }

            for (i = 0; i <= GrPamInTransitToWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["ASNQuantity"] = this.GrPamInTransitToWarehouse[3, i];
                    DataRow["CountryOfOrigin"] = this.GrPamInTransitToWarehouse[4, i];
                    DataRow["CustomerPONumber"] = this.GrPamInTransitToWarehouse[5, i];
                    DataRow["DateShipped"] = this.GrPamInTransitToWarehouse[7, i];
                    DataRow["Description"] = this.GrPamInTransitToWarehouse[9, i];
                    DataRow["ETABorder"] = this.GrPamInTransitToWarehouse[12, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPamInTransitToWarehouse[13, i];
                    DataRow["OrderingDealer"] = this.GrPamInTransitToWarehouse[14, i];
                    DataRow["OrderNumber"] = this.GrPamInTransitToWarehouse[15, i];
                    DataRow["PartNumber"] = this.GrPamInTransitToWarehouse[16, i];
                    DataRow["ProfitCenter"] = this.GrPamInTransitToWarehouse[17, i];
                    DataRow["SalesClass"] = this.GrPamInTransitToWarehouse[18, i];
                   
                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// The G variant reads GrPamInTransitToWarehouseG but adds its rows to a table with the
        /// same name as the detail export, "PAMInTransitToWarehouse", so the G template must use
        /// that name too. It copies indexes 3, 4 and 7 to 10.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToWarehouseG(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");
            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {
                
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateShipped", typeof(string));
                BindImageData.Columns.Add("eta", typeof(string));
                BindImageData.Columns.Add("ETABorder", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPamInTransitToWarehouseG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["CustomerPONumber"] = this.GrPamInTransitToWarehouseG[3, i];
                    DataRow["DateShipped"] = this.GrPamInTransitToWarehouseG[4, i];
                    DataRow["ETABorder"] = this.GrPamInTransitToWarehouseG[7, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPamInTransitToWarehouseG[8, i];
                    DataRow["OrderingDealer"] = this.GrPamInTransitToWarehouseG[9, i];
                    DataRow["OrderNumber"] = this.GrPamInTransitToWarehouseG[10, i];
            

                    BindImageData.Rows.Add(DataRow);
                }
            }
        }


        /// <summary>
        /// Fills "PAMInUSWarehouse" from GrPamInUSWarehouse. Indexes 9 to 12, between Description
        /// and HDMCInvoiceNumber, are skipped.
        /// </summary>
        internal void LlenaDataSetPAMInUSWarehouse(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {
                BindImageData.Columns.Add("ASNQuantity", typeof(string));
                BindImageData.Columns.Add("CountryOfOrigin", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
            }

            for (i = 0; i <= GrPamInUSWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["ASNQuantity"] = this.GrPamInUSWarehouse[3, i];
                    DataRow["CountryOfOrigin"] = this.GrPamInUSWarehouse[4, i];
                    DataRow["CustomerPONumber"] = this.GrPamInUSWarehouse[5, i];
                    DataRow["DateReceived"] = this.GrPamInUSWarehouse[6, i];
                    DataRow["DaysInWarehouse"] = this.GrPamInUSWarehouse[7, i];
                    DataRow["Description"] = this.GrPamInUSWarehouse[8, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPamInUSWarehouse[13, i];
                    DataRow["OrderingDealer"] = this.GrPamInUSWarehouse[14, i];
                    DataRow["OrderNumber"] = this.GrPamInUSWarehouse[15, i];
                    DataRow["PartNumber"] = this.GrPamInUSWarehouse[16, i];
                    DataRow["ProfitCenter"] = this.GrPamInUSWarehouse[17, i];
                    DataRow["SalesClass"] = this.GrPamInUSWarehouse[18, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The G variant of the warehouse export. It uses the same table name and reads
        /// GrPamInUSWarehouseG at indexes 3, 4, 6 and 10 to 13.
        /// </summary>
        internal void LlenaDataSetPAMInUSWarehouseG(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("ETABorder", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPamInUSWarehouseG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["CustomerPONumber"] = this.GrPamInUSWarehouseG[3, i];
                    DataRow["DateReceived"] = this.GrPamInUSWarehouseG[4, i];
                    DataRow["DaysInWarehouse"] = this.GrPamInUSWarehouseG[6, i];
                    DataRow["ETABorder"] = this.GrPamInUSWarehouseG[10, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPamInUSWarehouseG[11, i];
                    DataRow["OrderingDealer"] = this.GrPamInUSWarehouseG[12, i];
                    DataRow["OrderNumber"] = this.GrPamInUSWarehouseG[13, i];
                    

                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The inspected-in-warehouse export reuses the table name "PAMInUSWarehouse". Only one
        /// LlenaDataSet method runs per export, so the name never clashes within ds. Indexes 10 to
        /// 14 are not read.
        /// </summary>
        internal void LlenaDataSetPAMInspectedUSWarehouse(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {
                BindImageData.Columns.Add("ASNQuantity", typeof(string));
                BindImageData.Columns.Add("CountryOfOrigin", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateInspected", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("QuantityReceived", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
                BindImageData.Columns.Add("UnitOfMeasurment", typeof(string));
            }

            for (i = 0; i <= GrPAMInspectedInUSWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["ASNQuantity"] = this.GrPAMInspectedInUSWarehouse[3, i];
                    DataRow["CountryOfOrigin"] = this.GrPAMInspectedInUSWarehouse[4, i];
                    DataRow["CustomerPONumber"] = this.GrPAMInspectedInUSWarehouse[5, i];
                    DataRow["DateInspected"] = this.GrPAMInspectedInUSWarehouse[6, i];
                    DataRow["DateReceived"] = this.GrPAMInspectedInUSWarehouse[7, i];
                    DataRow["DaysInWarehouse"] = this.GrPAMInspectedInUSWarehouse[8, i];
                    DataRow["Description"] = this.GrPAMInspectedInUSWarehouse[9, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMInspectedInUSWarehouse[15, i];
                    DataRow["OrderingDealer"] = this.GrPAMInspectedInUSWarehouse[16, i];
                    DataRow["OrderNumber"] = this.GrPAMInspectedInUSWarehouse[17, i];
                    DataRow["PartNumber"] = this.GrPAMInspectedInUSWarehouse[18, i];
                    DataRow["ProfitCenter"] = this.GrPAMInspectedInUSWarehouse[19, i];
                    DataRow["QuantityReceived"] = this.GrPAMInspectedInUSWarehouse[20, i];
                    DataRow["SalesClass"] = this.GrPAMInspectedInUSWarehouse[21, i];
                    DataRow["UnitOfMeasurment"] = this.GrPAMInspectedInUSWarehouse[22, i];
                    

                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The G variant for inspected parts, reading indexes 3 to 6 and then 12 to 14.
        /// </summary>
        internal void LlenaDataSetPAMInspectedUSWarehouseG(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateInspected", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPAMInspectedInUSWarehouseG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["CustomerPONumber"] = this.GrPAMInspectedInUSWarehouseG[3, i];
                    DataRow["DateInspected"] = this.GrPAMInspectedInUSWarehouseG[4, i];
                    DataRow["DateReceived"] = this.GrPAMInspectedInUSWarehouseG[5, i];
                    DataRow["DaysInWarehouse"] = this.GrPAMInspectedInUSWarehouseG[6, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMInspectedInUSWarehouseG[12, i];
                    DataRow["OrderingDealer"] = this.GrPAMInspectedInUSWarehouseG[13, i];
                    DataRow["OrderNumber"] = this.GrPAMInspectedInUSWarehouseG[14, i];
                    
                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 


        /// <summary>
        /// The dealer-transit detail export also names its table "PAMInTransitToWarehouse". Indexes
        /// 4 and 9 are not read.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToDealer(System.Data.DataSet Data)

        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");

            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {
                BindImageData.Columns.Add("ASNQuantity", typeof(string));
                BindImageData.Columns.Add("crd", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("ds", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("ImportControlNo", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("QuantityShippedFromMexicanBorder", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
                BindImageData.Columns.Add("UnitOfMeasurement", typeof(string));
            }

            for (i = 0; i <= GrPAMInTransitToDealer.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["ASNQuantity"] = this.GrPAMInTransitToDealer[3, i];
                    DataRow["CustomerPONumber"] = this.GrPAMInTransitToDealer[5, i];
                    DataRow["CustomsReleaseDate"] = this.GrPAMInTransitToDealer[6, i];
                    DataRow["DateShippedFromMexicanBorder"] = this.GrPAMInTransitToDealer[7, i];
                    DataRow["Description"] = this.GrPAMInTransitToDealer[8, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMInTransitToDealer[10, i];
                    DataRow["ImportControlNo"] = this.GrPAMInTransitToDealer[11, i];
                    DataRow["OrderingDealer"] = this.GrPAMInTransitToDealer[12, i];
                    DataRow["OrderNumber"] = this.GrPAMInTransitToDealer[13, i];
                    DataRow["PartNumber"] = this.GrPAMInTransitToDealer[14, i];
                    DataRow["ProfitCenter"] = this.GrPAMInTransitToDealer[15, i];
                    DataRow["QuantityShippedFromMexicanBorder"] = this.GrPAMInTransitToDealer[16, i];
                    DataRow["SalesClass"] = this.GrPAMInTransitToDealer[17, i];
                    DataRow["UnitOfMeasurement"] = this.GrPAMInTransitToDealer[18, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// The G variant, reading indexes 4 to 6 and 8 to 11 from GrPAMInTransitToDealerG, again
        /// into "PAMInTransitToWarehouse".
        /// </summary>
        internal void LlenaDataSetPAMInTransitToDealerG(System.Data.DataSet Data)

        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");

            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {
                BindImageData.Columns.Add("crd", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                BindImageData.Columns.Add("ds", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("ImportControlNo", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPAMInTransitToDealerG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    
                    DataRow["CustomerPONumber"] = this.GrPAMInTransitToDealerG[4, i];
                    DataRow["CustomsReleaseDate"] = this.GrPAMInTransitToDealerG[5, i];
                    DataRow["DateShippedFromMexicanBorder"] = this.GrPAMInTransitToDealerG[6, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMInTransitToDealerG[8, i];
                    DataRow["ImportControlNo"] = this.GrPAMInTransitToDealerG[9, i];
                    DataRow["OrderingDealer"] = this.GrPAMInTransitToDealerG[10, i];
                    DataRow["OrderNumber"] = this.GrPAMInTransitToDealerG[11, i];
              
                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// The delivered-to-dealer detail export reads GrPAMDeliveredToDealer into the shared table
        /// name "PAMInTransitToWarehouse", which its template must use.
        /// </summary>
        internal void LlenaDataSetPAMDeliveredToDealer(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");

            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {
                BindImageData.Columns.Add("crd", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateReceivedByDealer", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("drd", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("QuantityReceivedAtDealer", typeof(string));
                BindImageData.Columns.Add("QuantityShippedFromMexicanBorder", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
                BindImageData.Columns.Add("UnitOfMeasurement", typeof(string));
            }

            for (i = 0; i <= GrPAMDeliveredToDealer.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    // The grid index starts at 5 and skips 9. "crd", "drd" and
                    // "QuantityShippedFromMexicanBorder"-adjacent gaps follow the query layout, so
                    // keep them aligned when the SQL changes.
                    DataRow["CustomerPONumber"] = this.GrPAMDeliveredToDealer[5, i];
                    DataRow["CustomsReleaseDate"] = this.GrPAMDeliveredToDealer[6, i];
                    DataRow["DateReceivedByDealer"] = this.GrPAMDeliveredToDealer[7, i];
                    DataRow["Description"] = this.GrPAMDeliveredToDealer[8, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMDeliveredToDealer[10, i];
                    DataRow["OrderingDealer"] = this.GrPAMDeliveredToDealer[11, i];
                    DataRow["OrderNumber"] = this.GrPAMDeliveredToDealer[12, i];
                    DataRow["PartNumber"] = this.GrPAMDeliveredToDealer[13, i];
                    DataRow["ProfitCenter"] = this.GrPAMDeliveredToDealer[14, i];
                    DataRow["QuantityReceivedAtDealer"] = this.GrPAMDeliveredToDealer[15, i];
                    DataRow["QuantityShippedFromMexicanBorder"] = this.GrPAMDeliveredToDealer[16, i];
                    DataRow["SalesClass"] = this.GrPAMDeliveredToDealer[17, i];
                    DataRow["UnitOfMeasurement"] = this.GrPAMDeliveredToDealer[18, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

         /// <summary>
         /// The G variant, reading from GrPAMDeliveredToDealerG at indexes 5 to 7, 9 and 10.
         /// </summary>
         internal void LlenaDataSetPAMDeliveredToDealerG(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInTransitToWarehouse");

            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {
                BindImageData.Columns.Add("crd", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("CustomsReleaseDate", typeof(string));
                BindImageData.Columns.Add("DateReceivedByDealer", typeof(string));
                BindImageData.Columns.Add("drd", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPAMDeliveredToDealerG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
             
                    DataRow["CustomerPONumber"] = this.GrPAMDeliveredToDealerG[5, i];
                    DataRow["CustomsReleaseDate"] = this.GrPAMDeliveredToDealerG[6, i];
                    DataRow["DateReceivedByDealer"] = this.GrPAMDeliveredToDealerG[7, i];
                    DataRow["OrderingDealer"] = this.GrPAMDeliveredToDealerG[9, i];
                    DataRow["OrderNumber"] = this.GrPAMDeliveredToDealerG[10, i];
                    
                    BindImageData.Rows.Add(DataRow);
                }
            }
        } 

        /// <summary>
        /// The split-parts detail export, shared by both split titles, with twenty-nine columns.
        /// Indexes 12, 13 and 17 are not read.
        /// </summary>
        internal void LlenaDataSetSplitPAMInUSWarehouse(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if ((Session["Titulo"].ToString() == "Split PAM in US Warehouse") || (Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010"))
            {
                BindImageData.Columns.Add("ASNQuantity", typeof(string));
                BindImageData.Columns.Add("CountryOfOrigin", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateInspected", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DateShipped", typeof(string));
                BindImageData.Columns.Add("DayReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("ETABorder", typeof(string));
                BindImageData.Columns.Add("ExtendedPrice", typeof(string));
                BindImageData.Columns.Add("FHIHTSCode", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("hts", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("QuantityReceived", typeof(string));
                BindImageData.Columns.Add("QuantitySplit", typeof(string));
                BindImageData.Columns.Add("ReasonForSplit", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
                BindImageData.Columns.Add("UnitOfMeasurment", typeof(string));
                BindImageData.Columns.Add("UnitPrice", typeof(string));
                BindImageData.Columns.Add("WeekReceived", typeof(string));
                BindImageData.Columns.Add("WeekShipped", typeof(string));
                BindImageData.Columns.Add("YearReceived", typeof(string));
                BindImageData.Columns.Add("YearShipped", typeof(string));
            }

            for (i = 0; i <= GrSplitPAMInUSWarehouse.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {
                    DataRow["ASNQuantity"] = this.GrSplitPAMInUSWarehouse[3, i];
                    DataRow["CountryOfOrigin"] = this.GrSplitPAMInUSWarehouse[4, i];
                    DataRow["CustomerPONumber"] = this.GrSplitPAMInUSWarehouse[5, i]; 
                    DataRow["DateInspected"] = this.GrSplitPAMInUSWarehouse[6, i];
                    DataRow["DateReceived"] = this.GrSplitPAMInUSWarehouse[7, i];
                    DataRow["DateShipped"] = this.GrSplitPAMInUSWarehouse[8, i];
                    DataRow["DayReceived"] = this.GrSplitPAMInUSWarehouse[9, i];
                    DataRow["DaysInWarehouse"] = this.GrSplitPAMInUSWarehouse[10, i];
                    DataRow["Description"] = this.GrSplitPAMInUSWarehouse[11, i];
                    DataRow["ETABorder"] = this.GrSplitPAMInUSWarehouse[14, i]; 
                    DataRow["ExtendedPrice"] = this.GrSplitPAMInUSWarehouse[15, i];
                    DataRow["FHIHTSCode"] = this.GrSplitPAMInUSWarehouse[16, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrSplitPAMInUSWarehouse[18, i];
                    DataRow["hts"] = this.GrSplitPAMInUSWarehouse[19, i];
                    DataRow["OrderingDealer"] = this.GrSplitPAMInUSWarehouse[20, i];
                    DataRow["OrderNumber"] = this.GrSplitPAMInUSWarehouse[21, i];
                    DataRow["PartNumber"] = this.GrSplitPAMInUSWarehouse[22, i];
                    DataRow["ProfitCenter"] = this.GrSplitPAMInUSWarehouse[23, i];
                    DataRow["QuantityReceived"] = this.GrSplitPAMInUSWarehouse[24, i];
                    DataRow["QuantitySplit"] = this.GrSplitPAMInUSWarehouse[25, i];
                    DataRow["ReasonForSplit"] = this.GrSplitPAMInUSWarehouse[26, i];
                    DataRow["SalesClass"] = this.GrSplitPAMInUSWarehouse[27, i];
                    DataRow["UnitOfMeasurment"] = this.GrSplitPAMInUSWarehouse[28, i];
                    DataRow["UnitPrice"] = this.GrSplitPAMInUSWarehouse[29, i];
                    DataRow["WeekReceived"] = this.GrSplitPAMInUSWarehouse[30, i];
                    DataRow["WeekShipped"] = this.GrSplitPAMInUSWarehouse[31, i];
                    DataRow["YearReceived"] = this.GrSplitPAMInUSWarehouse[32, i];
                    DataRow["YearShipped"] = this.GrSplitPAMInUSWarehouse[33, i];
                    
                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The G variant for split parts, reading indexes 3 to 7, 11 and 13 to 19.
        /// </summary>
        internal void LlenaDataSetSplitPAMInUSWarehouseG(System.Data.DataSet Data)
        {

            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if ((Session["Titulo"].ToString() == "Split PAM in US Warehouse") || (Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010"))
            {
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateReceived", typeof(string));
                BindImageData.Columns.Add("DateShipped", typeof(string));
                BindImageData.Columns.Add("DayReceived", typeof(string));
                BindImageData.Columns.Add("DaysInWarehouse", typeof(string));
                BindImageData.Columns.Add("DiasHabilesInWH", typeof(string));
                BindImageData.Columns.Add("ETABorder", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("WeekReceived", typeof(string));
                BindImageData.Columns.Add("WeekShipped", typeof(string));
                BindImageData.Columns.Add("YearReceived", typeof(string));
                BindImageData.Columns.Add("YearShipped", typeof(string));
            }

            for (i = 0; i <= GrSplitPAMInUSWarehouseG.RowCount - 1; i++)
            {
                DataRow = BindImageData.NewRow();
                {

                    DataRow["CustomerPONumber"] = this.GrSplitPAMInUSWarehouseG[3, i];
                    DataRow["DateReceived"] = this.GrSplitPAMInUSWarehouseG[4, i];
                    DataRow["DateShipped"] = this.GrSplitPAMInUSWarehouseG[5, i];
                    DataRow["DayReceived"] = this.GrSplitPAMInUSWarehouseG[6, i];
                    DataRow["DaysInWarehouse"] = this.GrSplitPAMInUSWarehouseG[7, i];
                    DataRow["ETABorder"] = this.GrSplitPAMInUSWarehouseG[11, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrSplitPAMInUSWarehouseG[13, i];
                    DataRow["OrderingDealer"] = this.GrSplitPAMInUSWarehouseG[14, i];
                    DataRow["OrderNumber"] = this.GrSplitPAMInUSWarehouseG[15, i];
                    DataRow["WeekReceived"] = this.GrSplitPAMInUSWarehouseG[16, i];
                    DataRow["WeekShipped"] = this.GrSplitPAMInUSWarehouseG[17, i];
                    DataRow["YearReceived"] = this.GrSplitPAMInUSWarehouseG[18, i];
                    DataRow["YearShipped"] = this.GrSplitPAMInUSWarehouseG[19, i];
                    
                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The returned-parts detail export, which reads thirteen consecutive indexes, 3 to 15,
        /// into "PAMInUSWarehouse".
        /// </summary>
        internal void LlenaDataSetPAMReturnedToACE(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {
                BindImageData.Columns.Add("Carrier", typeof(string));
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateShippedFromUSWarehouse", typeof(string));
                BindImageData.Columns.Add("Description", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
                BindImageData.Columns.Add("PartNumber", typeof(string));
                BindImageData.Columns.Add("ProfitCenter", typeof(string));
                BindImageData.Columns.Add("Pronumber", typeof(string));
                BindImageData.Columns.Add("QuantityShippedFromUSWarehouse", typeof(string));
                BindImageData.Columns.Add("SalesClass", typeof(string));
                BindImageData.Columns.Add("UnitOfMeasure", typeof(string));
            }

            for (i = 0; i <= GrPAMReturnedToACE.RowCount - 1; i++)
            {

                DataRow = BindImageData.NewRow();
                {
                    DataRow["Carrier"] = this.GrPAMReturnedToACE[3, i];
                    DataRow["CustomerPONumber"] = this.GrPAMReturnedToACE[4, i];
                    DataRow["DateShippedFromUSWarehouse"] = this.GrPAMReturnedToACE[5, i];
                    DataRow["Description"] = this.GrPAMReturnedToACE[6, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMReturnedToACE[7, i];
                    DataRow["OrderingDealer"] = this.GrPAMReturnedToACE[8, i];
                    DataRow["OrderNumber"] = this.GrPAMReturnedToACE[9, i];
                    DataRow["PartNumber"] = this.GrPAMReturnedToACE[10, i];
                    DataRow["ProfitCenter"] = this.GrPAMReturnedToACE[11, i];
                    DataRow["Pronumber"] = this.GrPAMReturnedToACE[12, i];
                    DataRow["QuantityShippedFromUSWarehouse"] = this.GrPAMReturnedToACE[13, i];
                    DataRow["SalesClass"] = this.GrPAMReturnedToACE[14, i];
                    DataRow["UnitOfMeasure"] = this.GrPAMReturnedToACE[15, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 

        /// <summary>
        /// The G variant of the returned-parts export, which reads five consecutive indexes, 3 to
        /// 7.
        /// </summary>
        internal void LlenaDataSetPAMReturnedToACEG(System.Data.DataSet Data)
        {
            int i;
            System.Data.DataTable BindImageData;
            System.Data.DataRow DataRow;

            BindImageData = Data.Tables.Add("PAMInUSWarehouse");
            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {
                BindImageData.Columns.Add("CustomerPONumber", typeof(string));
                BindImageData.Columns.Add("DateShippedFromUSWarehouse", typeof(string));
                BindImageData.Columns.Add("HDMCInvoiceNumber", typeof(string));
                BindImageData.Columns.Add("OrderingDealer", typeof(string));
                BindImageData.Columns.Add("OrderNumber", typeof(string));
            }

            for (i = 0; i <= GrPAMReturnedToACEG.RowCount - 1; i++)
            {

                DataRow = BindImageData.NewRow();
                {
                    DataRow["CustomerPONumber"] = this.GrPAMReturnedToACEG[3, i];
                    DataRow["DateShippedFromUSWarehouse"] = this.GrPAMReturnedToACEG[4, i];
                    DataRow["HDMCInvoiceNumber"] = this.GrPAMReturnedToACEG[5, i];
                    DataRow["OrderingDealer"] = this.GrPAMReturnedToACEG[6, i];
                    DataRow["OrderNumber"] = this.GrPAMReturnedToACEG[7, i];

                    BindImageData.Rows.Add(DataRow);
                }
            }

        } 


        /// <summary>
        /// Returns true only when source is a DataGrid, the expression is not empty, and some
        /// column of that grid has exactly that SortExpression. The comparison is ordinal and
        /// case-sensitive: for a column sorted by "VIN", the value "vin" returns false. The method
        /// is static and reads nothing from session.
        /// </summary>
        private static bool EsOrdenDeColumna(object source, string expresion)
        {
            DataGrid grid = source as DataGrid;
            if (grid == null || string.IsNullOrEmpty(expresion))
                return false;
            foreach (DataGridColumn columna in grid.Columns)
            {
                if (columna.SortExpression == expresion)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks that a user key is in session, then sets the user label and the link states by
        /// profile. Only the first request in Page_Load calls it, so on postbacks the Enabled
        /// states come back from view state.
        /// </summary>
        internal void ValidaSesion()
        {
                String Perfil;
                // With no user key, the request is transferred to WebForm1PAM.aspx.
                // Server.Transfer stops this page, so the query in Page_Load never runs.
                if (Session["cve_usuario"] == null)
                {
                    Server.Transfer("WebForm1PAM.aspx");
                }
                else
                {
                    int cveUsuario = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
                    lblUser.Visible = true;
                    lblUser1.Visible = true;
                    // string.Format turns a missing nombre_usuario into an empty string instead of
                    // failing, and Trim strips the surrounding spaces.
                    lblUser.Text =SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
                    // Each profile block sets all eight link states. A profile that matches none
                    // of the tests leaves the links as they were, and lnSwap is never changed
                    // here.
                    Perfil = Session["perfil_usuario"].ToString();
                 //Analiza el perfil del usuario
                    if (Perfil == "administrator")
                    {
                        ln_Consulta.Enabled = true;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;

                    
                        
                    }

                    // The two dealer profiles are the only ones that enable lnDealers. They are
                    // also the ones for which the PartNumber handlers skip the detail transfer.
                    if (Perfil == "dealer" || Perfil == "dealerRequest")
                    {
                        ln_Consulta.Enabled = true;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = true;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;
                    }

                    // This profile and the next two enable only ln_Consulta, the same result as
                    // for administrator.
                    if (Perfil == "hdm")
                    {
                             ln_Consulta.Enabled = true;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;

                        
                    }
                    if (Perfil == "hdmc")
                    {
                        ln_Consulta.Enabled = true;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;
                    }

                    if (Perfil == "3pl")
                    {
                        ln_Consulta.Enabled = true;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;
                    }
                    
                    // This profile and the operator profile below disable every link handled here,
                    // leaving lnSwap as the only link whose state is not set.
                    if (Perfil == "asp")
                    {
                        ln_Consulta.Enabled = false;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;
                    }
                    if (Perfil == "operator")
                    {
                        ln_Consulta.Enabled = false;
                        LinkButton2.Enabled = false;
                        lnDealers.Enabled = false;
                        lnStatus.Enabled = false;
                        lnReporting.Enabled = false;
                        lnShipment.Enabled = false;
                        lnSelling.Enabled = false;
                        lnAdmon.Enabled = false;

                    }
               }
        }
        #region "Variables publicas" 
        /// <summary>
        /// Built once, when the class is first used, from the UsuarioBD, ServidorBD and PasswordBD
        /// app settings, with a fixed catalog name. A missing setting is joined in as an empty
        /// string rather than failing here.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        internal int pvColLink;
        #endregion "Variables publicas"
    }
}
