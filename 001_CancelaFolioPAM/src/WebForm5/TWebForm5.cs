/*
 * Serves a motorcycle status report whose query, connection, title and link column all come from
 * session state. On first load it checks the session user, enables the navigation links for that
 * user's profile, runs the stored statement and binds the result to the DataGrid and AdvWebGrid
 * chosen by the title. Paging and sorting rerun the query through the same GeneraReporte path. The
 * Excel export copies the bound AdvWebGrid cells into a new DataTable and merges it into a FlexCel
 * template that is also picked by the title. Every navigation link sends the request to
 * WebForm1Motos.aspx.
 */
namespace WebForm5
{
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using TMSWebControls;
	using FlexCel.Report;
	using System.IO;
	
	/// <summary>
	/// The page keeps no state of its own between requests: the session keys Cx, Sentencia,
	/// Campolink, Titulo, SortDir and SelStr drive the report, and cve_usuario, nombre_usuario and
	/// perfil_usuario drive access.
	/// </summary>
	[Borland.Delphi.TUnitName("WebForm5")]
	public class TWebForm5 : System.Web.UI.Page
	{
		// type declarations
		#region Design Tracked Components
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid DgResultado;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected TMSWebControls.AdvWebGrid GrBikesInTransitToUSWarehouse;
		protected System.Web.UI.WebControls.Button Button2;
		protected TMSWebControls.AdvWebGrid GrBikesInUSWarehouse;
		protected TMSWebControls.AdvWebGrid GrBikesDeliveredToDealer;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DataGrid DGResultado2;
		protected System.Web.UI.WebControls.DataGrid DGResultado4;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		#endregion
		
		// fields
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		/// <summary>
		/// Fixed statement texts; the report itself runs whatever statement the session key
		/// Sentencia holds.
		/// </summary>
		public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
		public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";
		
