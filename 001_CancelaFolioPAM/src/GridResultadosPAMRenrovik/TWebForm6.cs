/*
 * Shows one database report on a web page and exports it to an Excel workbook, driven by values
 * that are already in session when the page is reached. On the first request the page checks the
 * user, runs the SQL in Session["Sentencia"] against the connection string in Session["Cx"], and
 * the value of Session["Titulo"] (with Session["TipoReporte"] for PAM reports) selects which
 * DataGrid is made visible and which AdvWebGrid receives the same rows. Sort and paging events
 * rebuild Session["SelStr"] and rerun that query. VIN and PartNumber link commands store the
 * clicked row's key in session and transfer to a detail page. The export reads the rows back out
 * of the AdvWebGrid chosen by the same title into a DataSet whose table and column names feed a
 * FlexCel template, while ItemDataBound handlers colour rows as the grids bind.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace GridResultadosPAMRenrovik
{
	[Borland.Delphi.TUnitName("GridResultadosPAMRenrovik")]
	public class TWebForm6 : System.Web.UI.Page
	{
		/// <summary>
		/// Built once, when the class is first used, from the UsuarioBD, ServidorBD2 and PasswordBD
		/// app settings, with the catalog fixed to HDPAM. A missing setting is concatenated as
		/// empty text, so any error appears only when a connection is opened. The server value is
		/// wrapped in double quotes so it may contain characters such as commas. The queries in
		/// this class take their connection string from Session["Cx"], not from this field.
		/// </summary>
		public static readonly String CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD2"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		/// <summary>
		/// Result DataGrids. None of them is shown until ObtieneResultado sets Visible on the ones
		/// chosen by Session["Titulo"]. Their item, sort and paging events are wired in
		/// InitializeComponent, and the cell indexes used by the handlers below depend on each
		/// grid's column order.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.DataGrid DGResultado2;
		protected System.Web.UI.WebControls.DataGrid DGResultado3;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Each AdvWebGrid receives the same DefaultView as its paired DataGrid and a RowCount
		/// equal to the fetched row count. The LlenaDataSet methods read cells back from it as
		/// grid[column, row] for the Excel export, so RowCount bounds those copy loops.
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
		protected TMSWebControls.AdvWebGrid GrSoldBikes;
		protected System.Web.UI.WebControls.DataGrid DGResultado7;
		protected System.Web.UI.WebControls.DataGrid DGResultado8;
		protected System.Web.UI.WebControls.DataGrid DGResultado9;
		protected System.Web.UI.WebControls.DataGrid DGResultado10;
		protected System.Web.UI.WebControls.DataGrid DGResultado11;
		protected System.Web.UI.WebControls.DataGrid DGResultado12;
		protected System.Web.UI.WebControls.DataGrid DGResultado13;
		protected System.Web.UI.WebControls.DataGrid DGResultado14;
		/// <summary>
		/// PAM report grids come in pairs: the plain one for the detailed variant, and the one
		/// ending in G for the variant that ObtieneResultado fills when rt(Session["TipoReporte"],
		/// "0") is 0.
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
		/// Shipment Status layout. DGShipmentStatus shows the main query, DGDiferencias1 to 3 show
		/// the three discrepancy queries run in ObtieneResultado, and lbDiscrepancies, Label1,
		/// Label6 and Label7 are made visible with them.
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
		internal int pvColLink;

		/// <summary>
		/// Hooks every control event to its handler. It is called from OnInit before base.OnInit,
		/// so the handlers are in place before postback events are raised. The handler name, not
		/// the control name, decides behaviour: DGResultado pages through
		/// DataGrid1_PageIndexChanged, DGResultado4 uses the handlers ending in 1, and the
		/// navigation links use the handlers ending in 1, except lnSelling, lnAdmon and lnSwap. A
		/// new grid event needs its subscription added here, or its handler never runs.
		/// </summary>
		private void  InitializeComponent()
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

		/// <summary>
		/// Despite its name, this pages DGResultado. It stores the requested page index and reruns
		/// the current SQL from Session["SelStr"], so the new page keeps whatever sort order the
		/// last sort click produced. The index must be set before ObtieneResultado, because its
		/// final DataBind renders the page that is current at that moment.
		/// </summary>
		private void DataGrid1_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort pattern shared by most grids. It flips the direction stored in Session["SortDir"],
		/// rebuilds the SQL from the unsorted Session["Sentencia"] plus the clicked column's
		/// SortExpression and the direction, saves the result as Session["SelStr"] so paging reuses
		/// it, and reruns the query. Because the text is rebuilt from Sentencia each time, a new
		/// click replaces the previous sort column instead of adding to it.
		/// </summary>
		private void DGResultado_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			// Session["SortDir"] must already hold a value, since ToString on a missing key throws
			// NullReferenceException. When rt against " ASC" gives 0, the value becomes " DESC";
			// when rt against " DESC" gives 0, it becomes " ASC"; any other value is left
			// unchanged.
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				// Remove followed by Add replaces the stored direction. The leading space in each
				// value is part of the SQL text appended below.
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			// Worked example: with Sentencia X, a SortExpression of VIN and SortDir now " DESC",
			// selStr is "X VIN  DESC", with two spaces before DESC because the stored value starts
			// with one. Sentencia must accept a column name appended after a space for the result
			// to be valid SQL.
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			// Session.Add overwrites any earlier SelStr, so a later paging click reruns this
			// sorted query.
			Session.Add("SelStr", selStr);
			// ObtieneResultado fetches all rows again and rebinds. The grid's CurrentPageIndex is
			// not reset, so the sorted result opens on the same page number as before.
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Row link command. When rt of the command name against "VIN" gives 0, the row's serial
		/// text goes into Session["Serie"] and the request continues on DetalleBike.aspx. Any other
		/// command name on this grid has no effect.
		/// </summary>
		private void DGResultado_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				// Cell 10 of DGResultado holds the serial. The index counts every column of the
				// grid, so reordering or inserting columns requires changing this number too.
				String serie = ((TableRow)(e.Item)).Cells[10].Text;
				// The transfer only happens when rt of the cell text and null is not 0; otherwise
				// the click simply re-renders the page.
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					// Session.Add replaces any Serie left from an earlier click.
					Session.Add("Serie", serie);
					// Server.Transfer hands the request to DetalleBike.aspx on the server without
					// a browser redirect, and passing true keeps this request's form and query
					// string available there. The transfer ends the current response, so nothing
					// after it runs.
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		private void DGResultado_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Same VIN link flow for DGResultado2, whose layout puts the serial in cell 12.
		/// </summary>
		private void DGResultado2_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// DGResultado3 also carries the serial in cell 12.
		/// </summary>
		private void DGResultado3_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// VIN flow reading cell 11 of DGResultado4. The handler subscribed to that grid's
		/// ItemCommand in InitializeComponent is DGResultado4_ItemCommand1, which reads the same
		/// cell.
		/// </summary>
		private void DGResultado4_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// Paging for DGResultado2 follows the DGResultado pattern: set the page, rerun
		/// Session["SelStr"], then rebind everything through ObtieneResultado.
		/// </summary>
		private void DGResultado2_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado2.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Paging for DGResultado3. The current sort is kept because SelStr is reused.
		/// </summary>
		private void DGResultado3_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado3.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Paging for DGResultado4, in the same form as DGResultado4_PageIndexChanged1, which is
		/// the handler InitializeComponent subscribes.
		/// </summary>
		private void DGResultado4_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Same toggle-and-rebuild sequence as DGResultado_SortCommand. Session["SortDir"] is one
		/// value for the whole session, so a direction set while sorting one grid carries over to
		/// the next sort click on any grid.
		/// </summary>
		private void DGResultado2_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for DGResultado3, using the shared direction toggle.
		/// </summary>
		private void DGResultado3_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Builds the SQL from Sentencia and the SortExpression with no direction. For Sentencia X
		/// and column Model it runs "X Model" and leaves Session["SortDir"] untouched.
		/// DGResultado4_SortCommand1, the handler InitializeComponent subscribes, appends the
		/// toggled direction instead.
		/// </summary>
		private void DGResultado4_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression;
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Navigation link: sends the request to WebForm7PAM.aspx with the form kept. Every link
		/// handler in this class uses this same target, whichever link was clicked.
		/// </summary>
		private void ln_Consulta_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
		}

		private void DGResultado4_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Button2 and ImageButton1 both start the Excel export of the report for the current
		/// title.
		/// </summary>
		private void Button2_Click(System.Object sender, System.EventArgs e)
		{
			ExportaGridAExcel();
		}

		/// <summary>
		/// Flags rows of DGResultado2, the grid shown for Bikes In US Warehouse, whose cell 10
		/// exceeds 30. When rt of the text against "" or "&amp;nbsp;" gives 0, the text is replaced
		/// by "0" so StrToInt has a number to parse. Example: a cell of 31 gives 31 &gt; 30, and
		/// the row turns Firebrick with WhiteSmoke text; a cell of 30 keeps the default colours.
		/// </summary>
		private void DGResultado2_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			// Apart from the two replaced cases, cell 10 must hold whole-number text; text
			// StrToInt cannot parse raises an exception while the grid binds.
			String valor = ((TableRow)(e.Item)).Cells[10].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 30)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		private void DGResultado2_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Subscribed ItemCommand handler for DGResultado4: the same VIN flow, with the serial
		/// taken from cell 11.
		/// </summary>
		private void DGResultado4_ItemCommand1(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// Subscribed paging handler for DGResultado4. It sets the page and reruns the sorted or
		/// unsorted SQL in SelStr.
		/// </summary>
		private void DGResultado4_PageIndexChanged1(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Subscribed sort handler for DGResultado4. It uses the shared ASC/DESC toggle, so this
		/// grid sorts with a direction like the others.
		/// </summary>
		private void DGResultado4_SortCommand1(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Another navigation target to WebForm7PAM.aspx, with the posted form preserved by the
		/// true argument.
		/// </summary>
		private void LinkButton2_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnStatus_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnReporting_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnDealers_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnShipment_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void DGResultado_DataBinding(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// DGResultado5 serves the Bikes Delivered To Dealer, Bikes At Store and Bikes Sold titles.
		/// Its serial sits in cell 12.
		/// </summary>
		private void DGResultado5_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// Paging for DGResultado5, rerunning Session["SelStr"].
		/// </summary>
		private void DGResultado5_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado5.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for DGResultado5 with the shared direction toggle. It is used by all three titles
		/// that share this grid.
		/// </summary>
		private void DGResultado5_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		private void DGResultado5_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Same VIN flow for DataGrid1, with the serial in cell 12.
		/// </summary>
		private void DataGrid1_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// Paging for DataGrid1. It rebinds through ObtieneResultado like the other grids.
		/// </summary>
		private void DataGrid1_PageIndexChanged1(Object source, DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for DataGrid1 with the shared direction toggle.
		/// </summary>
		private void DataGrid1_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Same export as Button2_Click. The image button's click coordinates are ignored.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ExportaGridAExcel();
		}

		/// <summary>
		/// Subscribed versions of the navigation handlers. Each one transfers to WebForm7PAM.aspx
		/// and keeps the form, so nothing after the call runs.
		/// </summary>
		private void ln_Consulta_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void LinkButton2_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnStatus_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnReporting_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnDealers_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnShipment_Click1(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		/// <summary>
		/// lnSelling, lnAdmon and lnSwap use these handlers directly. ValidaSesion disables
		/// lnSelling and lnAdmon for every profile it tests and never changes lnSwap.
		/// </summary>
		private void lnSelling_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnAdmon_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		private void lnSwap_Click(System.Object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm7PAM.aspx", true);
		}

		/// <summary>
		/// DGResultado6, which is filled only by the Bikes Sold block, keeps the serial in cell 11.
		/// </summary>
		private void DGResultado6_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "VIN") == 0)
			{
				String serie = ((TableRow)(e.Item)).Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(serie, null) != 0)
				{
					Session.Add("Serie", serie);
					Server.Transfer("DetalleBike.aspx", true);
				}
			}
		}

		/// <summary>
		/// Paging for DGResultado6. DGResultado5 is rebound in the same call because Bikes Sold
		/// fills both grids.
		/// </summary>
		private void DGResultado6_PageIndexChanged(Object source, DataGridPageChangedEventArgs e)
		{
			DGResultado6.CurrentPageIndex = e.NewPageIndex;
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		private void DGResultado6_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Part-number link for the detailed PAM in transit to Warehouse grid. It records the part
		/// number from cell 10, the invoice from cell 3, and GridResultados.aspx as the previous
		/// page, then transfers to DetallePAM.aspx unless the profile test blocks it. The three
		/// session values are written even when the transfer is skipped, and stay in session.
		/// </summary>
		private void DGResultado7_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[10].Text;
				String invoice = ((TableRow)(e.Item)).Cells[3].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					// The transfer needs rt of the profile to be non-zero against both "dealer"
					// and "dealerRequest". For a profile where either gives 0, the click ends here
					// and the page is rendered again. A missing perfil_usuario makes ToString
					// throw.
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Same part-number flow for the detailed PAM in US Warehouse grid: part number in cell 10,
		/// invoice in cell 3.
		/// </summary>
		private void DGResultado8_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[10].Text;
				String invoice = ((TableRow)(e.Item)).Cells[3].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// In the detailed Split PAM grid the part number is in cell 19 and the invoice in cell 1,
		/// far apart because that layout has many more columns.
		/// </summary>
		private void DGResultado10_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[19].Text;
				String invoice = ((TableRow)(e.Item)).Cells[1].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Detailed PAM in transit to dealer grid: part number in cell 11, invoice in cell 12.
		/// </summary>
		private void DGResultado11_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[11].Text;
				String invoice = ((TableRow)(e.Item)).Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Detailed PAM delivered to dealer grid: part number in cell 10, invoice in cell 11.
		/// </summary>
		private void DGResultado12_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[10].Text;
				String invoice = ((TableRow)(e.Item)).Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Detailed PAM returned to ACE grid: part number in cell 11, invoice in cell 3.
		/// </summary>
		private void DGResultado13_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[11].Text;
				String invoice = ((TableRow)(e.Item)).Cells[3].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// DGResultado14 uses the same flow: part number in cell 10, invoice in cell 3.
		/// </summary>
		private void DGResultado14_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[10].Text;
				String invoice = ((TableRow)(e.Item)).Cells[3].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Detailed PAM Inspected in US Warehouse grid: part number in cell 13, invoice in cell 3.
		/// </summary>
		private void DGResultado9_ItemCommand(Object source, DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(((CommandEventArgs)(e)).CommandName, "PartNumber") == 0)
			{
				String partNumber = ((TableRow)(e.Item)).Cells[13].Text;
				String invoice = ((TableRow)(e.Item)).Cells[3].Text;
				if (Borland.Delphi.Units.System.rt(partNumber, null) != 0)
				{
					Session.Add("PartNumber", partNumber);
					Session.Add("HDMCInvoice", invoice);
					Session.Add("pagAnterior", "GridResultados.aspx");
					if (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
					{
						Server.Transfer("DetallePAM.aspx", true);
					}
				}
			}
		}

		/// <summary>
		/// Sort for the detailed PAM in transit to Warehouse grid, with the shared direction
		/// toggle.
		/// </summary>
		private void DGResultado7_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the detailed PAM in US Warehouse grid.
		/// </summary>
		private void DGResultado8_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		private void DGResultado7_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		}

		/// <summary>
		/// Turns rows of the detailed PAM in US Warehouse grid red when cell 11 is above 3.
		/// Example: 4 gives 4 &gt; 3 and colours the row; 3 does not. Blank text is first replaced
		/// by "0", as in DGResultado2_ItemDataBound.
		/// </summary>
		private void DGResultado8_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor = ((TableRow)(e.Item)).Cells[11].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort for the detailed inspected grid.
		/// </summary>
		private void DGResultado9_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Same rule on cell 14 of the detailed inspected grid, with a threshold of 3.
		/// </summary>
		private void DGResultado9_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor = ((TableRow)(e.Item)).Cells[14].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort for the detailed returned-to-ACE grid.
		/// </summary>
		private void DGResultado13_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		private void DGResultado17_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sort for the grouped PAM in transit to Warehouse grid.
		/// </summary>
		private void DGResultado15_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the grouped PAM in US Warehouse grid.
		/// </summary>
		private void DGResultado16_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Grouped PAM in US Warehouse grid: a cell 6 above 3 turns the row Firebrick with
		/// WhiteSmoke text.
		/// </summary>
		private void DGResultado16_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor = ((TableRow)(e.Item)).Cells[6].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort for the grouped inspected grid.
		/// </summary>
		private void DGResultado17_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Grouped inspected grid: a cell 7 above 3 colours the row the same way.
		/// </summary>
		private void DGResultado17_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor = ((TableRow)(e.Item)).Cells[7].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 3)
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
		}

		/// <summary>
		/// Sort for the grouped Split PAM grid.
		/// </summary>
		private void DGResultado18_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the detailed Split PAM grid.
		/// </summary>
		private void DGResultado10_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the grouped PAM in transit to dealer grid.
		/// </summary>
		private void DGResultado19_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the detailed PAM delivered to dealer grid.
		/// </summary>
		private void DGResultado12_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the grouped returned-to-ACE grid.
		/// </summary>
		private void DGResultado20_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the detailed PAM in transit to dealer grid.
		/// </summary>
		private void DGResultado11_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Sort for the grouped PAM delivered to dealer grid.
		/// </summary>
		private void DGResultado21_SortCommand(Object source, DataGridSortCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC") == 0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " ASC");
			}
			String selStr = Session["Sentencia"].ToString()+" "+e.SortExpression+" "+Session["SortDir"].ToString();
			Session.Add("SelStr", selStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}

		/// <summary>
		/// Colours rows of the detailed PAM delivered to dealer grid from three cells; a blank
		/// value in any of them is replaced by "0" first. Cell 5 above cell 6 gives Firebrick,
		/// below it gives Green, and equal values leave the default. Afterwards, a cell 12 above 0
		/// repaints the background Yellow but keeps any text colour already set. Example: 5, 8 and
		/// 2 give green, then a yellow background with WhiteSmoke text; 8, 5 and 0 stay Firebrick.
		/// </summary>
		private void DGResultado12_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor1;
			String valor2;
			String valor3;
			valor1 = ((TableRow)(e.Item)).Cells[5].Text;
			valor2 = ((TableRow)(e.Item)).Cells[6].Text;
			valor3 = ((TableRow)(e.Item)).Cells[12].Text;
			if (Borland.Delphi.Units.System.rt(valor3, "") == 0 || Borland.Delphi.Units.System.rt(valor3, "&nbsp;") == 0)
			{
				valor3 = "0";
			}
			if (Borland.Delphi.Units.System.rt(valor1, "") == 0 || Borland.Delphi.Units.System.rt(valor1, "&nbsp;") == 0)
			{
				valor1 = "0";
			}
			if (Borland.Delphi.Units.System.rt(valor2, "") == 0 || Borland.Delphi.Units.System.rt(valor2, "&nbsp;") == 0)
			{
				valor2 = "0";
			}
			// Cells 5 and 6 are compared as floating-point numbers, so decimal text is accepted
			// there, while cell 12 below must be a whole number for StrToInt.
			if (Borland.Vcl.Units.SysUtils.StrToFloat(valor1) > Borland.Vcl.Units.SysUtils.StrToFloat(valor2))
			{
				e.Item.BackColor = System.Drawing.Color.Firebrick;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
			if (Borland.Vcl.Units.SysUtils.StrToFloat(valor1) < Borland.Vcl.Units.SysUtils.StrToFloat(valor2))
			{
				e.Item.BackColor = System.Drawing.Color.Green;
				e.Item.ForeColor = System.Drawing.Color.WhiteSmoke;
			}
			// Checked last so that the yellow marker wins over the red or green background.
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor3) > 0)
			{
				e.Item.BackColor = System.Drawing.Color.Yellow;
			}
		}

		/// <summary>
		/// Grouped PAM delivered to dealer grid: a cell 5 above 0 sets a yellow background only,
		/// leaving the text colour unchanged.
		/// </summary>
		private void DGResultado21_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{
			String valor = ((TableRow)(e.Item)).Cells[5].Text;
			if (Borland.Delphi.Units.System.rt(valor, "") == 0 || Borland.Delphi.Units.System.rt(valor, "&nbsp;") == 0)
			{
				valor = "0";
			}
			if (Borland.Vcl.Units.SysUtils.StrToInt(valor) > 0)
			{
				e.Item.BackColor = System.Drawing.Color.Yellow;
			}
		}

		/// <summary>
		/// Work is done only on the first request. Postbacks are handled by the sort, paging, link
		/// and export handlers, which rerun the query themselves. ValidaSesion runs first because
		/// it transfers away when no user is in session, which ends this request before any query
		/// runs.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (IsPostBack == false)
			{
				ValidaSesion();
				// Copying Sentencia into SelStr starts the page unsorted and drops any sort left
				// from an earlier visit. Session["SortDir"] itself is not reset here.
				String sentencia = Session["Sentencia"].ToString();
				Session.Add("SelStr", sentencia);
				// Session["Cx"], Session["Sentencia"] and Session["Titulo"] must be set before
				// this page is reached; a missing key makes ToString throw.
				ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
				String titulo = Session["Titulo"].ToString();
				String tituloMayusculas;
				// Label11 receives the title in upper case, for example Bikes Sold becomes BIKES
				// SOLD. The else branch, taken when rt of the title and null gives 0, leaves the
				// label empty.
				if (Borland.Delphi.Units.System.rt(titulo, null) != 0)
				{
					tituloMayusculas = titulo.ToUpper();
				}
				else
				{
					tituloMayusculas = "";
				}
				Label11.Text = tituloMayusculas;
			}
		}

		/// <summary>
		/// InitializeComponent must run before base.OnInit so the event subscriptions exist before
		/// ASP.NET raises postback events later in the page lifecycle.
		/// </summary>
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Copies GrSoldBikes into a new BikesSold table for export: twelve string columns filled
		/// from grid columns 3 to 14 in order. Columns are added only when rt of the title against
		/// "Bikes Sold" gives 0; without them, the first by-name assignment throws as soon as the
		/// grid has a row.
		/// </summary>
		internal void LlenaDataSetBikesSold(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("BikesSold");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateReceivedByDealer", typeof(System.String));
				tabla.Columns.Add("DateSoldByDealer", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrSoldBikes.RowCount; I++)
			{
				// Values are read as grid[column, row] and stored unchanged in string columns.
				fila = tabla.NewRow();
				fila["Color"] = GrSoldBikes[3, I];
				fila["CustomsReleaseDate"] = GrSoldBikes[4, I];
				fila["DateReceivedByDealer"] = GrSoldBikes[5, I];
				fila["DateSoldByDealer"] = GrSoldBikes[6, I];
				fila["Family"] = GrSoldBikes[7, I];
				fila["FO"] = GrSoldBikes[8, I];
				fila["Model"] = GrSoldBikes[9, I];
				fila["OrderingDealer"] = GrSoldBikes[10, I];
				fila["SecuritySystem"] = GrSoldBikes[11, I];
				fila["VIN"] = GrSoldBikes[12, I];
				fila["Wheel"] = GrSoldBikes[13, I];
				fila["Year"] = GrSoldBikes[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Runs the report query and binds it to the grids that belong to the current title. The
		/// SQL in AReporte runs exactly as given on a new connection, and the result lands in a
		/// table named Bext. Each title test is a separate if, so a title tested in two blocks
		/// fills both; Bikes Sold appears in DGResultado5's block and in DGResultado6's. The single
		/// DataBind at the end binds every grid given a DataSource here.
		/// </summary>
		internal void ObtieneResultado(String AConexion, String AReporte)
		{
			DataTable tabla;
			SqlConnection conexion = new SqlConnection(AConexion);
			SqlDataAdapter adaptador = new SqlDataAdapter(AReporte, conexion);
			DataSet datos = new DataSet();
			// CommandTimeout is in seconds: 64000 seconds is about 17 hours 47 minutes, far above
			// the default of 30, so a slow report keeps the request waiting rather than failing
			// early.
			adaptador.SelectCommand.CommandTimeout = 64000;
			// Fill opens the closed connection, reads every row of the query and closes it again.
			// A SQL error or a bad connection string surfaces here as an exception, before any
			// grid is touched.
			adaptador.Fill(datos, "Bext");
			tabla = datos.Tables["Bext"];
			// From here, each block tests Session["Titulo"] with rt and, on 0, shows a DataGrid
			// and loads its AdvWebGrid from the same view.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse") == 0)
			{
				DGResultado.Visible = true;
				DGResultado.DataSource = tabla.DefaultView;
				// RowCount equals the fetched row count. LlenaDataSetBikesInTransitToUSWarehouse
				// later reads rows 0 to RowCount-1 from this grid.
				GrBikesInTransitToUSWarehouse.RowCount = tabla.Rows.Count;
				GrBikesInTransitToUSWarehouse.DataSource = tabla.DefaultView;
				GrBikesInTransitToUSWarehouse.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse") == 0)
			{
				DGResultado2.Visible = true;
				DGResultado2.DataSource = tabla.DefaultView;
				GrBikesInUSWarehouse.RowCount = tabla.Rows.Count;
				GrBikesInUSWarehouse.DataSource = tabla.DefaultView;
				GrBikesInUSWarehouse.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Requested Bikes In Process") == 0)
			{
				DGResultado3.Visible = true;
				DGResultado3.DataSource = tabla.DefaultView;
				GrRequestedBikesInProcess.RowCount = tabla.Rows.Count;
				GrRequestedBikesInProcess.DataSource = tabla.DefaultView;
				GrRequestedBikesInProcess.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To Dealers") == 0)
			{
				DGResultado4.Visible = true;
				DGResultado4.DataSource = tabla.DefaultView;
				GrBikesInTransitToDealers.RowCount = tabla.Rows.Count;
				GrBikesInTransitToDealers.DataSource = tabla.DefaultView;
				GrBikesInTransitToDealers.BuildColumns();
			}
			// Three titles share DGResultado5 and GrBikesDeiveredToDealers. Bikes Sold is tested
			// again in the next block, so for that title DGResultado6 and GrSoldBikes are filled
			// as well.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold") == 0)
			{
				DGResultado5.Visible = true;
				DGResultado5.DataSource = tabla.DefaultView;
				GrBikesDeiveredToDealers.RowCount = tabla.Rows.Count;
				GrBikesDeiveredToDealers.DataSource = tabla.DefaultView;
				GrBikesDeiveredToDealers.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold") == 0)
			{
				DGResultado6.Visible = true;
				DGResultado6.DataSource = tabla.DefaultView;
				GrSoldBikes.RowCount = tabla.Rows.Count;
				GrSoldBikes.DataSource = tabla.DefaultView;
				GrSoldBikes.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to Warehouse") == 0)
			{
				// When rt of Session["TipoReporte"] against "0" gives 0, the grouped pair
				// (DGResultado15 and the G grid) is filled; otherwise the detailed pair is. The
				// export makes its own choice from Session["TipReporte"] with "D" and "G", so the
				// two keys have to agree for the exported grid to be the one filled here.
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado15.Visible = true;
					DGResultado15.DataSource = tabla.DefaultView;
					GrPamInTransitToWarehouseG.RowCount = tabla.Rows.Count;
					GrPamInTransitToWarehouseG.DataSource = tabla.DefaultView;
					GrPamInTransitToWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado7.Visible = true;
					DGResultado7.DataSource = tabla.DefaultView;
					GrPamInTransitToWarehouse.RowCount = tabla.Rows.Count;
					GrPamInTransitToWarehouse.DataSource = tabla.DefaultView;
					GrPamInTransitToWarehouse.BuildColumns();
				}
			}
			// The same detailed-or-grouped choice for PAM in US Warehouse, using DGResultado16 or
			// DGResultado8.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in US Warehouse") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado16.Visible = true;
					DGResultado16.DataSource = tabla.DefaultView;
					GrPamInUSWarehouseG.RowCount = tabla.Rows.Count;
					GrPamInUSWarehouseG.DataSource = tabla.DefaultView;
					GrPamInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado8.Visible = true;
					DGResultado8.DataSource = tabla.DefaultView;
					GrPamInUSWarehouse.RowCount = tabla.Rows.Count;
					GrPamInUSWarehouse.DataSource = tabla.DefaultView;
					GrPamInUSWarehouse.BuildColumns();
				}
			}
			// Inspected reports use DGResultado17 for the grouped variant and DGResultado9 for the
			// detailed one.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM Inspected in US Warehouse") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado17.Visible = true;
					DGResultado17.DataSource = tabla.DefaultView;
					GrPAMInspectedInUSWarehouseG.RowCount = tabla.Rows.Count;
					GrPAMInspectedInUSWarehouseG.DataSource = tabla.DefaultView;
					GrPAMInspectedInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado9.Visible = true;
					DGResultado9.DataSource = tabla.DefaultView;
					GrPAMInspectedInUSWarehouse.RowCount = tabla.Rows.Count;
					GrPAMInspectedInUSWarehouse.DataSource = tabla.DefaultView;
					GrPAMInspectedInUSWarehouse.BuildColumns();
				}
			}
			// Both split titles, including the one ending in Prior To 2010, share the same grids
			// and differ only in the SQL already run.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse Prior To 2010") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado18.Visible = true;
					DGResultado18.DataSource = tabla.DefaultView;
					GrSplitPAMInUSWarehouseG.RowCount = tabla.Rows.Count;
					GrSplitPAMInUSWarehouseG.DataSource = tabla.DefaultView;
					GrSplitPAMInUSWarehouseG.BuildColumns();
				}
				else
				{
					DGResultado10.Visible = true;
					DGResultado10.DataSource = tabla.DefaultView;
					GrSplitPAMInUSWarehouse.RowCount = tabla.Rows.Count;
					GrSplitPAMInUSWarehouse.DataSource = tabla.DefaultView;
					GrSplitPAMInUSWarehouse.BuildColumns();
				}
			}
			// In transit to dealer uses DGResultado19 for the grouped variant and DGResultado11
			// for the detailed one.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to dealer") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado19.Visible = true;
					DGResultado19.DataSource = tabla.DefaultView;
					GrPAMInTransitToDealerG.RowCount = tabla.Rows.Count;
					GrPAMInTransitToDealerG.DataSource = tabla.DefaultView;
					GrPAMInTransitToDealerG.BuildColumns();
				}
				else
				{
					DGResultado11.Visible = true;
					DGResultado11.DataSource = tabla.DefaultView;
					GrPAMInTransitToDealer.RowCount = tabla.Rows.Count;
					GrPAMInTransitToDealer.DataSource = tabla.DefaultView;
					GrPAMInTransitToDealer.BuildColumns();
				}
			}
			// Delivered to dealer uses DGResultado21 for the grouped variant and DGResultado12 for
			// the detailed one; each has its own colouring handler.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM delivered to dealer") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado21.Visible = true;
					DGResultado21.DataSource = tabla.DefaultView;
					GrPAMDeliveredToDealerG.RowCount = tabla.Rows.Count;
					GrPAMDeliveredToDealerG.DataSource = tabla.DefaultView;
					GrPAMDeliveredToDealerG.BuildColumns();
				}
				else
				{
					DGResultado12.Visible = true;
					DGResultado12.DataSource = tabla.DefaultView;
					GrPAMDeliveredToDealer.RowCount = tabla.Rows.Count;
					GrPAMDeliveredToDealer.DataSource = tabla.DefaultView;
					GrPAMDeliveredToDealer.BuildColumns();
				}
			}
			// Returned to ACE uses DGResultado20 for the grouped variant and DGResultado13 for the
			// detailed one.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM returned to ACE") == 0)
			{
				if (Borland.Delphi.Units.System.rt(Session["TipoReporte"].ToString(), "0") == 0)
				{
					DGResultado20.Visible = true;
					DGResultado20.DataSource = tabla.DefaultView;
					GrPAMReturnedToACEG.RowCount = tabla.Rows.Count;
					GrPAMReturnedToACEG.DataSource = tabla.DefaultView;
					GrPAMReturnedToACEG.BuildColumns();
				}
				else
				{
					DGResultado13.Visible = true;
					DGResultado13.DataSource = tabla.DefaultView;
					GrPAMReturnedToACE.RowCount = tabla.Rows.Count;
					GrPAMReturnedToACE.DataSource = tabla.DefaultView;
					GrPAMReturnedToACE.BuildColumns();
				}
			}
			// Shipment Status adds three fixed discrepancy queries on the same connection. They
			// take no parameters and do not depend on the main query, and each Fill reopens and
			// closes the connection.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Shipment Status") == 0)
			{
				DGShipmentStatus.Visible = true;
				DGShipmentStatus.DataSource = tabla.DefaultView;
				SqlDataAdapter adaptador1;
				DataSet datos1;
				DataTable tabla1;
				// Lists ASN lines whose ordered quantity differs from the scanned quantity,
				// matched by invoice number and product. OS comes from cantidad minus
				// cantidadScanner: 10 ordered and 8 scanned gives 2, Shortage; 8 and 10 gives -2,
				// Overage. The <> join condition excludes equal quantities, so OS always has a
				// value here. DISTINCT drops duplicate rows produced by the joins.
				String sql1 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber,        p.claveproducto PartNumber, es.cantidadScanner Quantity,        OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN EntradaScannerPAM es  ON es.NoFactura = a.NumeroDocumento  AND es.producto = ad.producto  AND ad.cantidad <> es.cantidadScanner";
				adaptador1 = new SqlDataAdapter(sql1, conexion);
				datos1 = new DataSet();
				adaptador1.Fill(datos1, "Bext");
				tabla1 = datos1.Tables["Bext"];
				// The heading text is set in code, so it appears only for this title.
				lbDiscrepancies.Text = "Differences in Quantities";
				lbDiscrepancies.Visible = true;
				DGDiferencias1.Visible = true;
				DGDiferencias1.DataSource = tabla1.DefaultView;
				SqlDataAdapter adaptador2;
				DataSet datos2;
				DataTable tabla2;
				// Same columns and OS rule, but filtered on ad.cantidad > 5000 rather than on a
				// quantity difference. Lines whose two quantities match are therefore included,
				// and their OS is NULL because the CASE has no ELSE.
				String sql2 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber,        p.claveproducto PartNumber, es.cantidadScanner Quantity,        OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN EntradaScannerPAM es  ON es.NoFactura = a.NumeroDocumento  AND es.producto = ad.producto  AND ad.cantidad > 5000";
				adaptador2 = new SqlDataAdapter(sql2, conexion);
				datos2 = new DataSet();
				adaptador2.Fill(datos2, "Bext");
				tabla2 = datos2.Tables["Bext"];
				DGDiferencias2.Visible = true;
				DGDiferencias2.DataSource = tabla2.DefaultView;
				SqlDataAdapter adaptador3;
				DataSet datos3;
				DataTable tabla3;
				// The same query as sql2 apart from spacing, bound to DGDiferencias3.
				String sql3 = "SELECT DISTINCT a.orderingdealer, ad.OrderNumber HDMCInvoiceNumber,        p.claveproducto PartNumber, es.cantidadScanner Quantity,        OS = CASE  WHEN (ad.cantidad-es.cantidadScanner)>0 THEN 'Shortage' WHEN (ad.cantidad-es.cantidadScanner)<0 THEN 'Overage' END  FROM ASN a  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  AND a.folioasn = ad.folioasn  INNER JOIN producto p  ON p.producto = ad.producto  INNER JOIN EntradaScannerPAM es  ON es.NoFactura = a.NumeroDocumento  AND es.producto = ad.producto  AND ad.cantidad >5000";
				adaptador3 = new SqlDataAdapter(sql3, conexion);
				datos3 = new DataSet();
				adaptador3.Fill(datos3, "Bext");
				tabla3 = datos3.Tables["Bext"];
				DGDiferencias3.Visible = true;
				DGDiferencias3.DataSource = tabla3.DefaultView;
				Label1.Visible = true;
				Label6.Visible = true;
				Label7.Visible = true;
			}
			// Page.DataBind binds every control on the page, including every grid given a
			// DataSource above, and their ItemDataBound handlers colour rows during this call. It
			// must come after all the Visible and DataSource assignments.
			this.DataBind();
			// Close has no effect on a connection Fill has already closed.
			conexion.Close();
		}

		/// <summary>
		/// Builds an Excel file from the grid for the current title and sends it as the response.
		/// Each title block calls one LlenaDataSet method, which adds one table to datos from the
		/// AdvWebGrid filled by ObtieneResultado, and sets the template path. For PAM titles,
		/// Session["TipReporte"] chooses the detailed ("D") or grouped ("G") variant. FlexCelReport
		/// then fills the template with the tables, and the workbook is sent to the browser as
		/// Test.xls.
		/// </summary>
		internal void ExportaGridAExcel()
		{
			DataSet datos;
			MemoryStream salida;
			FlexCel.Report.FlexCelReport reporte;
			FileStream plantilla;
			byte[] bytes;
			String rutaPlantilla;
			// Session["TipReporte"] must exist even for bike titles, because ToString runs before
			// any title test.
			String tipoReporte = Session["TipReporte"].ToString();
			rutaPlantilla = "";
			reporte = new FlexCel.Report.FlexCelReport();
			datos = new DataSet();
			// A later matching block would overwrite rutaPlantilla, so the last title block that
			// matches decides the template.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse") == 0)
			{
				LlenaDataSetBikesInTransitToUSWarehouse(datos);
				rutaPlantilla = "C:/plantillasHDwebserver/BikesInTransitToUSWarehouseRowan.xls";
			}
			// This export is skipped when rt of the profile against "dealer" or "dealerRequest"
			// gives 0. The path then stays empty and the method returns without output.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse") == 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") != 0 && Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") != 0)
			{
				LlenaDataSetBikesInUSWarehouse(datos);
				rutaPlantilla = "C:/plantillasHDwebserver/BikesInUSWarehouseRowan.xls";
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Requested Bikes In Process") == 0)
			{
				LlenaDataSetRequestedBikesInProcess(datos);
				rutaPlantilla = "C:/plantillasHDwebserver/RequestedBikesInProcessRowan.xls";
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To Dealers") == 0)
			{
				LlenaDataSetBikesInTransitToDealers(datos);
				rutaPlantilla = "C:/plantillasHDwebserver/BikesInTransitToDealersRowan.xls";
			}
			// Bikes Sold is exported through the delivered-to-dealer table and template, read from
			// GrBikesDeiveredToDealers, which ObtieneResultado also fills for that title.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold") == 0)
			{
				LlenaDataSetBikesDeliveredToDealer(datos);
				rutaPlantilla = "C:/plantillasHDwebserver/BikesDeliveredToDealerRowan3.xls";
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to Warehouse") == 0)
			{
				// For a PAM title, a TipReporte for which rt gives non-zero against both "D" and
				// "G" leaves the path empty, so no file is sent.
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMInTransitToWarehouse(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouse.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMInTransitToWarehouseG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInTransitToWarehouseG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in US Warehouse") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMInUSWarehouse(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInUSWarehouse.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMInUSWarehouseG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInUSWarehouseG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM Inspected in US Warehouse") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMInspectedUSWarehouse(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouse.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMInspectedUSWarehouseG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInspectedInUSWarehouseG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse Prior To 2010") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetSplitPAMInUSWarehouse(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouse.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetSplitPAMInUSWarehouseG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/SplitPAMInUSWarehouseG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to dealer") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMInTransitToDealer(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInTransitToDealer.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMInTransitToDealerG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMInTransitToDealerG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM delivered to dealer") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMDeliveredToDealer(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealer.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMDeliveredToDealerG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMDeliveredToDealerG.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM returned to ACE") == 0)
			{
				if (Borland.Delphi.Units.System.rt(tipoReporte, "D") == 0)
				{
					LlenaDataSetPAMReturnedToACE(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMReturnedToACE.xls";
				}
				else
					if (Borland.Delphi.Units.System.rt(tipoReporte, "G") == 0)
				{
					LlenaDataSetPAMReturnedToACEG(datos);
					rutaPlantilla = "C:/plantillasHDwebserver/PAMReturnedToACEG.xls";
				}
			}
			// AddTable registers every table in datos with the report. FlexCel templates refer to
			// tables and fields by name, so the names used in the LlenaDataSet methods must match
			// those written in the .xls templates.
			reporte.AddTable(datos);
			bytes = null;
			// An empty path means no title block matched. Returning here leaves the normal page
			// response in place.
			if (rutaPlantilla.Length == 0)
			{
				return;
			}
			// The template is opened read-only with FileShare.ReadWrite so several requests can
			// read it at once. A missing file throws FileNotFoundException before any output is
			// sent.
			plantilla = new FileStream(rutaPlantilla, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			salida = new MemoryStream();
			// Run merges the registered tables into the template and writes the finished workbook
			// into salida in memory.
			reporte.Run(plantilla, salida);
			bytes = salida.ToArray();
			// Clear discards page output already buffered so that only the workbook bytes reach
			// the browser. The attachment header makes the browser download the file as Test.xls
			// whatever the title.
			Response.Clear();
			Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
			Response.ContentType = "application/excel";
			salida.Position = 0;
			Response.BinaryWrite(salida.ToArray());
			// Response.End stops the request here, so the page itself is not rendered after the
			// file.
			Response.End();
			reporte.ClearConnections();
		}

		/// <summary>
		/// Exports Bikes In Transit To US Warehouse: ten string columns in a new
		/// BikesInTransitToUSWarehouse table, then grid rows 0 to RowCount-1 are copied. The grid
		/// columns are not read in table order: OrderingDealer comes from column 7, Family from 4,
		/// Year from 12 and so on. Each mapping must follow the grid's column positions, not the
		/// table's.
		/// </summary>
		internal void LlenaDataSetBikesInTransitToUSWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("BikesInTransitToUSWarehouse");
			// Columns are added only when rt of the title gives 0, the same guard used by every
			// LlenaDataSet method.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("PlannedBuildDate", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrBikesInTransitToUSWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["OrderingDealer"] = GrBikesInTransitToUSWarehouse[7, I];
				fila["Family"] = GrBikesInTransitToUSWarehouse[4, I];
				fila["Year"] = GrBikesInTransitToUSWarehouse[12, I];
				fila["Model"] = GrBikesInTransitToUSWarehouse[6, I];
				fila["Color"] = GrBikesInTransitToUSWarehouse[3, I];
				fila["VIN"] = GrBikesInTransitToUSWarehouse[10, I];
				fila["Wheel"] = GrBikesInTransitToUSWarehouse[11, I];
				fila["SecuritySystem"] = GrBikesInTransitToUSWarehouse[9, I];
				fila["FO"] = GrBikesInTransitToUSWarehouse[5, I];
				fila["PlannedBuildDate"] = GrBikesInTransitToUSWarehouse[8, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Bikes In US Warehouse: twelve columns copied in order from grid columns 3 to 14, one
		/// table row per grid row.
		/// </summary>
		internal void LlenaDataSetBikesInUSWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("BikesInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("DateInWarehouse", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("InvoiceNumber", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrBikesInUSWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["Color"] = GrBikesInUSWarehouse[3, I];
				fila["DateInWarehouse"] = GrBikesInUSWarehouse[4, I];
				fila["DaysInWarehouse"] = GrBikesInUSWarehouse[5, I];
				fila["Family"] = GrBikesInUSWarehouse[6, I];
				fila["FO"] = GrBikesInUSWarehouse[7, I];
				fila["InvoiceNumber"] = GrBikesInUSWarehouse[8, I];
				fila["Model"] = GrBikesInUSWarehouse[9, I];
				fila["OrderingDealer"] = GrBikesInUSWarehouse[10, I];
				fila["SecuritySystem"] = GrBikesInUSWarehouse[11, I];
				fila["VIN"] = GrBikesInUSWarehouse[12, I];
				fila["Wheel"] = GrBikesInUSWarehouse[13, I];
				fila["Year"] = GrBikesInUSWarehouse[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Requested Bikes In Process: grid columns 3 to 14, except that FO is read from 5 and
		/// Family from 6, while the table declares Family first. Declaration order does not matter
		/// to the template, which binds by name.
		/// </summary>
		internal void LlenaDataSetRequestedBikesInProcess(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("RequestedBikesInProcess");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Requested Bikes In Process") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("DateInWarehouse", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("ImportControl", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("TaggedDealer", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrRequestedBikesInProcess.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["Color"] = GrRequestedBikesInProcess[3, I];
				fila["DateInWarehouse"] = GrRequestedBikesInProcess[4, I];
				fila["Family"] = GrRequestedBikesInProcess[6, I];
				fila["FO"] = GrRequestedBikesInProcess[5, I];
				fila["ImportControl"] = GrRequestedBikesInProcess[7, I];
				fila["Model"] = GrRequestedBikesInProcess[8, I];
				fila["OrderingDealer"] = GrRequestedBikesInProcess[9, I];
				fila["SecuritySystem"] = GrRequestedBikesInProcess[10, I];
				fila["TaggedDealer"] = GrRequestedBikesInProcess[11, I];
				fila["VIN"] = GrRequestedBikesInProcess[12, I];
				fila["Wheel"] = GrRequestedBikesInProcess[13, I];
				fila["Year"] = GrRequestedBikesInProcess[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Bikes In Transit To Dealers: grid columns 3 to 14, with FO from 6 and Family from 7.
		/// </summary>
		internal void LlenaDataSetBikesInTransitToDealers(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("BikesInTransitToDealers");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To Dealers") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				tabla.Columns.Add("DealershipETA", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("ImportControl", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrBikesInTransitToDealers.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["Color"] = GrBikesInTransitToDealers[3, I];
				fila["DateShippedFromMexicanBorder"] = GrBikesInTransitToDealers[4, I];
				fila["DealershipETA"] = GrBikesInTransitToDealers[5, I];
				fila["Family"] = GrBikesInTransitToDealers[7, I];
				fila["FO"] = GrBikesInTransitToDealers[6, I];
				fila["ImportControl"] = GrBikesInTransitToDealers[8, I];
				fila["Model"] = GrBikesInTransitToDealers[9, I];
				fila["OrderingDealer"] = GrBikesInTransitToDealers[10, I];
				fila["SecuritySystem"] = GrBikesInTransitToDealers[11, I];
				fila["VIN"] = GrBikesInTransitToDealers[12, I];
				fila["Wheel"] = GrBikesInTransitToDealers[13, I];
				fila["Year"] = GrBikesInTransitToDealers[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// The Delivered, At Store and Sold titles share this table. Thirteen columns come from
		/// grid columns 3 to 15 in order.
		/// </summary>
		internal void LlenaDataSetBikesDeliveredToDealer(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("BikesDeliveredToDealer");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold") == 0)
			{
				tabla.Columns.Add("Color", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateReceivedByDealer", typeof(System.String));
				tabla.Columns.Add("DateSoldByDealer", typeof(System.String));
				tabla.Columns.Add("Family", typeof(System.String));
				tabla.Columns.Add("FO", typeof(System.String));
				tabla.Columns.Add("Model", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("SecuritySystem", typeof(System.String));
				tabla.Columns.Add("VIN", typeof(System.String));
				tabla.Columns.Add("WarehouseWithdrawalDate", typeof(System.String));
				tabla.Columns.Add("Wheel", typeof(System.String));
				tabla.Columns.Add("Year", typeof(System.String));
			}
			for (I = 0; I < GrBikesDeiveredToDealers.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["Color"] = GrBikesDeiveredToDealers[3, I];
				fila["CustomsReleaseDate"] = GrBikesDeiveredToDealers[4, I];
				fila["DateReceivedByDealer"] = GrBikesDeiveredToDealers[5, I];
				fila["DateSoldByDealer"] = GrBikesDeiveredToDealers[6, I];
				fila["Family"] = GrBikesDeiveredToDealers[7, I];
				fila["FO"] = GrBikesDeiveredToDealers[8, I];
				fila["Model"] = GrBikesDeiveredToDealers[9, I];
				fila["OrderingDealer"] = GrBikesDeiveredToDealers[10, I];
				fila["SecuritySystem"] = GrBikesDeiveredToDealers[11, I];
				fila["VIN"] = GrBikesDeiveredToDealers[12, I];
				fila["WarehouseWithdrawalDate"] = GrBikesDeiveredToDealers[13, I];
				fila["Wheel"] = GrBikesDeiveredToDealers[14, I];
				fila["Year"] = GrBikesDeiveredToDealers[15, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed PAM in transit to Warehouse: grid columns 3 to 5, 7, 9 and 12 to 19 are read
		/// into named columns.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to Warehouse") == 0)
			{
				tabla.Columns.Add("ASNQuantity", typeof(System.String));
				tabla.Columns.Add("CountryOfOrigin", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateShipped", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("eta", typeof(System.String));
				tabla.Columns.Add("ETABorder", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
			}
			for (I = 0; I < GrPamInTransitToWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["ASNQuantity"] = GrPamInTransitToWarehouse[3, I];
				fila["CountryOfOrigin"] = GrPamInTransitToWarehouse[4, I];
				fila["CustomerPONumber"] = GrPamInTransitToWarehouse[5, I];
				fila["DateShipped"] = GrPamInTransitToWarehouse[7, I];
				fila["Description"] = GrPamInTransitToWarehouse[9, I];
				fila["ETABorder"] = GrPamInTransitToWarehouse[12, I];
				fila["HDMCInvoiceNumber"] = GrPamInTransitToWarehouse[13, I];
				fila["OrderingDealer"] = GrPamInTransitToWarehouse[14, I];
				fila["OrderNumber"] = GrPamInTransitToWarehouse[15, I];
				fila["PartNumber"] = GrPamInTransitToWarehouse[16, I];
				fila["ProductValue"] = GrPamInTransitToWarehouse[17, I];
				fila["ProfitCenter"] = GrPamInTransitToWarehouse[18, I];
				fila["SalesClass"] = GrPamInTransitToWarehouse[19, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped variant. It writes to a table named PAMInTransitToWarehouse, the same name as
		/// the detailed one, so the G template must refer to that name too. It reads grid columns
		/// 3, 4 and 7 to 11.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToWarehouseG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to Warehouse") == 0)
			{
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateShipped", typeof(System.String));
				tabla.Columns.Add("eta", typeof(System.String));
				tabla.Columns.Add("ETABorder", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
			}
			for (I = 0; I < GrPamInTransitToWarehouseG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPamInTransitToWarehouseG[3, I];
				fila["DateShipped"] = GrPamInTransitToWarehouseG[4, I];
				fila["ETABorder"] = GrPamInTransitToWarehouseG[7, I];
				fila["HDMCInvoiceNumber"] = GrPamInTransitToWarehouseG[8, I];
				fila["OrderingDealer"] = GrPamInTransitToWarehouseG[9, I];
				fila["OrderNumber"] = GrPamInTransitToWarehouseG[10, I];
				fila["ProductValue"] = GrPamInTransitToWarehouseG[11, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed PAM in US Warehouse: reads grid columns 3 to 8 and 13 to 19.
		/// </summary>
		internal void LlenaDataSetPAMInUSWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in US Warehouse") == 0)
			{
				tabla.Columns.Add("ASNQuantity", typeof(System.String));
				tabla.Columns.Add("CountryOfOrigin", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
			}
			for (I = 0; I < GrPamInUSWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["ASNQuantity"] = GrPamInUSWarehouse[3, I];
				fila["CountryOfOrigin"] = GrPamInUSWarehouse[4, I];
				fila["CustomerPONumber"] = GrPamInUSWarehouse[5, I];
				fila["DateReceived"] = GrPamInUSWarehouse[6, I];
				fila["DaysInWarehouse"] = GrPamInUSWarehouse[7, I];
				fila["Description"] = GrPamInUSWarehouse[8, I];
				fila["HDMCInvoiceNumber"] = GrPamInUSWarehouse[13, I];
				fila["OrderingDealer"] = GrPamInUSWarehouse[14, I];
				fila["OrderNumber"] = GrPamInUSWarehouse[15, I];
				fila["PartNumber"] = GrPamInUSWarehouse[16, I];
				fila["ProductValue"] = GrPamInUSWarehouse[17, I];
				fila["ProfitCenter"] = GrPamInUSWarehouse[18, I];
				fila["SalesClass"] = GrPamInUSWarehouse[19, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped PAM in US Warehouse: reads grid columns 3, 4, 6 and 10 to 14.
		/// </summary>
		internal void LlenaDataSetPAMInUSWarehouseG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in US Warehouse") == 0)
			{
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("ETABorder", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
			}
			for (I = 0; I < GrPamInUSWarehouseG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPamInUSWarehouseG[3, I];
				fila["DateReceived"] = GrPamInUSWarehouseG[4, I];
				fila["DaysInWarehouse"] = GrPamInUSWarehouseG[6, I];
				fila["ETABorder"] = GrPamInUSWarehouseG[10, I];
				fila["HDMCInvoiceNumber"] = GrPamInUSWarehouseG[11, I];
				fila["OrderingDealer"] = GrPamInUSWarehouseG[12, I];
				fila["OrderNumber"] = GrPamInUSWarehouseG[13, I];
				fila["ProductValue"] = GrPamInUSWarehouseG[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// The detailed inspected export writes into a table named PAMInUSWarehouse, the name the
		/// warehouse exports also use. It reads grid columns 3 to 9 and 15 to 22.
		/// </summary>
		internal void LlenaDataSetPAMInspectedUSWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM Inspected in US Warehouse") == 0)
			{
				tabla.Columns.Add("ASNQuantity", typeof(System.String));
				tabla.Columns.Add("CountryOfOrigin", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateInspected", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("QuantityReceived", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
				tabla.Columns.Add("UnitOfMeasurment", typeof(System.String));
			}
			for (I = 0; I < GrPAMInspectedInUSWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["ASNQuantity"] = GrPAMInspectedInUSWarehouse[3, I];
				fila["CountryOfOrigin"] = GrPAMInspectedInUSWarehouse[4, I];
				fila["CustomerPONumber"] = GrPAMInspectedInUSWarehouse[5, I];
				fila["DateInspected"] = GrPAMInspectedInUSWarehouse[6, I];
				fila["DateReceived"] = GrPAMInspectedInUSWarehouse[7, I];
				fila["DaysInWarehouse"] = GrPAMInspectedInUSWarehouse[8, I];
				fila["Description"] = GrPAMInspectedInUSWarehouse[9, I];
				fila["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouse[15, I];
				fila["OrderingDealer"] = GrPAMInspectedInUSWarehouse[16, I];
				fila["OrderNumber"] = GrPAMInspectedInUSWarehouse[17, I];
				fila["PartNumber"] = GrPAMInspectedInUSWarehouse[18, I];
				fila["ProfitCenter"] = GrPAMInspectedInUSWarehouse[19, I];
				fila["QuantityReceived"] = GrPAMInspectedInUSWarehouse[20, I];
				fila["SalesClass"] = GrPAMInspectedInUSWarehouse[21, I];
				fila["UnitOfMeasurment"] = GrPAMInspectedInUSWarehouse[22, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped inspected export, same table name: grid columns 3 to 6 and 12 to 14.
		/// </summary>
		internal void LlenaDataSetPAMInspectedUSWarehouseG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM Inspected in US Warehouse") == 0)
			{
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateInspected", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
			}
			for (I = 0; I < GrPAMInspectedInUSWarehouseG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPAMInspectedInUSWarehouseG[3, I];
				fila["DateInspected"] = GrPAMInspectedInUSWarehouseG[4, I];
				fila["DateReceived"] = GrPAMInspectedInUSWarehouseG[5, I];
				fila["DaysInWarehouse"] = GrPAMInspectedInUSWarehouseG[6, I];
				fila["HDMCInvoiceNumber"] = GrPAMInspectedInUSWarehouseG[12, I];
				fila["OrderingDealer"] = GrPAMInspectedInUSWarehouseG[13, I];
				fila["OrderNumber"] = GrPAMInspectedInUSWarehouseG[14, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed transit-to-dealer export into a table named PAMInTransitToWarehouse: grid
		/// columns 3, 5 to 8 and 10 to 18.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToDealer(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to dealer") == 0)
			{
				tabla.Columns.Add("ASNQuantity", typeof(System.String));
				tabla.Columns.Add("crd", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("ds", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("ImportControlNo", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("QuantityShippedFromMexicanBorder", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
				tabla.Columns.Add("UnitOfMeasurement", typeof(System.String));
			}
			for (I = 0; I < GrPAMInTransitToDealer.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["ASNQuantity"] = GrPAMInTransitToDealer[3, I];
				fila["CustomerPONumber"] = GrPAMInTransitToDealer[5, I];
				fila["CustomsReleaseDate"] = GrPAMInTransitToDealer[6, I];
				fila["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealer[7, I];
				fila["Description"] = GrPAMInTransitToDealer[8, I];
				fila["HDMCInvoiceNumber"] = GrPAMInTransitToDealer[10, I];
				fila["ImportControlNo"] = GrPAMInTransitToDealer[11, I];
				fila["OrderingDealer"] = GrPAMInTransitToDealer[12, I];
				fila["OrderNumber"] = GrPAMInTransitToDealer[13, I];
				fila["PartNumber"] = GrPAMInTransitToDealer[14, I];
				fila["ProfitCenter"] = GrPAMInTransitToDealer[15, I];
				fila["QuantityShippedFromMexicanBorder"] = GrPAMInTransitToDealer[16, I];
				fila["SalesClass"] = GrPAMInTransitToDealer[17, I];
				fila["UnitOfMeasurement"] = GrPAMInTransitToDealer[18, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped transit-to-dealer export: grid columns 4 to 6 and 8 to 11.
		/// </summary>
		internal void LlenaDataSetPAMInTransitToDealerG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM in transit to dealer") == 0)
			{
				tabla.Columns.Add("crd", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateShippedFromMexicanBorder", typeof(System.String));
				tabla.Columns.Add("ds", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("ImportControlNo", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
			}
			for (I = 0; I < GrPAMInTransitToDealerG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPAMInTransitToDealerG[4, I];
				fila["CustomsReleaseDate"] = GrPAMInTransitToDealerG[5, I];
				fila["DateShippedFromMexicanBorder"] = GrPAMInTransitToDealerG[6, I];
				fila["HDMCInvoiceNumber"] = GrPAMInTransitToDealerG[8, I];
				fila["ImportControlNo"] = GrPAMInTransitToDealerG[9, I];
				fila["OrderingDealer"] = GrPAMInTransitToDealerG[10, I];
				fila["OrderNumber"] = GrPAMInTransitToDealerG[11, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed delivered-to-dealer export, again under the PAMInTransitToWarehouse name: grid
		/// columns 5 to 8 and 10 to 18.
		/// </summary>
		internal void LlenaDataSetPAMDeliveredToDealer(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM delivered to dealer") == 0)
			{
				tabla.Columns.Add("crd", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateReceivedByDealer", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("drd", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("QuantityReceivedAtDealer", typeof(System.String));
				tabla.Columns.Add("QuantityShippedFromMexicanBorder", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
				tabla.Columns.Add("UnitOfMeasurement", typeof(System.String));
			}
			for (I = 0; I < GrPAMDeliveredToDealer.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPAMDeliveredToDealer[5, I];
				fila["CustomsReleaseDate"] = GrPAMDeliveredToDealer[6, I];
				fila["DateReceivedByDealer"] = GrPAMDeliveredToDealer[7, I];
				fila["Description"] = GrPAMDeliveredToDealer[8, I];
				fila["HDMCInvoiceNumber"] = GrPAMDeliveredToDealer[10, I];
				fila["OrderingDealer"] = GrPAMDeliveredToDealer[11, I];
				fila["OrderNumber"] = GrPAMDeliveredToDealer[12, I];
				fila["PartNumber"] = GrPAMDeliveredToDealer[13, I];
				fila["ProfitCenter"] = GrPAMDeliveredToDealer[14, I];
				fila["QuantityReceivedAtDealer"] = GrPAMDeliveredToDealer[15, I];
				fila["QuantityShippedFromMexicanBorder"] = GrPAMDeliveredToDealer[16, I];
				fila["SalesClass"] = GrPAMDeliveredToDealer[17, I];
				fila["UnitOfMeasurement"] = GrPAMDeliveredToDealer[18, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped delivered-to-dealer export: grid columns 5 to 7, 9 and 10.
		/// </summary>
		internal void LlenaDataSetPAMDeliveredToDealerG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInTransitToWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM delivered to dealer") == 0)
			{
				tabla.Columns.Add("crd", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("CustomsReleaseDate", typeof(System.String));
				tabla.Columns.Add("DateReceivedByDealer", typeof(System.String));
				tabla.Columns.Add("drd", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
			}
			for (I = 0; I < GrPAMDeliveredToDealerG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPAMDeliveredToDealerG[5, I];
				fila["CustomsReleaseDate"] = GrPAMDeliveredToDealerG[6, I];
				fila["DateReceivedByDealer"] = GrPAMDeliveredToDealerG[7, I];
				fila["OrderingDealer"] = GrPAMDeliveredToDealerG[9, I];
				fila["OrderNumber"] = GrPAMDeliveredToDealerG[10, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed Split PAM export, used for both split titles and the widest table here, with
		/// thirty columns declared. It is filled from grid columns 3 to 11, 14 to 16 and 18 to 34.
		/// </summary>
		internal void LlenaDataSetSplitPAMInUSWarehouse(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse Prior To 2010") == 0)
			{
				tabla.Columns.Add("ASNQuantity", typeof(System.String));
				tabla.Columns.Add("CountryOfOrigin", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateInspected", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DateShipped", typeof(System.String));
				tabla.Columns.Add("DayReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("ETABorder", typeof(System.String));
				tabla.Columns.Add("ExtendedPrice", typeof(System.String));
				tabla.Columns.Add("FHIHTSCode", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("hts", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("QuantityReceived", typeof(System.String));
				tabla.Columns.Add("QuantitySplit", typeof(System.String));
				tabla.Columns.Add("ReasonForSplit", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
				tabla.Columns.Add("UnitOfMeasurment", typeof(System.String));
				tabla.Columns.Add("UnitPrice", typeof(System.String));
				tabla.Columns.Add("WeekReceived", typeof(System.String));
				tabla.Columns.Add("WeekShipped", typeof(System.String));
				tabla.Columns.Add("YearReceived", typeof(System.String));
				tabla.Columns.Add("YearShipped", typeof(System.String));
			}
			for (I = 0; I < GrSplitPAMInUSWarehouse.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["ASNQuantity"] = GrSplitPAMInUSWarehouse[3, I];
				fila["CountryOfOrigin"] = GrSplitPAMInUSWarehouse[4, I];
				fila["CustomerPONumber"] = GrSplitPAMInUSWarehouse[5, I];
				fila["DateInspected"] = GrSplitPAMInUSWarehouse[6, I];
				fila["DateReceived"] = GrSplitPAMInUSWarehouse[7, I];
				fila["DateShipped"] = GrSplitPAMInUSWarehouse[8, I];
				fila["DayReceived"] = GrSplitPAMInUSWarehouse[9, I];
				fila["DaysInWarehouse"] = GrSplitPAMInUSWarehouse[10, I];
				fila["Description"] = GrSplitPAMInUSWarehouse[11, I];
				fila["ETABorder"] = GrSplitPAMInUSWarehouse[14, I];
				fila["ExtendedPrice"] = GrSplitPAMInUSWarehouse[15, I];
				fila["FHIHTSCode"] = GrSplitPAMInUSWarehouse[16, I];
				fila["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouse[18, I];
				fila["hts"] = GrSplitPAMInUSWarehouse[19, I];
				fila["OrderingDealer"] = GrSplitPAMInUSWarehouse[20, I];
				fila["OrderNumber"] = GrSplitPAMInUSWarehouse[21, I];
				fila["PartNumber"] = GrSplitPAMInUSWarehouse[22, I];
				fila["ProductValue"] = GrSplitPAMInUSWarehouse[23, I];
				fila["ProfitCenter"] = GrSplitPAMInUSWarehouse[24, I];
				fila["QuantityReceived"] = GrSplitPAMInUSWarehouse[25, I];
				fila["QuantitySplit"] = GrSplitPAMInUSWarehouse[26, I];
				fila["ReasonForSplit"] = GrSplitPAMInUSWarehouse[27, I];
				fila["SalesClass"] = GrSplitPAMInUSWarehouse[28, I];
				fila["UnitOfMeasurment"] = GrSplitPAMInUSWarehouse[29, I];
				fila["UnitPrice"] = GrSplitPAMInUSWarehouse[30, I];
				fila["WeekReceived"] = GrSplitPAMInUSWarehouse[31, I];
				fila["WeekShipped"] = GrSplitPAMInUSWarehouse[32, I];
				fila["YearReceived"] = GrSplitPAMInUSWarehouse[33, I];
				fila["YearShipped"] = GrSplitPAMInUSWarehouse[34, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped Split PAM export: grid columns 3 to 7, 11 and 13 to 20.
		/// </summary>
		internal void LlenaDataSetSplitPAMInUSWarehouseG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse") == 0 || Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Split PAM in US Warehouse Prior To 2010") == 0)
			{
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateReceived", typeof(System.String));
				tabla.Columns.Add("DateShipped", typeof(System.String));
				tabla.Columns.Add("DayReceived", typeof(System.String));
				tabla.Columns.Add("DaysInWarehouse", typeof(System.String));
				tabla.Columns.Add("DiasHabilesInWH", typeof(System.String));
				tabla.Columns.Add("ETABorder", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
				tabla.Columns.Add("WeekReceived", typeof(System.String));
				tabla.Columns.Add("WeekShipped", typeof(System.String));
				tabla.Columns.Add("YearReceived", typeof(System.String));
				tabla.Columns.Add("YearShipped", typeof(System.String));
			}
			for (I = 0; I < GrSplitPAMInUSWarehouseG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrSplitPAMInUSWarehouseG[3, I];
				fila["DateReceived"] = GrSplitPAMInUSWarehouseG[4, I];
				fila["DateShipped"] = GrSplitPAMInUSWarehouseG[5, I];
				fila["DayReceived"] = GrSplitPAMInUSWarehouseG[6, I];
				fila["DaysInWarehouse"] = GrSplitPAMInUSWarehouseG[7, I];
				fila["ETABorder"] = GrSplitPAMInUSWarehouseG[11, I];
				fila["HDMCInvoiceNumber"] = GrSplitPAMInUSWarehouseG[13, I];
				fila["OrderingDealer"] = GrSplitPAMInUSWarehouseG[14, I];
				fila["OrderNumber"] = GrSplitPAMInUSWarehouseG[15, I];
				fila["ProductValue"] = GrSplitPAMInUSWarehouseG[16, I];
				fila["WeekReceived"] = GrSplitPAMInUSWarehouseG[17, I];
				fila["WeekShipped"] = GrSplitPAMInUSWarehouseG[18, I];
				fila["YearReceived"] = GrSplitPAMInUSWarehouseG[19, I];
				fila["YearShipped"] = GrSplitPAMInUSWarehouseG[20, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Detailed returned-to-ACE export: fourteen columns copied in order from grid columns 3 to
		/// 16.
		/// </summary>
		internal void LlenaDataSetPAMReturnedToACE(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM returned to ACE") == 0)
			{
				tabla.Columns.Add("Carrier", typeof(System.String));
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateShippedFromUSWarehouse", typeof(System.String));
				tabla.Columns.Add("Description", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("PartNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
				tabla.Columns.Add("ProfitCenter", typeof(System.String));
				tabla.Columns.Add("Pronumber", typeof(System.String));
				tabla.Columns.Add("QuantityShippedFromUSWarehouse", typeof(System.String));
				tabla.Columns.Add("SalesClass", typeof(System.String));
				tabla.Columns.Add("UnitOfMeasure", typeof(System.String));
			}
			for (I = 0; I < GrPAMReturnedToACE.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["Carrier"] = GrPAMReturnedToACE[3, I];
				fila["CustomerPONumber"] = GrPAMReturnedToACE[4, I];
				fila["DateShippedFromUSWarehouse"] = GrPAMReturnedToACE[5, I];
				fila["Description"] = GrPAMReturnedToACE[6, I];
				fila["HDMCInvoiceNumber"] = GrPAMReturnedToACE[7, I];
				fila["OrderingDealer"] = GrPAMReturnedToACE[8, I];
				fila["OrderNumber"] = GrPAMReturnedToACE[9, I];
				fila["PartNumber"] = GrPAMReturnedToACE[10, I];
				fila["ProductValue"] = GrPAMReturnedToACE[11, I];
				fila["ProfitCenter"] = GrPAMReturnedToACE[12, I];
				fila["Pronumber"] = GrPAMReturnedToACE[13, I];
				fila["QuantityShippedFromUSWarehouse"] = GrPAMReturnedToACE[14, I];
				fila["SalesClass"] = GrPAMReturnedToACE[15, I];
				fila["UnitOfMeasure"] = GrPAMReturnedToACE[16, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Grouped returned-to-ACE export: six columns from grid columns 3 to 8 in order.
		/// </summary>
		internal void LlenaDataSetPAMReturnedToACEG(DataSet Data)
		{
			int I = 0;
			DataRow fila;
			DataTable tabla = Data.Tables.Add("PAMInUSWarehouse");
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "PAM returned to ACE") == 0)
			{
				tabla.Columns.Add("CustomerPONumber", typeof(System.String));
				tabla.Columns.Add("DateShippedFromUSWarehouse", typeof(System.String));
				tabla.Columns.Add("HDMCInvoiceNumber", typeof(System.String));
				tabla.Columns.Add("OrderingDealer", typeof(System.String));
				tabla.Columns.Add("OrderNumber", typeof(System.String));
				tabla.Columns.Add("ProductValue", typeof(System.String));
			}
			for (I = 0; I < GrPAMReturnedToACEG.RowCount; I++)
			{
				fila = tabla.NewRow();
				fila["CustomerPONumber"] = GrPAMReturnedToACEG[3, I];
				fila["DateShippedFromUSWarehouse"] = GrPAMReturnedToACEG[4, I];
				fila["HDMCInvoiceNumber"] = GrPAMReturnedToACEG[5, I];
				fila["OrderingDealer"] = GrPAMReturnedToACEG[6, I];
				fila["OrderNumber"] = GrPAMReturnedToACEG[7, I];
				fila["ProductValue"] = GrPAMReturnedToACEG[8, I];
				tabla.Rows.Add(fila);
			}
		}

		/// <summary>
		/// Checks the signed-in user and sets which navigation links are enabled. Without
		/// Session["cve_usuario"], the request is transferred to WebForm7PAM.aspx. Otherwise the
		/// user name is shown, and each profile test sets ln_Consulta, LinkButton2, lnDealers,
		/// lnStatus, lnReporting, lnShipment, lnSelling and lnAdmon. The tests are independent ifs,
		/// so a profile value that matches none of them leaves the links as they were.
		/// </summary>
		internal void ValidaSesion()
		{
			String perfil;
			if (Session["cve_usuario"] == null)
			{
				// Server.Transfer ends the current request, so Page_Load does not go on to read
				// Sentencia for a user with no session key.
				Server.Transfer("WebForm7PAM.aspx");
			}
			else
			{
				Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), (-1));
				lblUser.Visible = true;
				lblUser1.Visible = true;
				// String.Format turns a missing nombre_usuario into an empty string before Trim,
				// so the label is blank rather than failing. perfil_usuario, read next, has no
				// such guard and must be present.
				lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));
				perfil = Session["perfil_usuario"].ToString();
				// administrator, hdm, hdmc and 3pl end with only ln_Consulta enabled among these
				// links; dealer and dealerRequest also get lnDealers.
				if (Borland.Delphi.Units.System.rt(perfil, "administrator") == 0)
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
				if (Borland.Delphi.Units.System.rt(perfil, "dealer") == 0 || Borland.Delphi.Units.System.rt(perfil, "dealerRequest") == 0)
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
				if (Borland.Delphi.Units.System.rt(perfil, "hdm") == 0)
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
				if (Borland.Delphi.Units.System.rt(perfil, "hdmc") == 0)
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
				if (Borland.Delphi.Units.System.rt(perfil, "3pl") == 0)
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
				// asp and operator also disable ln_Consulta, leaving no enabled link among those
				// set here.
				if (Borland.Delphi.Units.System.rt(perfil, "asp") == 0)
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
				if (Borland.Delphi.Units.System.rt(perfil, "operator") == 0)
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
