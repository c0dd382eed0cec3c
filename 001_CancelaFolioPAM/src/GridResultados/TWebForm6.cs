/*
 * Shows one shipment-status report, chosen by Session["Titulo"], by running the SQL text kept in
 * session and binding the result to a DataGrid and a matching AdvWebGrid. Sort and page handlers
 * rewrite the query text in Session["SelStr"] or move the page index, then call ObtieneResultado
 * again so the grids are rebound. A "VIN" row command stores the clicked serial in
 * Session["Serie"] and transfers to a detail page. Export copies the AdvWebGrid cells into a
 * DataSet and runs a FlexCel template to send an Excel file. On the first request, Page_Load calls
 * ValidaSesion, which checks the login and enables navigation links by profile, and then loads the
 * grids.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using TMSWebControls;
using FlexCel.Report;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using Borland.Vcl.Units;

namespace GridResultados
{
	/// <summary>
	/// Report state between postbacks lives in Session, not in fields. Each handler rereads
	/// Session["Cx"] (connection string) and Session["SelStr"] (current query), so those keys must
	/// be set before any postback reaches a sort or page handler.
	/// </summary>
	public class TWebForm6: System.Web.UI.Page
	{
		/// <summary>
		/// Connection string built once, when the type is first used, from the UsuarioBD,
		/// ServidorBD and PasswordBD app settings, with a fixed catalog. The report query itself
		/// connects with Session["Cx"], not with this value.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.DataGrid DGResultado2;
		protected System.Web.UI.WebControls.DataGrid DGResultado3;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Each AdvWebGrid is paired with one DataGrid in ObtieneResultado and loaded from the same
		/// result. The LlenaDataSet methods later read cells back from these grids by column and
		/// row index to build the Excel export.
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
		internal int pvColLink;

		/// <summary>
		/// Called from OnInit so handlers are attached before postback events are raised.
		/// DGResultado pages through DataGrid1_PageIndexChanged, DataGrid1 pages through
		/// DataGrid1_PageIndexChanged1, and DGResultado4 uses the handlers with the "1" suffix. The
		/// navigation links use the "_Click1" variants.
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
			this.DataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_ItemCommand);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged1);
			this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Pages DGResultado, even though the method name says DataGrid1. A DataGrid does not keep
		/// its data source across postbacks, so the query in SelStr is run again after the new page
		/// index is set.
		/// </summary>
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Returns true only when source is a DataGrid and one of its declared columns has exactly
		/// the same SortExpression, compared ordinally and so case-sensitively. The sort handlers
		/// use it so that only expressions declared on the grid's columns are appended to the query
		/// text. A non-DataGrid source, or an unknown expression, gives false.
		/// </summary>
		private static bool EsOrdenDeColumna(object source, string ASortExpression)
		{
			DataGrid vZGrid = source as DataGrid;
			if (vZGrid == null)
			{
				return false;
			}
			foreach (DataGridColumn vZCol in vZGrid.Columns)
			{
				if (string.Equals(vZCol.SortExpression, ASortExpression, StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Flips the sort direction kept in Session["SortDir"], then rebuilds SelStr from the base
		/// query in Session["Sentencia"] plus the column and direction, and reloads. Every column
		/// click flips the same shared direction, whichever column was clicked last.
		/// </summary>
		private void DGResultado_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			// Expects SortDir to already be in session, since ToString is called on it. When rt
			// gives 0 against " ASC" it becomes " DESC", and when rt gives 0 against " DESC" it
			// becomes " ASC". Any other value is left unchanged and used as it is.
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			// Example: with Sentencia = Q, a click on "VIN" and SortDir now " DESC", SelStr
			// becomes Q + " VIN" + " " + " DESC", so the stored directions carry their own leading
			// space. Session.Add replaces any earlier SelStr.
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Handles the link in a DGResultado row. When rt gives 0 for the command name against
		/// "VIN", the serial is read from cell 10. It is stored in Session["Serie"] for
		/// DetalleBike.aspx, and control transfers there with the posted form kept.
		/// </summary>
		private void DGResultado_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				// Cell index 10 is tied to this grid's column layout. Each grid reads its serial
				// from its own index: 12 for DGResultado2, DGResultado3, DGResultado5 and
				// DataGrid1, and 11 for DGResultado4 and DGResultado6.
				string vZSerie = e.Item.Cells[10].Text;
				// The transfer happens only when rt gives a non-zero result for the cell text
				// against null. Otherwise the click does nothing.
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		private void DGResultado_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Same VIN handling as DGResultado_ItemCommand, but this grid's serial sits in cell 12.
		/// </summary>
		private void DGResultado2_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// Same VIN handling for DGResultado3, with the serial in cell 12.
		/// </summary>
		private void DGResultado3_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// VIN handling for DGResultado4, with the serial in cell 11. InitializeComponent wires
		/// DGResultado4_ItemCommand1, which has the same body.
		/// </summary>
		private void DGResultado4_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// Sets DGResultado2's page, then runs SelStr again so the grid has data to show the new
		/// page from. The handlers for DGResultado3 and DGResultado4 below follow the same pattern.
		/// </summary>
		private void DGResultado2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado2.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void DGResultado3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado3.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void DGResultado4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void DGResultado2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void DGResultado3_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Unlike the other sort handlers, this appends only the column and sets no direction, so
		/// the query's default ordering applies and SortDir is neither read nor changed.
		/// InitializeComponent wires DGResultado4_SortCommand1 for this grid.
		/// </summary>
		private void DGResultado4_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression;
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
		}
		private void DGResultado4_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Export trigger; ImageButton1 calls the same ExportaGridAExcel.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			ExportaGridAExcel();
		}
		/// <summary>
		/// Highlights DGResultado2 rows whose cell 10 holds a number above 30. It runs for every
		/// item bound, reading the cell as rendered text.
		/// </summary>
		private void DGResultado2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string Celda = e.Item.Cells[10].Text;
			// A DataGrid renders an empty bound value as "&nbsp;". When rt gives 0 for the text
			// against either "" or "&nbsp;", the value is treated as 0, so blank cells are never
			// highlighted.
			if (Borland.Delphi.Units.System.rt(Celda,  @"")==0 || Borland.Delphi.Units.System.rt(Celda,  @"&nbsp;")==0)
			{
				Celda =  @"0";
			}
			// Example: "31" or "45" gives a red row with light text, while "30" or a blank cell
			// does not. Text that is not an integer makes StrToInt fail.
			if (SysUtils.StrToInt(Celda)>30)
			{
				e.Item.BackColor = Color.Firebrick;
				e.Item.ForeColor = Color.WhiteSmoke;
			}
		}
		private void DGResultado2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// VIN handler wired for DGResultado4; the serial is read from cell 11.
		/// </summary>
		private void DGResultado4_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		private void DGResultado4_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Sort handler wired for DGResultado4. It uses the same shared ASC/DESC toggle and SelStr
		/// rebuild as DGResultado_SortCommand.
		/// </summary>
		private void DGResultado4_SortCommand1(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Every navigation handler in this class transfers to the same WebForm1Motos.aspx, keeping
		/// the posted form. Which links a user can click is decided by the Enabled flags set in
		/// ValidaSesion.
		/// </summary>
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void DGResultado_DataBinding(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// VIN handler for DGResultado5, with the serial in cell 12. DGResultado5 holds the
		/// delivered, at-store and sold reports.
		/// </summary>
		private void DGResultado5_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// Pages DGResultado5 and reruns the current SelStr so the grid is rebound.
		/// </summary>
		private void DGResultado5_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado5.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Same shared-direction toggle and SelStr rebuild as the other sort handlers, applied to
		/// DGResultado5.
		/// </summary>
		private void DGResultado5_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		private void DGResultado5_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// VIN handler for DataGrid1, with the serial in cell 12.
		/// </summary>
		private void DataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[12].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// Pages DataGrid1 and reruns the stored query.
		/// </summary>
		private void DataGrid1_PageIndexChanged1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Sort handler for DataGrid1, using the same toggle and rebuild of SelStr from Sentencia.
		/// </summary>
		private void DataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Second export trigger; it behaves exactly like Button2_Click.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ExportaGridAExcel();
		}
		/// <summary>
		/// The "_Click1" handlers are the ones wired in InitializeComponent. Server.Transfer with
		/// true keeps the Form and QueryString collections available to the target page.
		/// </summary>
		private void ln_Consulta_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void LinkButton2_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnStatus_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnReporting_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnDealers_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnShipment_Click1(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnAdmon_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer( @"WebForm1Motos.aspx", true);
		}
		/// <summary>
		/// VIN handler for DGResultado6, the sold-bikes grid, with the serial in cell 11.
		/// </summary>
		private void DGResultado6_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if (Borland.Delphi.Units.System.rt(e.CommandName,  @"VIN")==0)
			{
				string vZSerie = e.Item.Cells[11].Text;
				if (Borland.Delphi.Units.System.rt(vZSerie, null)!=0)
				{
					Session.Add("Serie", vZSerie);
					Server.Transfer( @"DetalleBike.aspx", true);
				}
			}
		}
		/// <summary>
		/// Pages DGResultado6 and reruns SelStr.
		/// </summary>
		private void DGResultado6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado6.CurrentPageIndex = e.NewPageIndex;
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Same sort toggle and SelStr rebuild, applied to DGResultado6.
		/// </summary>
		private void DGResultado6_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (!EsOrdenDeColumna(source, e.SortExpression))
			{
				return;
			}
			if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" ASC")==0)
			{
				Session.Remove("SortDir");
				Session.Add("SortDir",  @" DESC");
			}
			else
			{
				if (Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(),  @" DESC")==0)
				{
					Session.Remove("SortDir");
					Session.Add("SortDir",  @" ASC");
				}
			}
			string vZSelStr = Session["Sentencia"].ToString() +  @" " + e.SortExpression +  @" " + Session["SortDir"].ToString();
			Session.Add("SelStr", vZSelStr);
			 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
		}
		/// <summary>
		/// Does its work only on the first request. On postbacks, the grids are reloaded by the
		/// sort and page handlers rather than here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! IsPostBack)
			{
				// Runs before anything reads session keys. With no logged-in user it transfers to
				// Inicio.aspx, which ends this request, so the lines below run only for a session
				// with cve_usuario set.
				ValidaSesion();
				// Resets SelStr to the unsorted base query, so a fresh visit drops any ordering
				// kept from earlier sorts. Sentencia, Cx and Titulo must already be in session.
				string vZSelStr = Session["Sentencia"].ToString();
				Session.Add("SelStr", vZSelStr);
				 ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
				// The title shown is the same Session["Titulo"] value that picks which grids
				// ObtieneResultado and ExportaGridAExcel use.
				Label1.Text = Session["Titulo"].ToString();
			}
		}
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler and control events
		/// are attached in time for this request.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// Runs AReporte against AConexion into a table named "Bext", then binds it to the grid
		/// pair chosen by Session["Titulo"]. A title that matches no branch leaves every grid
		/// unbound. A SQL or connection error propagates out of Fill, and the method goes no
		/// further.
		/// </summary>
		internal void  ObtieneResultado(string AConexion, string AReporte)
		{
			DataTable Bext;
			SqlConnection vZCnx = new SqlConnection(AConexion);
			SqlDataAdapter vZDA = new SqlDataAdapter(AReporte, vZCnx);
			DataSet vZDS = new DataSet();
			// CommandTimeout is in seconds, so 64000 lets a slow report run for well over 17 hours
			// before the command gives up.
			vZDA.SelectCommand.CommandTimeout = 64000;
			// Fill opens the closed connection itself and closes it again afterwards. The Close
			// call at the end finds it already closed.
			vZDA.Fill(vZDS, "Bext");
			Bext = vZDS.Tables["Bext"];
			// The titles are tested one after another, not as an else chain, so a title that
			// satisfies more than one test binds more than one grid pair.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To US Warehouse")==0)
			{
				DGResultado.Visible = true;
				DGResultado.DataSource = Bext.DefaultView;
				
				// RowCount is set from the result before the data source is assigned and
				// BuildColumns is called. The export loops later use RowCount as the number of
				// rows to copy; for example, 25 result rows mean 25 exported rows.
				GrBikesInTransitToUSWarehouse.RowCount = Bext.Rows.Count;
				GrBikesInTransitToUSWarehouse.DataSource = Bext.DefaultView;
				GrBikesInTransitToUSWarehouse.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In US Warehouse")==0)
			{
				DGResultado2.Visible = true;
				DGResultado2.DataSource = Bext.DefaultView;
				
				GrBikesInUSWarehouse.RowCount = Bext.Rows.Count;
				GrBikesInUSWarehouse.DataSource = Bext.DefaultView;
				GrBikesInUSWarehouse.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Requested Bikes In Process")==0)
			{
				DGResultado3.Visible = true;
				DGResultado3.DataSource = Bext.DefaultView;
				
				GrRequestedBikesInProcess.RowCount = Bext.Rows.Count;
				GrRequestedBikesInProcess.DataSource = Bext.DefaultView;
				GrRequestedBikesInProcess.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To Dealers")==0)
			{
				DGResultado4.Visible = true;
				DGResultado4.DataSource = Bext.DefaultView;
				
				GrBikesInTransitToDealers.RowCount = Bext.Rows.Count;
				GrBikesInTransitToDealers.DataSource = Bext.DefaultView;
				GrBikesInTransitToDealers.BuildColumns();
			}
			// "Bikes Sold" satisfies this test and the next one, so for that title both
			// DGResultado5 and DGResultado6, with their AdvWebGrids, are loaded from the same
			// result.
			if ((Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Delivered To Dealer")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes At Store")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Sold")==0))
			{
				DGResultado5.Visible = true;
				DGResultado5.DataSource = Bext.DefaultView;
				
				GrBikesDeiveredToDealers.RowCount = Bext.Rows.Count;
				GrBikesDeiveredToDealers.DataSource = Bext.DefaultView;
				GrBikesDeiveredToDealers.BuildColumns();
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Sold")==0)
			{
				DGResultado6.Visible = true;
				DGResultado6.DataSource = Bext.DefaultView;
				
				GrSoldBikes.RowCount = Bext.Rows.Count;
				GrSoldBikes.DataSource = Bext.DefaultView;
				GrSoldBikes.BuildColumns();
			}
			// Page.DataBind binds the page and all its child controls, so each grid given a
			// DataSource above renders its rows, with the current page index and ordering applied.
			DataBind();
			vZCnx.Close();
		}
		/// <summary>
		/// Builds a DataSet from the AdvWebGrid matching Session["Titulo"], merges it into the
		/// matching template and streams the result as an Excel attachment. The title must match
		/// one of the branches; otherwise vZPlantilla stays empty and opening the template fails.
		/// </summary>
		internal void  ExportaGridAExcel()
		{
			string vZPlantilla =  @"";

			FlexCelReport vZOffice = new FlexCelReport();
			
			DataSet vZData = new DataSet();
			
			// Like ObtieneResultado, these are independent tests on the title. Each sets both the
			// table-filling method and the template path, and the two have to stay paired.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To US Warehouse")==0)
			{
				LlenaDataSetBikesInTransitToUSWarehouse(vZData);
				vZPlantilla =  @"C:/plantillasHDwebserver/BikesInTransitToUSWarehouseMarta.xls";
			}
			// For this title the fill also depends on a test of Session["perfil_usuario"]. If that
			// test fails, no table is added and the template path stays empty.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In US Warehouse")==0)
			{
				if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),  @"dealer")!=0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(),  @"dealerRequest")!=0))
				{
					LlenaDataSetBikesInUSWarehouse(vZData);
					vZPlantilla =  @"C:/plantillasHDwebserver/BikesInUSWarehouseMarta.xls";
				}
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Requested Bikes In Process")==0)
			{
				LlenaDataSetRequestedBikesInProcess(vZData);
				vZPlantilla =  @"C:/plantillasHDwebserver/RequestedBikesInProcessMarta.xls";
			}
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To Dealers")==0)
			{
				LlenaDataSetBikesInTransitToDealers(vZData);
				vZPlantilla =  @"C:/plantillasHDwebserver/BikesInTransitToDealersMarta.xls";
			}
			// "Bikes Sold" is exported through the delivered-to-dealer table and template, reading
			// from GrBikesDeiveredToDealers, which ObtieneResultado loads for that title too.
			if ((Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Delivered To Dealer")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes At Store")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Sold")==0))
			{
				LlenaDataSetBikesDeliveredToDealer(vZData);
				vZPlantilla =  @"C:/plantillasHDwebserver/BikesDeliveredToDealerMarta3.xls";
			}
			// Registers every table in vZData with the report under its table name. The template
			// has to refer to the names used by the LlenaDataSet methods, such as
			// "BikesInUSWarehouse".
			vZOffice.AddTable(vZData);
			
			// The template is opened read-only with FileShare.ReadWrite, so concurrent exports and
			// other readers of the same file do not block each other.
			FileStream OXls = new FileStream(vZPlantilla, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			MemoryStream vZMSOutputStream = new MemoryStream();
			// Runs the template against the registered tables and writes the generated workbook
			// into memory, not to disk.
			vZOffice.Run(OXls, vZMSOutputStream);
			byte[] Xls = vZMSOutputStream.ToArray();
			// Clears anything already buffered so only the workbook bytes are sent. The file is
			// offered as a download named Test.xls, and Response.End finishes the request.
			Response.Clear();
			Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
			Response.ContentType = "application/excel";
			vZMSOutputStream.Position = 0;
			Response.BinaryWrite(vZMSOutputStream.ToArray());
			Response.End();
			vZOffice.ClearConnections();
		}
		/// <summary>
		/// Fills the "BikesInTransitToUSWarehouse" table from GrBikesInTransitToUSWarehouse. The
		/// caller only invokes it for the matching title, which is also what adds the columns.
		/// </summary>
		internal void  LlenaDataSetBikesInTransitToUSWarehouse(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("BikesInTransitToUSWarehouse");
			
			// Columns are added only under this title test. Called under any other title, the
			// table gets no columns, and the first row assignment fails as soon as the grid has
			// rows.
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To US Warehouse")==0)
			{
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"PlannedBuildDate", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			// Copies one table row per grid row, 0 to RowCount - 1. With RowCount 0 the table is
			// left empty and the template receives no data rows.
			for (vZ = 0; vZ < GrBikesInTransitToUSWarehouse.RowCount; vZ++)
			{
				System.Data.DataRow vZDR = vZDT.NewRow();
				// Grid indexer order is [column, row]. The mapping here is not sequential: Color
				// comes from column 3, Family from 4, and Year from 12. Reordering the query's
				// columns would shift these indexes.
				vZDR[ @"OrderingDealer"] = GrBikesInTransitToUSWarehouse[7, vZ];
				vZDR[ @"Family"] = GrBikesInTransitToUSWarehouse[4, vZ];
				vZDR[ @"Year"] = GrBikesInTransitToUSWarehouse[12, vZ];
				vZDR[ @"Model"] = GrBikesInTransitToUSWarehouse[6, vZ];
				vZDR[ @"Color"] = GrBikesInTransitToUSWarehouse[3, vZ];
				vZDR[ @"VIN"] = GrBikesInTransitToUSWarehouse[10, vZ];
				vZDR[ @"Wheel"] = GrBikesInTransitToUSWarehouse[11, vZ];
				vZDR[ @"SecuritySystem"] = GrBikesInTransitToUSWarehouse[9, vZ];
				vZDR[ @"FO"] = GrBikesInTransitToUSWarehouse[5, vZ];
				vZDR[ @"PlannedBuildDate"] = GrBikesInTransitToUSWarehouse[8, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Fills "BikesInUSWarehouse" from GrBikesInUSWarehouse with 14 fields, under the same
		/// title-guarded column rule as the other fillers.
		/// </summary>
		internal void  LlenaDataSetBikesInUSWarehouse(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("BikesInUSWarehouse");
			
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In US Warehouse")==0)
			{
				vZDT.Columns.Add( @"BikeValue", typeof(System.String));
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"ConfigID", typeof(System.String));
				vZDT.Columns.Add( @"DateInWarehouse", typeof(System.String));
				vZDT.Columns.Add( @"DaysInWarehouse", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"InvoiceNumber", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			// Grid columns 3 to 16 map in order onto the alphabetically named fields. For example,
			// BikeValue comes from 3, VIN from 14 and Year from 16; columns 0 to 2 are not
			// exported.
			for (vZ = 0; vZ < GrBikesInUSWarehouse.RowCount; vZ++)
			{
				DataRow vZDR = vZDT.NewRow();
				vZDR[ @"BikeValue"] = GrBikesInUSWarehouse[3, vZ];
				vZDR[ @"Color"] = GrBikesInUSWarehouse[4, vZ];
				vZDR[ @"ConfigID"] = GrBikesInUSWarehouse[5, vZ];
				vZDR[ @"DateInWarehouse"] = GrBikesInUSWarehouse[6, vZ];
				vZDR[ @"DaysInWarehouse"] = GrBikesInUSWarehouse[7, vZ];
				vZDR[ @"Family"] = GrBikesInUSWarehouse[8, vZ];
				vZDR[ @"FO"] = GrBikesInUSWarehouse[9, vZ];
				vZDR[ @"InvoiceNumber"] = GrBikesInUSWarehouse[10, vZ];
				vZDR[ @"Model"] = GrBikesInUSWarehouse[11, vZ];
				vZDR[ @"OrderingDealer"] = GrBikesInUSWarehouse[12, vZ];
				vZDR[ @"SecuritySystem"] = GrBikesInUSWarehouse[13, vZ];
				vZDR[ @"VIN"] = GrBikesInUSWarehouse[14, vZ];
				vZDR[ @"Wheel"] = GrBikesInUSWarehouse[15, vZ];
				vZDR[ @"Year"] = GrBikesInUSWarehouse[16, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Fills "RequestedBikesInProcess" from GrRequestedBikesInProcess, with 14 fields from grid
		/// columns 3 to 16.
		/// </summary>
		internal void  LlenaDataSetRequestedBikesInProcess(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("RequestedBikesInProcess");
			
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Requested Bikes In Process")==0)
			{
				vZDT.Columns.Add( @"BikeValue", typeof(System.String));
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"ConfigID", typeof(System.String));
				vZDT.Columns.Add( @"DateInWarehouse", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"ImportControl", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"TaggedDealer", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			for (vZ = 0; vZ < GrRequestedBikesInProcess.RowCount; vZ++)
			{
				DataRow vZDR = vZDT.NewRow();
				vZDR[ @"BikeValue"] = GrRequestedBikesInProcess[3, vZ];
				vZDR[ @"Color"] = GrRequestedBikesInProcess[4, vZ];
				vZDR[ @"ConfigID"] = GrRequestedBikesInProcess[5, vZ];
				vZDR[ @"DateInWarehouse"] = GrRequestedBikesInProcess[6, vZ];
				// Family and FO swap positions here, so Family comes from column 8 and FO from
				// column 7, unlike the strictly sequential mapping of the other fields.
				vZDR[ @"Family"] = GrRequestedBikesInProcess[8, vZ];
				vZDR[ @"FO"] = GrRequestedBikesInProcess[7, vZ];
				vZDR[ @"ImportControl"] = GrRequestedBikesInProcess[9, vZ];
				vZDR[ @"Model"] = GrRequestedBikesInProcess[10, vZ];
				vZDR[ @"OrderingDealer"] = GrRequestedBikesInProcess[11, vZ];
				vZDR[ @"SecuritySystem"] = GrRequestedBikesInProcess[12, vZ];
				vZDR[ @"TaggedDealer"] = GrRequestedBikesInProcess[13, vZ];
				vZDR[ @"VIN"] = GrRequestedBikesInProcess[14, vZ];
				vZDR[ @"Wheel"] = GrRequestedBikesInProcess[15, vZ];
				vZDR[ @"Year"] = GrRequestedBikesInProcess[16, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Fills "BikesInTransitToDealers" from GrBikesInTransitToDealers, with 15 fields from grid
		/// columns 3 to 17.
		/// </summary>
		internal void  LlenaDataSetBikesInTransitToDealers(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("BikesInTransitToDealers");
			
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes In Transit To Dealers")==0)
			{
				vZDT.Columns.Add( @"BikeValue", typeof(System.String));
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"ConfigID", typeof(System.String));
				vZDT.Columns.Add( @"DateShippedFromMexicanBorder", typeof(System.String));
				vZDT.Columns.Add( @"DealershipETA", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"HDMC", typeof(System.String));
				vZDT.Columns.Add( @"ImportControl", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			for (vZ = 0; vZ < GrBikesInTransitToDealers.RowCount; vZ++)
			{
				DataRow vZDR = vZDT.NewRow();
				vZDR[ @"BikeValue"] = GrBikesInTransitToDealers[3, vZ];
				vZDR[ @"Color"] = GrBikesInTransitToDealers[4, vZ];
				vZDR[ @"ConfigID"] = GrBikesInTransitToDealers[5, vZ];
				vZDR[ @"DateShippedFromMexicanBorder"] = GrBikesInTransitToDealers[6, vZ];
				vZDR[ @"DealershipETA"] = GrBikesInTransitToDealers[7, vZ];
				// As in the requested-bikes export, Family and FO are swapped: Family comes from
				// column 9 and FO from column 8.
				vZDR[ @"Family"] = GrBikesInTransitToDealers[9, vZ];
				vZDR[ @"FO"] = GrBikesInTransitToDealers[8, vZ];
				vZDR[ @"HDMC"] = GrBikesInTransitToDealers[10, vZ];
				vZDR[ @"ImportControl"] = GrBikesInTransitToDealers[11, vZ];
				vZDR[ @"Model"] = GrBikesInTransitToDealers[12, vZ];
				vZDR[ @"OrderingDealer"] = GrBikesInTransitToDealers[13, vZ];
				vZDR[ @"SecuritySystem"] = GrBikesInTransitToDealers[14, vZ];
				vZDR[ @"VIN"] = GrBikesInTransitToDealers[15, vZ];
				vZDR[ @"Wheel"] = GrBikesInTransitToDealers[16, vZ];
				vZDR[ @"Year"] = GrBikesInTransitToDealers[17, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Fills "BikesDeliveredToDealer" from GrBikesDeiveredToDealers. Its column test accepts
		/// three titles, matching the branch in ExportaGridAExcel that uses it for delivered,
		/// at-store and sold reports.
		/// </summary>
		internal void  LlenaDataSetBikesDeliveredToDealer(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("BikesDeliveredToDealer");
			
			if ((Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Delivered To Dealer")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes At Store")==0) || (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Sold")==0))
			{
				vZDT.Columns.Add( @"BikeValue", typeof(System.String));
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"ConfigID", typeof(System.String));
				vZDT.Columns.Add( @"CustomsReleaseDate", typeof(System.String));
				vZDT.Columns.Add( @"DateReceivedByDealer", typeof(System.String));
				vZDT.Columns.Add( @"DateSoldByDealer", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"WarehouseWithdrawalDate", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			// Grid columns 3 to 17 map in order onto 15 fields. For example, CustomsReleaseDate
			// comes from 6, VIN from 14 and Year from 17.
			for (vZ = 0; vZ < GrBikesDeiveredToDealers.RowCount; vZ++)
			{
				DataRow vZDR = vZDT.NewRow();
				vZDR[ @"BikeValue"] = GrBikesDeiveredToDealers[3, vZ];
				vZDR[ @"Color"] = GrBikesDeiveredToDealers[4, vZ];
				vZDR[ @"ConfigID"] = GrBikesDeiveredToDealers[5, vZ];
				vZDR[ @"CustomsReleaseDate"] = GrBikesDeiveredToDealers[6, vZ];
				vZDR[ @"DateReceivedByDealer"] = GrBikesDeiveredToDealers[7, vZ];
				vZDR[ @"DateSoldByDealer"] = GrBikesDeiveredToDealers[8, vZ];
				vZDR[ @"Family"] = GrBikesDeiveredToDealers[9, vZ];
				vZDR[ @"FO"] = GrBikesDeiveredToDealers[10, vZ];
				vZDR[ @"Model"] = GrBikesDeiveredToDealers[11, vZ];
				vZDR[ @"OrderingDealer"] = GrBikesDeiveredToDealers[12, vZ];
				vZDR[ @"SecuritySystem"] = GrBikesDeiveredToDealers[13, vZ];
				vZDR[ @"VIN"] = GrBikesDeiveredToDealers[14, vZ];
				vZDR[ @"WarehouseWithdrawalDate"] = GrBikesDeiveredToDealers[15, vZ];
				vZDR[ @"Wheel"] = GrBikesDeiveredToDealers[16, vZ];
				vZDR[ @"Year"] = GrBikesDeiveredToDealers[17, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Fills "BikesSold" from GrSoldBikes, with 14 fields from grid columns 3 to 16. It follows
		/// the same layout as the delivered table but has no WarehouseWithdrawalDate.
		/// </summary>
		internal void  LlenaDataSetBikesSold(DataSet Data)
		{
			int vZ;
			
			DataTable vZDT = Data.Tables.Add("BikesSold");
			
			if (Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(),  @"Bikes Sold")==0)
			{
				vZDT.Columns.Add( @"BikeValue", typeof(System.String));
				vZDT.Columns.Add( @"Color", typeof(System.String));
				vZDT.Columns.Add( @"ConfigID", typeof(System.String));
				vZDT.Columns.Add( @"CustomsReleaseDate", typeof(System.String));
				vZDT.Columns.Add( @"DateReceivedByDealer", typeof(System.String));
				vZDT.Columns.Add( @"DateSoldByDealer", typeof(System.String));
				vZDT.Columns.Add( @"Family", typeof(System.String));
				vZDT.Columns.Add( @"FO", typeof(System.String));
				vZDT.Columns.Add( @"Model", typeof(System.String));
				vZDT.Columns.Add( @"OrderingDealer", typeof(System.String));
				vZDT.Columns.Add( @"SecuritySystem", typeof(System.String));
				vZDT.Columns.Add( @"VIN", typeof(System.String));
				vZDT.Columns.Add( @"Wheel", typeof(System.String));
				vZDT.Columns.Add( @"Year", typeof(System.String));
			}
			
			// Same row-by-row copy as the other fillers. RowCount comes from the last
			// ObtieneResultado call that loaded GrSoldBikes.
			for (vZ = 0; vZ < GrSoldBikes.RowCount; vZ++)
			{
				DataRow vZDR = vZDT.NewRow();
				vZDR[ @"BikeValue"] = GrSoldBikes[3, vZ];
				vZDR[ @"Color"] = GrSoldBikes[4, vZ];
				vZDR[ @"ConfigID"] = GrSoldBikes[5, vZ];
				vZDR[ @"CustomsReleaseDate"] = GrSoldBikes[6, vZ];
				vZDR[ @"DateReceivedByDealer"] = GrSoldBikes[7, vZ];
				vZDR[ @"DateSoldByDealer"] = GrSoldBikes[8, vZ];
				vZDR[ @"Family"] = GrSoldBikes[9, vZ];
				vZDR[ @"FO"] = GrSoldBikes[10, vZ];
				vZDR[ @"Model"] = GrSoldBikes[11, vZ];
				vZDR[ @"OrderingDealer"] = GrSoldBikes[12, vZ];
				vZDR[ @"SecuritySystem"] = GrSoldBikes[13, vZ];
				vZDR[ @"VIN"] = GrSoldBikes[14, vZ];
				vZDR[ @"Wheel"] = GrSoldBikes[15, vZ];
				vZDR[ @"Year"] = GrSoldBikes[16, vZ];
				vZDT.Rows.Add(vZDR);
			}
		}
		/// <summary>
		/// Checks the login and sets which navigation links are enabled for the user's profile. It
		/// assumes nombre_usuario and perfil_usuario are in session whenever cve_usuario is.
		/// </summary>
		internal void  ValidaSesion()
		{
			// A missing cve_usuario sends the user to Inicio.aspx. Server.Transfer ends the
			// current request, so no link state is set.
			if (Session["cve_usuario"]==null)
			{
				Server.Transfer( @"Inicio.aspx");
			}
			else
			{
				string vZ1;
				
				int vZIdusuario = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(),  - 1);
				lblUser.Visible = true;
				lblUser1.Visible = true;
				// Formats the session name with {0}, so a missing nombre_usuario becomes an empty
				// string rather than failing, and surrounding spaces are trimmed.
				lblUser.Text = SysUtils.Trim(string.Format( @"{0}", new object[]{Session["nombre_usuario"]}));
				vZ1 = Session["perfil_usuario"].ToString();
				// Profiles are tested one by one, each setting the same eight links. A profile
				// that matches no test leaves the links as declared on the page, and lnSwap is
				// never changed here.
				if (Borland.Delphi.Units.System.rt(vZ1,  @"administrator")==0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
				}
				if ((Borland.Delphi.Units.System.rt(vZ1,  @"dealer")==0) || (Borland.Delphi.Units.System.rt(vZ1,  @"dealerRequest")==0))
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// "hdm" and "hdmc" are separate profiles with different link sets. For example,
				// hdmc gets lnAdmon and lnStatus, while hdm gets neither.
				if (Borland.Delphi.Units.System.rt(vZ1,  @"hdm")==0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
				}
				if (Borland.Delphi.Units.System.rt(vZ1,  @"hdmc")==0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = true;
				}
				if (Borland.Delphi.Units.System.rt(vZ1,  @"3pl")==0)
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
				}
				// The "asp" profile disables all eight links handled here, so only lnSwap, whose
				// state is not set here, is left as declared on the page.
				if (Borland.Delphi.Units.System.rt(vZ1,  @"asp")==0)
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
				// The "operator" profile can use only lnShipment among the links set here.
				if (Borland.Delphi.Units.System.rt(vZ1,  @"operator")==0)
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = true;
					lnSelling.Enabled = false;
					lnAdmon.Enabled = false;
				}
			}
		}
	}
}