		/// <summary>
		/// One-based position of the "VIN #" column in the last result set, or 0 when that column
		/// is absent; set by GeneraReporte.
		/// </summary>
		internal int pvColLink;
		
		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are attached before base.OnInit, so Page_Load is already subscribed when the
		/// Load event fires.
		/// </summary>
		override protected void  OnInit(EventArgs e)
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
			this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
			this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
			this.DGResultado2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado2_PageIndexChanged);
			this.DGResultado2.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado2_SortCommand);
			this.DGResultado4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado4_PageIndexChanged);
			this.DGResultado4.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado4_SortCommand);
			this.DgResultado.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DgResultado_PageIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		public TWebForm5()
		{
		}
		
		/// <summary>
		/// Holds 51 slots, all null until something fills them.
		/// </summary>
		internal string[] ArColNam = new string[51];
		
		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			// Server.Transfer runs the target page inside this same request, so the browser's
			// address stays on this page and no extra round trip occurs.
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			// Passing true keeps this request's Form and QueryString collections available to the
			// target page.
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		
		private void lnStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void Button2_Click(object sender, System.EventArgs e)
		{
			ExportaGridAExcel();
		}
		
		private void DgResultado_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index has to be set before the rebind, because the DataBind inside
			// GeneraReporte renders whichever page is current.
			DgResultado.CurrentPageIndex = e.NewPageIndex;
			
			// Paging reruns the base statement from Sentencia, not the sorted text kept in SelStr.
			GeneraReporte(Session["Cx"].ToString(), Session["Sentencia"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			
			GeneraReporte(Session["Cx"].ToString(), Session["Sentencia"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Flips SortDir between " ASC" and " DESC"; any other stored value is left as it is.
			// If the key is missing, ToString throws a NullReferenceException.
			if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC"))
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
			{
				if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC"))
				{
					Session.Remove("SortDir");
					Session.Add("SortDir", " ASC");
				}
			}
			
			// For example, Sentencia "sp_X 1", sort expression "VIN" and SortDir " DESC" give
			// "sp_X 1 VIN  DESC", with two spaces because SortDir already starts with one.
			string mySort = Session["Sentencia"].ToString() + " " + e.SortExpression + " " +
				Session["SortDir"].ToString();
			
			// Session.Add replaces any value already stored under SelStr.
			Session.Add("SelStr", mySort);
			
			GeneraReporte(Session["Cx"].ToString(), Session["SelStr"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DGResultado2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado2.CurrentPageIndex = e.NewPageIndex;
			
			GeneraReporte(Session["Cx"].ToString(), Session["Sentencia"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DGResultado2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as in DataGrid1_SortCommand, applied to this grid's sort request.
			if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC"))
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
			{
				if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC"))
				{
					Session.Remove("SortDir");
					Session.Add("SortDir", " ASC");
				}
			}
			
			string mySort = Session["Sentencia"].ToString() + " " + e.SortExpression + " " +
				Session["SortDir"].ToString();
			
			Session.Add("SelStr", mySort);
			
			GeneraReporte(Session["Cx"].ToString(), Session["SelStr"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DGResultado4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			DGResultado4.CurrentPageIndex = e.NewPageIndex;
			
			GeneraReporte(Session["Cx"].ToString(), Session["Sentencia"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void DGResultado4_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as in DataGrid1_SortCommand, applied to this grid's sort request.
			if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " ASC"))
			{
				Session.Remove("SortDir");
				Session.Add("SortDir", " DESC");
			}
			else
			{
				if (0 == Borland.Delphi.Units.System.rt(Session["SortDir"].ToString(), " DESC"))
				{
					Session.Remove("SortDir");
					Session.Add("SortDir", " ASC");
				}
			}
			
			string mySort = Session["Sentencia"].ToString() + " " + e.SortExpression + " " +
				Session["SortDir"].ToString();
			
			Session.Add("SelStr", mySort);
			
			GeneraReporte(Session["Cx"].ToString(), Session["SelStr"].ToString(),
				Session["Campolink"].ToString());
		}
		
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ExportaGridAExcel();
		}
		
		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx");
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Access check, binding and title run only on the first GET. Postbacks rely on the
			// event handlers to rebind.
			if (!IsPostBack)
			{
				//Seguridad
				ValidaUsuario();
				
				// Cx, Sentencia and Campolink must already be in the session; a missing key throws
				// at ToString before any query runs.
				GeneraReporte(Session["Cx"].ToString(), Session["Sentencia"].ToString(),
					Session["Campolink"].ToString());
				
				Label1.Text = Session["Titulo"].ToString();
			}
		}
		
		/// <summary>
		/// Runs AReporte as a SQL command on a new connection and loads the rows into a table named
		/// "Bext". It binds that table's default view to the visible grid pair for the current
		/// Titulo and records where the VIN column is. Alink is not read here.
		/// </summary>
		internal void GeneraReporte(string AConexion, string AReporte, string Alink)
		{
			// 1. Create a connection
			
			SqlConnection conn = new SqlConnection(AConexion);
			
			// 2. Create a dataset
			
			DataSet myDataSet;
			
			SqlDataAdapter myCommand = new SqlDataAdapter(AReporte, conn);
			
			myDataSet = new System.Data.DataSet();
			// Fill opens the closed connection itself and closes it again when it finishes.
			myCommand.Fill(myDataSet, "Bext");
			
			DataTable Bext = myDataSet.Tables["Bext"];
			
			// Each title makes one DataGrid visible and feeds the matching AdvWebGrid. That grid's
			// RowCount is later the loop bound for the Excel export. A title that matches none of
			// the branches binds no grid.
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse"))
			{
				DataGrid1.Visible = true;
				DataGrid1.DataSource = Bext.DefaultView;
				GrBikesInTransitToUSWarehouse.RowCount = Bext.Rows.Count;
				GrBikesInTransitToUSWarehouse.DataSource = Bext.DefaultView;
				GrBikesInTransitToUSWarehouse.BuildColumns();
			}
			
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse"))
			{
				DGResultado2.Visible = true;
				DGResultado2.DataSource = Bext.DefaultView;
				GrBikesInUSWarehouse.RowCount = Bext.Rows.Count;
				GrBikesInUSWarehouse.DataSource = Bext.DefaultView;
				GrBikesInUSWarehouse.BuildColumns();
			}
			
			// Three different titles share the delivered-to-dealer grid pair and column layout.
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store")
				 || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold"))
			{
				DGResultado4.Visible = true;
				DGResultado4.DataSource = Bext.DefaultView;
				GrBikesDeliveredToDealer.RowCount = Bext.Rows.Count;
				GrBikesDeliveredToDealer.DataSource = Bext.DefaultView;
				GrBikesDeliveredToDealer.BuildColumns();
			}
			
			// Binds every control on the page, so each grid picks up the DataSource and
			// CurrentPageIndex set above in a single pass.
			this.DataBind();
			
			// IndexOf returns -1 for a missing column, which turns into 0 here. A VIN column at
			// index 2 gives 3.
			pvColLink = Bext.Columns.IndexOf("VIN #") + 1;
			
			// 4. Cleanup
			
			conn.Close();
		}
		
		/// <summary>
		/// Sends users without cve_usuario in the session to WebForm1Motos.aspx. Otherwise it shows
		/// the user's name and sets the Enabled state of the eight navigation links from
		/// perfil_usuario.
		/// </summary>
		internal void ValidaUsuario()
		{
			int v_cveprivilegio = 0;
			string PerfilUsuario = "";
			
			// Server.Transfer ends the current request, so Page_Load never reaches GeneraReporte
			// for a user who is not logged in.
			if (null == Session["cve_usuario"])
				Server.Transfer("WebForm1Motos.aspx");
			else
			{
				// StrToIntDef returns -1 when the stored key is not numeric.
				v_cveprivilegio = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
				lblUser.Visible = true;
				lblUser1.Visible = true;
				// Format turns a null nombre_usuario into an empty string, so the label is blank
				// instead of throwing.
				lblUser.Text = SysUtils.Trim(System.String.Format("{0}", Session["nombre_usuario"]));

				PerfilUsuario = Session["perfil_usuario"].ToString();

				// The profile checks are independent if statements. A profile that matches none of
				// them leaves each link with the Enabled state it already had.
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "administrator"))
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
				}
				// The two dealer profiles get the same set: LinkButton2, lnDealers, lnSelling and
				// lnSwap are enabled, and the other four are disabled.
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "dealer") || 0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "dealerRequest"))
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
				}
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "hdm"))
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
				}
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "hdmc"))
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
				}
				// Like administrator, this profile enables all eight links.
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "3pl"))
				{
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
				}
				// This profile disables all eight links.
				if (0 == Borland.Delphi.Units.System.rt(PerfilUsuario, "asp"))
				{
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Builds a DataSet from the AdvWebGrid bound for the current Titulo and runs it through
		/// the matching FlexCel template. The finished workbook is written to the response as an
		/// attachment, and the page output is replaced.
		/// </summary>
		internal void ExportaGridAExcel()
		{
			MemoryStream ms;
			FlexCelReport fr;
			DataSet Data;
			FileStream inStream;
			byte[] Buffer = null;
			string NombrePlantilla = "";

			fr = new FlexCelReport();
			Data = new DataSet();
			
			// The title picks both the fill method and the template file. These must stay paired,
			// because the template looks up the data by the table and column names the fill method
			// creates.
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse"))
			{
				LlenaDataSetBikesInTransitToUSWarehouse(Data);
				NombrePlantilla = "C:/plantillasHDwebserver/BikesInTransitToUSWarehouse.xls";
			}
			
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse"))
			{
				LlenaDataSetBikesInUSWarehouse(Data);
				NombrePlantilla = "C:/plantillasHDwebserver/BikesInUSWarehouseDealers.xls";
			}
			
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store")
				 || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold"))
			{
				LlenaDataSetBikesDeliveredToDealer(Data);
				NombrePlantilla = "C:/plantillasHDwebserver/BikesDeliveredToDealer.xls";
			}
			
			fr.AddTable(Data);
			
			// If no title matched, NombrePlantilla is still empty, and the FileStream constructor
			// throws an ArgumentException.
			inStream = new FileStream(NombrePlantilla, FileMode.Open, FileAccess.Read,
				FileShare.ReadWrite);
			
			//Run the report.
			ms = new MemoryStream();
			// Reads the template from inStream and writes the filled workbook into ms.
			fr.Run(inStream, ms);
			
			//Copy it to a buffer, because Response.BinaryWrite will change ms.Position, and
			//that can corrupt the file.
			Buffer = ms.ToArray();

			// Clear drops any buffered page markup, so the response body holds only the workbook
			// bytes.
			Response.Clear();
			Response.AddHeader("Content-Disposition", "attachment; filename=Test.xls");
			Response.ContentType = "application/excel";
			ms.Position = 0;
			Response.BinaryWrite(ms.ToArray());
			// Response.End stops the request here, so nothing after it is rendered to the client.
			Response.End();
			
			fr.ClearConnections();
		}
		
		/// <summary>
		/// Copies every row of GrBikesInTransitToUSWarehouse into a new table of string columns.
		/// The grid's cell indexer is [column, row], and the column numbers follow the order in
		/// which BuildColumns laid out the query's fields.
		/// </summary>
		internal void LlenaDataSetBikesInTransitToUSWarehouse(DataSet Data)
		{
			int i = 0;
			DataRow Registro;

			DataTable myData = Data.Tables.Add("BikesInTransitToUSWarehouse");

			// The columns are created only when the title matches. If they are missing, the named
			// assignments in the loop below throw.
			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In Transit To US Warehouse"))
			{
				myData.Columns.Add("Color", typeof(string));
				myData.Columns.Add("Family", typeof(string));
				myData.Columns.Add("FO", typeof(string));
				myData.Columns.Add("Model", typeof(string));
				myData.Columns.Add("OrderingDealer", typeof(string));
				myData.Columns.Add("PlannedBuildDate", typeof(string));
				myData.Columns.Add("SecuritySystem", typeof(string));
				myData.Columns.Add("VIN", typeof(string));
				myData.Columns.Add("Wheel", typeof(string));
				myData.Columns.Add("Year", typeof(string));
			}
			// RowCount was set from the query result in GeneraReporte. With zero rows the table
			// keeps its columns but has no data.
			for (i = 0; i < GrBikesInTransitToUSWarehouse.RowCount; i++)
			{
				Registro = myData.NewRow();
				// Values are assigned by column name, so their order here does not have to match
				// the order in which the columns were added. For example, grid column 7 of row i
				// becomes OrderingDealer.
				Registro["OrderingDealer"] = GrBikesInTransitToUSWarehouse[7, i];
				Registro["Family"] = GrBikesInTransitToUSWarehouse[4, i];
				Registro["Year"] = GrBikesInTransitToUSWarehouse[12, i];
				Registro["Model"] = GrBikesInTransitToUSWarehouse[6, i];
				Registro["Color"] = GrBikesInTransitToUSWarehouse[3, i];
				Registro["VIN"] = GrBikesInTransitToUSWarehouse[10, i];
				Registro["Wheel"] = GrBikesInTransitToUSWarehouse[11, i];
				Registro["SecuritySystem"] = GrBikesInTransitToUSWarehouse[9, i];
				Registro["FO"] = GrBikesInTransitToUSWarehouse[5, i];
				Registro["PlannedBuildDate"] = GrBikesInTransitToUSWarehouse[8, i];
				myData.Rows.Add(Registro);
			}
		}


		/// <summary>
		/// Same copy as LlenaDataSetBikesInTransitToUSWarehouse, for GrBikesInUSWarehouse. Grid
		/// columns 3 through 13 map in order onto the eleven named columns.
		/// </summary>
		internal void LlenaDataSetBikesInUSWarehouse(DataSet Data)
		{
			int i = 0;
			DataRow Registro;

			DataTable myData = Data.Tables.Add("BikesInUSWarehouse");

			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes In US Warehouse"))
			{
				myData.Columns.Add("Color", typeof(string));
				myData.Columns.Add("DateInWarehouse", typeof(string));
				myData.Columns.Add("DaysInWarehouse", typeof(string));
				myData.Columns.Add("Family", typeof(string));
				myData.Columns.Add("FO", typeof(string));
				myData.Columns.Add("Model", typeof(string));
				myData.Columns.Add("OrderingDealer", typeof(string));
				myData.Columns.Add("SecuritySystem", typeof(string));
				myData.Columns.Add("VIN", typeof(string));
				myData.Columns.Add("Wheel", typeof(string));
				myData.Columns.Add("Year", typeof(string));
			}
			for (i = 0; i < GrBikesInUSWarehouse.RowCount; i++)
			{
				Registro = myData.NewRow();
				Registro["Color"] = GrBikesInUSWarehouse[3, i];
				Registro["DateInWarehouse"] = GrBikesInUSWarehouse[4, i];
				Registro["DaysInWarehouse"] = GrBikesInUSWarehouse[5, i];
				Registro["Family"] = GrBikesInUSWarehouse[6, i];
				Registro["FO"] = GrBikesInUSWarehouse[7, i];
				Registro["Model"] = GrBikesInUSWarehouse[8, i];
				Registro["OrderingDealer"] = GrBikesInUSWarehouse[9, i];
				Registro["SecuritySystem"] = GrBikesInUSWarehouse[10, i];
				Registro["VIN"] = GrBikesInUSWarehouse[11, i];
				Registro["Wheel"] = GrBikesInUSWarehouse[12, i];
				Registro["Year"] = GrBikesInUSWarehouse[13, i];
				myData.Rows.Add(Registro);
			}
		}


		/// <summary>
		/// Same copy for GrBikesDeliveredToDealer. It serves all three dealer-side titles, and grid
		/// columns 4 and 6 through 17 map onto the thirteen named columns.
		/// </summary>
		internal void LlenaDataSetBikesDeliveredToDealer(DataSet Data)
		{
			int i = 0;
			DataRow Registro;

			DataTable myData = Data.Tables.Add("BikesDeliveredToDealer");

			if (0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Delivered To Dealer") || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes At Store")
				 || 0 == Borland.Delphi.Units.System.rt(Session["Titulo"].ToString(), "Bikes Sold"))
			{
				myData.Columns.Add("Color", typeof(string));
				myData.Columns.Add("CustomsReleaseDate", typeof(string));
				myData.Columns.Add("DateReceivedByDealer", typeof(string));
				myData.Columns.Add("DateSoldByDealer", typeof(string));
				myData.Columns.Add("Family", typeof(string));
				myData.Columns.Add("FO", typeof(string));
				myData.Columns.Add("Model", typeof(string));
				myData.Columns.Add("OrderingDealer", typeof(string));
				myData.Columns.Add("SecuritySystem", typeof(string));
				myData.Columns.Add("VIN", typeof(string));
				myData.Columns.Add("WarehouseWithdrawalDate", typeof(string));
				myData.Columns.Add("Wheel", typeof(string));
				myData.Columns.Add("Year", typeof(string));
			}
			for (i = 0; i < GrBikesDeliveredToDealer.RowCount; i++)
			{
				Registro = myData.NewRow();
				// Grid column 5 is skipped. Column 4 goes to Color, and the mapping continues from
				// column 6.
				Registro["Color"] = GrBikesDeliveredToDealer[4, i];
				Registro["CustomsReleaseDate"] = GrBikesDeliveredToDealer[6, i];
				Registro["DateReceivedByDealer"] = GrBikesDeliveredToDealer[7, i];
				Registro["DateSoldByDealer"] = GrBikesDeliveredToDealer[8, i];
				Registro["Family"] = GrBikesDeliveredToDealer[9, i];
				Registro["FO"] = GrBikesDeliveredToDealer[10, i];
				Registro["Model"] = GrBikesDeliveredToDealer[11, i];
				Registro["OrderingDealer"] = GrBikesDeliveredToDealer[12, i];
				Registro["SecuritySystem"] = GrBikesDeliveredToDealer[13, i];
				Registro["VIN"] = GrBikesDeliveredToDealer[14, i];
				Registro["WarehouseWithdrawalDate"] = GrBikesDeliveredToDealer[15, i];
				Registro["Wheel"] = GrBikesDeliveredToDealer[16, i];
				Registro["Year"] = GrBikesDeliveredToDealer[17, i];
				myData.Rows.Add(Registro);
			}
		}
		
		/// <summary>
		/// Nested helper tied to TWebForm5 by its type handle. Its code only records that handle
		/// and creates page instances.
		/// </summary>
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliantAttribute(false)]
		public class dh : Borland.Delphi.b
		{
			public dh() 
			{
				// Each instance stores the type handle of TWebForm5 in the inherited
				// FInstanceTypeHandle field.
				FInstanceTypeHandle = typeof(TWebForm5).TypeHandle;
			}

			/// <summary>
			/// The single shared instance, created once by the static constructor.
			/// </summary>
			public static dh nl;

			static dh()
			{
				nl = new dh();
				// Forces the static constructor of TWebForm5 to run right after nl is created.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm5).TypeHandle);
			}

			/// <summary>
			/// Returns a new TWebForm5 as a plain object, with the constructor taking no arguments.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307() 
			{
				System.Object result = new TWebForm5();
				return result;
			}
		}
		
		/// <summary>
		/// Makes sure the Units.WebForm5 class constructor has run before this page type is first
		/// used.
		/// </summary>
		static TWebForm5()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.WebForm5).TypeHandle);
		}
	}
}
