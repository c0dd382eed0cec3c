/*
 * Runs a SQL statement kept in session and shows its rows in the report grid picked by
 * Session["Titulo"], with sorting, paging, row links to detail pages and an Excel download. On the
 * first request Page_Load checks the login, copies Session["Sentencia"] into Session["SelStr"] and
 * calls ObtieneResultado. ObtieneResultado queries the connection string in Session["Cx"] and
 * binds a DataGrid and an AdvWebGrid to the same view. Sort and page handlers change SelStr or the
 * page index and call ObtieneResultado again. ExportaGridAExcel copies the bound AdvWebGrid into a
 * DataSet through a LlenaDataSet method and streams a FlexCel report built from an Excel template.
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
using System.IO;
using TMSWebControls;
using System.Data.SqlClient;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;

namespace GridResultadosPAMRenrovik1
{
    /// <summary>
    /// Holds no report data in fields between requests. The statement, sort direction, report
    /// title, report type and user profile all live in Session, so each handler reads the keys it
    /// needs, and a missing key makes its ToString call throw NullReferenceException.
    /// </summary>
    public class TWebForm6 : System.Web.UI.Page
    {
        /// <summary>
        /// Built once, when the class is first used, from the UsuarioBD, ServidorBD and PasswordBD
        /// application settings plus a fixed catalog. Every query in this page runs on the string
        /// held in Session["Cx"] instead, so a change to this field affects none of them.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        /// <summary>
        /// Each report title has one DataGrid for display and one AdvWebGrid fed from the same
        /// DefaultView. ObtieneResultado makes visible and binds only the pair for the current
        /// title, and the export reads cell values back from the AdvWebGrid half of that pair.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DGResultado;
        protected System.Web.UI.WebControls.DataGrid DGResultado2;
        protected System.Web.UI.WebControls.DataGrid DGResultado3;
        protected System.Web.UI.WebControls.Button Button1;
        /// <summary>
        /// The LlenaDataSet methods index AdvWebGrid controls as grid[column, row].
        /// ObtieneResultado sets their RowCount from the query result, and the export loops run up
        /// to that count.
        /// </summary>
        protected TMSWebControls.AdvWebGrid GrBikesInTransitToUSWarehouse;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DataGrid DGResultado4;
        protected TMSWebControls.AdvWebGrid GrBikesInUSWarehouse;
        protected TMSWebControls.AdvWebGrid GrRequestedBikesInProcess;
        protected TMSWebControls.AdvWebGrid GrBikesInTransitToDealers;
        protected System.Web.UI.WebControls.DataGrid DGResultado5;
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
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        protected System.Web.UI.WebControls.DataGrid DGResultado6;
        protected System.Web.UI.WebControls.DataGrid DGResultado7;
        protected System.Web.UI.WebControls.DataGrid DGResultado8;
        protected System.Web.UI.WebControls.DataGrid DGResultado9;
        protected System.Web.UI.WebControls.DataGrid DGResultado10;
        protected System.Web.UI.WebControls.DataGrid DGResultado11;
        protected System.Web.UI.WebControls.DataGrid DGResultado12;
        protected System.Web.UI.WebControls.DataGrid DGResultado13;
        protected System.Web.UI.WebControls.DataGrid DGResultado14;
        /// <summary>
        /// Grids whose names end in G are bound when Session["TipoReporte"] is "0", and their
        /// unsuffixed twins for any other value. The export picks between the same pair with a
        /// different key, Session["TipReporte"], which must be "G" or "D".
        /// </summary>
        protected TMSWebControls.AdvWebGrid GrPamInTransitToWarehouse;
        protected TMSWebControls.AdvWebGrid GrPamInUSWarehouse;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DataGrid DGResultado15;
        protected System.Web.UI.WebControls.DataGrid DGResultado16;
        protected System.Web.UI.WebControls.DataGrid DGResultado17;
        protected System.Web.UI.WebControls.DataGrid DGResultado18;
        protected System.Web.UI.WebControls.DataGrid DGResultado19;
        protected TMSWebControls.AdvWebGrid GrPamInTransitToWarehouseG;
        protected System.Web.UI.WebControls.DataGrid DGDiscrepancias;
        protected System.Web.UI.WebControls.Label lbDiscrepancies;
        /// <summary>
        /// Shown only under the Shipment Status title, together with the three difference grids
        /// below. ObtieneResultado fills those three from fixed queries of its own on the same
        /// connection.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid DGShipmentStatus;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias1;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias2;
        protected System.Web.UI.WebControls.DataGrid DGDiferencias3;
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
        protected TMSWebControls.AdvWebGrid GrPAM1;
        protected TMSWebControls.AdvWebGrid GrBikesDeiveredToDealers;
        /// <summary>
        /// Bound only under the Bikes Sold title, where it gets the same rows as
        /// GrBikesDeiveredToDealers. LlenaDataSetBikesSold reads its columns 3 to 14.
        /// </summary>
        protected TMSWebControls.AdvWebGrid GrSoldBikes;
        internal int pvColLink;
        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so every handler, including Page_Load on
        /// the Load event, is attached before the page raises Init and the events that follow.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click2);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click2);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click2);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click2);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click2);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click2);
            this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click1);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click1);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click1);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click1);
            this.DGResultado.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado_SortCommand1);
            this.DGResultado2.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado2_SortCommand1);
            this.DGResultado3.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado3_SortCommand1);
            this.DGResultado4.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado4_SortCommand2);
            this.DGResultado6.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado6_SortCommand1);
            this.DGResultado5.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado5_SortCommand1);
            this.DGResultado7.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado7_ItemCommand1);
            this.DGResultado7.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado7_SortCommand1);
            this.DGResultado15.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado15_SortCommand1);
            this.DGResultado8.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado8_ItemCommand1);
            this.DGResultado8.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado8_SortCommand1);
            this.DGResultado16.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado16_SortCommand1);
            this.DGResultado9.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado9_ItemCommand1);
            this.DGResultado9.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado9_SortCommand1);
            this.DGResultado17.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado17_SortCommand1);
            this.DGResultado10.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado10_ItemCommand1);
            this.DGResultado10.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado10_SortCommand1);
            this.DGResultado18.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado18_ItemCommand);
            this.DGResultado18.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado18_SortCommand1);
            this.DGResultado11.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado11_ItemCommand1);
            this.DGResultado11.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado11_SortCommand1);
            this.DGResultado19.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado19_SortCommand1);
            this.DGResultado19.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado19_ItemDataBound);
            this.DGResultado21.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado21_SortCommand1);
            this.DGResultado20.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado20_SortCommand1);
            this.DGResultado12.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado12_ItemCommand1);
            this.DGResultado12.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado12_SortCommand1);
            this.DGResultado13.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado13_ItemCommand1);
            this.DGResultado13.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado13_SortCommand1);
            this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
            this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged1);
            this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.DGResultado14.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado14_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Moves DGResultado to the requested page and reruns the current statement. The index must
        /// be set first, because ObtieneResultado ends with DataBind, and DataBind renders
        /// whichever page is current at that moment.
        /// </summary>
        private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado.CurrentPageIndex = e.NewPageIndex;
            // Runs SelStr rather than Sentencia, so a sort order chosen earlier is kept when the
            // page changes.
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Flips the session-wide sort direction and reruns the stored statement ordered by the
        /// clicked DGResultado column. Session["SortDir"] must already hold " ASC" or " DESC", with
        /// the leading space. Any other value is left as it is and appended unchanged.
        /// </summary>
        private void DGResultado_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Trace: " ASC" becomes " DESC" and " DESC" becomes " ASC", so two clicks bring back
            // the starting direction. There is only one direction per session, and every grid on
            // the page shares it.
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            // The order clause is always appended to the unsorted Sentencia, never to SelStr, so
            // earlier sort columns do not pile up. Example: if Sentencia ends with ORDER BY, the
            // SortExpression is VIN and SortDir is " DESC", the text ends "ORDER BY VIN  DESC",
            // with a double space that SQL ignores.
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            // Session.Add replaces the earlier SelStr. The page-change handlers rerun SelStr, so
            // they keep this order.
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Opens the bike detail page for the clicked DGResultado row when the row command is named
        /// VIN. The VIN is the rendered text of cell index 10.
        /// </summary>
        private void DGResultado_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[10].Text;
                // An empty cell skips the transfer, and the postback simply re-renders this page.
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    // Server.Transfer stops this page's processing, so nothing after it runs.
                    // Passing true keeps the posted form and query string for DetalleBike.aspx,
                    // and the VIN is left in Session["Serie"].
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// The same VIN step for DGResultado2, whose VIN sits at cell index 12. That index follows
        /// the grid's column layout and must move if its columns are reordered.
        /// </summary>
        private void DGResultado2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// The DGResultado3 version of the VIN link. It also reads cell index 12, matching the
        /// Requested Bikes In Process layout.
        /// </summary>
        private void DGResultado3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// The DGResultado4 version, which reads the VIN from cell index 11.
        /// DGResultado4_ItemCommand1 further down takes the same steps.
        /// </summary>
        private void DGResultado4_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// Page change for DGResultado2. ObtieneResultado reruns the whole query rather than
        /// fetching one page, so every page turn costs a full database round trip.
        /// </summary>
        private void DGResultado2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado2.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Page change for DGResultado3. DataGrid keeps CurrentPageIndex in view state between
        /// postbacks, so only a change needs setting here.
        /// </summary>
        private void DGResultado3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado3.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Page change for DGResultado4. DGResultado4_PageIndexChanged1 below has the same effect.
        /// </summary>
        private void DGResultado4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado4.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado2. Because the direction is shared, sorting this grid after another
        /// one continues from whatever direction the other grid left.
        /// </summary>
        private void DGResultado2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado3. Example: SortDir " DESC" and a click on a column whose
        /// SortExpression is Model set SortDir to " ASC" and SelStr to Sentencia + " Model  ASC".
        /// </summary>
        private void DGResultado3_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Appends only the clicked SortExpression to Sentencia, without reading or changing
        /// SortDir. The column goes in bare, so unless the expression carries its own direction,
        /// the server's default order applies.
        /// </summary>
        private void DGResultado4_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression ;
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Returns to WebForm7PAM.aspx with the posted form kept. InitializeComponent attaches
        /// ln_Consulta_Click2 to the ln_Consulta link.
        /// </summary>
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Attached to Button2 in InitializeComponent. The whole download happens inside
        /// ExportaGridAExcel, which ends the response whenever a template matches.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
          ExportaGridAExcel();  
        }

        /// <summary>
        /// Colors a DGResultado2 row red with light text when the number in cell index 10 is above
        /// 30. An empty cell, rendered as "" or "&amp;nbsp;", counts as 0. Example: "31" is
        /// highlighted and "30" is not.
        /// </summary>
        private void DGResultado2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[10].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            // Convert.ToInt32 needs a whole-number string, so text such as "2.5" in that cell
            // throws FormatException.
            if (System.Convert.ToInt32(temp) > 30)
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
            
        }

        /// <summary>
        /// A second DGResultado4 VIN handler, also reading cell index 11 and storing it in
        /// Session["Serie"] before the transfer.
        /// </summary>
        private void DGResultado4_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// A second page-change handler for DGResultado4, with the same effect as
        /// DGResultado4_PageIndexChanged.
        /// </summary>
        private void DGResultado4_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado4.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// A direction-flipping sort for DGResultado4, unlike DGResultado4_SortCommand above.
        /// InitializeComponent attaches DGResultado4_SortCommand2, whose steps match this one.
        /// </summary>
        private void DGResultado4_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sends the user to WebForm7PAM.aspx with the form kept. The links in this group differ
        /// only in which ones ValidaSesion enables for each profile.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Status link target. ValidaSesion disables lnStatus for every profile it recognizes.
        /// </summary>
        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Reporting link target, also WebForm7PAM.aspx.
        /// </summary>
        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Dealers link target. Among the profiles ValidaSesion checks, only dealer and
        /// dealerRequest get this link enabled.
        /// </summary>
        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Shipment link target, going to the same page as the rest of the group.
        /// </summary>
        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// VIN link for DGResultado5, the grid shared by the delivered, at-store and sold titles.
        /// The VIN is at cell index 12.
        /// </summary>
        private void DGResultado5_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }       

        /// <summary>
        /// Page change for DGResultado5. Bikes Sold binds both DGResultado5 and DGResultado6, so
        /// this rerun refreshes both grids even though only one page index moved.
        /// </summary>
        private void DGResultado5_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado5.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado5. With SortDir " ASC", a click on a column whose SortExpression is
        /// Year gives Sentencia + " Year  DESC".
        /// </summary>
        private void DGResultado5_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DataGrid1's ItemCommand in InitializeComponent. It opens the bike detail
        /// page with the VIN taken from cell index 12.
        /// </summary>
        private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// Attached to DataGrid1's PageIndexChanged. It sets DataGrid1's own index before rerunning
        /// SelStr.
        /// </summary>
        private void DataGrid1_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DataGrid1.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DataGrid1's SortCommand. The rerun rebinds whichever grids match the current
        /// title, not only DataGrid1.
        /// </summary>
        private void DataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Downloads the report for the current title. InitializeComponent attaches
        /// ImageButton1_Click1, which takes the same single step.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ExportaGridAExcel();
        }

        /// <summary>
        /// Another handler for the consult link that goes to WebForm7PAM.aspx. The ..._Click2
        /// handler attached in InitializeComponent goes to WebForm10PAM.aspx.
        /// </summary>
        private void ln_Consulta_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        private void LinkButton2_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Status link handler for WebForm7PAM.aspx. The link's enabled state comes from
        /// ValidaSesion, not from this method.
        /// </summary>
        private void lnStatus_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        private void lnReporting_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        private void lnDealers_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        private void lnShipment_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Selling link target. ValidaSesion disables lnSelling for every profile it checks.
        /// </summary>
        private void lnSelling_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// Administration link target. lnAdmon is likewise disabled by ValidaSesion for each
        /// recognized profile.
        /// </summary>
        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// lnSwap is the one menu link that ValidaSesion never touches, so whether it is enabled
        /// comes only from the markup.
        /// </summary>
        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm7PAM.aspx",true);
        }

        /// <summary>
        /// VIN link for DGResultado6, the sold-bikes grid. The VIN is at cell index 11.
        /// </summary>
        private void DGResultado6_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            if (e.CommandName == "VIN") 
            { 
                temp = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("Serie", temp);
                    Server.Transfer("DetalleBike.aspx", true);
                }
            }
        }

        /// <summary>
        /// Page change for DGResultado6. Only the Bikes Sold title binds that grid, so the change
        /// matters only under that title.
        /// </summary>
        private void DGResultado6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            DGResultado6.CurrentPageIndex = e.NewPageIndex;
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado6. Since Bikes Sold binds DGResultado5 and DGResultado6 to the same
        /// view, the new order appears in both.
        /// </summary>
        private void DGResultado6_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Opens the PAM part detail page from DGResultado7 when the row command is PartNumber. The
        /// part number (cell 10), the invoice (cell 3) and this page's file name go into Session as
        /// PartNumber, HDMCInvoice and pagAnterior.
        /// </summary>
        private void DGResultado7_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[3].Text;
                // Only the part number is tested for emptiness. The invoice value is stored even
                // when it is blank.
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    // For the dealer and dealerRequest profiles the session keys are still
                    // written, but no transfer happens, so the click only posts back to this page.
                    // A missing perfil_usuario key throws here.
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado8 version of the part detail link. It reads the part number from cell 10
        /// and the invoice from cell 3.
        /// </summary>
        private void DGResultado8_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado10 version. In the split-warehouse layout the part number is at cell
        /// index 19 and the invoice at index 1.
        /// </summary>
        private void DGResultado10_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[19].Text;
                temp1 = e.Item.Cells[1].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado11 version, with the part number at cell index 11 and the invoice at
        /// index 12.
        /// </summary>
        private void DGResultado11_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[11].Text;
                temp1 = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado12 version, with the part number at cell index 10 and the invoice at
        /// index 11.
        /// </summary>
        private void DGResultado12_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado13 version, with the part number at cell index 11 and the invoice at
        /// index 3.
        /// </summary>
        private void DGResultado13_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[11].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado14 version, with the part number at cell index 10 and the invoice at
        /// index 3. The profile rule matches the other part handlers.
        /// </summary>
        private void DGResultado14_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// The DGResultado9 version, with the part number at cell index 13 and the invoice at index
        /// 3.
        /// </summary>
        private void DGResultado9_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[13].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Sort for DGResultado7, the detailed PAM in-transit-to-warehouse grid. The sorted rows
        /// also feed the AdvWebGrid that the export copies, so the file follows this order.
        /// </summary>
        private void DGResultado7_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado8. Only SelStr changes here; DataGrid keeps its CurrentPageIndex, so
        /// the user stays on the same page number under the new order.
        /// </summary>
        private void DGResultado8_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Highlights DGResultado8 rows whose cell index 11 holds a number above 3, with blank
        /// counted as 0. Example: "4" is highlighted and "3" is not.
        /// </summary>
        private void DGResultado8_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[11].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (System.Convert.ToInt32(temp) > 3)
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado9, the detailed inspected-PAM grid. A missing SortDir key throws on
        /// the first comparison, before any SQL is built.
        /// </summary>
        private void DGResultado9_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// The DGResultado9 highlight rule reads cell index 14 and uses the same above-3 limit. The
        /// cell must hold a whole number.
        /// </summary>
        private void DGResultado9_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[14].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (System.Convert.ToInt32(temp) > 3)
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado13. Each click reruns the complete statement, so sorting cost grows
        /// with the full result, not the visible page.
        /// </summary>
        private void DGResultado13_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado15, the in-transit-to-warehouse grid bound when TipoReporte is "0".
        /// The new SelStr also governs later page changes until Page_Load resets it on a fresh
        /// request.
        /// </summary>
        private void DGResultado15_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado16. A SortDir holding anything other than the two expected values is
        /// appended as it is, so the direction must be seeded with a leading space.
        /// </summary>
        private void DGResultado16_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// DGResultado16 rows turn red when cell index 6 holds a whole number above 3; a blank
        /// counts as 0.
        /// </summary>
        private void DGResultado16_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[6].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (System.Convert.ToInt32(temp) > 3)
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado17, the inspected-PAM grid bound when TipoReporte is "0". The
        /// header's SortExpression is pasted directly after Sentencia.
        /// </summary>
        private void DGResultado17_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// DGResultado17 uses cell index 7 with the same above-3 rule and the same red background
        /// and light text.
        /// </summary>
        private void DGResultado17_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[7].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (System.Convert.ToInt32(temp) > 3)
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        /// <summary>
        /// Sort for DGResultado18, the split-warehouse grid bound when TipoReporte is "0". Both
        /// split titles bind it, so the order applies to either one.
        /// </summary>
        private void DGResultado18_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado10, the detailed split grid. After three clicks starting from "
        /// ASC", SortDir ends at " DESC".
        /// </summary>
        private void DGResultado10_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado19. The date-based row coloring runs again on every rebind, so it
        /// still applies after the order changes.
        /// </summary>
        private void DGResultado19_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado12, the detailed delivered-to-dealer grid. Its red, green and yellow
        /// coloring comes from the values, not from the position, so it survives resorting.
        /// </summary>
        private void DGResultado12_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado20, the returned-PAM grid bound when TipoReporte is "0". The rebuilt
        /// statement always starts from the stored Sentencia.
        /// </summary>
        private void DGResultado20_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado11, the detailed in-transit-to-dealer grid. Session.Add replaces
        /// both SortDir and SelStr, so no stale copy remains.
        /// </summary>
        private void DGResultado11_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Sort for DGResultado21, the delivered-to-dealer grid bound when TipoReporte is "0". Two
        /// clicks on the same header return the first order.
        /// </summary>
        private void DGResultado21_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Colors DGResultado12 rows from three cells: 5 and 6 are compared, then cell 12 may add a
        /// yellow background. Blank or "&amp;nbsp;" cells count as 0 before parsing.
        /// </summary>
        private void DGResultado12_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp;
            string temp1 = e.Item.Cells[5].Text;
            string temp2 = e.Item.Cells[6].Text;
            temp = e.Item.Cells[12].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (temp1 == "" || temp1 == "&nbsp;") temp1 = "0";
            if (temp2 == "" || temp2 == "&nbsp;") temp2 = "0";
            // Cells 5 and 6 are parsed as doubles with the current culture. "10" against "8" gives
            // red, "8" against "10" gives green, and equal values keep the default colors.
            if (Convert.ToDouble(temp1) > Convert.ToDouble(temp2))
            {
                e.Item.BackColor = System.Drawing.Color.Firebrick;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
            if (Convert.ToDouble(temp1) < Convert.ToDouble(temp2))

            {
                e.Item.BackColor = System.Drawing.Color.Green;
                e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
            }
            // A positive whole number in cell 12 is tested last, so its yellow background
            // overrides red or green while the light text stays. Example: 10, 8, 2 ends with a
            // yellow background and WhiteSmoke text.
            if (Convert.ToInt32(temp) > 0)
            {
                e.Item.BackColor = System.Drawing.Color.Yellow;                
            }

        }

        /// <summary>
        /// Gives a DGResultado21 row a yellow background when cell index 5 holds a whole number
        /// above 0. The text color is left unchanged.
        /// </summary>
        private void DGResultado21_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[5].Text;
            if (temp == "" || temp == "&nbsp;") temp = "0";
            if (Convert.ToInt32(temp) > 0)
            {
                e.Item.BackColor = System.Drawing.Color.Yellow;
            }
        }

        /// <summary>
        /// Attached to ImageButton1 in InitializeComponent. It starts the same export as Button2.
        /// </summary>
        private void ImageButton1_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ExportaGridAExcel();
        }

        /// <summary>
        /// Attached to ln_Consulta in InitializeComponent. The wired link handlers go to
        /// WebForm10PAM.aspx, keeping the form. ValidaSesion enables this link for every recognized
        /// profile except asp and operator.
        /// </summary>
        private void ln_Consulta_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to LinkButton2. ValidaSesion disables this link for every profile it checks.
        /// </summary>
        private void LinkButton2_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnStatus and targeting WebForm10PAM.aspx, like the other wired link
        /// handlers.
        /// </summary>
        private void lnStatus_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnReporting. ValidaSesion turns it off for all the profiles it recognizes.
        /// </summary>
        private void lnReporting_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnDealers, the one link besides ln_Consulta that ValidaSesion enables, and
        /// only for dealer and dealerRequest.
        /// </summary>
        private void lnDealers_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnShipment. The target is the same as the other wired links.
        /// </summary>
        private void lnShipment_Click2(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnSelling, which is disabled for every profile ValidaSesion checks.
        /// </summary>
        private void lnSelling_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnAdmon, likewise disabled for every recognized profile.
        /// </summary>
        private void lnAdmon_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to lnSwap. Its enabled state is never set in this code, so only the markup
        /// decides it.
        /// </summary>
        private void lnSwap_Click1(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm10PAM.aspx", true);
        }

        /// <summary>
        /// Attached to DGResultado15's SortCommand. Example: starting from " ASC", a click on a
        /// column whose SortExpression is OrderNumber leaves SelStr ending " OrderNumber  DESC".
        /// </summary>
        private void DGResultado15_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado7's ItemCommand. It reads cell 10 for the part number and cell 3
        /// for the invoice, then transfers with the form kept, unless the profile is a dealer one.
        /// </summary>
        private void DGResultado7_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    // The profile test runs only after the session keys are written. A dealer's
                    // click therefore changes PartNumber, HDMCInvoice and pagAnterior without
                    // leaving the page.
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado7's SortCommand. It shares SortDir with every other grid on the
        /// page.
        /// </summary>
        private void DGResultado7_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado10's ItemCommand, with the part number at cell index 19 and the
        /// invoice at index 1.
        /// </summary>
        private void DGResultado10_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[19].Text;
                temp1 = e.Item.Cells[1].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        private void DGResultado18_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

        }

        /// <summary>
        /// Attached to DGResultado10's SortCommand. The detailed split grid has up to cell index
        /// 36, so the SortExpression of any of those columns can be appended here.
        /// </summary>
        private void DGResultado10_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado18's SortCommand. Sorting leaves the page index alone, so the
        /// user stays on the same page number.
        /// </summary>
        private void DGResultado18_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado's SortCommand. The paired AdvWebGrid is rebound from the sorted
        /// view too, so a following export keeps this order.
        /// </summary>
        private void DGResultado_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado11's SortCommand. The final text is Sentencia, a space, the
        /// expression, a space, then SortDir with its own leading space.
        /// </summary>
        private void DGResultado11_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado12's SortCommand. The rows are recolored by
        /// DGResultado12_ItemDataBound when that handler is attached.
        /// </summary>
        private void DGResultado12_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado13's SortCommand. A missing Sentencia key throws before SelStr is
        /// written, so the previous order is kept.
        /// </summary>
        private void DGResultado13_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado14's SortCommand. It flips the direction like the other attached
        /// sort handlers.
        /// </summary>
        private void DGResultado14_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado16's SortCommand. Each click rewrites SortDir through Remove and
        /// Add, leaving one entry with the new value.
        /// </summary>
        private void DGResultado16_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado17's SortCommand. The rerun goes through ObtieneResultado, which
        /// also re-reads TipoReporte to choose between the two layouts.
        /// </summary>
        private void DGResultado17_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado19's SortCommand. Rows are recolored through
        /// DGResultado19_ItemDataBound, which InitializeComponent also attaches.
        /// </summary>
        private void DGResultado19_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado2's SortCommand. A large sorted result is still bounded by the
        /// adapter's 64000-second command timeout.
        /// </summary>
        private void DGResultado2_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado20's SortCommand. The order reaches the export because
        /// ExportaGridAExcel reads the AdvWebGrid rebound here.
        /// </summary>
        private void DGResultado20_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado21's SortCommand. The yellow marking follows the rows to their
        /// new positions.
        /// </summary>
        private void DGResultado21_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado3's SortCommand. Sorting a second column replaces the first
        /// instead of adding to it, because the base is Sentencia.
        /// </summary>
        private void DGResultado3_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado4's SortCommand. It flips the direction, unlike
        /// DGResultado4_SortCommand, which appends the column bare.
        /// </summary>
        private void DGResultado4_SortCommand2(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado5's SortCommand. Under Bikes Sold, DGResultado6 and GrSoldBikes
        /// get the same order.
        /// </summary>
        private void DGResultado5_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado6's SortCommand. That grid is only bound when the title is Bikes
        /// Sold.
        /// </summary>
        private void DGResultado6_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado8's SortCommand. Highlighting of rows above 3 in cell 11 is
        /// reapplied wherever the rows land.
        /// </summary>
        private void DGResultado8_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado9's SortCommand. The detailed inspected grid is bound only when
        /// TipoReporte is not "0".
        /// </summary>
        private void DGResultado9_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (Session["SortDir"].ToString() == " ASC")
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
                if (Session["SortDir"].ToString() == " DESC")
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            string temp;
            temp = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SelStr", temp);
            ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

        /// <summary>
        /// Attached to DGResultado8's ItemCommand, with the part number from cell 10 and the
        /// invoice from cell 3.
        /// </summary>
        private void DGResultado8_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado9's ItemCommand, with the part number from cell 13 and the
        /// invoice from cell 3.
        /// </summary>
        private void DGResultado9_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[13].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado11's ItemCommand, with the part number from cell 11 and the
        /// invoice from cell 12.
        /// </summary>
        private void DGResultado11_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[11].Text;
                temp1 = e.Item.Cells[12].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado12's ItemCommand, with the part number from cell 10 and the
        /// invoice from cell 11.
        /// </summary>
        private void DGResultado12_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[10].Text;
                temp1 = e.Item.Cells[11].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado13's ItemCommand, with the part number from cell 11 and the
        /// invoice from cell 3.
        /// </summary>
        private void DGResultado13_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string temp;
            string temp1;
            if (e.CommandName == "PartNumber") 
            { 
                temp = e.Item.Cells[11].Text;
                temp1 = e.Item.Cells[3].Text;
                if (!string.IsNullOrEmpty(temp))
                {                 
                    Session.Add("PartNumber", temp);
                    Session.Add("HDMCInvoice", temp1);
                    Session.Add("pagAnterior", "GridResultadosPAMRenrovik1.aspx");
                    if (Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
                    {
                        Server.Transfer("DetallePAM.aspx", true);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to DGResultado19's ItemDataBound. It paints a row red with light text when the
        /// date in cell index 9 is earlier than today.
        /// </summary>
        private void DGResultado19_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            string temp = e.Item.Cells[9].Text;
            // Blank, "&nbsp;" and the literal zETAdealer are skipped. Trimming is used only for
            // this test, so the date is parsed from the untrimmed text.
            if (temp.Trim() != "" && temp.Trim() != "zETAdealer" && temp.Trim() != "&nbsp;")
            {
                // Today is written as day/month/year and parsed back, which drops the time of day.
                // The parse uses the server's current culture, so this round trip gives today only
                // under a day-first culture.
                string temp2 = DateTime.Now.ToString("dd/MM/yyyy");
                // Only the first ten characters of the cell are parsed, with Math.Min keeping
                // shorter text whole, so a time part after a ten-character date is dropped. A row
                // dated today is not colored.
                if (Convert.ToDateTime(temp.Substring(0, Math.Min(10, temp.Length))) < Convert.ToDateTime(temp2))
                {
                    e.Item.BackColor = System.Drawing.Color.Red;
                    e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
                }
            }
        }

        #region Page_Load
        /// <summary>
        /// Only the first request does any work: it checks the session, resets SelStr to the
        /// unsorted Sentencia, binds the grids and shows the title. Postbacks skip all of this, and
        /// each event handler rebinds when it needs fresh data.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            String cadSelect2;
            if (!IsPostBack)
            {
                // When no user is logged in, ValidaSesion transfers away, and the lines below do
                // not run.
                ValidaSesion();
                cadSelect2 = Session["Sentencia"].ToString();
                // Resetting SelStr here drops any sort order kept from an earlier visit.
                Session.Add("SelStr", cadSelect2);

                ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
                if (Session["Titulo"].ToString() != null)
                {
                    // Shown in upper case, while ObtieneResultado compares the original mixed-case
                    // title, so only the label changes case.
                    Label11.Text = (Session["Titulo"].ToString()).ToUpper();
                }
                else
                {
                    Label11.Text = "" ;
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies every row of GrSoldBikes into a new BikesSold table in Data as string columns for
        /// a FlexCel template. Grid columns 3 to 14 map in order to the fields added below.
        /// </summary>
        internal void LlenaDataSetBikesSold(DataSet Data)
        {
            // Tables.Add throws DuplicateNameException if Data already has a BikesSold table, so
            // each DataSet is filled only once per report.
            DataTable T27 = Data.Tables.Add("BikesSold");
            
            
            // Columns exist only under the Bikes Sold title. Under any other title, the loop's
            // first named assignment throws ArgumentException, so callers must check the title
            // first.
            if (Session["Titulo"].ToString() == "Bikes Sold")
            {                

                T27.Columns.Add("Color", typeof(string));
                T27.Columns.Add("CustomsReleaseDate", typeof(string));
                T27.Columns.Add("DateReceivedByDealer", typeof(string));
                T27.Columns.Add("DateSoldByDealer", typeof(string));             
                T27.Columns.Add("Family", typeof(string));
                T27.Columns.Add("FO", typeof(string));            
                T27.Columns.Add("Model", typeof(string));            
                T27.Columns.Add("OrderingDealer", typeof(string));             
                T27.Columns.Add("SecuritySystem", typeof(string));            
                T27.Columns.Add("VIN", typeof(string));            
                T27.Columns.Add("Wheel", typeof(string));            
                T27.Columns.Add("Year", typeof(string));            
            }     


            // RowCount was set by ObtieneResultado from the query's row count, so the loop copies
            // exactly the rows that were last bound.
            for ( int i=0; i<this.GrSoldBikes.RowCount ; i++)
            {                
                DataRow NewRecord=T27.NewRow();               
                // Values are taken as grid[column, row] and stored by field name, so the table's
                // field order does not matter; only the column numbers must match the grid.
                NewRecord["Color"] = GrSoldBikes[3, i];
                NewRecord["CustomsReleaseDate"] = GrSoldBikes[4, i];
                NewRecord["DateReceivedByDealer"] = GrSoldBikes[5, i];
                NewRecord["DateSoldByDealer"] = GrSoldBikes[6, i];              
                NewRecord["Family"] = GrSoldBikes[7, i];
                NewRecord["FO"] = GrSoldBikes[8, i];             
                NewRecord["Model"] = GrSoldBikes[9, i];               
                NewRecord["OrderingDealer"] = GrSoldBikes[10, i];             
                NewRecord["SecuritySystem"] = GrSoldBikes[11, i];
                NewRecord["VIN"] = GrSoldBikes[12, i];
                NewRecord["Wheel"] = GrSoldBikes[13, i];
                NewRecord["Year"] = GrSoldBikes[14, i];

                T27.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// Runs AReporte on AConexion, makes visible and binds the grid pair for each title test
        /// that matches, and then calls DataBind once for the whole page. The tests are separate
        /// ifs, so Bikes Sold fills both the delivered pair and the sold pair. A title that matches
        /// nothing binds no grid.
        /// </summary>
        internal void ObtieneResultado(string AConexion, string AReporte )
        {
            DataTable Tdatos;

            // The connection is not opened here. SqlDataAdapter.Fill opens a closed connection
            // itself and closes it again afterward, and that also covers the extra Shipment Status
            // queries.
            SqlConnection cnn = new SqlConnection(AConexion);
            SqlDataAdapter dat = new SqlDataAdapter(AReporte, cnn);
            DataSet Data = new DataSet();

            // CommandTimeout is in seconds and applies only to this adapter's command. The three
            // Shipment Status queries keep the default timeout.
            dat.SelectCommand.CommandTimeout = 64000;

            // Results go into a table named Bext. The Shipment Status queries use the same name in
            // separate DataSets, so the names do not clash.
            dat.Fill(Data, "Bext");

            Tdatos = Data.Tables["Bext"];

            // Both controls share Tdatos.DefaultView. RowCount is set from Tdatos before
            // DataSource and BuildColumns, and the export loops later count up to it.
            if (Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse") 
            {
                DGResultado.Visible = true;
                DGResultado.DataSource = Tdatos.DefaultView;
                GrBikesInTransitToUSWarehouse.RowCount = Tdatos.Rows.Count;
                GrBikesInTransitToUSWarehouse.DataSource = Tdatos.DefaultView;
                GrBikesInTransitToUSWarehouse.BuildColumns();

            }

            if (Session["Titulo"].ToString() == "Bikes In US Warehouse")
            {
                DGResultado2.Visible = true;
                DGResultado2.DataSource = Tdatos.DefaultView;
                GrBikesInUSWarehouse.RowCount = Tdatos.Rows.Count;
                GrBikesInUSWarehouse.DataSource = Tdatos.DefaultView;
                GrBikesInUSWarehouse.BuildColumns();

            }

            if (Session["Titulo"].ToString() == "Requested Bikes In Process")
            {
                DGResultado3.Visible = true;
                DGResultado3.DataSource = Tdatos.DefaultView;
                GrRequestedBikesInProcess.RowCount = Tdatos.Rows.Count;
                GrRequestedBikesInProcess.DataSource = Tdatos.DefaultView;
                GrRequestedBikesInProcess.BuildColumns();

            }

            if (Session["Titulo"].ToString() == "Bikes In Transit To Dealers")
            {
                DGResultado4.Visible = true;
                DGResultado4.DataSource = Tdatos.DefaultView;
                GrBikesInTransitToDealers.RowCount = Tdatos.Rows.Count;
                GrBikesInTransitToDealers.DataSource = Tdatos.DefaultView;
                GrBikesInTransitToDealers.BuildColumns();

            }

            // Three titles share this pair. Bikes Sold also passes the next test and fills the
            // sold pair as well.
            if (Session["Titulo"].ToString() == "Bikes Delivered To Dealer" || Session["Titulo"].ToString() == "Bikes At Store" || Session["Titulo"].ToString() == "Bikes Sold")
            {
                DGResultado5.Visible = true;
                DGResultado5.DataSource = Tdatos.DefaultView;
                GrBikesDeiveredToDealers.RowCount = Tdatos.Rows.Count;
                GrBikesDeiveredToDealers.DataSource = Tdatos.DefaultView;
                GrBikesDeiveredToDealers.BuildColumns();

            }

            if (Session["Titulo"].ToString() == "Bikes Sold")
            {
                DGResultado6.Visible = true;
                DGResultado6.DataSource = Tdatos.DefaultView;
                GrSoldBikes.RowCount = Tdatos.Rows.Count;
                GrSoldBikes.DataSource = Tdatos.DefaultView;
                GrSoldBikes.BuildColumns();

            }

            // PAM titles have two layouts: TipoReporte "0" binds the G pair, and any other value
            // binds the detailed pair. A missing TipoReporte key throws only when a PAM title is
            // current.
            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado15.Visible = true;
                    DGResultado15.DataSource = Tdatos.DefaultView;
                    GrPamInTransitToWarehouseG.RowCount = Tdatos.Rows.Count;
                    GrPamInTransitToWarehouseG.DataSource = Tdatos.DefaultView;
                    GrPamInTransitToWarehouseG.BuildColumns();

                }
                else
                {
                    DGResultado7.Visible = true;
                    DGResultado7.DataSource = Tdatos.DefaultView;
                    GrPamInTransitToWarehouse.RowCount = Tdatos.Rows.Count;
                    GrPamInTransitToWarehouse.DataSource = Tdatos.DefaultView;
                    GrPamInTransitToWarehouse.BuildColumns();

                }

            }

            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {
                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado16.Visible = true;
                    DGResultado16.DataSource = Tdatos.DefaultView;
                    GrPamInUSWarehouseG.RowCount = Tdatos.Rows.Count;
                    GrPamInUSWarehouseG.DataSource = Tdatos.DefaultView;
                    GrPamInUSWarehouseG.BuildColumns();

                }
                else
                {
                    DGResultado8.Visible = true;
                    DGResultado8.DataSource = Tdatos.DefaultView;
                    GrPamInUSWarehouse.RowCount = Tdatos.Rows.Count;
                    GrPamInUSWarehouse.DataSource = Tdatos.DefaultView;
                    GrPamInUSWarehouse.BuildColumns();

                }

            }

            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado17.Visible = true;
                    DGResultado17.DataSource = Tdatos.DefaultView;
                    GrPAMInspectedInUSWarehouseG.RowCount = Tdatos.Rows.Count;
                    GrPAMInspectedInUSWarehouseG.DataSource = Tdatos.DefaultView;
                    GrPAMInspectedInUSWarehouseG.BuildColumns();

                }
                else
                {
                    DGResultado9.Visible = true;
                    DGResultado9.DataSource = Tdatos.DefaultView;
                    GrPAMInspectedInUSWarehouse.RowCount = Tdatos.Rows.Count;
                    GrPAMInspectedInUSWarehouse.DataSource = Tdatos.DefaultView;
                    GrPAMInspectedInUSWarehouse.BuildColumns();

                }

            }

            // Both split titles bind the same pair. Only the statement in Session["Sentencia"]
            // tells them apart.
            if (Session["Titulo"].ToString() == "Split PAM in US Warehouse" || Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado18.Visible = true;
                    DGResultado18.DataSource = Tdatos.DefaultView;
                    GrSplitPAMInUSWarehouseG.RowCount = Tdatos.Rows.Count;
                    GrSplitPAMInUSWarehouseG.DataSource = Tdatos.DefaultView;
                    GrSplitPAMInUSWarehouseG.BuildColumns();

                }
                else
                {
                    DGResultado10.Visible = true;
                    DGResultado10.DataSource = Tdatos.DefaultView;
                    GrSplitPAMInUSWarehouse.RowCount = Tdatos.Rows.Count;
                    GrSplitPAMInUSWarehouse.DataSource = Tdatos.DefaultView;
                    GrSplitPAMInUSWarehouse.BuildColumns();

                }

            }

            // In the "0" layout this binds DGResultado19, the grid whose rows
            // DGResultado19_ItemDataBound colors by date.
            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado19.Visible = true;
                    DGResultado19.DataSource = Tdatos.DefaultView;
                    GrPAMInTransitToDealerG.RowCount = Tdatos.Rows.Count;
                    GrPAMInTransitToDealerG.DataSource = Tdatos.DefaultView;
                    GrPAMInTransitToDealerG.BuildColumns();

                }
                else
                {
                    DGResultado11.Visible = true;
                    DGResultado11.DataSource = Tdatos.DefaultView;
                    GrPAMInTransitToDealer.RowCount = Tdatos.Rows.Count;
                    GrPAMInTransitToDealer.DataSource = Tdatos.DefaultView;
                    GrPAMInTransitToDealer.BuildColumns();

                }

            }

            // Binds DGResultado21 or DGResultado12, the two grids with quantity-based coloring
            // handlers named after them.
            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado21.Visible = true;
                    DGResultado21.DataSource = Tdatos.DefaultView;
                    GrPAMDeliveredToDealerG.RowCount = Tdatos.Rows.Count;
                    GrPAMDeliveredToDealerG.DataSource = Tdatos.DefaultView;
                    GrPAMDeliveredToDealerG.BuildColumns();


                }
                else
                {
                    DGResultado12.Visible = true;
                    DGResultado12.DataSource = Tdatos.DefaultView;
                    GrPAMDeliveredToDealer.RowCount = Tdatos.Rows.Count;
                    GrPAMDeliveredToDealer.DataSource = Tdatos.DefaultView;
                    GrPAMDeliveredToDealer.BuildColumns();

                }

            }

            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {

                if (Session["TipoReporte"].ToString() == "0")
                {
                    DGResultado20.Visible = true;
                    DGResultado20.DataSource = Tdatos.DefaultView;
                    GrPAMReturnedToACEG.RowCount = Tdatos.Rows.Count;
                    GrPAMReturnedToACEG.DataSource = Tdatos.DefaultView;
                    GrPAMReturnedToACEG.BuildColumns();

                }
                else
                {
                    DGResultado13.Visible = true;
                    DGResultado13.DataSource = Tdatos.DefaultView;
                    GrPAMReturnedToACE.RowCount = Tdatos.Rows.Count;
                    GrPAMReturnedToACE.DataSource = Tdatos.DefaultView;
                    GrPAMReturnedToACE.BuildColumns();

                }

            }

            // Binds DGShipmentStatus to the main result, then runs three fixed queries on the same
            // connection for the difference grids. Session["Sentencia"] has no effect on those
            // three.
            if (Session["Titulo"].ToString() == "Shipment Status")
            {
                DGShipmentStatus.Visible = true;
                DGShipmentStatus.DataSource = Tdatos.DefaultView;

                // Lists ASN lines whose scanned quantity differs from the ASN detail quantity. OS
                // is Shortage when the ASN quantity is larger and Overage when it is smaller: ASN
                // 10 and scanned 7 give Shortage. DISTINCT drops rows repeated by the joins.
                string SQL = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
                             "       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
                             "       OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END " +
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

                // A new adapter on the same cnn; Fill reopens and closes the connection as before.
                SqlDataAdapter datDiferencias = new SqlDataAdapter(SQL, cnn);
                DataSet Diferencias = new DataSet();
                datDiferencias.Fill(Diferencias, "Bext");

                DataTable TD = Diferencias.Tables["Bext"];

                // The heading text is fixed here and does not come from any query.
                lbDiscrepancies.Text = "Differences in Quantities";
                lbDiscrepancies.Visible = true;


                DGDiferencias1.Visible = true;
                DGDiferencias1.DataSource = TD.DefaultView;

                // Same joins and OS column, but rows are kept whenever the ASN quantity exceeds
                // 5000, whatever the scanned count. A line whose scanned count equals its ASN
                // quantity gets a null OS, because the CASE has no ELSE.
                string SQL2 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
                             "       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
                             "       OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END " +
                             " FROM ASN a " +
                             " INNER JOIN ASNDetalle ad " +
                             " ON a.añoasn = ad.añoasn " +
                             " AND a.folioasn = ad.folioasn " +
                             " INNER JOIN producto p " +
                             " ON p.producto = ad.producto " +
                             " INNER JOIN EntradaScannerPAM es " +
                             " ON es.NoFactura = a.NumeroDocumento " +
                             " AND es.producto = ad.producto " +
                             " AND ad.cantidad > 5000";

                SqlDataAdapter datBicicletasScanner = new SqlDataAdapter(SQL2, cnn);

                DataSet BicicletasScanner = new DataSet();

                datBicicletasScanner.Fill(BicicletasScanner, "Bext");

                DataTable TB = BicicletasScanner.Tables["Bext"];

                DGDiferencias2.Visible = true;
                DGDiferencias2.DataSource = TB.DefaultView;

                // The query for DGDiferencias3 uses the same joins and the same filter on ASN
                // quantity above 5000.
                string SQL3 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
                             "       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
                             "       OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END " +
                             " FROM ASN a " +
                             " INNER JOIN ASNDetalle ad " +
                             " ON a.añoasn = ad.añoasn " +
                             " AND a.folioasn = ad.folioasn " +
                             " INNER JOIN producto p " +
                             " ON p.producto = ad.producto " +
                             " INNER JOIN EntradaScannerPAM es " +
                             " ON es.NoFactura = a.NumeroDocumento " +
                             " AND es.producto = ad.producto " +
                             " AND ad.cantidad >5000";

                SqlDataAdapter datBicicletasManual = new SqlDataAdapter(SQL3, cnn);

                DataSet BicicletasManual = new DataSet();

                datBicicletasManual.Fill(BicicletasManual, "Bext");

                DataTable TC = BicicletasManual.Tables["Bext"];

                DGDiferencias3.Visible = true;
                DGDiferencias3.DataSource = TC.DefaultView;

                // These labels become visible only under Shipment Status, together with the three
                // difference grids.
                Label1.Visible = true;
                Label6.Visible = true;
                Label7.Visible = true;

            }

            // A single page-level DataBind binds every control given a DataSource above. A
            // DataGrid whose Visible stays false is bound but not rendered.
            this.DataBind();

            // Fill has already closed the connection, and Close on a closed SqlConnection does
            // nothing.
            cnn.Close();
        }

        /// <summary>
        /// Builds an Excel file for the current title. A LlenaDataSet method copies the on-screen
        /// AdvWebGrid into Data, FlexCel merges Data into a template read from disk, and the result
        /// goes out as an attachment. No new query runs, so the file matches what ObtieneResultado
        /// last bound.
        /// </summary>
        internal void ExportaGridAExcel()
        {
            // TipReporte is read before any title test, so a missing key throws even for titles
            // that never use it. "D" selects the detailed grid and "G" the G grid.
            string TipReporte = Session["TipReporte"].ToString();
            // Stays empty unless a branch matches; an empty path means nothing is sent.
            string ARuta ="";        
            FlexCelReport XlsReport = new FlexCelReport();
            DataSet Data = new DataSet();

            if (Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse")
            {
                LlenaDataSetBikesInTransitToUSWarehouse(Data);
                ARuta = "C:/plantillasHDwebserver/BikesInTransitToUSWarehouseLorna.xls";
            }

            // The dealer and dealerRequest profiles get no template for this title, so for them
            // the method returns without a download.
            if (Session["Titulo"].ToString() == "Bikes In US Warehouse" && Session["perfil_usuario"].ToString() != "dealer" && Session["perfil_usuario"].ToString() != "dealerRequest")
            {
                LlenaDataSetBikesInUSWarehouse(Data);
                ARuta = "C:/plantillasHDwebserver/BikesInUSWarehouseLorna.xls";
            }

            if (Session["Titulo"].ToString() == "Requested Bikes In Process")
            {
                LlenaDataSetRequestedBikesInProcess(Data);
                ARuta = "C:/plantillasHDwebserver/RequestedBikesInProcessLorna.xls";
            }

            if (Session["Titulo"].ToString() == "Bikes In Transit To Dealers")
            {
                LlenaDataSetBikesInTransitToDealers(Data);
                ARuta = "C:/plantillasHDwebserver/BikesInTransitToDealersLorna.xls";
            }

            // Bikes Sold is exported through the delivered grid and its template, not through
            // GrSoldBikes.
            if (Session["Titulo"].ToString() == "Bikes Delivered To Dealer" || Session["Titulo"].ToString() == "Bikes At Store" || Session["Titulo"].ToString() == "Bikes Sold")
            {
                LlenaDataSetBikesDeliveredToDealer(Data);
                ARuta = "C:/plantillasHDwebserver/BikesDeliveredToDealerLorna3.xls";
            }

            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {
                // A TipReporte other than "D" or "G" leaves ARuta empty, so PAM titles export
                // nothing in that case.
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInTransitToWarehouse(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMInTransitToWarehouseRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMInTransitToWarehouseG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMInTransitToWarehouseGRenrovik.xls";
                    }

            }

            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInUSWarehouse(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMInUSWarehouseRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMInUSWarehouseG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMInUSWarehouseGRenrovik.xls";
                    }

            }

            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInspectedUSWarehouse(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouseRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMInspectedUSWarehouseG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouseGRenrovik.xls";
                    }

            }

            if (Session["Titulo"].ToString() == "Split PAM in US Warehouse" || Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetSplitPAMInUSWarehouse(Data);
                    ARuta = "C:/plantillasHDwebserver/SplitPAMInUSWarehouseRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetSplitPAMInUSWarehouseG(Data);
                        ARuta = "C:/plantillasHDwebserver/SplitPAMInUSWarehouseGRenrovik.xls";
                    }

            }

            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMInTransitToDealer(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMInTransitToDealerRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMInTransitToDealerG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMInTransitToDealerGRenrovik.xls";
                    }

            }

            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMDeliveredToDealer(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMDeliveredToDealerRenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMDeliveredToDealerG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMDeliveredToDealerGRenrovik.xls";
                    }

            }



            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {
                if (TipReporte == "D")
                {
                    LlenaDataSetPAMReturnedToACE(Data);
                    ARuta = "C:/plantillasHDwebserver/PAMReturnedToACERenrovik.xls";
                }
                else
                    if (TipReporte == "G")
                    {
                        LlenaDataSetPAMReturnedToACEG(Data);
                        ARuta = "C:/plantillasHDwebserver/PAMReturnedToACEGRenrovik.xls";
                    }

            }

            // Leaving here sends no headers or bytes, so the page renders normally.
            if (ARuta == "")
            {
                return;
            }

            // AddTable registers every table in Data. FlexCel template tags refer to them by table
            // name, which is why each LlenaDataSet method uses a fixed name.
            XlsReport.AddTable(Data);

            Byte[] Bytes = null;

            // The template is opened read-only with FileShare.ReadWrite, so several requests can
            // read it at once even if another process has it open for writing.
            FileStream stream = new FileStream(ARuta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            MemoryStream v = new MemoryStream();
            // Run reads the template from stream and writes the filled workbook into v.
            XlsReport.Run(stream, v);

            Bytes = v.ToArray();

            // Clear drops any page output already buffered, so the response carries only the file.
            Response.Clear();

            // The download is always named Test.xls, whatever the title.
            Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
            Response.ContentType = "application/excel";
            v.Position = 0;
            Response.BinaryWrite(v.ToArray());
            // Response.End stops the request after the bytes are written, so the page's HTML is
            // not rendered.
            Response.End();

            XlsReport.ClearConnections();
        }

        /// <summary>
        /// Copies GrBikesInTransitToUSWarehouse into a BikesInTransitToUSWarehouse table. The
        /// assignments are not in column order; the mapping is 3 Color, 4 Family, 5 FO, 6 Model, 7
        /// OrderingDealer, 8 PlannedBuildDate, 9 SecuritySystem, 10 VIN, 11 Wheel, 12 Year.
        /// </summary>
        internal void LlenaDataSetBikesInTransitToUSWarehouse(DataSet Data)
        {
            DataTable T25 = Data.Tables.Add("BikesInTransitToUSWarehouse");
            
            
            // This title test repeats the caller's check. Under any other title no columns exist,
            // and the loop's first assignment throws.
            if (Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse")
            {                

                T25.Columns.Add("Color", typeof(string));
                T25.Columns.Add("Family", typeof(string));
                T25.Columns.Add("FO", typeof(string));
                T25.Columns.Add("Model", typeof(string));
                T25.Columns.Add("OrderingDealer", typeof(string));
                T25.Columns.Add("PlannedBuildDate", typeof(string));
                T25.Columns.Add("SecuritySystem", typeof(string));
                T25.Columns.Add("VIN", typeof(string));
                T25.Columns.Add("Wheel", typeof(string));
                T25.Columns.Add("Year", typeof(string));

            }     


            // Adds one DataRow per grid row, taking each field by grid column index and storing it
            // in a string column.
            for ( int i=0; i<this.GrBikesInTransitToUSWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T25.NewRow();
                NewRecord["OrderingDealer"] = GrBikesInTransitToUSWarehouse[7, i];
                NewRecord["Family"] = GrBikesInTransitToUSWarehouse[4, i];
                NewRecord["Year"] = GrBikesInTransitToUSWarehouse[12, i];
                NewRecord["Model"] = GrBikesInTransitToUSWarehouse[6, i];
                NewRecord["Color"] = GrBikesInTransitToUSWarehouse[3, i];
                NewRecord["VIN"] = GrBikesInTransitToUSWarehouse[10, i];
                NewRecord["Wheel"] = GrBikesInTransitToUSWarehouse[11, i];
                NewRecord["SecuritySystem"] = GrBikesInTransitToUSWarehouse[9, i];
                NewRecord["FO"] = GrBikesInTransitToUSWarehouse[5, i];
                NewRecord["PlannedBuildDate"] = GrBikesInTransitToUSWarehouse[8, i];
                T25.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// Builds a BikesInUSWarehouse table from GrBikesInUSWarehouse columns 3 to 14 in
        /// alphabetical field order. ExportaGridAExcel calls it only for non-dealer profiles.
        /// </summary>
        internal void LlenaDataSetBikesInUSWarehouse(DataSet Data)
        {
            DataTable T22 = Data.Tables.Add("BikesInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "Bikes In US Warehouse")
            {                

                T22.Columns.Add("Color", typeof(string));
                T22.Columns.Add("DateInWarehouse", typeof(string));
                T22.Columns.Add("DaysInWarehouse", typeof(string));             
                T22.Columns.Add("Family", typeof(string));
                T22.Columns.Add("FO", typeof(string));            
                T22.Columns.Add("InvoiceNumber", typeof(string));            
                T22.Columns.Add("Model", typeof(string));            
                T22.Columns.Add("OrderingDealer", typeof(string));             
                T22.Columns.Add("SecuritySystem", typeof(string));            
                T22.Columns.Add("VIN", typeof(string));            
                T22.Columns.Add("Wheel", typeof(string));            
                T22.Columns.Add("Year", typeof(string));            
            }     


            // Loops to the RowCount set at bind time; an empty result gives a table with columns
            // but no rows, and the template then gets no data lines.
            for ( int i=0; i<this.GrBikesInUSWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T22.NewRow();               
                NewRecord["Color"] = GrBikesInUSWarehouse[3, i];
                NewRecord["DateInWarehouse"] = GrBikesInUSWarehouse[4, i];
                NewRecord["DaysInWarehouse"] = GrBikesInUSWarehouse[5, i];              
                NewRecord["Family"] = GrBikesInUSWarehouse[6, i];
                NewRecord["FO"] = GrBikesInUSWarehouse[7, i];             
                NewRecord["InvoiceNumber"] = GrBikesInUSWarehouse[8, i];             
                NewRecord["Model"] = GrBikesInUSWarehouse[9, i];               
                NewRecord["OrderingDealer"] = GrBikesInUSWarehouse[10, i];             
                NewRecord["SecuritySystem"] = GrBikesInUSWarehouse[11, i];
                NewRecord["VIN"] = GrBikesInUSWarehouse[12, i];
                NewRecord["Wheel"] = GrBikesInUSWarehouse[13, i];
                NewRecord["Year"] = GrBikesInUSWarehouse[14, i];

                T22.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// Builds a RequestedBikesInProcess table from GrRequestedBikesInProcess. FO comes from
        /// column 5 and Family from column 6, the reverse of their alphabetical order in the table.
        /// </summary>
        internal void LlenaDataSetRequestedBikesInProcess(DataSet Data)
        {
            DataTable T26 = Data.Tables.Add("RequestedBikesInProcess");
            
            
            if (Session["Titulo"].ToString() == "Requested Bikes In Process")
            {                

                T26.Columns.Add("Color", typeof(string));
                T26.Columns.Add("DateInWarehouse", typeof(string));
                T26.Columns.Add("Family", typeof(string));             
                T26.Columns.Add("FO", typeof(string));
                T26.Columns.Add("ImportControl", typeof(string));            
                T26.Columns.Add("Model", typeof(string));            
                T26.Columns.Add("OrderingDealer", typeof(string));            
                T26.Columns.Add("SecuritySystem", typeof(string));             
                T26.Columns.Add("TaggedDealer", typeof(string));            
                T26.Columns.Add("VIN", typeof(string));            
                T26.Columns.Add("Wheel", typeof(string));            
                T26.Columns.Add("Year", typeof(string));            
            }     


            for ( int i=0; i<this.GrRequestedBikesInProcess.RowCount ; i++)
            {                
                DataRow NewRecord=T26.NewRow();               
                NewRecord["Color"] = GrRequestedBikesInProcess[3, i];
                NewRecord["DateInWarehouse"] = GrRequestedBikesInProcess[4, i];
                NewRecord["Family"] = GrRequestedBikesInProcess[6, i];             
                NewRecord["FO"] = GrRequestedBikesInProcess[5, i];
                NewRecord["ImportControl"] = GrRequestedBikesInProcess[7, i];             
                NewRecord["Model"] = GrRequestedBikesInProcess[8, i];               
                NewRecord["OrderingDealer"] = GrRequestedBikesInProcess[9, i];             
                NewRecord["SecuritySystem"] = GrRequestedBikesInProcess[10, i];
                NewRecord["TaggedDealer"] = GrRequestedBikesInProcess[11, i];
                NewRecord["VIN"] = GrRequestedBikesInProcess[12, i];
                NewRecord["Wheel"] = GrRequestedBikesInProcess[13, i];
                NewRecord["Year"] = GrRequestedBikesInProcess[14, i];

                T26.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// Builds a BikesInTransitToDealers table from GrBikesInTransitToDealers. Here FO is column
        /// 6 and Family column 7, while the other fields follow the grid from 3 to 14.
        /// </summary>
        internal void LlenaDataSetBikesInTransitToDealers(DataSet Data)
        {
            DataTable T24 = Data.Tables.Add("BikesInTransitToDealers");
            
            
            if (Session["Titulo"].ToString() == "Bikes In Transit To Dealers")
            {                

                T24.Columns.Add("Color", typeof(string));
                T24.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                T24.Columns.Add("DealershipETA", typeof(string));             
                T24.Columns.Add("Family", typeof(string));
                T24.Columns.Add("FO", typeof(string));            
                T24.Columns.Add("ImportControl", typeof(string));            
                T24.Columns.Add("Model", typeof(string));            
                T24.Columns.Add("OrderingDealer", typeof(string));             
                T24.Columns.Add("SecuritySystem", typeof(string));            
                T24.Columns.Add("VIN", typeof(string));            
                T24.Columns.Add("Wheel", typeof(string));            
                T24.Columns.Add("Year", typeof(string));            
            }     


            for ( int i=0; i<this.GrBikesInTransitToDealers.RowCount ; i++)
            {                
                DataRow NewRecord=T24.NewRow();               
                NewRecord["Color"] = GrBikesInTransitToDealers[3, i];
                NewRecord["DateShippedFromMexicanBorder"] = GrBikesInTransitToDealers[4, i];
                NewRecord["DealershipETA"] = GrBikesInTransitToDealers[5, i];              
                NewRecord["Family"] = GrBikesInTransitToDealers[7, i];
                NewRecord["FO"] = GrBikesInTransitToDealers[6, i];             
                NewRecord["ImportControl"] = GrBikesInTransitToDealers[8, i];             
                NewRecord["Model"] = GrBikesInTransitToDealers[9, i];               
                NewRecord["OrderingDealer"] = GrBikesInTransitToDealers[10, i];             
                NewRecord["SecuritySystem"] = GrBikesInTransitToDealers[11, i];
                NewRecord["VIN"] = GrBikesInTransitToDealers[12, i];
                NewRecord["Wheel"] = GrBikesInTransitToDealers[13, i];
                NewRecord["Year"] = GrBikesInTransitToDealers[14, i];

                T24.Rows.Add(NewRecord);
            }                      
        }

        /// <summary>
        /// Builds a BikesDeliveredToDealer table from GrBikesDeiveredToDealers columns 3 to 15. It
        /// serves the delivered, at-store and sold titles, and it adds WarehouseWithdrawalDate,
        /// which the BikesSold table lacks.
        /// </summary>
        internal void LlenaDataSetBikesDeliveredToDealer(DataSet Data)
        {
            DataTable T27 = Data.Tables.Add("BikesDeliveredToDealer");
            
            
            if (Session["Titulo"].ToString() == "Bikes Delivered To Dealer" || Session["Titulo"].ToString() == "Bikes At Store" || Session["Titulo"].ToString() == "Bikes Sold")
            {                

                T27.Columns.Add("Color", typeof(string));
                T27.Columns.Add("CustomsReleaseDate", typeof(string));
                T27.Columns.Add("DateReceivedByDealer", typeof(string));
                T27.Columns.Add("DateSoldByDealer", typeof(string));             
                T27.Columns.Add("Family", typeof(string));
                T27.Columns.Add("FO", typeof(string));            
                T27.Columns.Add("Model", typeof(string));            
                T27.Columns.Add("OrderingDealer", typeof(string));             
                T27.Columns.Add("SecuritySystem", typeof(string));            
                T27.Columns.Add("VIN", typeof(string));            
                T27.Columns.Add("WarehouseWithdrawalDate", typeof(string));            
                T27.Columns.Add("Wheel", typeof(string));            
                T27.Columns.Add("Year", typeof(string));            
            }     


            for ( int i=0; i<this.GrBikesDeiveredToDealers.RowCount ; i++)
            {                
                DataRow NewRecord=T27.NewRow();               
                NewRecord["Color"] = GrBikesDeiveredToDealers[3, i];
                NewRecord["CustomsReleaseDate"] = GrBikesDeiveredToDealers[4, i];
                NewRecord["DateReceivedByDealer"] = GrBikesDeiveredToDealers[5, i];
                NewRecord["DateSoldByDealer"] = GrBikesDeiveredToDealers[6, i];              
                NewRecord["Family"] = GrBikesDeiveredToDealers[7, i];
                NewRecord["FO"] = GrBikesDeiveredToDealers[8, i];             
                NewRecord["Model"] = GrBikesDeiveredToDealers[9, i];               
                NewRecord["OrderingDealer"] = GrBikesDeiveredToDealers[10, i];             
                NewRecord["SecuritySystem"] = GrBikesDeiveredToDealers[11, i];
                NewRecord["VIN"] = GrBikesDeiveredToDealers[12, i];
                NewRecord["WarehouseWithdrawalDate"] = GrBikesDeiveredToDealers[13, i];
                NewRecord["Wheel"] = GrBikesDeiveredToDealers[14, i];
                NewRecord["Year"] = GrBikesDeiveredToDealers[15, i];

                T27.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed in-transit-to-warehouse export from GrPamInTransitToWarehouse. Grid columns
        /// 3 to 5, 7, 9 and 12 to 19 are copied; 6, 8, 10 and 11 are skipped.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToWarehouse(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {                

                T28.Columns.Add("ASNQuantity", typeof(string));
                T28.Columns.Add("CountryOfOrigin", typeof(string));
                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("DateShipped", typeof(string));             
                T28.Columns.Add("Description", typeof(string));
                T28.Columns.Add("eta", typeof(string));
                T28.Columns.Add("ETABorder", typeof(string));
                T28.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));            
                T28.Columns.Add("PartNumber", typeof(string));                            
                T28.Columns.Add("ProductValue", typeof(string));            
                T28.Columns.Add("ProfitCenter", typeof(string));            
                T28.Columns.Add("SalesClass", typeof(string));            

            }     


            for ( int i=0; i<this.GrPamInTransitToWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();               
                NewRecord["ASNQuantity"] = GrPamInTransitToWarehouse[3, i];
                NewRecord["CountryOfOrigin"] = GrPamInTransitToWarehouse[4, i];
                NewRecord["CustomerPONumber"] = GrPamInTransitToWarehouse[5, i];
                NewRecord["DateShipped"] = GrPamInTransitToWarehouse[7, i];
                NewRecord["Description"] = GrPamInTransitToWarehouse[9, i];  
                NewRecord["ETABorder"] = GrPamInTransitToWarehouse[12, i];
                NewRecord["HDMCInvoiceNumber"] = GrPamInTransitToWarehouse[13, i];
                NewRecord["OrderingDealer"] = GrPamInTransitToWarehouse[14, i];
                NewRecord["OrderNumber"] = GrPamInTransitToWarehouse[15, i];
                NewRecord["PartNumber"] = GrPamInTransitToWarehouse[16, i];
                NewRecord["ProductValue"] = GrPamInTransitToWarehouse[17, i];
                NewRecord["ProfitCenter"] = GrPamInTransitToWarehouse[18, i];
                NewRecord["SalesClass"] = GrPamInTransitToWarehouse[19, i];


                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The G variant. It uses the same table name as the detailed export because only one of
        /// the two runs per DataSet, and it copies grid columns 3, 4 and 7 to 11.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToWarehouseG(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in transit to Warehouse")
            {                

                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("DateShipped", typeof(string));             
                T28.Columns.Add("eta", typeof(string));
                T28.Columns.Add("ETABorder", typeof(string));
                T28.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));                           
                T28.Columns.Add("ProductValue", typeof(string));                        

            }     


            for ( int i=0; i<this.GrPamInTransitToWarehouseG.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();               
                NewRecord["CustomerPONumber"] = GrPamInTransitToWarehouseG[3, i];
                NewRecord["DateShipped"] = GrPamInTransitToWarehouseG[4, i];
                NewRecord["ETABorder"] = GrPamInTransitToWarehouseG[7, i];
                NewRecord["HDMCInvoiceNumber"] = GrPamInTransitToWarehouseG[8, i];
                NewRecord["OrderingDealer"] = GrPamInTransitToWarehouseG[9, i];
                NewRecord["OrderNumber"] = GrPamInTransitToWarehouseG[10, i];
                NewRecord["ProductValue"] = GrPamInTransitToWarehouseG[11, i];
                
                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed PAM in-warehouse export. It copies grid columns 3 to 8 and 13 to 19; 9 to
        /// 12 are not copied.
        /// </summary>
        internal void LlenaDataSetPAMInUSWarehouse(DataSet Data)
        {
            DataTable T29 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {                

                T29.Columns.Add("ASNQuantity", typeof(string));
                T29.Columns.Add("CountryOfOrigin", typeof(string));
                T29.Columns.Add("CustomerPONumber", typeof(string));
                T29.Columns.Add("DateReceived", typeof(string));             
                T29.Columns.Add("DaysInWarehouse", typeof(string));            
                T29.Columns.Add("Description", typeof(string));
                T29.Columns.Add("DiasHabilesInWH", typeof(string));            
                T29.Columns.Add("HDMCInvoiceNumber", typeof(string));            
                T29.Columns.Add("OrderingDealer", typeof(string));            
                T29.Columns.Add("OrderNumber", typeof(string));            
                T29.Columns.Add("PartNumber", typeof(string));                            
                T29.Columns.Add("ProductValue", typeof(string));            
                T29.Columns.Add("ProfitCenter", typeof(string));            
                T29.Columns.Add("SalesClass", typeof(string));            

            }     


            for ( int i=0; i<this.GrPamInUSWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T29.NewRow();               
                NewRecord["ASNQuantity"] = GrPamInUSWarehouse[3, i];
                NewRecord["CountryOfOrigin"] = GrPamInUSWarehouse[4, i];
                NewRecord["CustomerPONumber"] = GrPamInUSWarehouse[5, i];
                NewRecord["DateReceived"] = GrPamInUSWarehouse[6, i];
                NewRecord["DaysInWarehouse"] = GrPamInUSWarehouse[7, i];
                NewRecord["Description"] = GrPamInUSWarehouse[8, i];  
                NewRecord["HDMCInvoiceNumber"] = GrPamInUSWarehouse[13, i];
                NewRecord["OrderingDealer"] = GrPamInUSWarehouse[14, i];
                NewRecord["OrderNumber"] = GrPamInUSWarehouse[15, i];
                NewRecord["PartNumber"] = GrPamInUSWarehouse[16, i];
                NewRecord["ProductValue"] = GrPamInUSWarehouse[17, i];
                NewRecord["ProfitCenter"] = GrPamInUSWarehouse[18, i];
                NewRecord["SalesClass"] = GrPamInUSWarehouse[19, i];


                T29.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The G variant with the same table name as the detailed one. It copies grid columns 3, 4,
        /// 5, 7 and 11 to 15.
        /// </summary>
        internal void LlenaDataSetPAMInUSWarehouseG(DataSet Data)
        {
            DataTable T29 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in US Warehouse")
            {                

                T29.Columns.Add("ControlFH", typeof(string));
                T29.Columns.Add("CustomerPONumber", typeof(string));
                T29.Columns.Add("DateReceived", typeof(string));             
                T29.Columns.Add("DaysInWarehouse", typeof(string));            
                T29.Columns.Add("DiasHabilesInWH", typeof(string));            
                T29.Columns.Add("ETABorder", typeof(string));
                T29.Columns.Add("HDMCInvoiceNumber", typeof(string));            
                T29.Columns.Add("OrderingDealer", typeof(string));            
                T29.Columns.Add("OrderNumber", typeof(string));            
                T29.Columns.Add("ProductValue", typeof(string));
                          
            }     


            for ( int i=0; i<this.GrPamInUSWarehouseG.RowCount ; i++)
            {                
                DataRow NewRecord=T29.NewRow();               
                NewRecord["ControlFH"] = GrPamInUSWarehouseG[3, i];
                NewRecord["CustomerPONumber"] = GrPamInUSWarehouseG[4, i];
                NewRecord["DateReceived"] = GrPamInUSWarehouseG[5, i];
                NewRecord["DaysInWarehouse"] = GrPamInUSWarehouseG[7, i];
                NewRecord["ETABorder"] = GrPamInUSWarehouseG[11, i];
                NewRecord["HDMCInvoiceNumber"] = GrPamInUSWarehouseG[12, i];
                NewRecord["OrderingDealer"] = GrPamInUSWarehouseG[13, i];
                NewRecord["OrderNumber"] = GrPamInUSWarehouseG[14, i];
                NewRecord["ProductValue"] = GrPamInUSWarehouseG[15, i];
              
                T29.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The inspected export reuses the PAMInUSWarehouse table name, so its template must expect
        /// that name. It copies grid columns 3 to 9 and 15 to 23.
        /// </summary>
        internal void LlenaDataSetPAMInspectedUSWarehouse(DataSet Data)
        {
            DataTable T30 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {                

                T30.Columns.Add("ASNQuantity", typeof(string));
                T30.Columns.Add("CountryOfOrigin", typeof(string));
                T30.Columns.Add("CustomerPONumber", typeof(string));
                T30.Columns.Add("DateInspected", typeof(string));
                T30.Columns.Add("DateReceived", typeof(string));             
                T30.Columns.Add("DaysInWarehouse", typeof(string));            
                T30.Columns.Add("Description", typeof(string));
                T30.Columns.Add("DiasHabilesInWH", typeof(string));            
                T30.Columns.Add("HDMCInvoiceNumber", typeof(string));            
                T30.Columns.Add("OrderingDealer", typeof(string));            
                T30.Columns.Add("OrderNumber", typeof(string));            
                T30.Columns.Add("PartNumber", typeof(string));                            
                T30.Columns.Add("ProductValue", typeof(string));            
                T30.Columns.Add("ProfitCenter", typeof(string));            
                T30.Columns.Add("QuantityReceived", typeof(string));           
                T30.Columns.Add("SalesClass", typeof(string));            
                T30.Columns.Add("UnitOfMeasurment", typeof(string));            

            }     


            for ( int i=0; i<this.GrPAMInspectedInUSWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T30.NewRow();               
                NewRecord["ASNQuantity"] = GrPAMInspectedInUSWarehouse[3, i];
                NewRecord["CountryOfOrigin"] = GrPAMInspectedInUSWarehouse[4, i];
                NewRecord["CustomerPONumber"] = GrPAMInspectedInUSWarehouse[5, i];
                NewRecord["DateInspected"] = GrPAMInspectedInUSWarehouse[6, i];
                NewRecord["DateReceived"] = GrPAMInspectedInUSWarehouse[7, i];
                NewRecord["DaysInWarehouse"] = GrPAMInspectedInUSWarehouse[8, i];
                NewRecord["Description"] = GrPAMInspectedInUSWarehouse[9, i];  
                NewRecord["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouse[15, i];
                NewRecord["OrderingDealer"] = GrPAMInspectedInUSWarehouse[16, i];
                NewRecord["OrderNumber"] = GrPAMInspectedInUSWarehouse[17, i];
                NewRecord["PartNumber"] = GrPAMInspectedInUSWarehouse[18, i];
                NewRecord["ProductValue"] = GrPAMInspectedInUSWarehouse[19, i];
                NewRecord["ProfitCenter"] = GrPAMInspectedInUSWarehouse[20, i];
                NewRecord["QuantityReceived"] = GrPAMInspectedInUSWarehouse[21, i];
                NewRecord["SalesClass"] = GrPAMInspectedInUSWarehouse[22, i];
                NewRecord["UnitOfMeasurment"] = GrPAMInspectedInUSWarehouse[23, i];


                T30.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The inspected G variant, also named PAMInUSWarehouse. It copies grid columns 3 to 7 and
        /// 13 to 16.
        /// </summary>
        internal void LlenaDataSetPAMInspectedUSWarehouseG(DataSet Data)
        {
            DataTable T30 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM Inspected in US Warehouse")
            {                

                T30.Columns.Add("ControlFH", typeof(string));
                T30.Columns.Add("CustomerPONumber", typeof(string));
                T30.Columns.Add("DateInspected", typeof(string));
                T30.Columns.Add("DateReceived", typeof(string));             
                T30.Columns.Add("DaysInWarehouse", typeof(string));            
                T30.Columns.Add("DiasHabilesInWH", typeof(string));
                T30.Columns.Add("HDMCInvoiceNumber", typeof(string));            
                T30.Columns.Add("OrderingDealer", typeof(string));            
                T30.Columns.Add("OrderNumber", typeof(string));            
                T30.Columns.Add("ProductValue", typeof(string));            

            }     


            for ( int i=0; i<this.GrPAMInspectedInUSWarehouseG.RowCount ; i++)
            {                
                DataRow NewRecord=T30.NewRow();               
                NewRecord["ControlFH"] = GrPAMInspectedInUSWarehouseG[3, i];
                NewRecord["CustomerPONumber"] = GrPAMInspectedInUSWarehouseG[4, i];
                NewRecord["DateInspected"] = GrPAMInspectedInUSWarehouseG[5, i];
                NewRecord["DateReceived"] = GrPAMInspectedInUSWarehouseG[6, i];
                NewRecord["DaysInWarehouse"] = GrPAMInspectedInUSWarehouseG[7, i];
                NewRecord["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouseG[13, i];
                NewRecord["OrderingDealer"] = GrPAMInspectedInUSWarehouseG[14, i];
                NewRecord["OrderNumber"] = GrPAMInspectedInUSWarehouseG[15, i];
                NewRecord["ProductValue"] = GrPAMInspectedInUSWarehouseG[16, i];


                T30.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed in-transit-to-dealer export, stored under the PAMInTransitToWarehouse table
        /// name. It copies grid columns 3, 5 to 8, 10 to 14 and 16 to 19.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToDealer(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {                

                T28.Columns.Add("ASNQuantity", typeof(string));
                T28.Columns.Add("crd", typeof(string));
                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("CustomsReleaseDate", typeof(string));             
                T28.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                T28.Columns.Add("Description", typeof(string));
                T28.Columns.Add("ds", typeof(string));
                T28.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T28.Columns.Add("ImportControlNo", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));
                T28.Columns.Add("PartNumber", typeof(string));
                T28.Columns.Add("ProfitCenter", typeof(string));            
                T28.Columns.Add("QuantityShippedFromMexicanBorder", typeof(string));            
                T28.Columns.Add("SalesClass", typeof(string));            
                T28.Columns.Add("UnitOfMeasurement", typeof(string));                           

            }     


            for ( int i=0; i<this.GrPAMInTransitToDealer.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();               
                NewRecord["ASNQuantity"] = GrPAMInTransitToDealer[3, i];
                NewRecord["CustomerPONumber"] = GrPAMInTransitToDealer[5, i];
                NewRecord["CustomsReleaseDate"] = GrPAMInTransitToDealer[6, i];
                NewRecord["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealer[7, i];
                NewRecord["Description"] = GrPAMInTransitToDealer[8, i];  
                NewRecord["HDMCInvoiceNumber"] = GrPAMInTransitToDealer[10, i];
                NewRecord["ImportControlNo"] = GrPAMInTransitToDealer[11, i];
                NewRecord["OrderingDealer"] = GrPAMInTransitToDealer[12, i];
                NewRecord["OrderNumber"] = GrPAMInTransitToDealer[13, i];
                NewRecord["PartNumber"] = GrPAMInTransitToDealer[14, i];
                NewRecord["ProfitCenter"] = GrPAMInTransitToDealer[16, i];
                NewRecord["QuantityShippedFromMexicanBorder"] = GrPAMInTransitToDealer[17, i];
                NewRecord["SalesClass"] = GrPAMInTransitToDealer[18, i];
                NewRecord["UnitOfMeasurement"] = GrPAMInTransitToDealer[19, i];


                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The in-transit-to-dealer G export, also named PAMInTransitToWarehouse. It copies grid
        /// columns 4 to 6 and 8 to 13.
        /// </summary>
        internal void LlenaDataSetPAMInTransitToDealerG(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM in transit to dealer")
            {                

                T28.Columns.Add("crd", typeof(string));
                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("CustomsReleaseDate", typeof(string));             
                T28.Columns.Add("DateShippedFromMexicanBorder", typeof(string));
                T28.Columns.Add("ds", typeof(string));
                T28.Columns.Add("ETADealer", typeof(string));
                T28.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T28.Columns.Add("ImportControlNo", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));                           
                T28.Columns.Add("ProductValue", typeof(string));                        

            }     


            for ( int i=0; i<this.GrPAMInTransitToDealerG.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();               
                NewRecord["CustomerPONumber"] = GrPAMInTransitToDealerG[4, i];
                NewRecord["CustomsReleaseDate"] = GrPAMInTransitToDealerG[5, i];
                NewRecord["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealerG[6, i];
                NewRecord["ETADealer"] = GrPAMInTransitToDealerG[8, i];  
                NewRecord["HDMCInvoiceNumber"] = GrPAMInTransitToDealerG[9, i];
                NewRecord["ImportControlNo"] = GrPAMInTransitToDealerG[10, i];
                NewRecord["OrderingDealer"] = GrPAMInTransitToDealerG[11, i];
                NewRecord["OrderNumber"] = GrPAMInTransitToDealerG[12, i];
                NewRecord["ProductValue"] = GrPAMInTransitToDealerG[13, i];
               
                
                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed delivered-to-dealer export under the PAMInTransitToWarehouse name. It
        /// copies grid columns 5 to 8, 10 to 19.
        /// </summary>
        internal void LlenaDataSetPAMDeliveredToDealer(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {                

                T28.Columns.Add("crd", typeof(string));
                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("CustomsReleaseDate", typeof(string));             
                T28.Columns.Add("DateReceivedByDealer", typeof(string));            
                T28.Columns.Add("Description", typeof(string));
                T28.Columns.Add("drd", typeof(string));
                T28.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));            
                T28.Columns.Add("PartNumber", typeof(string));
                T28.Columns.Add("ProductValue", typeof(string));
                T28.Columns.Add("ProfitCenter", typeof(string));            
                T28.Columns.Add("QuantityReceivedAtDealer", typeof(string));  
                T28.Columns.Add("QuantityShippedFromMexicanBorder", typeof(string));            
                T28.Columns.Add("SalesClass", typeof(string));            
                T28.Columns.Add("UnitOfMeasurement", typeof(string));                           

            }     


            for ( int i=0; i<this.GrPAMDeliveredToDealer.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();               
                NewRecord["CustomerPONumber"] = GrPAMDeliveredToDealer[5, i];
                NewRecord["CustomsReleaseDate"] = GrPAMDeliveredToDealer[6, i];
                NewRecord["DateReceivedByDealer"] = GrPAMDeliveredToDealer[7, i];
                NewRecord["Description"] = GrPAMDeliveredToDealer[8, i];  
                NewRecord["HDMCInvoiceNumber"] = GrPAMDeliveredToDealer[10, i];
                NewRecord["OrderingDealer"] = GrPAMDeliveredToDealer[11, i];
                NewRecord["OrderNumber"] = GrPAMDeliveredToDealer[12, i];
                NewRecord["PartNumber"] = GrPAMDeliveredToDealer[13, i];
                NewRecord["ProductValue"] = GrPAMDeliveredToDealer[14, i];
                NewRecord["ProfitCenter"] = GrPAMDeliveredToDealer[15, i];
                NewRecord["QuantityReceivedAtDealer"] = GrPAMDeliveredToDealer[16, i];
                NewRecord["QuantityShippedFromMexicanBorder"] = GrPAMDeliveredToDealer[17, i];
                NewRecord["SalesClass"] = GrPAMDeliveredToDealer[18, i];
                NewRecord["UnitOfMeasurement"] = GrPAMDeliveredToDealer[19, i];


                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The delivered G export fills a column named HDMC rather than HDMCInvoiceNumber. It
        /// copies grid columns 4, 6 to 8, 10 to 12 and 14.
        /// </summary>
        internal void LlenaDataSetPAMDeliveredToDealerG(DataSet Data)
        {
            DataTable T28 = Data.Tables.Add("PAMInTransitToWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM delivered to dealer")
            {                

                T28.Columns.Add("ControlFH", typeof(string));
                T28.Columns.Add("crd", typeof(string));
                T28.Columns.Add("CustomerPONumber", typeof(string));
                T28.Columns.Add("CustomsReleaseDate", typeof(string));
                T28.Columns.Add("DateReceivedByDealer", typeof(string));
                T28.Columns.Add("drd", typeof(string));
                T28.Columns.Add("HDMC", typeof(string));
                T28.Columns.Add("OrderingDealer", typeof(string));
                T28.Columns.Add("OrderNumber", typeof(string));
                T28.Columns.Add("ProductValue", typeof(string));

            }     


            for ( int i=0; i<this.GrPAMDeliveredToDealerG.RowCount ; i++)
            {                
                DataRow NewRecord=T28.NewRow();
                NewRecord["ControlFH"] = GrPAMDeliveredToDealerG[4, i];
                NewRecord["CustomerPONumber"] = GrPAMDeliveredToDealerG[6, i];
                NewRecord["CustomsReleaseDate"] = GrPAMDeliveredToDealerG[7, i];
                NewRecord["DateReceivedByDealer"] = GrPAMDeliveredToDealerG[8, i];
                NewRecord["HDMC"] = GrPAMDeliveredToDealerG[10, i];
                NewRecord["OrderingDealer"] = GrPAMDeliveredToDealerG[11, i];
                NewRecord["OrderNumber"] = GrPAMDeliveredToDealerG[12, i];
                NewRecord["ProductValue"] = GrPAMDeliveredToDealerG[14, i];


                T28.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed split export has the widest table, 32 fields. It copies grid columns 3 to
        /// 11, 14 to 17 and 19 to 36 under the PAMInUSWarehouse name.
        /// </summary>
        internal void LlenaDataSetSplitPAMInUSWarehouse(DataSet Data)
        {
            DataTable T33 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "Split PAM in US Warehouse" || Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010")
            {                

                T33.Columns.Add("ASNQuantity", typeof(string));
                T33.Columns.Add("CountryOfOrigin", typeof(string));
                T33.Columns.Add("CustomerPONumber", typeof(string));
                T33.Columns.Add("DateInspected", typeof(string));
                T33.Columns.Add("DateReceived", typeof(string));             
                T33.Columns.Add("DateShipped", typeof(string));            
                T33.Columns.Add("DayReceived", typeof(string));
                T33.Columns.Add("DaysInWarehouse", typeof(string));
                T33.Columns.Add("Description", typeof(string));  
                T33.Columns.Add("DiasHabilesInWH", typeof(string));                
                T33.Columns.Add("ETABorder", typeof(string));
                T33.Columns.Add("ExtendedPrice", typeof(string));
                T33.Columns.Add("FAvisoSplit", typeof(string));
                T33.Columns.Add("FHIHTSCode", typeof(string));
                T33.Columns.Add("HDMCInvoiceNumber", typeof(string));          
                T33.Columns.Add("hts", typeof(string));            
                T33.Columns.Add("InvoiceDate", typeof(string));            
                T33.Columns.Add("OrderingDealer", typeof(string));            
                T33.Columns.Add("OrderNumber", typeof(string));            
                T33.Columns.Add("PartNumber", typeof(string));                            
                T33.Columns.Add("ProductValue", typeof(string));            
                T33.Columns.Add("ProfitCenter", typeof(string));            
                T33.Columns.Add("QuantityReceived", typeof(string));                        
                T33.Columns.Add("QuantitySplit", typeof(string));                         
                T33.Columns.Add("ReasonForSplit", typeof(string));                            
                T33.Columns.Add("SalesClass", typeof(string));            
                T33.Columns.Add("UnitOfMeasurment", typeof(string));            
                T33.Columns.Add("UnitPrice", typeof(string));            
                T33.Columns.Add("WeekReceived", typeof(string));            
                T33.Columns.Add("WeekShipped", typeof(string));                                                                              
                T33.Columns.Add("YearReceived", typeof(string));            
                T33.Columns.Add("YearShipped", typeof(string));            
            }     


            for ( int i=0; i<this.GrSplitPAMInUSWarehouse.RowCount ; i++)
            {                
                DataRow NewRecord=T33.NewRow();               
                NewRecord["ASNQuantity"] = GrSplitPAMInUSWarehouse[3, i];
                NewRecord["CountryOfOrigin"] = GrSplitPAMInUSWarehouse[4, i];
                NewRecord["CustomerPONumber"] = GrSplitPAMInUSWarehouse[5, i];
                NewRecord["DateInspected"] = GrSplitPAMInUSWarehouse[6, i];
                NewRecord["DateReceived"] = GrSplitPAMInUSWarehouse[7, i];
                NewRecord["DateShipped"] = GrSplitPAMInUSWarehouse[8, i];
                NewRecord["DayReceived"] = GrSplitPAMInUSWarehouse[9, i];
                NewRecord["DaysInWarehouse"] = GrSplitPAMInUSWarehouse[10, i];
                NewRecord["Description"] = GrSplitPAMInUSWarehouse[11, i];                  
                NewRecord["ETABorder"] = GrSplitPAMInUSWarehouse[14, i];
                NewRecord["ExtendedPrice"] = GrSplitPAMInUSWarehouse[15, i];
                NewRecord["FAvisoSplit"] = GrSplitPAMInUSWarehouse[16, i];
                NewRecord["FHIHTSCode"] = GrSplitPAMInUSWarehouse[17, i];
                NewRecord["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouse[19, i];                
                NewRecord["hts"] = GrSplitPAMInUSWarehouse[20, i];
                NewRecord["InvoiceDate"] = GrSplitPAMInUSWarehouse[21, i];
                NewRecord["OrderingDealer"] = GrSplitPAMInUSWarehouse[22, i];
                NewRecord["OrderNumber"] = GrSplitPAMInUSWarehouse[23, i];
                NewRecord["PartNumber"] = GrSplitPAMInUSWarehouse[24, i];
                NewRecord["ProductValue"] = GrSplitPAMInUSWarehouse[25, i];
                NewRecord["ProfitCenter"] = GrSplitPAMInUSWarehouse[26, i];
                NewRecord["QuantityReceived"] = GrSplitPAMInUSWarehouse[27, i];
                NewRecord["QuantitySplit"] = GrSplitPAMInUSWarehouse[28, i];
                NewRecord["ReasonForSplit"] = GrSplitPAMInUSWarehouse[29, i];
                NewRecord["SalesClass"] = GrSplitPAMInUSWarehouse[30, i];
                NewRecord["UnitOfMeasurment"] = GrSplitPAMInUSWarehouse[31, i];
                NewRecord["UnitPrice"] = GrSplitPAMInUSWarehouse[32, i];
                NewRecord["WeekReceived"] = GrSplitPAMInUSWarehouse[33, i];
                NewRecord["WeekShipped"] = GrSplitPAMInUSWarehouse[34, i];
                NewRecord["YearReceived"] = GrSplitPAMInUSWarehouse[35, i];
                NewRecord["YearShipped"] = GrSplitPAMInUSWarehouse[36, i];

                T33.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The split G export. FAvisoSplit and InvoiceDate are added after the other fields, which
        /// makes no difference because values are set by name.
        /// </summary>
        internal void LlenaDataSetSplitPAMInUSWarehouseG(DataSet Data)
        {
            DataTable T33 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "Split PAM in US Warehouse" || Session["Titulo"].ToString() == "Split PAM in US Warehouse Prior To 2010")
            {                

                T33.Columns.Add("ControlFH", typeof(string));
                T33.Columns.Add("CustomerPONumber", typeof(string));
                T33.Columns.Add("DateReceived", typeof(string));
                T33.Columns.Add("DateShipped", typeof(string));
                T33.Columns.Add("DayReceived", typeof(string));            
                T33.Columns.Add("DaysInWarehouse", typeof(string));
                T33.Columns.Add("DiasHabilesInWH", typeof(string));
                T33.Columns.Add("ETABorder", typeof(string));
                T33.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T33.Columns.Add("OrderingDealer", typeof(string));
                T33.Columns.Add("OrderNumber", typeof(string));            
                T33.Columns.Add("ProductValue", typeof(string));            
                T33.Columns.Add("WeekReceived", typeof(string));            
                T33.Columns.Add("WeekShipped", typeof(string));                                                                              
                T33.Columns.Add("YearReceived", typeof(string));            
                T33.Columns.Add("YearShipped", typeof(string));

                T33.Columns.Add("FAvisoSplit", typeof(string));

                T33.Columns.Add("InvoiceDate", typeof(string));

            }     


            for ( int i=0; i<this.GrSplitPAMInUSWarehouseG.RowCount ; i++)
            {                
                DataRow NewRecord=T33.NewRow();               
                NewRecord["ControlFH"] = GrSplitPAMInUSWarehouseG[3, i];
                NewRecord["CustomerPONumber"] = GrSplitPAMInUSWarehouseG[4, i];
                NewRecord["DateReceived"] = GrSplitPAMInUSWarehouseG[5, i];
                NewRecord["DateShipped"] = GrSplitPAMInUSWarehouseG[6, i];
                NewRecord["DayReceived"] = GrSplitPAMInUSWarehouseG[7, i];
                NewRecord["DaysInWarehouse"] = GrSplitPAMInUSWarehouseG[8, i];
                NewRecord["ETABorder"] = GrSplitPAMInUSWarehouseG[12, i];
                NewRecord["FAvisoSplit"] = GrSplitPAMInUSWarehouseG[13, i];
                NewRecord["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouseG[15, i];                
                NewRecord["InvoiceDate"] = GrSplitPAMInUSWarehouseG[16, i];
                NewRecord["OrderingDealer"] = GrSplitPAMInUSWarehouseG[17, i];
                NewRecord["OrderNumber"] = GrSplitPAMInUSWarehouseG[18, i];
                NewRecord["ProductValue"] = GrSplitPAMInUSWarehouseG[19, i];
                NewRecord["WeekReceived"] = GrSplitPAMInUSWarehouseG[20, i];
                NewRecord["WeekShipped"] = GrSplitPAMInUSWarehouseG[21, i];
                NewRecord["YearReceived"] = GrSplitPAMInUSWarehouseG[22, i];
                NewRecord["YearShipped"] = GrSplitPAMInUSWarehouseG[23, i];

                T33.Rows.Add(NewRecord);
            }            
        }

        /// <summary>
        /// The detailed export for the returned title copies grid columns 3 to 16 in order under
        /// the PAMInUSWarehouse name.
        /// </summary>
        internal void LlenaDataSetPAMReturnedToACE(DataSet Data)
        {
            DataTable T32 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {                

                T32.Columns.Add("Carrier", typeof(string));
                T32.Columns.Add("CustomerPONumber", typeof(string));
                T32.Columns.Add("DateShippedFromUSWarehouse", typeof(string));             
                T32.Columns.Add("Description", typeof(string));            
                T32.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T32.Columns.Add("OrderingDealer", typeof(string));            
                T32.Columns.Add("OrderNumber", typeof(string));            
                T32.Columns.Add("PartNumber", typeof(string));                            
                T32.Columns.Add("ProductValue", typeof(string));            
                T32.Columns.Add("ProfitCenter", typeof(string));            
                T32.Columns.Add("Pronumber", typeof(string));            
                T32.Columns.Add("QuantityShippedFromUSWarehouse", typeof(string));            
                T32.Columns.Add("SalesClass", typeof(string));            
                T32.Columns.Add("UnitOfMeasure", typeof(string));                     

            }     


            for ( int i=0; i<this.GrPAMReturnedToACE.RowCount ; i++)
            {                
                DataRow NewRecord=T32.NewRow();               
                NewRecord["Carrier"] = GrPAMReturnedToACE[3, i];
                NewRecord["CustomerPONumber"] = GrPAMReturnedToACE[4, i];
                NewRecord["DateShippedFromUSWarehouse"] = GrPAMReturnedToACE[5, i];
                NewRecord["Description"] = GrPAMReturnedToACE[6, i];                  
                NewRecord["HDMCInvoiceNumber"] = GrPAMReturnedToACE[7, i];
                NewRecord["OrderingDealer"] = GrPAMReturnedToACE[8, i];
                NewRecord["OrderNumber"] = GrPAMReturnedToACE[9, i];
                NewRecord["PartNumber"] = GrPAMReturnedToACE[10, i];
                NewRecord["ProductValue"] = GrPAMReturnedToACE[11, i];
                NewRecord["ProfitCenter"] = GrPAMReturnedToACE[12, i];
                NewRecord["Pronumber"] = GrPAMReturnedToACE[13, i];
                NewRecord["QuantityShippedFromUSWarehouse"] = GrPAMReturnedToACE[14, i];
                NewRecord["SalesClass"] = GrPAMReturnedToACE[15, i];
                NewRecord["UnitOfMeasure"] = GrPAMReturnedToACE[16, i];


                T32.Rows.Add(NewRecord);
            }           
          
        }

        /// <summary>
        /// The G export for the returned title copies grid columns 3 to 8 into six fields.
        /// </summary>
        internal void LlenaDataSetPAMReturnedToACEG(DataSet Data)
        {
            DataTable T32 = Data.Tables.Add("PAMInUSWarehouse");
            
            
            if (Session["Titulo"].ToString() == "PAM returned to ACE")
            {                

                T32.Columns.Add("CustomerPONumber", typeof(string));
                T32.Columns.Add("DateShippedFromUSWarehouse", typeof(string));             
                T32.Columns.Add("HDMCInvoiceNumber", typeof(string));
                T32.Columns.Add("OrderingDealer", typeof(string));            
                T32.Columns.Add("OrderNumber", typeof(string));            
                T32.Columns.Add("ProductValue", typeof(string));            

            }     


            for ( int i=0; i<this.GrPAMReturnedToACEG.RowCount ; i++)
            {                
                DataRow NewRecord=T32.NewRow();               
                NewRecord["CustomerPONumber"] = GrPAMReturnedToACEG[3, i];
                NewRecord["DateShippedFromUSWarehouse"] = GrPAMReturnedToACEG[4, i];
                NewRecord["HDMCInvoiceNumber"] = GrPAMReturnedToACEG[5, i];
                NewRecord["OrderingDealer"] = GrPAMReturnedToACEG[6, i];
                NewRecord["OrderNumber"] = GrPAMReturnedToACEG[7, i];
                NewRecord["ProductValue"] = GrPAMReturnedToACEG[8, i];


                T32.Rows.Add(NewRecord);
            }           
          
        }


        /// <summary>
        /// Sends anyone without a user key back to WebForm7PAM.aspx. Otherwise it shows the user's
        /// name and enables or disables the menu links according to perfil_usuario.
        /// </summary>
        internal void ValidaSesion()
        {
            // A null Session["cve_usuario"] is the only login test. Server.Transfer here ends the
            // request, so the rest of Page_Load does not run.
            if (Session["cve_usuario"] == null)
            {
                Server.Transfer("WebForm7PAM.aspx");
            }
            else
            {
                lblUser.Visible = true;
                lblUser1.Visible = true;
                // string.Format turns a null nombre_usuario into an empty string, so Trim cannot
                // fail when the name is missing.
                lblUser.Text = "" + string.Format("{0}", Session["nombre_usuario"]).Trim();

                string Perfil;
                // A logged-in session without perfil_usuario throws here.
                Perfil = Session["perfil_usuario"].ToString();

                // The profile tests are separate ifs on exact, case-sensitive strings. A profile
                // not listed leaves every link as the markup set it.
                if (Perfil == "administrator")
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                // Dealer profiles are the only ones that get lnDealers as well as ln_Consulta.
                if (Perfil == "dealer" || Perfil == "dealerRequest")
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                // The hdm, hdmc and 3pl profiles get the same settings as administrator: only
                // ln_Consulta is enabled.
                if (Perfil == "hdm")
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }
                if (Perfil == "hdmc")
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }
                if (Perfil == "3pl")
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;

                }

                // The asp and operator profiles disable all eight links this method sets; lnSwap
                // is not one of them.
                if (Perfil == "asp")
                {
                    this.ln_Consulta.Enabled = false;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                if (Perfil == "operator")
                {
                    this.ln_Consulta.Enabled = false;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }
            }
        }

    }
}
