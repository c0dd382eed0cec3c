/*
 * Code-behind for a web page that lets a signed-in user choose bikes that are in stock, review the
 * chosen ones, and email them as an Excel workbook. On first load, Page_Load checks the session
 * user, sets which menu links are enabled for the user's profile, and fills DynGrid21 with up to
 * ten stock rows. The "show" buttons call LeeGrid. It replaces the contents of the shared table
 * BikesReadyToImportTemp with the selected rows and shows them in DGResultado. The mail buttons
 * run a stored procedure, read that table into GrEntrega, export a workbook named with a
 * timestamp, and mail it. The timestamp reaches SendEmail through lbAviso.Text.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.XlsAdapter;
using FlexCel.Pdf;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.Mail;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System;
using System.Data;
using System.IO;
using System.IO.IsolatedStorage;
using System.Drawing.Imaging;
namespace ProgramaImportacion
{
	[Borland.Delphi.TUnitName("ProgramaImportacion")]
	public class TWebForm8 : System.Web.UI.Page
	{
		
		#region  Código generado por el Diseñador de Web Forms 
		
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.Label lbOpcion;
		protected System.Web.UI.WebControls.Label lbAviso;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// The controls from here to Panel1 are declared for the page markup; only those the
		/// methods below use are described.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList cmModeOfTransportation;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList cmDealer;
		protected System.Web.UI.WebControls.Panel PnModeOfTransport;
		protected System.Web.UI.WebControls.ListBox ListBox1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.ListBox ListBox2;
		protected System.Web.UI.WebControls.Panel PnEscogeVIN;
		/// <summary>
		/// Results grid; LeeGrid and ImageButton2/4 toggle it with DynGrid21, so only one of the
		/// two is visible at a time.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton btMail;
		protected System.Web.UI.WebControls.Panel PnBackForward;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Label lbFolio;
		/// <summary>
		/// Selection grid filled by LlenaGridVIN; its selected rows are what LeeGrid writes to the
		/// temp table.
		/// </summary>
		protected TMSWebControls.AdvWebGrid DynGrid21;
		protected System.Web.UI.WebControls.Panel PnLlenaPL;
		/// <summary>
		/// Filled by ArmaCorreoPcikList and read back cell by cell by LlenaDataSetBikesToImportLdo
		/// to build the export table.
		/// </summary>
		protected TMSWebControls.AdvWebGrid GrEntrega;
		protected TMSWebControls.AdvWebGrid GrEncabezadoEntrega;
		/// <summary>
		/// Bound by ObtieneResultado to the same rows as DGResultado; its row count is set before
		/// binding.
		/// </summary>
		protected TMSWebControls.AdvWebGrid GrPickList;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton btMail2;
		protected System.Web.UI.WebControls.Panel Panel1;
		
		/// <summary>
		///		Método necesario para admitir el Diseñador. No se puede modificar
		///		el contenido del método con el editor de código.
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
			this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.btMail2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton7_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.btMail.Click += new System.Web.UI.ImageClickEventHandler(this.btMail_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Built once, when the type is initialised, from the AppSettings keys UsuarioBD,
		/// ServidorBD and PasswordBD, with the catalog fixed to Cydevex; every query on this page
		/// uses it.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		
		/// <summary>
		/// Used only as a holder for the user's group text, which ValidaUsuario also stores in the
		/// session.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton sGrupoUsuarios;
		protected System.Web.UI.WebControls.LinkButton btChangePassword;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;

		/// <summary>
		/// Same steps as ImageButton1_Click: builds the selection and shows both mail buttons once
		/// results are on screen.
		/// </summary>
		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LeeGrid();
			btMail.Visible = true;
            btMail2.Visible = true;

		}

		/// <summary>
		/// Returns to the selection grid only when the results grid is showing, and hides both mail
		/// buttons so mail cannot be sent without a fresh selection.
		/// </summary>
		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool lb = true;
			if( DGResultado.Visible == lb)
			
			{ 
				DynGrid21.Visible = true;
				DGResultado.Visible = false;
                btMail2.Visible = false;
				btMail.Visible = false;
			}
		}

		/// <summary>
		/// Handler wired to btMail2. The order matters: the stored procedure runs first, then the
		/// export, which sets lbAviso.Text, and then SendEmail, which reads that text to find the
		/// attachment.
		/// </summary>
		private void ImageButton7_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs the pick-list procedure before the temp table is read for the workbook.
			InsertaPickList();
			ArmaCorreoPcikList();
            SendEmail("import.program@mail.example", "Bikes ready to import in Laredo warehouse", "Bikes ready to import in Laredo warehouse");
			string lsMensaje = "An e-mail with the Importation Program has been sent.";
			Response.Write("<script language='JavaScript'>window.alert('" + lsMensaje + "'" + ");</script>" + "'");

			btMail.Visible = false;
		}
		/// <summary>
		/// Same sequence as the btMail2 handler, but wired to btMail; only btMail is hidden
		/// afterwards.
		/// </summary>
		private void btMail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			InsertaPickList();
			ArmaCorreoPcikList();
            SendEmail("import.program@mail.example", "Bikes ready to import in Laredo warehouse", "Bikes ready to import in Laredo warehouse");
			string lsMensaje = "An e-mail with the Importation Program has been sent.";
			Response.Write("<script language='JavaScript'>window.alert('" + lsMensaje + "'" + ");</script>" + "'");

			btMail.Visible = false;
		}


		/// <summary>
		/// Every menu link handler on this page transfers to the same page, and true keeps the form
		/// and query string values.
		/// </summary>
		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnStatus_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnReporting_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnDealers_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnAdmon_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}

		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1Motos.aspx", true);
		}
		/// <summary>
		/// Shows the rows the user chose; the mail buttons become available only after this step.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LeeGrid();
			btMail.Visible = true;
            btMail2.Visible = true;
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			bool lb = true;
			if( DGResultado.Visible == lb)
			
			{ 
				DynGrid21.Visible = true;
				DGResultado.Visible = false;
                btMail2.Visible = false;
				btMail.Visible = false;
			}		
		}

		#region  Web Form Designer generated code 
		/// <summary>
		/// Handlers are attached here, before the base Init, so postback events and Load reach the
		/// methods on this page.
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
		/// On a first request the session is prepared and checked, then the grid is filled; on a
		/// postback only a missing session user triggers ValidaSesion.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            
			if( ! ( IsPostBack )) 
			{ 
				// Makes the connection string available to other pages under the key "Cx".
				Session.Add("Cx", CNXBEXT);
				// When a password is kept in the session, the credentials are checked again with
				// ValidaUsuario, which refreshes the name, profile and group entries.
				if(Session["password_usuario"] != null ) 
				{ 
					ValidaUsuario(Session["cve_usuario"].ToString(), Session["password_usuario"].ToString());
				}
				// Transfers to Inicio4.aspx when there is no session user, so the steps after it
				// run only for a signed-in user.
				ValidaSesion();
				LlenaGridVIN();
				// Hidden after ValidaSesion, which makes it visible through Visible_Acceso, so
				// mail is not offered before a selection is shown.
				btMail.Visible = false;
			}
			else if (Session["cve_usuario"] == null) ValidaSesion();
		}

		/// <summary>
		/// Loads at most ten in-stock rows, those with esl.cantidad &gt; 0, into DynGrid21.
		/// </summary>
		internal void LlenaGridVIN()
		{
			DynGrid21.Clear();
			SqlConnection conex;
			DataSet ds;
			string sSql;
			conex = new SqlConnection(CNXBEXT);
            // Ordering Dealer is taken from the customer whose order matches the serial, and
            // otherwise from the ASN's ordering dealer. Days In Warehouse counts whole days from
            // FLlegada to now, and style 7 formats the arrival date as a short text date. The LEFT
            // JOIN keeps rows that have no DatosExternosHD match, with BikeValue null.
            sSql = "SELECT TOP 10 isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  ad.FO# 'FO#', a.NumeroDocumento 'Invoice Number', DATEDIFF(day, FLlegada, getdate()) 'Days In Warehouse', CONVERT(char(12), FLlegada, 7) 'Date In Warehouse', dhd.BikeValue, ad.ConfigID  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt      LEFT OUTER JOIN DatosExternosHD dhd ON dhd.VIN = esl.Serie AND dhd.NoDealer = a.OrderingDealer  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer WHERE esl.cantidad > 0 ";
			SqlDataAdapter da = new SqlDataAdapter(sSql, conex);
			ds = new DataSet();
			da.Fill(ds, "Entrega");
			DataTable dt = ds.Tables["Entrega"];
			DynGrid21.DataSource = dt.DefaultView;
			// Page.DataBind binds every control on the page, not only DynGrid21.
			DataBind();
			conex.Close();		
		}
		/// <summary>
		/// Rebuilds the selection from the checked rows of DynGrid21 and shows the matching stock
		/// rows in DGResultado.
		/// </summary>
		internal void LeeGrid()
		{
			int liRow;
			SqlConnection Cnx;
			SqlCommand Qry  ;
			// The temp table is emptied completely, with no filter, so the rows any earlier
			// selection wrote are removed before the new ones are inserted.
			string lsCadena = "DELETE FROM BikesReadyToImportTemp";
			Cnx = new SqlConnection(CNXBEXT);
			Qry = new SqlCommand(lsCadena, Cnx);
			Cnx.Open();
			try
			{
				Qry.ExecuteNonQuery();
			}
			finally
			{
				Cnx.Close();
			}
			string lsVin, lsConsignee, lsDestination, lsComments;
			// Each selected row is inserted with its own connection, opened and closed around a
			// single INSERT.
			for (liRow = 0;liRow < DynGrid21.RowCount;++liRow)
			{
				if (DynGrid21.Selected[liRow])
				{
					// Reads grid columns 5, 1, 2 and 3 of the row as VIN, consignee, destination
					// and comments; the VIN and comments are trimmed.
					lsVin = Borland.Vcl.Units.SysUtils.Trim(DynGrid21[5, liRow]);
					lsConsignee = DynGrid21[1, liRow];
					lsDestination = DynGrid21[2, liRow];
					lsComments = DynGrid21[3, liRow].Trim();
					
					lsCadena = "INSERT INTO BikesReadyToImportTemp(VIN, Consignee, Destination, Comments)" + " VALUES(@VIN, @Consignee, @Destination, @Comments)";
					Cnx = new SqlConnection(CNXBEXT);
					Qry = new SqlCommand(lsCadena, Cnx);
					// A null cell is stored as an empty string, so none of the four parameters is
					// ever null.
					Qry.Parameters.AddWithValue("@VIN", lsVin ?? "");
					Qry.Parameters.AddWithValue("@Consignee", lsConsignee ?? "");
					Qry.Parameters.AddWithValue("@Destination", lsDestination ?? "");
					Qry.Parameters.AddWithValue("@Comments", lsComments ?? "");
					Cnx.Open();
					try
					{
						Qry.ExecuteNonQuery();
					}
					finally
					{
						Cnx.Close();
					}
				}
			}
			// The INNER JOIN on bikesReadyToImportTemp limits the result to the VINs that were
			// just inserted and are still in stock. Consignee and Destination are shown as the
			// business names of the customers whose numbers were stored.
			string lsSQL = " SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System', (SELECT razonsocial FROM cliente WHERE numerocliente = br.Consignee) Consignee, (SELECT razonsocial FROM cliente WHERE numerocliente = br.Destination) Destination, br.Comments  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  INNER JOIN bikesReadyToImportTemp br ON br.VIN = esl.Serie      LEFT OUTER JOIN DatosExternosHD dhd ON dhd.VIN = esl.Serie AND dhd.NoDealer = a.OrderingDealer  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer WHERE esl.cantidad > 0";
			// The empty third argument matches ObtieneResultado's parameter list; the results are
			// bound to DGResultado and GrPickList.
			ObtieneResultado(CNXBEXT, lsSQL, "");
            
			DynGrid21.Visible = false;
			DGResultado.Visible = true;      
		}

		
		/// <summary>
		/// Fills a table named "Bext" from the query in AReporte and binds it to both DGResultado
		/// and GrPickList, setting GrPickList's row count to the number of rows before binding.
		/// </summary>
		internal void ObtieneResultado(string AConexion, string AReporte, string ASubReporte)
		{
			DataTable aDataBext;
			SqlConnection cnx = new SqlConnection(AConexion);
			SqlDataAdapter DatosBext = new SqlDataAdapter(AReporte, cnx);
			DataSet dstBext;
			dstBext = new DataSet();
			DatosBext.Fill(dstBext, "Bext");

			aDataBext = dstBext.Tables["Bext"];
			DGResultado.DataSource = aDataBext.DefaultView;
			GrPickList.RowCount = aDataBext.Rows.Count;
			GrPickList.DataSource = aDataBext.DefaultView;
			// Creates GrPickList's columns from the bound view.
			GrPickList.BuildColumns();

			DataBind();
			cnx.Close();
		}
		/// <summary>
		/// Runs spCreaPickListHD with no parameters on its own connection; the connection is closed
		/// even if the call throws.
		/// </summary>
		internal void InsertaPickList()
		{
			SqlConnection Cnx1;
			SqlCommand Qry1;
			string lsCadena = "spCreaPickListHD ";
			Cnx1 = new SqlConnection(CNXBEXT);
			Qry1 = new SqlCommand(lsCadena, Cnx1);
			Cnx1.Open();
			try
			{
				Qry1.ExecuteNonQuery();
			}
			finally
			{
				Cnx1.Close();
			}
		}
		/// <summary>
		/// Reads the rows now in the temp table into GrEntrega, stamps lbAviso with the current
		/// time, and exports the workbook under that stamp.
		/// </summary>
		internal void ArmaCorreoPcikList()
		{
			Session.Add("Cx", CNXBEXT);
			
			SqlConnection conex;
			DataSet ds;
			
			string sSql;
			
			conex = new SqlConnection(CNXBEXT);
			// Same joins as LeeGrid's query, except that Consignee and Destination are the raw
			// stored values, not business names.
			sSql = " SELECT isnull((SELECT cliente.RazonSocial FROM cliente INNER JOIN pedido ON pedido.cliente = cliente.cliente WHERE pedido.pedidocliente = ad.serie), c.RazonSocial) 'Ordering Dealer', f.descripcion 'Family', ad.Model 'Year', p.descripcion 'Model',  ad.Color, esl.Serie 'VIN #',  ad.Wheel,  ad.SecuritySystem 'Security System',  br.Consignee, br.Destination, br.Comments  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  INNER JOIN bikesReadyToImportTemp br ON br.VIN = esl.Serie      LEFT OUTER JOIN DatosExternosHD dhd ON dhd.VIN = esl.Serie AND dhd.NoDealer = a.OrderingDealer  INNER JOIN cliente c ON  c.NumeroCliente = a.OrderingDealer WHERE esl.cantidad > 0";

			SqlDataAdapter da = new SqlDataAdapter(sSql, conex);
			ds = new DataSet();
			da.Fill(ds, "Entrega");
			DataTable dt = ds.Tables["Entrega"];
			// The row count is set before binding, and LlenaDataSetBikesToImportLdo later loops
			// over exactly that many rows.
			GrEntrega.RowCount = dt.Rows.Count;
			GrEntrega.DataSource = dt.DefaultView;
			GrEntrega.BuildColumns();
			DataBind();
			conex.Close();	

			string lsFecha;
			Borland.Delphi.TDateTime ldtFecha = Borland.Delphi.TDateTime.Now();
			string DateTimeToStringResult = null;

			// The Delphi format "ddmmyyhhnn" gives ten digits: day, month, two-digit year, hour
			// and minute, where nn means minutes. Two exports in the same minute therefore get the
			// same name.
			Borland.Vcl.Units.SysUtils.DateTimeToString(ref DateTimeToStringResult, "ddmmyyhhnn", ldtFecha);
			lsFecha = DateTimeToStringResult;
			// lbAviso.Text carries the stamp to SendEmail, which builds the attachment path from
			// it.
			lbAviso.Text = lsFecha; 

			ExportaGridAExcel(lsFecha);
		}
		/// <summary>
		/// Fills a FlexCel report from the template with the rows of GrEntrega, recalculates it,
		/// and saves it as BikesReadyToImport plus AFolio plus ".xls" in a fixed folder.
		/// </summary>
		internal void ExportaGridAExcel(string AFolio)
		{
			XlsFile xls;
			FlexCelReport Flx;
			System.Data.DataSet Data, Data2;

			//Variables agregadas para xls
			byte[] aReport;
			DataSet dstBextSubRep;

			string lsPlantilla = "";

			// The template is read from a fixed server path; the file must be there, or opening
			// the stream fails.
			lsPlantilla =  "C:/plantillasHDwebserver/BikestoImportLdo.xls"; 
			
			Flx = new FlexCelReport();
			Data = new DataSet();
			Data2 = new DataSet();
			dstBextSubRep = new DataSet();
			// Adds the table "Entrega" to Data; Data2 stays empty when both are given to the
			// report.
			LlenaDataSetBikesToImportLdo(Data);
			
			Flx.AddTable(Data);
			Flx.AddTable(Data2);

			aReport = null;
			xls = null;
			FileStream  A = new FileStream(lsPlantilla, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); //Open Source File (Plantilla)

			xls = new XlsFile();
			xls.Open(A);
			MemoryStream ms = new MemoryStream();							
			// Runs the report into the opened template and recalculates formulas before the save.
			Flx.Run(xls);
			xls.Recalc();
			
			// Clears any earlier file with the same name, for example from an export in the same
			// minute, so the save writes a new file.
			System.IO.File.Delete("C:\\yamahapa\\Bdp_Cydevex_Dalverex  Ver 2.2\\BikesReadyToImport\\BikesReadyToImport" + AFolio + ".xls");
			
			xls.Save("C:\\yamahapa\\Bdp_Cydevex_Dalverex  Ver 2.2\\BikesReadyToImport\\BikesReadyToImport" + AFolio + ".xls");

			ms.Position = 0;
			Flx.ClearConnections();

		}
		/// <summary>
		/// Copies each row of GrEntrega into a new table "Entrega" with eleven string columns,
		/// using the column names the template refers to.
		/// </summary>
		internal void LlenaDataSetBikesToImportLdo(DataSet Data)
		{
			int liRow;
			DataTable dt;
			DataRow dr;

			dt = Data.Tables.Add("Entrega");
			dt.Columns.Add("Color", typeof(string));
			dt.Columns.Add("Comments", typeof(string));
			dt.Columns.Add("Consignee", typeof(string));
			dt.Columns.Add("Destination", typeof(string));
			dt.Columns.Add("Family", typeof(string));
			dt.Columns.Add("Model", typeof(string));
			dt.Columns.Add("OrderingDealer", typeof(string));
			dt.Columns.Add("SecuritySystem", typeof(string));
			dt.Columns.Add("VIN", typeof(string));
			dt.Columns.Add("Wheel", typeof(string));
			dt.Columns.Add("Year", typeof(string));

			// Grid columns 3 to 13 map in order to Color, Comments, Consignee, Destination,
			// Family, Model, OrderingDealer, SecuritySystem, VIN, Wheel and Year.
			for(liRow = 0; liRow < GrEntrega.RowCount; liRow++)
			{ 
				dr = dt.NewRow();
				dr["Color"] = GrEntrega[3, liRow];
				dr["Comments"] = GrEntrega[4, liRow];
				dr["Consignee"] = GrEntrega[5, liRow];
				dr["Destination"] = GrEntrega[6, liRow];
				dr["Family"] = GrEntrega[7, liRow];
				dr["Model"] = GrEntrega[8, liRow];
				dr["OrderingDealer"] = GrEntrega[9, liRow];
				dr["SecuritySystem"] = GrEntrega[10, liRow];
				dr["VIN"] = GrEntrega[11, liRow];
				dr["Wheel"] = GrEntrega[12, liRow];
				dr["Year"] = GrEntrega[13, liRow];
				
				dt.Rows.Add(dr);
			}		
		}
		/// <summary>
		/// Sends one message with aMensaje as body and aSubject as subject, blind-copied to every
		/// address returned by spCorreosBikesToImportLdo, with the workbook named by lbAviso.Text
		/// attached.
		/// </summary>
		internal void SendEmail(string aEmail, string aMensaje, string aSubject)
		{
			SqlDataReader rdr;
			MailMessage OutMail = new MailMessage();					
			OutMail.From = "soporte@mail.example";
            OutMail.To = aEmail;
			SqlConnection Cnx = new SqlConnection(CNXBEXT);

			
			string lsEmails = "";
			string lsCadena;
			SqlCommand Qry;

			lsCadena = " spCorreosBikesToImportLdo ";
			Qry = new SqlCommand(lsCadena, Cnx);
			Cnx.Open();
			try
			{															
				rdr = Qry.ExecuteReader();									
				// Each address is trimmed and followed by "; ". With two addresses the text ends
				// in "; ", and Length - 2 is its length without that final separator.
				while(rdr.Read())
				{				
					lsEmails = lsEmails + Borland.Vcl.Units.SysUtils.Trim(rdr["Email"].ToString()) + "; ";
				}
				rdr.Close();
			
			}
			finally
			{
				Cnx.Close();
			}
			OutMail.Bcc = Borland.Delphi.Units.System.sf(lsEmails, 0, lsEmails.Length - 2);
			OutMail.Subject = aSubject;

			// The path must match the one ExportaGridAExcel saved to, so ArmaCorreoPcikList has to
			// run first in the same request.
			MailAttachment attach = new MailAttachment("C:\\yamahapa\\Bdp_Cydevex_Dalverex  Ver 2.2\\BikesReadyToImport\\BikesReadyToImport" + lbAviso.Text + ".xls");
			OutMail.Attachments.Add(attach);
			try
			{
				OutMail.Body = aMensaje;
			}
			finally
			{

			}

			// The SMTP server comes from the AppSettings key ServidorSMTP.
			SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];

			SmtpMail.Send(OutMail);
            
		}

		/// <summary>
		/// Looks up the user by id and password with parameters. When a row is found, the trimmed
		/// id, name, profile, password and group are stored in the session; the result depends on
		/// lsNombre, which stays null when no row is found.
		/// </summary>
		internal bool ValidaUsuario(string AUser, string APass)
		{
			bool result;
			sGrupoUsuarios.Text = "";
			SqlDataReader rdr;
			SqlConnection cnx;
			SqlCommand Qry;
			
			string lsUsuario, lsNombre = null, lsPerfil, lsCnx;
			lsCnx = CNXBEXT;
			string lsCadena = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
			cnx = new SqlConnection(lsCnx);
			Qry = new SqlCommand(lsCadena, cnx);
			Qry.Parameters.AddWithValue("@UserId", AUser ?? "");
			Qry.Parameters.AddWithValue("@Password", APass ?? "");
			cnx.Open();
			try
			{
				rdr = Qry.ExecuteReader();
				// Only the first row is read; HasRows tells whether the query matched any row at
				// all.
				rdr.Read();
				if( rdr.HasRows)
				{
					lsUsuario = Borland.Vcl.Units.SysUtils.Trim(rdr["cve_usuario"].ToString());
					lsNombre = Borland.Vcl.Units.SysUtils.Trim(rdr["nombre"].ToString());
					lsPerfil = Borland.Vcl.Units.SysUtils.Trim(rdr["Perfil"].ToString());
					sGrupoUsuarios.Text = Borland.Vcl.Units.SysUtils.Trim(rdr["GrupoUsuarios"].ToString());
					Session.Add("cve_usuario", lsUsuario);
					Session.Add("nombre_usuario", lsNombre);
					Session.Add("perfil_usuario", lsPerfil);
					Session.Add("password_usuario", APass);
					lsPerfil = Session["perfil_usuario"].ToString();
					Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
				}
				result = Borland.Delphi.Units.System.rt(lsNombre, "") != 0;
			}
			finally
			{
				cnx.Close();
			}
			return result;
		}
		/// <summary>
		/// Without a session user it transfers to Inicio4.aspx. Otherwise it shows the user's name,
		/// then enables or disables the menu links according to the stored profile.
		/// </summary>
		internal void ValidaSesion()   
		{ 
			string lsPerfil;
			if( Session["cve_usuario"] == null) 
			{ 
				Server.Transfer("Inicio4.aspx");
			} 
			else 
			{ 
				lsPerfil = Session["perfil_usuario"].ToString();
				lblUser.Visible = true;
				lblUser1.Visible = true;
				lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(string.Format("{0}", new object[]{Session["nombre_usuario"]}));
				btChangePassword.Visible = true;
				btMail.Visible = true;
				// Each profile is tested by its own if, not else-if; a profile that matches none
				// of the names leaves the links as the markup set them.
				if(Borland.Delphi.Units.System.rt(lsPerfil, "administrator") == 0 || Borland.Delphi.Units.System.rt(lsPerfil, "acounting") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = true;
					lnSwap.Enabled = true;
				} 

				if(Borland.Delphi.Units.System.rt(lsPerfil, "dealer") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
					lnSwap.Enabled = true;
				} 

				if(Borland.Delphi.Units.System.rt(lsPerfil, "dealerRequest") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
					lnSwap.Enabled = true;
				} 

				if(Borland.Delphi.Units.System.rt(lsPerfil, "hdm") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = true;
					lnStatus.Enabled = false;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnAdmon.Enabled = false;
					lnSwap.Enabled = true;
				}

				if(Borland.Delphi.Units.System.rt(lsPerfil, "hdmc") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = false;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = true;
				} 

				if(Borland.Delphi.Units.System.rt(lsPerfil, "3pl") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = true;
					LinkButton2.Enabled = true;
					lnDealers.Enabled = true;
					lnStatus.Enabled = true;
					lnReporting.Enabled = true;
					lnShipment.Enabled = true;
					lnSelling.Enabled = true;
					lnSwap.Enabled = true;
					lnAdmon.Enabled = false;
				}

				// This profile and "operator" disable every link, except that "operator" keeps
				// lnShipment enabled.
				if(Borland.Delphi.Units.System.rt(lsPerfil, "asp") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = false;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}

				if(Borland.Delphi.Units.System.rt(lsPerfil, "operator") == 0) 
				{ 
					Visible_Acceso(false);
					ln_Consulta.Enabled = false;
					LinkButton2.Enabled = false;
					lnDealers.Enabled = false;
					lnStatus.Enabled = false;
					lnReporting.Enabled = false;
					lnShipment.Enabled = true;
					lnSelling.Enabled = false;
					lnSwap.Enabled = false;
					lnAdmon.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Passing false, as every call here does, shows the user labels, the change-password link
		/// and btMail, and clears both login text boxes.
		/// </summary>
		internal void Visible_Acceso(bool fbVisible)
		{ 
			Ed_Login.Text = "";
			Ed_Pass.Text = "";
			lblUser.Visible = ! fbVisible;
			lblUser1.Visible = ! fbVisible;
			btChangePassword.Visible = ! fbVisible;
			btMail.Visible = !fbVisible;
		} 

		/// <summary>
		/// Nested type whose constructor stores TWebForm8's type handle and whose static
		/// constructor creates the single instance os.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class ep:Borland.Delphi.b
		{
			public ep()
				:base()
			{
				FInstanceTypeHandle = typeof(TWebForm8).TypeHandle;
			}
			public static ep os;
			static ep()
			{
				os = new TWebForm8.ep();
				// Forces TWebForm8's static initialisation, including CNXBEXT, when this nested
				// type is first used.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm8).TypeHandle);
				
			}

			/// <summary>
			/// Returns a new page instance each time it is called.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				object result;

				result = new TWebForm8();
				return result;
			}
		}
	}
}
