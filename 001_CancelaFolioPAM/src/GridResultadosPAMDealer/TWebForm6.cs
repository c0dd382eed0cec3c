/*
 * Shows one report, chosen by the text in Session["Titulo"], by running the SQL text the caller
 * left in Session["Sentencia"] against the connection string in Session["Cx"]. On the first
 * request Page_Load checks the login through ValidaSesion, copies the query into Session["SelStr"]
 * and calls ObtieneResultado, which makes the matching DataGrid visible and loads the same rows
 * into its paired AdvWebGrid. Sort and paging handlers rewrite or reuse Session["SelStr"] and call
 * ObtieneResultado again, while row commands put a VIN or part number into the session and
 * transfer to a detail page. The export buttons go through ExportaGridAExcel, which copies the
 * AdvWebGrid cells for the current title into a DataSet through one Llena method and streams a
 * FlexCel workbook. All of these share state only through session keys and the page's controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GridResultadosPAMDealer
{
	/// <summary>
	/// Summary description for WebForm6.
	/// </summary>
	public class TWebForm6 : System.Web.UI.Page
	{
		/// <summary>
		/// Composes a SQL Server connection string for the HDPAM catalog from the UsuarioBD,
		/// ServidorBD and PasswordBD appSettings keys once, when the type is first initialized; a
		/// missing key adds empty text, since string concatenation treats null as empty.
		/// </summary>
		public static readonly System.String CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		/// <summary>
		/// The numbered DGResultado grids are the on-screen report tables. ObtieneResultado sets
		/// Visible and DataSource only on those whose title, and for PAM titles whose report type,
		/// matches, so every other grid keeps its markup visibility and gets no rows from it.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.DataGrid DGResultado2;
		protected System.Web.UI.WebControls.DataGrid DGResultado3;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Each AdvWebGrid is loaded with the same rows as one DataGrid in ObtieneResultado, with
		/// RowCount set to the number of rows returned; the export methods loop up to RowCount and
		/// read cells as grid[column, row], so this one is the source for
		/// LlenaDataSetBikesInTransitToUSWarehouse.
		/// </summary>
		protected TMSWebControls.AdvWebGrid GrBikesInTransitToUSWarehouse;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DataGrid DGResultado4;
		protected TMSWebControls.AdvWebGrid GrBikesInUSWarehouse;
		protected TMSWebControls.AdvWebGrid GrRequestedBikesInProcess;
		protected TMSWebControls.AdvWebGrid GrBikesInTransitToDealers;
		protected System.Web.UI.WebControls.DataGrid DGResultado5;
		/// <summary>
		/// Filled for three titles, Bikes Delivered To Dealer, Bikes At Store and Bikes Sold, and
		/// read back by LlenaDataSetBikesDeliveredToDealer for all three.
		/// </summary>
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
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		/// <summary>
		/// ValidaSesion makes lblUser1 and lblUser visible and writes the session user name into
		/// lblUser.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		protected System.Web.UI.WebControls.DataGrid DGResultado6;
		/// <summary>
		/// Filled only for the Bikes Sold title, which also fills GrBikesDeiveredToDealers in the
		/// branch before it.
		/// </summary>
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
		/// Heading label; Page_Load writes Session["Titulo"] into it in upper case on the first
		/// request only.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DataGrid DGResultado15;
		protected System.Web.UI.WebControls.DataGrid DGResultado16;
		protected System.Web.UI.WebControls.DataGrid DGResultado17;
		protected System.Web.UI.WebControls.DataGrid DGResultado18;
		protected System.Web.UI.WebControls.DataGrid DGResultado19;
		/// <summary>
		/// Grids whose names end in G are chosen when Session["TipoReporte"] is "0"; their partners
		/// without the G take any other value. For example, the PAM in transit to Warehouse title
		/// with "0" fills DGResultado15 and this grid, otherwise DGResultado7 and
		/// GrPamInTransitToWarehouse.
		/// </summary>
		protected TMSWebControls.AdvWebGrid GrPamInTransitToWarehouseG;
		protected System.Web.UI.WebControls.DataGrid DGDiscrepancias;
		protected System.Web.UI.WebControls.Label lbDiscrepancies;
		/// <summary>
		/// Shown only for the Shipment Status title, together with DGDiferencias1 to
		/// DGDiferencias3, lbDiscrepancies and Label1, Label6 and Label7, which ObtieneResultado
		/// fills from three extra queries of its own.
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
		internal int pvColLink;

#region Web Form Designer generated code
		/// <summary>
		/// Attaches every event handler in InitializeComponent before base.OnInit raises Init, so
		/// Page_Load and the grid and link handlers are in place for this request. In that wiring,
		/// DGResultado's paging goes to DataGrid1_PageIndexChanged, DGResultado4 uses the handlers
		/// whose names end in 1, and most navigation links use the handlers ending in Click1.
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
			this.DGResultado10.SelectedIndexChanged += new System.EventHandler(this.DGResultado10_SelectedIndexChanged);
			this.DGResultado18.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado18_SortCommand);
			this.DGResultado11.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado11_ItemCommand);
			this.DGResultado11.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado11_SortCommand);
			this.DGResultado19.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado19_SortCommand);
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
		#endregion

		/// <summary>
		/// Wired to DGResultado's PageIndexChanged despite its name. It stores the requested page
		/// and reruns Session["SelStr"], so whatever sort suffix the last sort handler appended is
		/// kept on the new page.
		/// </summary>
		private void DataGrid1_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			// CurrentPageIndex must be set before ObtieneResultado, because that method ends with
			// DataBind, which renders the page the grid points at when it binds.
			DGResultado.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Flips the shared sort direction and rebuilds the query for DGResultado.
		/// Session["SortDir"] holds " ASC" or " DESC" with a leading space: " ASC" becomes " DESC"
		/// and " DESC" becomes " ASC"; any other value is left as is and appended unchanged. The
		/// key must already exist, because ToString on a missing session entry throws
		/// NullReferenceException. The direction is one value for every grid on the page, so
		/// sorting another column continues flipping from the last direction used anywhere.
		/// </summary>
		private void DGResultado_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			// String.Compare here is culture-aware and case-sensitive, so " asc", or "ASC" without
			// the space, counts as any other value and is not flipped.
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			// The query is rebuilt from Session["Sentencia"], not from the previous SelStr, so
			// sort suffixes never pile up. Example: Sentencia "Q", a column SortExpression "VIN"
			// and a stored " ASC" give "Q VIN  DESC", with two spaces from the separator plus the
			// stored leading space.
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			// Session.Add overwrites an existing SelStr, and the paging handlers reuse this value,
			// so the chosen order survives later page changes.
			Session.Add("SelStr",V_SelStr);
			// ObtieneResultado reads Session["Titulo"] again to decide which grids to fill, so the
			// same title must still be in the session when a sort arrives.
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Returns the text placed after the base query for a sort. If source is a DataGrid and one
		/// of its declared columns has exactly this SortExpression, the text is returned as the
		/// grid defines it; otherwise it is wrapped in square brackets as a SQL Server quoted
		/// identifier.
		/// </summary>
		private string ExpresionOrden(Object source, string AOrden)
		{
			// A source that is not a DataGrid makes the cast yield null, which skips the column
			// search and always takes the bracket path.
			DataGrid grid = source as DataGrid;
			if (grid != null)
			{
				// Columns that a DataGrid generates automatically are not in its Columns
				// collection, so their field names never match here and are bracketed instead.
				foreach (DataGridColumn col in grid.Columns)
				{
					// The comparison is case-sensitive: a column SortExpression "Vin" does not
					// match "VIN", and the bracketed form is returned instead.
					if (System.String.Compare(col.SortExpression, AOrden) == 0)
						return AOrden;
				}
			}
			// Each closing bracket is doubled so the text stays inside one identifier. Example:
			// "Due]Date" becomes "[Due]]Date]", and "Order Date" becomes "[Order Date]".
			return "[" + AOrden.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Handles the VIN command on a DGResultado row: the serial read from the row's cell 10 is
		/// saved in Session["Serie"] and the request is transferred to DetalleBike.aspx. Other
		/// command names, such as the grid's own sort and page commands, also raise ItemCommand and
		/// fall through here without action.
		/// </summary>
		private void DGResultado_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			// The command name comes from the clicked button column; the comparison is exact and
			// case-sensitive, so "vin" is ignored.
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				// Cell 10 is a position in the rendered row, so adding, removing or reordering
				// columns in the markup changes which value is read.
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
				// "&nbsp;" is what a DataGrid bound column renders for an empty value, so a row
				// with no serial is ignored rather than opening the detail page with a blank key.
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					// Session.Add replaces any serial stored by an earlier click.
					Session.Add("Serie", V_Serie);
					// The true argument keeps the form and query string collections for
					// DetalleBike.aspx. Server.Transfer ends processing of this page, so nothing
					// after it runs.
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		private void DGResultado_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Same VIN flow for DGResultado2, the Bikes In US Warehouse grid, but here the serial sits
		/// in cell 12.
		/// </summary>
		private void DGResultado2_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// DGResultado3, the Requested Bikes In Process grid, reads the serial from cell 12 before
		/// transferring to DetalleBike.aspx; an "&amp;nbsp;" cell leaves the page where it is.
		/// </summary>
		private void DGResultado3_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}
		
		private void DGResultado4_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		/// <summary>
		/// Pages DGResultado2 and reruns the current Session["SelStr"] through ObtieneResultado;
		/// the new index is stored before the rebind so the requested page renders.
		/// </summary>
		private void DGResultado2_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado2.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Paging for DGResultado3; like the other paging handlers, it fetches the whole result
		/// from the database again rather than reusing rows held on the page.
		/// </summary>
		private void DGResultado3_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado3.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado4_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sorting for DGResultado2, toggling the shared Session["SortDir"]. Example: stored "
		/// DESC" and column "FO" found among the grid's columns give SelStr = Sentencia + " FO
		/// ASC", and " ASC" is stored for the next click.
		/// </summary>
		private void DGResultado2_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado3_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado4_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression);
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void ln_Consulta_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void Button1_Click(object sender, EventArgs e)
		{
		}

		private void DGResultado4_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Button2 and ImageButton1 both start the same Excel export for the title currently in the
		/// session.
		/// </summary>
		private void Button2_Click(object sender, EventArgs e)
		{
			ExportaGridAExcel();
		}

		/// <summary>
		/// Paints a DGResultado2 row Firebrick with WhiteSmoke text when cell 10 holds a number
		/// above 30. Example: "45" is painted, while "30" and an empty cell are not.
		/// </summary>
		private void DGResultado2_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// The handler runs for every item the grid binds, and cell 10 must exist and hold an
			// integer, an empty string or "&nbsp;"; any other text, such as "12.5", makes
			// Convert.ToInt32 throw FormatException during DataBind.
			string vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
			int rt = System.String.Compare(vCad, "");
			// Both blank forms are mapped to "0" so they count as under the limit instead of
			// failing the conversion.
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			if (Convert.ToInt32(vCad) > 30)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		private void DGResultado2_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// VIN command for DGResultado4, the Bikes In Transit To Dealers grid, reading the serial
		/// from cell 11; this is the handler InitializeComponent wires for that grid.
		/// </summary>
		private void DGResultado4_ItemCommand1(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		/// <summary>
		/// Paging for DGResultado4, which keeps the order of the last sort because it reruns the
		/// stored Session["SelStr"].
		/// </summary>
		private void DGResultado4_PageIndexChanged1(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado4; it shares Session["SortDir"] with every other grid, so one
		/// click here sets the direction any later sort on the page starts from.
		/// </summary>
		private void DGResultado4_SortCommand1(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void LinkButton2_Click(object sender, EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnStatus_Click(object sender, EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnReporting_Click(object sender, EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnDealers_Click(object sender, EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnShipment_Click(object sender, EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void DGResultado_DataBinding(Object sender, EventArgs e)
		{
		}

		/// <summary>
		/// VIN command for DGResultado5, which ObtieneResultado fills for the delivered, at-store
		/// and sold titles; the serial is in cell 12.
		/// </summary>
		private void DGResultado5_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		/// <summary>
		/// Pages DGResultado5 and reruns the stored query; under Bikes Sold the same call also
		/// rebinds DGResultado6, whose page index is kept separately.
		/// </summary>
		private void DGResultado5_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado5.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado5. Example: stored " ASC" and column "Model" found in the
		/// grid give a query ending in "Model  DESC", and " DESC" is stored for the next click.
		/// </summary>
		private void DGResultado5_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado5_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// VIN command for DataGrid1, reading the serial from cell 12 and following the same blank
		/// check and transfer as the other VIN handlers.
		/// </summary>
		private void DataGrid1_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		/// <summary>
		/// Paging for DataGrid1, rebinding the whole page through ObtieneResultado with the current
		/// Session["SelStr"].
		/// </summary>
		private void DataGrid1_PageIndexChanged1(Object source, DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DataGrid1, using the same base query plus expression plus direction
		/// pattern as the other grids.
		/// </summary>
		private void DataGrid1_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Image button route into the Excel export; the click coordinates in the event arguments
		/// are not used.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ExportaGridAExcel();
		}

		/// <summary>
		/// The navigation links wired in InitializeComponent all transfer to WebForm1PAM.aspx
		/// keeping the form values; which of them a user can click is set per profile in
		/// ValidaSesion.
		/// </summary>
		private void ln_Consulta_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void LinkButton2_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnStatus_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnReporting_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnDealers_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnShipment_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		/// <summary>
		/// lnSelling, lnAdmon and lnSwap go to the same page as the other links; ValidaSesion
		/// disables lnSelling and lnAdmon for every profile it lists and never changes lnSwap.
		/// </summary>
		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		private void lnAdmon_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}		

		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx",true);
		}

		/// <summary>
		/// VIN command for DGResultado6, the Bikes Sold grid, which reads the serial from cell 11,
		/// one position earlier than DGResultado5 does for the same title.
		/// </summary>
		private void DGResultado6_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"VIN");
			if (rt == 0)
			{
				string V_Serie = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				int rt1 = System.String.Compare(V_Serie,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("Serie", V_Serie);
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
		}

		/// <summary>
		/// Paging for DGResultado6; ObtieneResultado rebinds both sold-bike grids, since the Bikes
		/// Sold title matches two of its branches.
		/// </summary>
		private void DGResultado6_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado6.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
        }

		/// <summary>
		/// Sort toggle for DGResultado6. Because DGResultado5 shows the same query under Bikes
		/// Sold, sorting here reorders both grids on the next bind.
		/// </summary>
		private void DGResultado6_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Handles the PartNumber command on a DGResultado7 row: the part number from cell 10 and
		/// the invoice from cell 3 go into the session with pagAnterior set to GridResultados.aspx,
		/// and only profiles other than dealer and dealerRequest are transferred to
		/// DetallePAM.aspx.
		/// </summary>
		private void DGResultado7_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
				// The invoice cell is read without a blank check, so an empty invoice is stored as
				// the text "&nbsp;".
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[3].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					// perfil_usuario must be in the session; a missing entry throws here, after
					// the three values above have already been stored.
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					// For dealer and dealerRequest profiles the session values are still updated,
					// but no transfer happens and the same page renders again.
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// PartNumber command for DGResultado8, the detail PAM in US Warehouse grid, with the same
		/// cells as DGResultado7: part number 10, invoice 3.
		/// </summary>
		private void DGResultado8_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[3].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}

		/// <summary>
		/// PartNumber command for DGResultado10, the detail Split PAM grid; this grid has the part
		/// number in cell 19 and the invoice in cell 1.
		/// </summary>
		private void DGResultado10_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[19].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[1].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// DGResultado11, the detail PAM in transit to dealer grid, reads the part number from cell
		/// 11 and the invoice from cell 12.
		/// </summary>
		private void DGResultado11_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// DGResultado12, the detail PAM delivered to dealer grid, reads the part number from cell
		/// 10 and the invoice from cell 11.
		/// </summary>
		private void DGResultado12_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// DGResultado13, the detail PAM returned to ACE grid, reads the part number from cell 11
		/// and the invoice from cell 3.
		/// </summary>
		private void DGResultado13_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[3].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// DGResultado14 reads the part number from cell 10 and the invoice from cell 3, then
		/// applies the same profile check before DetallePAM.aspx.
		/// </summary>
		private void DGResultado14_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[10].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[3].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}

		/// <summary>
		/// DGResultado9, the detail PAM Inspected in US Warehouse grid, reads the part number from
		/// cell 13 and the invoice from cell 3, then applies the same profile check before
		/// DetallePAM.aspx.
		/// </summary>
		private void DGResultado9_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			int rt = System.String.Compare(e.CommandName,
				"PartNumber");
			if (rt == 0)
			{
				string V_PartNumber = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[13].Text;
				string V_HDMCInvoice = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[3].Text;
				int rt1 = System.String.Compare(V_PartNumber,
					"&nbsp;");
				if (rt1 != 0)
				{
					Session.Add("PartNumber", V_PartNumber);
					Session.Add("HDMCInvoice", V_HDMCInvoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					int rt2 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealer");
					int rt3 = System.String.Compare(Session["perfil_usuario"].ToString(),
						"dealerRequest");
					if (rt2 != 0 && rt3 != 0)
						Server.Transfer("DetallePAM.aspx",true);
				}
			}
		}
		
		/// <summary>
		/// Sort toggle for DGResultado7; the flipped direction is stored before the query is
		/// rebuilt, so when the session holds " ASC" the first click sorts descending.
		/// </summary>
		private void DGResultado7_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		
		/// <summary>
		/// Sort toggle for DGResultado8, rebuilding SelStr from the base query on every click.
		/// </summary>
		private void DGResultado8_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado7_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			
		}

		/// <summary>
		/// Red row for DGResultado8 when cell 11 is above 3. Example: "4" paints the row, "3"
		/// leaves it, an empty or "&amp;nbsp;" cell counts as 0, and non-integer text throws during
		/// binding.
		/// </summary>
		private void DGResultado8_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
            string vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[11].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0 )
				vCad = "0";
			if (Convert.ToInt32(vCad) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort toggle for DGResultado9, the detail PAM Inspected grid; it reruns that report's
		/// query with the new suffix.
		/// </summary>
		private void DGResultado9_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Same threshold of 3 as DGResultado8, applied to cell 14 of DGResultado9; a value of 5
		/// turns the row Firebrick with WhiteSmoke text.
		/// </summary>
		private void DGResultado9_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[14].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			if (Convert.ToInt32(vCad) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort toggle for DGResultado13, the detail PAM returned to ACE grid.
		/// </summary>
		private void DGResultado13_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		private void DGResultado17_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sort toggle for DGResultado15, the grouped PAM in transit to Warehouse grid;
		/// InitializeComponent wires no command or paging handler for it.
		/// </summary>
		private void DGResultado15_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado16, the grouped PAM in US Warehouse grid.
		/// </summary>
		private void DGResultado16_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		/// <summary>
		/// Highlights a grouped PAM in US Warehouse row when cell 6 exceeds 3; the grouped layout
		/// has the checked value at cell 6, not at cell 11 as in DGResultado8.
		/// </summary>
		private void DGResultado16_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[6].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			if (Convert.ToInt32(vCad) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort toggle for DGResultado17, the grouped PAM Inspected grid.
		/// </summary>
		private void DGResultado17_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		/// <summary>
		/// DGResultado17 applies the same rule to cell 7: above 3 is red, blanks count as 0, and
		/// only integer text converts.
		/// </summary>
		private void DGResultado17_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[7].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			if (Convert.ToInt32(vCad) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort toggle for DGResultado18, the grouped Split PAM grid, which serves both Split PAM
		/// titles.
		/// </summary>
		private void DGResultado18_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado10, the detail Split PAM grid.
		/// </summary>
		private void DGResultado10_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado19, the grouped PAM in transit to dealer grid.
		/// </summary>
		private void DGResultado19_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado12, the detail PAM delivered to dealer grid; its
		/// ItemDataBound colours are applied again on every rebind, since they are set per item
		/// while binding.
		/// </summary>
		private void DGResultado12_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado20, the grouped PAM returned to ACE grid.
		/// </summary>
		private void DGResultado20_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado11, the detail PAM in transit to dealer grid.
		/// </summary>
		private void DGResultado11_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort toggle for DGResultado21, the grouped PAM delivered to dealer grid.
		/// </summary>
		private void DGResultado21_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			int rt = System.String.Compare(Session["SortDir"].ToString(),
				" ASC");
			if (rt == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else
			{
				int rt1 = System.String.Compare(Session["SortDir"].ToString(),
					" DESC");
				if (rt1 == 0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir"," ASC");
				}
			}
			string V_SelStr = Session["Sentencia"].ToString()+" "+ExpresionOrden(source, e.SortExpression)+" "+
				Session["SortDir"].ToString();
			Session.Add("SelStr",V_SelStr);
			ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}

		/// <summary>
		/// Colours a DGResultado12 row by comparing two numeric cells and then checking a third.
		/// Cells 5 and 6 are read as doubles: green when cell 5 is larger, Firebrick when smaller,
		/// unchanged when equal. Cell 12 above 0 then turns only the background yellow and keeps
		/// any WhiteSmoke text already set.
		/// </summary>
		private void DGResultado12_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string vCad;
			// Blanks in any of the three cells become "0" before conversion, so a row with both
			// quantity cells empty compares equal and keeps its default colours.
			string vCad1 = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[5].Text;
			string vCad2 = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[6].Text;
			vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[12].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			rt = System.String.Compare(vCad1, "");
			if (rt == 0 || System.String.Compare(vCad1, "&nbsp;") == 0)
				vCad1 = "0";
			rt = System.String.Compare(vCad2, "");
			if (rt == 0 || System.String.Compare(vCad2, "&nbsp;") == 0)
				vCad2 = "0";
			if (Convert.ToDouble(vCad1) > Convert.ToDouble(vCad2))
			{
				e.Item.BackColor = System.Drawing.Color.Green;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
			if (Convert.ToDouble(vCad1) < Convert.ToDouble(vCad2))
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
			// Checked last so it wins over the green or red background. Example: cells 5 and 6
			// holding 8 and 10 plus cell 12 holding "2" end with a yellow background and
			// WhiteSmoke text. Cell 12 is converted as an integer, so "2.5" throws here even
			// though the other two cells accept decimals.
			if ( Convert.ToInt32(vCad) > 0 )
			{
				e.Item.BackColor = System.Drawing.Color.Yellow;
			}
		}

		/// <summary>
		/// Grouped PAM delivered to dealer rows turn yellow when cell 5 holds an integer above 0;
		/// blanks count as 0 and keep the default colour.
		/// </summary>
		private void DGResultado21_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			string vCad;
			vCad = ((System.Web.UI.WebControls.TableRow)e.Item).Cells[5].Text;
			int rt = System.String.Compare(vCad, "");
			if (rt == 0 || System.String.Compare(vCad, "&nbsp;") == 0)
				vCad = "0";
			if ( Convert.ToInt32(vCad) > 0 )
			{
				e.Item.BackColor = System.Drawing.Color.Yellow;
			}
		}

		private void DGResultado10_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does its work on the first request only; postbacks leave the grids to the handlers
		/// above, which rebind through ObtieneResultado.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (IsPostBack == false)
			{
				// Must run first: with no cve_usuario in the session it transfers to
				// WebForm1PAM.aspx and this handler goes no further.
				ValidaSesion();
				// Resets SelStr to the unsorted base query so a sort left over from an earlier
				// visit does not carry into this report. Sentencia, Cx and Titulo must all be
				// present, or ToString on a null entry throws.
				string V_SelStr = Session["Sentencia"].ToString();
				Session.Add("SelStr",V_SelStr);
				ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
				string vTitulo = Session["Titulo"].ToString();
				string vtema;
				// An empty title leaves the label empty; otherwise it is upper-cased, so "Bikes
				// Sold" shows as "BIKES SOLD".
				if (vTitulo != "")
					vtema = vTitulo.ToUpper();
				else
					vtema = "";
				Label11.Text = vtema;
			}
		}

		internal void LlenaDataSetBikesSold(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("BikesSold");

			if (Session["Titulo"].ToString() == "Bikes Sold")
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateReceivedByDealer", typeof(System.String));
				_virtual.Columns.Add("DateSoldByDealer", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowBikesSold;
			
			for ( ii = 0;ii<GrSoldBikes.RowCount;ii++)
			{
				_asRowBikesSold = _virtual.NewRow();
				_asRowBikesSold["Color"] = GrSoldBikes[3,ii];
				_asRowBikesSold["CustomsReleaseDate"] = GrSoldBikes[4,ii];
				_asRowBikesSold["DateReceivedByDealer"] = GrSoldBikes[5,ii];
				_asRowBikesSold["DateSoldByDealer"] = GrSoldBikes[6,ii];
				_asRowBikesSold["Family"] = GrSoldBikes[7,ii];
				_asRowBikesSold["FO"] = GrSoldBikes[8,ii];
				_asRowBikesSold["Model"] = GrSoldBikes[9,ii];
				_asRowBikesSold["OrderingDealer"] = GrSoldBikes[10,ii];
				_asRowBikesSold["SecuritySystem"] = GrSoldBikes[11,ii];
				_asRowBikesSold["VIN"] = GrSoldBikes[12,ii];
				_asRowBikesSold["Wheel"] = GrSoldBikes[13,ii];
				_asRowBikesSold["Year"] = GrSoldBikes[14,ii];

				_virtual.Rows.Add(_asRowBikesSold);

			}
		}
		/// <summary>
		/// Runs AReporte on the AConexion connection, then, for each report title equal to
		/// Session["Titulo"], shows the matching DataGrid and loads the same DataTable into its
		/// AdvWebGrid. The checks are independent ifs, not a chain: Bikes Sold matches the
		/// delivered-to-dealer branch and its own branch, so it fills two grid pairs. PAM titles
		/// also check Session["TipoReporte"]: "0" picks the grouped pair and any other value the
		/// detail pair. A title that matches none leaves every report grid without a new source.
		/// </summary>
		internal void ObtieneResultado(String AConexion, String AReporte)
		{

			// The connection is not opened here; SqlDataAdapter.Fill opens a closed connection for
			// the fill and closes it again afterwards, and the Shipment Status queries reuse it
			// the same way.
			System.Data.SqlClient.SqlConnection _asConexion = new System.Data.SqlClient.SqlConnection(AConexion);
			
			System.Data.SqlClient.SqlDataAdapter _asAdaptador;
			System.Data.DataSet Data;

			_asAdaptador = new System.Data.SqlClient.SqlDataAdapter(AReporte,_asConexion);
			
			Data = new System.Data.DataSet();
	
			// CommandTimeout is in seconds, so 64000 allows about 17.8 hours (64000 / 3600). Only
			// this main query gets it; the three Shipment Status adapters keep the default of 30
			// seconds.
			_asAdaptador.SelectCommand.CommandTimeout = 64000;
			
			// The result lands in a table named "Bext"; an exception from the query or the
			// connection propagates to the calling handler, and nothing below runs.
			_asAdaptador.Fill(Data,"Bext");

			DataTable AResultSet = Data.Tables["Bext"];

			// Titles are compared exactly, case and spacing included, so "bikes sold" matches no
			// branch.
			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In Transit To US Warehouse");
			
			if (rt == 0)
			{
				DGResultado.Visible = true;
				DGResultado.DataSource = AResultSet.DefaultView;
				// RowCount is set from the DataTable, and the export loops stop at it, so it must
				// agree with the rows bound here.
				GrBikesInTransitToUSWarehouse.RowCount = AResultSet.Rows.Count;
				GrBikesInTransitToUSWarehouse.DataSource = AResultSet.DefaultView;
				GrBikesInTransitToUSWarehouse.BuildColumns();
			}

			int rt1 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In US Warehouse");
			if( rt1 == 0 ) {
				DGResultado2.Visible = true;
				DGResultado2.DataSource = AResultSet.DefaultView;
				GrBikesInUSWarehouse.RowCount = AResultSet.Rows.Count;
				GrBikesInUSWarehouse.DataSource = AResultSet.DefaultView;
				GrBikesInUSWarehouse.BuildColumns();
			}

			int rt2 = System.String.Compare(Session["Titulo"].ToString(),
				"Requested Bikes In Process");
			if( rt2 == 0 ) {
				DGResultado3.Visible = true;
				DGResultado3.DataSource = AResultSet.DefaultView;
				GrRequestedBikesInProcess.RowCount = AResultSet.Rows.Count;
				GrRequestedBikesInProcess.DataSource = AResultSet.DefaultView;
				GrRequestedBikesInProcess.BuildColumns();
			}

			int rt3 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In Transit To Dealers");
			if( rt3 == 0 ) {
				DGResultado4.Visible = true;
				DGResultado4.DataSource = AResultSet.DefaultView;
				GrBikesInTransitToDealers.RowCount = AResultSet.Rows.Count;
				GrBikesInTransitToDealers.DataSource = AResultSet.DefaultView;
				GrBikesInTransitToDealers.BuildColumns();
			}

			int rt4 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Delivered To Dealer");
			int rt5 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes At Store");
			int rt6 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Sold");
			// Three titles share this grid pair. Example: "Bikes At Store" sets rt5 to 0, so
			// DGResultado5 and GrBikesDeiveredToDealers are filled, and the export later uses
			// LlenaDataSetBikesDeliveredToDealer.
			if( ((rt4 == 0) || (rt5 == 0) || (rt6 == 0) )){
				DGResultado5.Visible = true;
				DGResultado5.DataSource = AResultSet.DefaultView;
				GrBikesDeiveredToDealers.RowCount = AResultSet.Rows.Count;
				GrBikesDeiveredToDealers.DataSource = AResultSet.DefaultView;
				GrBikesDeiveredToDealers.BuildColumns();
			}

			int rt7 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Sold");
			// Bikes Sold already reached the block above, so DGResultado5 and DGResultado6 both
			// become visible over the same DefaultView, and a sort reorders both.
			if( rt7 == 0 ) {
				DGResultado6.Visible = true;
				DGResultado6.DataSource = AResultSet.DefaultView;
				GrSoldBikes.RowCount = AResultSet.Rows.Count;
				GrSoldBikes.DataSource = AResultSet.DefaultView;
				GrSoldBikes.BuildColumns();
			}

			int rt8 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to Warehouse");
			if ( rt8 == 0 )
			{
				// TipoReporte must exist in the session for every PAM title; only the exact string
				// "0" selects the grouped grids.
				int rt14 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt14 == 0 )
				{
					DGResultado15.Visible = true;
					DGResultado15.DataSource = AResultSet.DefaultView;
					GrPamInTransitToWarehouseG.RowCount = AResultSet.Rows.Count;
					GrPamInTransitToWarehouseG.DataSource = AResultSet.DefaultView;
					GrPamInTransitToWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado7.Visible = true;
					DGResultado7.DataSource = AResultSet.DefaultView;
					GrPamInTransitToWarehouse.RowCount = AResultSet.Rows.Count;
					GrPamInTransitToWarehouse.DataSource = AResultSet.DefaultView;
					GrPamInTransitToWarehouse.BuildColumns();
				}
			}

			int rt9 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in US Warehouse");
			if ( rt9 == 0 )
			{
				int rt15 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt15 == 0 )
				{
					DGResultado16.Visible = true;
					DGResultado16.DataSource = AResultSet.DefaultView;
					GrPamInUSWarehouseG.RowCount = AResultSet.Rows.Count;
					GrPamInUSWarehouseG.DataSource = AResultSet.DefaultView;
					GrPamInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado8.Visible = true;
					DGResultado8.DataSource = AResultSet.DefaultView;
					GrPamInUSWarehouse.RowCount = AResultSet.Rows.Count;
					GrPamInUSWarehouse.DataSource = AResultSet.DefaultView;
					GrPamInUSWarehouse.BuildColumns();
				}
			}

			int rt10 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM Inspected in US Warehouse");
			if ( rt10 == 0 )
			{
				int rt16 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt16 == 0 )
				{
					DGResultado17.Visible = true;
					DGResultado17.DataSource = AResultSet.DefaultView;
					GrPAMInspectedInUSWarehouseG.RowCount = AResultSet.Rows.Count;
					GrPAMInspectedInUSWarehouseG.DataSource = AResultSet.DefaultView;
					GrPAMInspectedInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado9.Visible = true;
					DGResultado9.DataSource = AResultSet.DefaultView;
					GrPAMInspectedInUSWarehouse.RowCount = AResultSet.Rows.Count;
					GrPAMInspectedInUSWarehouse.DataSource = AResultSet.DefaultView;
					GrPAMInspectedInUSWarehouse.BuildColumns();
				}
			}

			int rt11 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse");
			int rt13 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse Prior To 2010");

			// Two titles share the Split PAM grids, and both go through the same TipoReporte
			// choice.
			if ( ((rt11 == 0 ) || ( rt13 == 0 )))
			{
				int rt17 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt17 == 0 )
				{
					DGResultado18.Visible = true;
					DGResultado18.DataSource = AResultSet.DefaultView;
					GrSplitPAMInUSWarehouseG.RowCount = AResultSet.Rows.Count;
					GrSplitPAMInUSWarehouseG.DataSource = AResultSet.DefaultView;
					GrSplitPAMInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado10.Visible = true;
					DGResultado10.DataSource = AResultSet.DefaultView;
					GrSplitPAMInUSWarehouse.RowCount = AResultSet.Rows.Count;
					GrSplitPAMInUSWarehouse.DataSource = AResultSet.DefaultView;
					GrSplitPAMInUSWarehouse.BuildColumns();
				}
			}

			int rt12 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to dealer");
			if ( rt12 == 0 )
			{
				int rt18 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt18 == 0 )
				{
					DGResultado19.Visible = true;
					DGResultado19.DataSource = AResultSet.DefaultView;
					GrPAMInTransitToDealerG.RowCount = AResultSet.Rows.Count;
					GrPAMInTransitToDealerG.DataSource = AResultSet.DefaultView;
					GrPAMInTransitToDealerG.BuildColumns();
				}
				else
				{
					DGResultado11.Visible = true;
					DGResultado11.DataSource = AResultSet.DefaultView;
					GrPAMInTransitToDealer.RowCount = AResultSet.Rows.Count;
					GrPAMInTransitToDealer.DataSource = AResultSet.DefaultView;
					GrPAMInTransitToDealer.BuildColumns();
				}
			}

			int rt13x = System.String.Compare(Session["Titulo"].ToString(),
				"PAM delivered to dealer");
			if ( rt13x == 0 )
			{
				int rt19 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt19 == 0 )
				{
					DGResultado21.Visible = true;
					DGResultado21.DataSource = AResultSet.DefaultView;
					GrPAMDeliveredToDealerG.RowCount = AResultSet.Rows.Count;
					GrPAMDeliveredToDealerG.DataSource = AResultSet.DefaultView;
					GrPAMDeliveredToDealerG.BuildColumns();
				}
				else
				{
					DGResultado12.Visible = true;
					DGResultado12.DataSource = AResultSet.DefaultView;
					GrPAMDeliveredToDealer.RowCount = AResultSet.Rows.Count;
					GrPAMDeliveredToDealer.DataSource = AResultSet.DefaultView;
					GrPAMDeliveredToDealer.BuildColumns();
				}
			}

			int rt14x = System.String.Compare(Session["Titulo"].ToString(),
				"PAM returned to ACE");
			if ( rt14x == 0 )
			{
				int rt20 = System.String.Compare(Session["TipoReporte"].ToString(),
					"0");
				if ( rt20 == 0 )
				{
					DGResultado20.Visible = true;
					DGResultado20.DataSource = AResultSet.DefaultView;
					GrPAMReturnedToACEG.RowCount = AResultSet.Rows.Count;
					GrPAMReturnedToACEG.DataSource = AResultSet.DefaultView;
					GrPAMReturnedToACEG.BuildColumns();
				}
				else
				{
					DGResultado13.Visible = true;
					DGResultado13.DataSource = AResultSet.DefaultView;
					GrPAMReturnedToACE.RowCount = AResultSet.Rows.Count;
					GrPAMReturnedToACE.DataSource = AResultSet.DefaultView;
					GrPAMReturnedToACE.BuildColumns();
				}
			}

			int rt15x = System.String.Compare(Session["Titulo"].ToString(),
				"Shipment Status");
			// Shipment Status shows the main result in DGShipmentStatus and then runs three fixed
			// queries of its own, each filled into a separate DataSet and shown in one
			// DGDiferencias grid.
			if ( rt15x == 0 )
			{
				DGShipmentStatus.Visible = true;
				DGShipmentStatus.DataSource = AResultSet.DefaultView;
				// Joins ASN headers and details on year and folio, products on producto, and
				// scanner entries on invoice number and product, keeping only lines whose declared
				// quantity differs from the scanned one. OS labels each line: declared 10 and
				// scanned 7 gives 10 - 7 = 3 > 0, "Shortage"; declared 5 and scanned 8 gives -3,
				// "Overage". DISTINCT removes repeated rows the joins can produce.
				String _vSentence = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
					"       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
					"       OS = CASE " +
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

				System.Data.SqlClient.SqlDataAdapter _asAdaptador1;
				System.Data.DataSet Data1;

				// Runs on the same connection object; Fill opens and closes it around this query
				// just as it did for the main report.
				_asAdaptador1 = new System.Data.SqlClient.SqlDataAdapter(_vSentence,_asConexion);
			
				Data1 = new System.Data.DataSet();
	
				_asAdaptador1.Fill(Data1,"Bext");

				DataTable _vInventarioDealer = Data1.Tables["Bext"];
				lbDiscrepancies.Text = "Differences in Quantities";
				lbDiscrepancies.Visible= true;
				DGDiferencias1.Visible = true;
				DGDiferencias1.DataSource = _vInventarioDealer.DefaultView;

				// Same joins and OS column, but the filter keeps lines whose declared quantity is
				// above 5000 whether or not it matches the scan. When both quantities are equal,
				// the CASE has no ELSE branch, so OS is NULL.
				String _vSentence1 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
					"       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
					"       OS = CASE " +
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
					" AND ad.cantidad > 5000";

				System.Data.SqlClient.SqlDataAdapter _asAdaptador2;
				System.Data.DataSet Data2;

				_asAdaptador2 = new System.Data.SqlClient.SqlDataAdapter(_vSentence1,_asConexion);
			
				Data2 = new System.Data.DataSet();
	
				_asAdaptador2.Fill(Data2,"Bext");

				DataTable _vInventarioDealer1 = Data2.Tables["Bext"];
				DGDiferencias2.Visible = true;
				DGDiferencias2.DataSource = _vInventarioDealer1.DefaultView;

				// Same text and filter as the query above, run on its own adapter and shown in
				// DGDiferencias3.
				String _vSentence2 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber, " +
					"       p.claveproducto PartNumber, es.cantidadScanner Quantity, " +
					"       OS = CASE " +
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
					" AND ad.cantidad >5000";
				System.Data.SqlClient.SqlDataAdapter _asAdaptador3;
				System.Data.DataSet Data3;

				_asAdaptador3 = new System.Data.SqlClient.SqlDataAdapter(_vSentence2,_asConexion);
			
				Data3 = new System.Data.DataSet();
	
				_asAdaptador3.Fill(Data3,"Bext");

				DataTable _vInventarioDealer2 = Data3.Tables["Bext"];
				DGDiferencias3.Visible = true;
				DGDiferencias3.DataSource = _vInventarioDealer2.DefaultView;
				Label1.Visible= true;
				Label6.Visible= true;
				Label7.Visible= true;
			}

			// Page.DataBind binds every control on the page, so each grid given a DataSource above
			// renders from it, and the ItemDataBound colouring handlers run now. Close has no
			// effect on a connection that Fill has already closed.
			DataBind();
			_asConexion.Close();
		}

		/// <summary>
		/// Builds a DataSet from the TMS grid that matches Session["Titulo"], runs the FlexCel
		/// template for that report and streams the result as an .xls download.
		/// Session["TipReporte"] picks detail ("D") or grouped ("G") for the PAM reports. With any
		/// other value no table is added and vPlantilla stays empty, and the export ends without
		/// opening a template.
		/// </summary>
		internal void ExportaGridAExcel()
		{
			// Reads the key TipReporte, which is separate from the TipoReporte key
			// ObtieneResultado reads, and expects "D" or "G" rather than "0".
			string vSentence = Session["TipReporte"].ToString();
			string vPlantilla = "";

			// The FlexCel report object receives the DataSet below and merges it into the chosen
			// template when Run is called.
			FlexCel.Report.FlexCelReport OReporte = new FlexCel.Report.FlexCelReport();

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In Transit To US Warehouse");
			// At most one Llena method runs per call, since the titles exclude one another and "D"
			// excludes "G", so table names reused by several methods never collide in this
			// DataSet.
			System.Data.DataSet Data = new System.Data.DataSet();
			if ( rt == 0 ) {
				LlenaDataSetBikesInTransitToUSWarehouse(Data);
				// Each branch pairs one Llena method, which reads the AdvWebGrid that
				// ObtieneResultado filled for the same title, with one template file.
				vPlantilla = "C:/plantillasHDwebserver/BikesInTransitToUSWarehouseMorgan.xls";
			}

			int rt1 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In US Warehouse");
			if( rt1 == 0 ) {
				int rt6 = System.String.Compare(Session["perfil_usuario"].ToString(),
					"dealer");
				int rt7 = System.String.Compare(Session["perfil_usuario"].ToString(),
					"dealerRequest");
				if( rt6 != 0 || rt7 != 0 ) {
					LlenaDataSetBikesInUSWarehouse(Data);
					vPlantilla = "C:/plantillasHDwebserver/BikesInUSWarehouseMorgan.xls";
				}
			}

			int rt2 = System.String.Compare(Session["Titulo"].ToString(),
				"Requested Bikes In Process");
			if( rt2 == 0 ) {
				LlenaDataSetRequestedBikesInProcess(Data);
				vPlantilla = "C:/plantillasHDwebserver/RequestedBikesInProcessMorgan.xls";
			}

			int rt3 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In Transit To Dealers");
			if( rt3 == 0 ) {
				LlenaDataSetBikesInTransitToDealers(Data);
				vPlantilla = "C:/plantillasHDwebserver/BikesInTransitToDealersMorgan.xls";
			}

			int rt4 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Delivered To Dealer");
			int rt4a = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes At Store");
			int rt5 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Sold");

			// Three titles share one template and one fill method, matching the single grid pair
			// ObtieneResultado fills for them.
			if( (rt4 == 0) || (rt4a == 0) || (rt5 == 0))  {
				LlenaDataSetBikesDeliveredToDealer(Data);
				vPlantilla = "C:/plantillasHDwebserver/BikesDeliveredToDealerMorgan3.xls";
			}

			///////////////////////////
			// Otros reportes  PAM   //
			///////////////////////////

			// "PAM in transit to Warehouse"
			int rt8 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to Warehouse");
			if( rt8 == 0 )
			{
				// "D" reads GrPamInTransitToWarehouse, the grid ObtieneResultado fills when
				// TipoReporte is anything but "0"; "G" reads the grouped grid filled when it is
				// "0".
				int rt9 = System.String.Compare(vSentence,
					"D");
				if ( rt9 == 0 )
				{
					LlenaDataSetPAMInTransitToWarehouse(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouse.xls";
				}
				else
				{
					int rt10 = System.String.Compare(vSentence,
						"G");
					if ( rt10 == 0 )
					{
						LlenaDataSetPAMInTransitToWarehouseG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouseG.xls";
					}
				}
			}

			// "PAM in US Warehouse"
			int rt11 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in US Warehouse");
			if( rt11 == 0 )
			{
				int rt12 = System.String.Compare(vSentence,
					"D");
				if ( rt12 == 0 )
				{
					LlenaDataSetPAMInUSWarehouse(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMInUSWarehouse.xls";
				}
				else
				{
					int rt13 = System.String.Compare(vSentence,
						"G");
					if ( rt13 == 0 )
					{
						LlenaDataSetPAMInUSWarehouseG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMInUSWarehouseG.xls";
					}
				}
			}

			//PAM Inspected in US Warehouse
			int rt14 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM Inspected in US Warehouse");
			if( rt14 == 0 )
			{
				int rt15 = System.String.Compare(vSentence,
					"D");
				if ( rt15 == 0 )
				{
					LlenaDataSetPAMInspectedUSWarehouse(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouse.xls";
				}
				else
				{
					int rt16 = System.String.Compare(vSentence,
						"G");
					if ( rt16 == 0 )
					{
						LlenaDataSetPAMInspectedUSWarehouseG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouseG.xls";
					}
				}
			}
			
			//Split PAM in US Warehouse
			int rt17 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse");
			int rt18 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse Prior To 2010");
			// Both Split PAM titles use the same templates; the fill methods check both titles as
			// well, so either one gets the full column set.
			if( ((rt17 == 0 ) || (rt18 == 0)))
			{
				int rt19 = System.String.Compare(vSentence,
					"D");
				if ( rt19 == 0 )
				{
					LlenaDataSetSplitPAMInUSWarehouse(Data);
					vPlantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouse.xls";
				}
				else
				{
					int rt20 = System.String.Compare(vSentence,
						"G");
					if ( rt20 == 0 )
					{
						LlenaDataSetSplitPAMInUSWarehouseG(Data);
						vPlantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouseG.xls";
					}
				}
			}
			
			//PAM in transit to dealer
			int rt21 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to dealer");
			if( rt21 == 0 )
			{
				int rt22 = System.String.Compare(vSentence,
					"D");
				if ( rt22 == 0 )
				{
					LlenaDataSetPAMInTransitToDealer(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMInTransitToDealer.xls";
				}
				else
				{
					int rt23 = System.String.Compare(vSentence,
						"G");
					if ( rt23 == 0 )
					{
						LlenaDataSetPAMInTransitToDealerG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMInTransitToDealerG.xls";
					}
				}
			}
			
			//PAM delivered to dealer
			int rt24 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM delivered to dealer");
			if( rt24 == 0 )
			{
				int rt25 = System.String.Compare(vSentence,
					"D");
				if ( rt25 == 0 )
				{
					LlenaDataSetPAMDeliveredToDealer(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealer.xls";
				}
				else
				{
					int rt26 = System.String.Compare(vSentence,
						"G");
					if ( rt26 == 0 )
					{
						LlenaDataSetPAMDeliveredToDealerG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealerG.xls";
					}
				}
			}
			
			//PAM returned to ACE
			int rt27 = System.String.Compare(Session["Titulo"].ToString(),
				"PAM returned to ACE");
			if( rt27 == 0 )
			{
				int rt28 = System.String.Compare(vSentence,
					"D");
				if ( rt28 == 0 )
				{
					LlenaDataSetPAMReturnedToACE(Data);
					vPlantilla = "C:/plantillasHDwebserver/PAMReturnedToACE.xls";
				}
				else
				{
					int rt29 = System.String.Compare(vSentence,
						"G");
					if ( rt29 == 0 )
					{
						LlenaDataSetPAMReturnedToACEG(Data);
						vPlantilla = "C:/plantillasHDwebserver/PAMReturnedToACEG.xls";
					}
				}
			}
			
			// Send Data (as a DataSet) to OReporte.
			OReporte.AddTable (Data);

			byte[] barray;
			barray = null;
			// Returning here also leaves Response untouched, so after the click the page renders
			// normally.
			if (vPlantilla == "")
				return;

			// FileShare.ReadWrite lets the template open even while another process holds it open
			// for writing. A missing template file throws here, before the response is touched.
			System.IO.FileStream fs = new System.IO.FileStream(vPlantilla, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			// Run reads the template from fs and writes the filled workbook into ms, taking its
			// data from the DataSet added above.
			OReporte.Run(fs, ms);
			barray = ms.ToArray();

			// Clear drops any page output buffered so far, so only the workbook bytes reach the
			// browser.
			Response.Clear();
			// Every export downloads under the fixed name Test.xls, whatever the report title.
			Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
			Response.ContentType = "application/excel";
			ms.Position = 0;
			// MemoryStream.ToArray copies the whole stream regardless of Position.
			Response.BinaryWrite(ms.ToArray());
			Response.End();

			OReporte.ClearConnections();


		}

		/// <summary>
		/// Builds the BikesInTransitToUSWarehouse table from GrBikesInTransitToUSWarehouse: ten
		/// string columns and one row per grid row up to RowCount. Columns are added only when
		/// Session["Titulo"] is Bikes In Transit To US Warehouse; called under any other title, the
		/// first row assignment throws ArgumentException because the column does not exist. With
		/// RowCount 0 the table is added with its columns and no rows.
		/// </summary>
		internal void LlenaDataSetBikesInTransitToUSWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("BikesInTransitToUSWarehouse");

			if (Session["Titulo"].ToString() == "Bikes In Transit To US Warehouse")
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("PlannedBuildDate", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowBTI;
			
			for ( ii = 0;ii<GrBikesInTransitToUSWarehouse.RowCount;ii++)
			{
				_asRowBTI = _virtual.NewRow();
				// Cells are read as grid[column, row] and stored by column name, so the order of
				// these assignments does not matter; what matters is that each index still matches
				// the grid's column layout, for example VIN at column 10.
				_asRowBTI["OrderingDealer"] = GrBikesInTransitToUSWarehouse[7,ii];
				_asRowBTI["Family"] = GrBikesInTransitToUSWarehouse[4,ii];
				_asRowBTI["Year"] = GrBikesInTransitToUSWarehouse[12,ii];
				_asRowBTI["Model"] = GrBikesInTransitToUSWarehouse[6,ii];
				_asRowBTI["Color"] = GrBikesInTransitToUSWarehouse[3,ii];
				_asRowBTI["VIN"] = GrBikesInTransitToUSWarehouse[10,ii];
				_asRowBTI["Wheel"] = GrBikesInTransitToUSWarehouse[11,ii];
				_asRowBTI["SecuritySystem"] = GrBikesInTransitToUSWarehouse[9,ii];
				_asRowBTI["FO"] = GrBikesInTransitToUSWarehouse[5,ii];
				_asRowBTI["PlannedBuildDate"] = GrBikesInTransitToUSWarehouse[8,ii];

				_virtual.Rows.Add(_asRowBTI);

			}
		}
		/// <summary>
		/// Same pattern for Bikes In US Warehouse: twelve columns filled from grid columns 3 to 14
		/// in order, Color at 3 through Year at 14.
		/// </summary>
		internal void LlenaDataSetBikesInUSWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("BikesInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In US Warehouse");
			if (rt == 0)
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("DateInWarehouse", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("InvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowBIUSW;
			
			for ( ii = 0;ii<GrBikesInUSWarehouse.RowCount;ii++)
			{
				_asRowBIUSW = _virtual.NewRow();
				_asRowBIUSW["Color"] = GrBikesInUSWarehouse[3,ii];
				_asRowBIUSW["DateInWarehouse"] = GrBikesInUSWarehouse[4,ii];
				_asRowBIUSW["DaysInWarehouse"] = GrBikesInUSWarehouse[5,ii];
				_asRowBIUSW["Family"] = GrBikesInUSWarehouse[6,ii];
				_asRowBIUSW["FO"] = GrBikesInUSWarehouse[7,ii];
				_asRowBIUSW["InvoiceNumber"] = GrBikesInUSWarehouse[8,ii];
				_asRowBIUSW["Model"] = GrBikesInUSWarehouse[9,ii];
				_asRowBIUSW["OrderingDealer"] = GrBikesInUSWarehouse[10,ii];
				_asRowBIUSW["SecuritySystem"] = GrBikesInUSWarehouse[11,ii];
				_asRowBIUSW["VIN"] = GrBikesInUSWarehouse[12,ii];
				_asRowBIUSW["Wheel"] = GrBikesInUSWarehouse[13,ii];
				_asRowBIUSW["Year"] = GrBikesInUSWarehouse[14,ii];

				_virtual.Rows.Add(_asRowBIUSW);

			}
		}

		/// <summary>
		/// Requested Bikes In Process: twelve columns, where FO comes from grid column 5 and Family
		/// from 6, the reverse of their order in the table.
		/// </summary>
		internal void LlenaDataSetRequestedBikesInProcess(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("RequestedBikesInProcess");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Requested Bikes In Process");
			if (rt == 0)
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("DateInWarehouse", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("ImportControl", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("TaggedDealer", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowRBIP;
			
			for ( ii = 0;ii<GrRequestedBikesInProcess.RowCount;ii++)
			{
				_asRowRBIP = _virtual.NewRow();
				_asRowRBIP["Color"] = GrRequestedBikesInProcess[3,ii];
				_asRowRBIP["DateInWarehouse"] = GrRequestedBikesInProcess[4,ii];
				_asRowRBIP["Family"] = GrRequestedBikesInProcess[6,ii];
				_asRowRBIP["FO"] = GrRequestedBikesInProcess[5,ii];
				_asRowRBIP["ImportControl"] = GrRequestedBikesInProcess[7,ii];
				_asRowRBIP["Model"] = GrRequestedBikesInProcess[8,ii];
				_asRowRBIP["OrderingDealer"] = GrRequestedBikesInProcess[9,ii];
				_asRowRBIP["SecuritySystem"] = GrRequestedBikesInProcess[10,ii];
				_asRowRBIP["TaggedDealer"] = GrRequestedBikesInProcess[11,ii];
				_asRowRBIP["VIN"] = GrRequestedBikesInProcess[12,ii];
				_asRowRBIP["Wheel"] = GrRequestedBikesInProcess[13,ii];
				_asRowRBIP["Year"] = GrRequestedBikesInProcess[14,ii];

				_virtual.Rows.Add(_asRowRBIP);

			}
		}

		/// <summary>
		/// Bikes In Transit To Dealers: FO comes from grid column 6 and Family from 7; the other
		/// ten columns follow the grid in order from 3 to 14.
		/// </summary>
		internal void LlenaDataSetBikesInTransitToDealers(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("BikesInTransitToDealers");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes In Transit To Dealers");
			if (rt == 0)
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				_virtual.Columns.Add("DealershipETA", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("ImportControl", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowBITD;
			
			for ( ii = 0;ii<GrBikesInTransitToDealers.RowCount;ii++)
			{
				_asRowBITD = _virtual.NewRow();
				_asRowBITD["Color"] = GrBikesInTransitToDealers[3,ii];
				_asRowBITD["DateShippedFromMexicanBorder"] = GrBikesInTransitToDealers[4,ii];
				_asRowBITD["DealershipETA"] = GrBikesInTransitToDealers[5,ii];
				_asRowBITD["Family"] = GrBikesInTransitToDealers[7,ii];
				_asRowBITD["FO"] = GrBikesInTransitToDealers[6,ii];
				_asRowBITD["ImportControl"] = GrBikesInTransitToDealers[8,ii];
				_asRowBITD["Model"] = GrBikesInTransitToDealers[9,ii];
				_asRowBITD["OrderingDealer"] = GrBikesInTransitToDealers[10,ii];
				_asRowBITD["SecuritySystem"] = GrBikesInTransitToDealers[11,ii];
				_asRowBITD["VIN"] = GrBikesInTransitToDealers[12,ii];
				_asRowBITD["Wheel"] = GrBikesInTransitToDealers[13,ii];
				_asRowBITD["Year"] = GrBikesInTransitToDealers[14,ii];

				_virtual.Rows.Add(_asRowBITD);
			}
		}
		/// <summary>
		/// One fill method for Bikes Delivered To Dealer, Bikes At Store and Bikes Sold; thirteen
		/// columns read from grid columns 3 to 15 in order, including WarehouseWithdrawalDate at
		/// 13.
		/// </summary>
		internal void LlenaDataSetBikesDeliveredToDealer(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("BikesDeliveredToDealer");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Delivered To Dealer");
			int rt1 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes At Store");
			int rt2 = System.String.Compare(Session["Titulo"].ToString(),
				"Bikes Sold");
			if (((rt == 0) || (rt1 == 0) || (rt2 == 0 )))
			{
				_virtual.Columns.Add("Color", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateReceivedByDealer", typeof(System.String));
				_virtual.Columns.Add("DateSoldByDealer", typeof(System.String));
				_virtual.Columns.Add("Family", typeof(System.String));
				_virtual.Columns.Add("FO", typeof(System.String));
				_virtual.Columns.Add("Model", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("SecuritySystem", typeof(System.String));
				_virtual.Columns.Add("VIN", typeof(System.String));
				_virtual.Columns.Add("WarehouseWithdrawalDate", typeof(System.String));
				_virtual.Columns.Add("Wheel", typeof(System.String));
				_virtual.Columns.Add("Year", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowBDTD;
			
			// Reads GrBikesDeiveredToDealers for all three titles, the grid ObtieneResultado fills
			// for each of them.
			for ( ii = 0;ii<GrBikesDeiveredToDealers.RowCount;ii++)
			{
				_asRowBDTD = _virtual.NewRow();
				_asRowBDTD["Color"] = GrBikesDeiveredToDealers[3,ii];
				_asRowBDTD["CustomsReleaseDate"] = GrBikesDeiveredToDealers[4,ii];
				_asRowBDTD["DateReceivedByDealer"] = GrBikesDeiveredToDealers[5,ii];
				_asRowBDTD["DateSoldByDealer"] = GrBikesDeiveredToDealers[6,ii];
				_asRowBDTD["Family"] = GrBikesDeiveredToDealers[7,ii];
				_asRowBDTD["FO"] = GrBikesDeiveredToDealers[8,ii];
				_asRowBDTD["Model"] = GrBikesDeiveredToDealers[9,ii];
				_asRowBDTD["OrderingDealer"] = GrBikesDeiveredToDealers[10,ii];
				_asRowBDTD["SecuritySystem"] = GrBikesDeiveredToDealers[11,ii];
				_asRowBDTD["VIN"] = GrBikesDeiveredToDealers[12,ii];
				_asRowBDTD["WarehouseWithdrawalDate"] = GrBikesDeiveredToDealers[13,ii];
				_asRowBDTD["Wheel"] = GrBikesDeiveredToDealers[14,ii];
				_asRowBDTD["Year"] = GrBikesDeiveredToDealers[15,ii];

				_virtual.Rows.Add(_asRowBDTD);
			}
		}

		/// <summary>
		/// Detail PAM in transit to Warehouse: thirteen columns are declared and ten are read,
		/// skipping grid columns 6, 8, 10 and 11; eta, ProfitCenter and SalesClass receive no
		/// value, so the template sees them empty.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to Warehouse");
			 if (rt == 0)
			{
				_virtual.Columns.Add("ASNQuantity", typeof(System.String));
				_virtual.Columns.Add("CountryOfOrigin", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateShipped", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("eta", typeof(System.String));
				_virtual.Columns.Add("ETABorder", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMItW;
			
			for ( ii = 0;ii<GrPamInTransitToWarehouse.RowCount;ii++)
			{
				_asRowPAMItW = _virtual.NewRow();
				_asRowPAMItW["ASNQuantity"] = GrPamInTransitToWarehouse[3,ii]; 
				_asRowPAMItW["CountryOfOrigin"] = GrPamInTransitToWarehouse[4,ii]; 
				_asRowPAMItW["CustomerPONumber"] = GrPamInTransitToWarehouse[5,ii];
				_asRowPAMItW["DateShipped"] = GrPamInTransitToWarehouse[7,ii]; 
				_asRowPAMItW["Description"] = GrPamInTransitToWarehouse[9,ii]; 
				_asRowPAMItW["ETABorder"] = GrPamInTransitToWarehouse[12,ii];
				_asRowPAMItW["HDMCInvoiceNumber"] = GrPamInTransitToWarehouse[13,ii];
				_asRowPAMItW["OrderingDealer"] = GrPamInTransitToWarehouse[14,ii];
				_asRowPAMItW["OrderNumber"] = GrPamInTransitToWarehouse[15,ii];
				_asRowPAMItW["PartNumber"] = GrPamInTransitToWarehouse[16,ii]; 

				_virtual.Rows.Add(_asRowPAMItW);
			}
		}
		
		/// <summary>
		/// Grouped PAM in transit to Warehouse, reading GrPamInTransitToWarehouseG into a table
		/// with the same name as the detail one; only one of the two is built per export. Column
		/// eta receives no value.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToWarehouseG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to Warehouse");
			 if (rt == 0)
			{
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateShipped", typeof(System.String));
				_virtual.Columns.Add("eta", typeof(System.String));
				_virtual.Columns.Add("ETABorder", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMItW;
			
			for ( ii = 0;ii<GrPamInTransitToWarehouseG.RowCount;ii++)
			{
				_asRowPAMItW = _virtual.NewRow();
				_asRowPAMItW["CustomerPONumber"] = GrPamInTransitToWarehouseG[3,ii];
				_asRowPAMItW["DateShipped"] = GrPamInTransitToWarehouseG[4,ii];

				_asRowPAMItW["ETABorder"] = GrPamInTransitToWarehouseG[7,ii];
				_asRowPAMItW["HDMCInvoiceNumber"] = GrPamInTransitToWarehouseG[8,ii];
				_asRowPAMItW["OrderingDealer"] = GrPamInTransitToWarehouseG[9,ii];
				_asRowPAMItW["OrderNumber"] = GrPamInTransitToWarehouseG[10,ii];

				_virtual.Rows.Add(_asRowPAMItW);
			}
		}

		/// <summary>
		/// Detail PAM in US Warehouse: ten of thirteen columns are read, skipping grid columns 9 to
		/// 12; DiasHabilesInWH, ProfitCenter and SalesClass receive no value.
		/// </summary>
		internal void LlenaDataSetPAMInUSWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in US Warehouse");
			if (rt == 0)
			{
				_virtual.Columns.Add("ASNQuantity", typeof(System.String));
				_virtual.Columns.Add("CountryOfOrigin", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPamInUSWarehouse.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["ASNQuantity"] = GrPamInUSWarehouse[3,ii]; 
				_asRowPAMIUSW["CountryOfOrigin"] = GrPamInUSWarehouse[4,ii]; 
				_asRowPAMIUSW["CustomerPONumber"] = GrPamInUSWarehouse[5,ii]; 
				_asRowPAMIUSW["DateReceived"] = GrPamInUSWarehouse[6,ii]; 
				_asRowPAMIUSW["DaysInWarehouse"] = GrPamInUSWarehouse[7,ii]; 
				_asRowPAMIUSW["Description"] = GrPamInUSWarehouse[8,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPamInUSWarehouse[13,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPamInUSWarehouse[14,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPamInUSWarehouse[15,ii]; 
				_asRowPAMIUSW["PartNumber"] = GrPamInUSWarehouse[16,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Grouped PAM in US Warehouse: CustomerPONumber from column 3, DateReceived from 4,
		/// DaysInWarehouse from 6, then ETABorder through OrderNumber from 10 to 13;
		/// DiasHabilesInWH receives no value.
		/// </summary>
		internal void LlenaDataSetPAMInUSWarehouseG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in US Warehouse");
			if (rt == 0)
			{
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("ETABorder", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPamInUSWarehouseG.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["CustomerPONumber"] = GrPamInUSWarehouseG[3,ii]; 
				_asRowPAMIUSW["DateReceived"] = GrPamInUSWarehouseG[4,ii]; 
				_asRowPAMIUSW["DaysInWarehouse"] = GrPamInUSWarehouseG[6,ii]; 
				_asRowPAMIUSW["ETABorder"] = GrPamInUSWarehouseG[10,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPamInUSWarehouseG[11,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPamInUSWarehouseG[12,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPamInUSWarehouseG[13,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Detail PAM Inspected in US Warehouse, built into a table named PAMInUSWarehouse from
		/// GrPAMInspectedInUSWarehouse; thirteen of sixteen columns are read, the last three from
		/// grid columns 18, 20 and 22.
		/// </summary>
		internal void LlenaDataSetPAMInspectedUSWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM Inspected in US Warehouse");
			if (rt == 0)
			{
				_virtual.Columns.Add("ASNQuantity", typeof(System.String));
				_virtual.Columns.Add("CountryOfOrigin", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateInspected", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("QuantityReceived", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
				_virtual.Columns.Add("UnitOfMeasurment", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPAMInspectedInUSWarehouse.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["ASNQuantity"] = GrPAMInspectedInUSWarehouse[3,ii]; 
				_asRowPAMIUSW["CountryOfOrigin"] = GrPAMInspectedInUSWarehouse[4,ii]; 
				_asRowPAMIUSW["CustomerPONumber"] = GrPAMInspectedInUSWarehouse[5,ii]; 
				_asRowPAMIUSW["DateInspected"] = GrPAMInspectedInUSWarehouse[6,ii]; 
				_asRowPAMIUSW["DateReceived"] = GrPAMInspectedInUSWarehouse[7,ii]; 
				_asRowPAMIUSW["DaysInWarehouse"] = GrPAMInspectedInUSWarehouse[8,ii]; 
				_asRowPAMIUSW["Description"] = GrPAMInspectedInUSWarehouse[9,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouse[15,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPAMInspectedInUSWarehouse[16,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPAMInspectedInUSWarehouse[17,ii]; 
				_asRowPAMIUSW["PartNumber"] = GrPAMInspectedInUSWarehouse[18,ii];
				_asRowPAMIUSW["QuantityReceived"] = GrPAMInspectedInUSWarehouse[20,ii]; 
				_asRowPAMIUSW["UnitOfMeasurment"] = GrPAMInspectedInUSWarehouse[22,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Grouped PAM Inspected, under the same table name; seven of eight columns are filled and
		/// DiasHabilesInWH stays empty.
		/// </summary>
		internal void LlenaDataSetPAMInspectedUSWarehouseG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM Inspected in US Warehouse");
			if (rt == 0)
			{
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateInspected", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPAMInspectedInUSWarehouseG.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["CustomerPONumber"] = GrPAMInspectedInUSWarehouseG[3,ii]; 
				_asRowPAMIUSW["DateInspected"] = GrPAMInspectedInUSWarehouseG[4,ii]; 
				_asRowPAMIUSW["DateReceived"] = GrPAMInspectedInUSWarehouseG[5,ii]; 
				_asRowPAMIUSW["DaysInWarehouse"] = GrPAMInspectedInUSWarehouseG[6,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouseG[12,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPAMInspectedInUSWarehouseG[13,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPAMInspectedInUSWarehouseG[14,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Detail PAM in transit to dealer, in a table named PAMInTransitToWarehouse, read from
		/// GrPAMInTransitToDealer. Twelve of sixteen columns are filled; crd, ds, ProfitCenter and
		/// SalesClass receive no value.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToDealer(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to dealer");
			 if (rt == 0)
			{
				_virtual.Columns.Add("ASNQuantity", typeof(System.String));
				_virtual.Columns.Add("crd", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("ds", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("ImportControlNo", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("QuantityShippedFromMexicanBorder", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
				_virtual.Columns.Add("UnitOfMeasurement", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMITTD;
			
			for ( ii = 0;ii<GrPAMInTransitToDealer.RowCount;ii++)
			{
				_asRowPAMITTD = _virtual.NewRow();
				_asRowPAMITTD["ASNQuantity"] = GrPAMInTransitToDealer[3,ii]; 
				_asRowPAMITTD["CustomerPONumber"] = GrPAMInTransitToDealer[5,ii]; 
				_asRowPAMITTD["CustomsReleaseDate"] = GrPAMInTransitToDealer[6,ii]; 
				_asRowPAMITTD["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealer[7,ii]; 
				_asRowPAMITTD["Description"] = GrPAMInTransitToDealer[8,ii]; 
				_asRowPAMITTD["HDMCInvoiceNumber"] = GrPAMInTransitToDealer[10,ii]; 
				_asRowPAMITTD["ImportControlNo"] = GrPAMInTransitToDealer[11,ii]; 
				_asRowPAMITTD["OrderingDealer"] = GrPAMInTransitToDealer[12,ii]; 
				_asRowPAMITTD["OrderNumber"] = GrPAMInTransitToDealer[13,ii]; 
				_asRowPAMITTD["PartNumber"] = GrPAMInTransitToDealer[14,ii]; 
				_asRowPAMITTD["QuantityShippedFromMexicanBorder"] = GrPAMInTransitToDealer[16,ii]; 
				_asRowPAMITTD["UnitOfMeasurement"] = GrPAMInTransitToDealer[18,ii]; 

				_virtual.Rows.Add(_asRowPAMITTD);
			}
		}

		/// <summary>
		/// Grouped PAM in transit to dealer from GrPAMInTransitToDealerG, starting at grid column
		/// 4; crd and ds receive no value.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToDealerG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM in transit to dealer");
			 if (rt == 0)
			{
				_virtual.Columns.Add("crd", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				_virtual.Columns.Add("ds", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("ImportControlNo", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMITTD;
			
			for ( ii = 0;ii<GrPAMInTransitToDealerG.RowCount;ii++)
			{
				_asRowPAMITTD = _virtual.NewRow();
				_asRowPAMITTD["CustomerPONumber"] = GrPAMInTransitToDealerG[4,ii]; 
				_asRowPAMITTD["CustomsReleaseDate"] = GrPAMInTransitToDealerG[5,ii]; 
				_asRowPAMITTD["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealerG[6,ii]; 
				_asRowPAMITTD["HDMCInvoiceNumber"] = GrPAMInTransitToDealerG[8,ii]; 
				_asRowPAMITTD["ImportControlNo"] = GrPAMInTransitToDealerG[9,ii]; 
				_asRowPAMITTD["OrderingDealer"] = GrPAMInTransitToDealerG[10,ii]; 
				_asRowPAMITTD["OrderNumber"] = GrPAMInTransitToDealerG[11,ii]; 

				_virtual.Rows.Add(_asRowPAMITTD);
			}
		}

		/// <summary>
		/// Detail PAM delivered to dealer from GrPAMDeliveredToDealer; ten of fourteen columns are
		/// filled, with crd, drd, ProfitCenter and SalesClass left empty.
		/// </summary>
		internal void LlenaDataSetPAMDeliveredToDealer(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM delivered to dealer");
			 if (rt == 0)
			{
				_virtual.Columns.Add("crd", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateReceivedByDealer", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("drd", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("QuantityReceivedAtDealer", typeof(System.String));
				_virtual.Columns.Add("QuantityShippedFromMexicanBorder", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
				_virtual.Columns.Add("UnitOfMeasurement", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMITD;
			
			for ( ii = 0;ii<GrPAMDeliveredToDealer.RowCount;ii++)
			{
				_asRowPAMITD = _virtual.NewRow();
				_asRowPAMITD["CustomerPONumber"] = GrPAMDeliveredToDealer[5,ii]; 
				_asRowPAMITD["CustomsReleaseDate"] = GrPAMDeliveredToDealer[6,ii]; 
				_asRowPAMITD["DateReceivedByDealer"] = GrPAMDeliveredToDealer[7,ii]; 
				_asRowPAMITD["Description"] = GrPAMDeliveredToDealer[8,ii]; 
				_asRowPAMITD["OrderingDealer"] = GrPAMDeliveredToDealer[11,ii]; 
				_asRowPAMITD["OrderNumber"] = GrPAMDeliveredToDealer[12,ii]; 
				_asRowPAMITD["PartNumber"] = GrPAMDeliveredToDealer[13,ii];
				_asRowPAMITD["QuantityReceivedAtDealer"] = GrPAMDeliveredToDealer[15,ii]; 
				_asRowPAMITD["QuantityShippedFromMexicanBorder"] = GrPAMDeliveredToDealer[16,ii]; 
				_asRowPAMITD["UnitOfMeasurement"] = GrPAMDeliveredToDealer[18,ii]; 

				_virtual.Rows.Add(_asRowPAMITD);
			}
		}

		/// <summary>
		/// Grouped PAM delivered to dealer from GrPAMDeliveredToDealerG; five of seven columns are
		/// filled, with crd and drd left empty.
		/// </summary>
		internal void LlenaDataSetPAMDeliveredToDealerG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInTransitToWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM delivered to dealer");
			 if (rt == 0)
			{
				_virtual.Columns.Add("crd", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("CustomsReleaseDate", typeof(System.String));
				_virtual.Columns.Add("DateReceivedByDealer", typeof(System.String));
				_virtual.Columns.Add("drd", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMITD;
			
			for ( ii = 0;ii<GrPAMDeliveredToDealerG.RowCount;ii++)
			{
				_asRowPAMITD = _virtual.NewRow();
				_asRowPAMITD["CustomerPONumber"] = GrPAMDeliveredToDealerG[5,ii]; 
				_asRowPAMITD["CustomsReleaseDate"] = GrPAMDeliveredToDealerG[6,ii]; 
				_asRowPAMITD["DateReceivedByDealer"] = GrPAMDeliveredToDealerG[7,ii]; 
				_asRowPAMITD["OrderingDealer"] = GrPAMDeliveredToDealerG[9,ii]; 
				_asRowPAMITD["OrderNumber"] = GrPAMDeliveredToDealerG[10,ii]; 

				_virtual.Rows.Add(_asRowPAMITD);
			}
		}

		/// <summary>
		/// Detail Split PAM, twenty-nine columns, accepting either Split PAM title. Grid columns 3
		/// to 33 map in order except 12, 13 and 17, which are skipped, so DiasHabilesInWH receives
		/// no value.
		/// </summary>
		internal void LlenaDataSetSplitPAMInUSWarehouse(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse");
			int rt1 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse Prior To 2010");
			
			if (((rt == 0) || ( rt1 == 0 )))
			{
				_virtual.Columns.Add("ASNQuantity", typeof(System.String));
				_virtual.Columns.Add("CountryOfOrigin", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateInspected", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DateShipped", typeof(System.String));
				_virtual.Columns.Add("DayReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("ETABorder", typeof(System.String));
				_virtual.Columns.Add("ExtendedPrice", typeof(System.String));
				_virtual.Columns.Add("FHIHTSCode", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("hts", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("QuantityReceived", typeof(System.String));
				_virtual.Columns.Add("QuantitySplit", typeof(System.String));
				_virtual.Columns.Add("ReasonForSplit", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
				_virtual.Columns.Add("UnitOfMeasurment", typeof(System.String));
				_virtual.Columns.Add("UnitPrice", typeof(System.String));
				_virtual.Columns.Add("WeekReceived", typeof(System.String));
				_virtual.Columns.Add("WeekShipped", typeof(System.String));
				_virtual.Columns.Add("YearReceived", typeof(System.String));
				_virtual.Columns.Add("YearShipped", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowSPAMIUSW;
			
			for ( ii = 0;ii<GrSplitPAMInUSWarehouse.RowCount;ii++)
			{
				_asRowSPAMIUSW = _virtual.NewRow();
				_asRowSPAMIUSW["ASNQuantity"] = GrSplitPAMInUSWarehouse[3,ii]; 
				_asRowSPAMIUSW["CountryOfOrigin"] = GrSplitPAMInUSWarehouse[4,ii]; 
				_asRowSPAMIUSW["CustomerPONumber"] = GrSplitPAMInUSWarehouse[5,ii]; 
				_asRowSPAMIUSW["DateInspected"] = GrSplitPAMInUSWarehouse[6,ii]; 
				_asRowSPAMIUSW["DateReceived"] = GrSplitPAMInUSWarehouse[7,ii]; 
				_asRowSPAMIUSW["DateShipped"] = GrSplitPAMInUSWarehouse[8,ii]; 
				_asRowSPAMIUSW["DayReceived"] = GrSplitPAMInUSWarehouse[9,ii]; 
				_asRowSPAMIUSW["DaysInWarehouse"] = GrSplitPAMInUSWarehouse[10,ii]; 
				_asRowSPAMIUSW["Description"] = GrSplitPAMInUSWarehouse[11,ii]; 
				_asRowSPAMIUSW["ETABorder"] = GrSplitPAMInUSWarehouse[14,ii]; 
				_asRowSPAMIUSW["ExtendedPrice"] = GrSplitPAMInUSWarehouse[15,ii]; 
				_asRowSPAMIUSW["FHIHTSCode"] = GrSplitPAMInUSWarehouse[16,ii]; 
				_asRowSPAMIUSW["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouse[18,ii]; 
				_asRowSPAMIUSW["hts"] = GrSplitPAMInUSWarehouse[19,ii]; 
				_asRowSPAMIUSW["OrderingDealer"] = GrSplitPAMInUSWarehouse[20,ii]; 
				_asRowSPAMIUSW["OrderNumber"] = GrSplitPAMInUSWarehouse[21,ii]; 
				_asRowSPAMIUSW["PartNumber"] = GrSplitPAMInUSWarehouse[22,ii]; 
				_asRowSPAMIUSW["ProfitCenter"] = GrSplitPAMInUSWarehouse[23,ii]; 
				_asRowSPAMIUSW["QuantityReceived"] = GrSplitPAMInUSWarehouse[24,ii]; 
				_asRowSPAMIUSW["QuantitySplit"] = GrSplitPAMInUSWarehouse[25,ii]; 
				_asRowSPAMIUSW["ReasonForSplit"] = GrSplitPAMInUSWarehouse[26,ii]; 
				_asRowSPAMIUSW["SalesClass"] = GrSplitPAMInUSWarehouse[27,ii]; 
				_asRowSPAMIUSW["UnitOfMeasurment"] = GrSplitPAMInUSWarehouse[28,ii]; 
				_asRowSPAMIUSW["UnitPrice"] = GrSplitPAMInUSWarehouse[29,ii]; 
				_asRowSPAMIUSW["WeekReceived"] = GrSplitPAMInUSWarehouse[30,ii]; 
				_asRowSPAMIUSW["WeekShipped"] = GrSplitPAMInUSWarehouse[31,ii]; 
				_asRowSPAMIUSW["YearReceived"] = GrSplitPAMInUSWarehouse[32,ii]; 
				_asRowSPAMIUSW["YearShipped"] = GrSplitPAMInUSWarehouse[33,ii]; 

				_virtual.Rows.Add(_asRowSPAMIUSW);
			}
		}

		/// <summary>
		/// Grouped Split PAM from GrSplitPAMInUSWarehouseG; thirteen of fourteen columns are
		/// filled, skipping grid columns 8 to 10 and 12, so DiasHabilesInWH stays empty.
		/// </summary>
		internal void LlenaDataSetSplitPAMInUSWarehouseG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse");
			int rt1 = System.String.Compare(Session["Titulo"].ToString(),
				"Split PAM in US Warehouse Prior To 2010");
			
			if (((rt == 0) || ( rt1 == 0 )))
			{
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateReceived", typeof(System.String));
				_virtual.Columns.Add("DateShipped", typeof(System.String));
				_virtual.Columns.Add("DayReceived", typeof(System.String));
				_virtual.Columns.Add("DaysInWarehouse", typeof(System.String));
				_virtual.Columns.Add("DiasHabilesInWH", typeof(System.String));
				_virtual.Columns.Add("ETABorder", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("WeekReceived", typeof(System.String));
				_virtual.Columns.Add("WeekShipped", typeof(System.String));
				_virtual.Columns.Add("YearReceived", typeof(System.String));
				_virtual.Columns.Add("YearShipped", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowSPAMIUSW;
			
			for ( ii = 0;ii<GrSplitPAMInUSWarehouseG.RowCount;ii++)
			{
				_asRowSPAMIUSW = _virtual.NewRow();
				_asRowSPAMIUSW["CustomerPONumber"] = GrSplitPAMInUSWarehouseG[3,ii]; 
				_asRowSPAMIUSW["DateReceived"] = GrSplitPAMInUSWarehouseG[4,ii]; 
				_asRowSPAMIUSW["DateShipped"] = GrSplitPAMInUSWarehouseG[5,ii]; 
				_asRowSPAMIUSW["DayReceived"] = GrSplitPAMInUSWarehouseG[6,ii]; 
				_asRowSPAMIUSW["DaysInWarehouse"] = GrSplitPAMInUSWarehouseG[7,ii]; 
				_asRowSPAMIUSW["ETABorder"] = GrSplitPAMInUSWarehouseG[11,ii]; 
				_asRowSPAMIUSW["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouseG[13,ii]; 
				_asRowSPAMIUSW["OrderingDealer"] = GrSplitPAMInUSWarehouseG[14,ii]; 
				_asRowSPAMIUSW["OrderNumber"] = GrSplitPAMInUSWarehouseG[15,ii]; 
				_asRowSPAMIUSW["WeekReceived"] = GrSplitPAMInUSWarehouseG[16,ii]; 
				_asRowSPAMIUSW["WeekShipped"] = GrSplitPAMInUSWarehouseG[17,ii]; 
				_asRowSPAMIUSW["YearReceived"] = GrSplitPAMInUSWarehouseG[18,ii]; 
				_asRowSPAMIUSW["YearShipped"] = GrSplitPAMInUSWarehouseG[19,ii]; 

				_virtual.Rows.Add(_asRowSPAMIUSW);
			}
		}

		/// <summary>
		/// Detail PAM returned to ACE from GrPAMReturnedToACE, grid columns 3 to 13 in order;
		/// ProfitCenter and SalesClass receive no value.
		/// </summary>
		internal void LlenaDataSetPAMReturnedToACE(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM returned to ACE");
			if (rt == 0)
			{
				_virtual.Columns.Add("Carrier", typeof(System.String));
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateShippedFromUSWarehouse", typeof(System.String));
				_virtual.Columns.Add("Description", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
				_virtual.Columns.Add("PartNumber", typeof(System.String));
				_virtual.Columns.Add("ProfitCenter", typeof(System.String));
				_virtual.Columns.Add("Pronumber", typeof(System.String));
				_virtual.Columns.Add("QuantityShippedFromUSWarehouse", typeof(System.String));
				_virtual.Columns.Add("SalesClass", typeof(System.String));
				_virtual.Columns.Add("UnitOfMeasure", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPAMReturnedToACE.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["Carrier"] = GrPAMReturnedToACE[3,ii];
				_asRowPAMIUSW["CustomerPONumber"] = GrPAMReturnedToACE[4,ii]; 
				_asRowPAMIUSW["DateShippedFromUSWarehouse"] = GrPAMReturnedToACE[5,ii]; 
				_asRowPAMIUSW["Description"] = GrPAMReturnedToACE[6,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPAMReturnedToACE[7,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPAMReturnedToACE[8,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPAMReturnedToACE[9,ii]; 
				_asRowPAMIUSW["PartNumber"] = GrPAMReturnedToACE[10,ii]; 
				_asRowPAMIUSW["Pronumber"] = GrPAMReturnedToACE[11,ii];
				_asRowPAMIUSW["QuantityShippedFromUSWarehouse"] = GrPAMReturnedToACE[12,ii]; 
				_asRowPAMIUSW["UnitOfMeasure"] = GrPAMReturnedToACE[13,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Grouped PAM returned to ACE: five columns from grid columns 3 to 7 in order.
		/// </summary>
		internal void LlenaDataSetPAMReturnedToACEG(System.Data.DataSet Data)
		{
			///////////////////////////////
			// Creamos Tabla de Detalles //
			///////////////////////////////

			System.Data.DataTable _virtual =  Data.Tables.Add("PAMInUSWarehouse");

			int rt = System.String.Compare(Session["Titulo"].ToString(),
				"PAM returned to ACE");
			if (rt == 0)
			{
				_virtual.Columns.Add("CustomerPONumber", typeof(System.String));
				_virtual.Columns.Add("DateShippedFromUSWarehouse", typeof(System.String));
				_virtual.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				_virtual.Columns.Add("OrderingDealer", typeof(System.String));
				_virtual.Columns.Add("OrderNumber", typeof(System.String));
			}

			int ii;
			System.Data.DataRow _asRowPAMIUSW;
			
			for ( ii = 0;ii<GrPAMReturnedToACEG.RowCount;ii++)
			{
				_asRowPAMIUSW = _virtual.NewRow();
				_asRowPAMIUSW["CustomerPONumber"] = GrPAMReturnedToACEG[3,ii]; 
				_asRowPAMIUSW["DateShippedFromUSWarehouse"] = GrPAMReturnedToACEG[4,ii]; 
				_asRowPAMIUSW["HDMCInvoiceNumber"] = GrPAMReturnedToACEG[5,ii]; 
				_asRowPAMIUSW["OrderingDealer"] = GrPAMReturnedToACEG[6,ii]; 
				_asRowPAMIUSW["OrderNumber"] = GrPAMReturnedToACEG[7,ii]; 

				_virtual.Rows.Add(_asRowPAMIUSW);
			}
		}

		/// <summary>
		/// Checks that a user is signed in and sets the navigation links by profile. With no
		/// cve_usuario the request is transferred to WebForm1PAM.aspx without keeping form data.
		/// Otherwise the profile text decides: administrator, hdm, hdmc and 3pl leave only
		/// ln_Consulta enabled; dealer and dealerRequest also enable lnDealers; asp and operator
		/// disable all eight links. Any other profile leaves the links as the markup set them, and
		/// lnSwap is never changed.
		/// </summary>
		internal void ValidaSesion()
		{
			if (Session["cve_usuario"] == null)
			{
				Server.Transfer("WebForm1PAM.aspx");
			}
			else
			{
				lblUser.Visible = true;
				lblUser1.Visible = true;
				// string.Format turns a missing nombre_usuario into an empty string instead of
				// throwing.
				lblUser.Text = string.Format("{0}",Session["nombre_usuario"]).Trim();
				// Unlike the name, the profile must be present: ToString on a missing entry
				// throws.
				string perfil = Session["perfil_usuario"].ToString();
				int rt = System.String.Compare(perfil,
					"administrator");
				// Each profile is tested with its own if, and the comparison is exact and
				// case-sensitive, so "Administrator" matches none of them.
				if (rt == 0)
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

				int rt1 = System.String.Compare(perfil,
					"dealer");
				int rt2 = System.String.Compare(perfil,
					"dealerRequest");	
				if (rt1 == 0 || rt2 == 0)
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

				int rt3 = System.String.Compare(perfil,
					"hdm");
				if (rt3 == 0)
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

				int rt4 = System.String.Compare(perfil,
					"hdmc");
				if (rt4 == 0)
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

				int rt5 = System.String.Compare(perfil,
					"3pl");
				if (rt5 == 0)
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

				int rt6 = System.String.Compare(perfil,
					"asp");
				if (rt6 == 0)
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

				int rt7 = System.String.Compare(perfil,
					"operator");
				if (rt7 == 0)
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
	}
}
