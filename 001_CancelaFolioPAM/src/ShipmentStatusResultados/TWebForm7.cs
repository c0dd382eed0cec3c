/*
 * Shows shipment-status query results and, when the report title is Shipment Status, three tables
 * of quantity discrepancies. Every input comes from values that an earlier page stores in session
 * state. On first load the page checks the user session, enables menu links by profile, then runs
 * the SQL text in session key Sentencia against the connection string in Cx and binds the result.
 * Sorting either results grid flips the shared sort direction and reruns that query with the
 * clicked column appended. The PartNumber row command stores the row's part and invoice in session
 * and transfers to the detail page.
 */
using System;
using System.Web.UI.WebControls;
using Borland.Vcl.Units;

namespace ShipmentStatusResultados
{
public class TWebForm7 : System.Web.UI.Page
{
	/// <summary>
	/// Connection string assembled once, at type initialization, from the UsuarioBD, ServidorBD and
	/// PasswordBD app settings; a missing setting is concatenated as empty text rather than causing
	/// a failure.
	/// </summary>
	public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];

    protected System.Web.UI.WebControls.LinkButton ln_Consulta;
	protected System.Web.UI.WebControls.LinkButton LinkButton2;
	protected System.Web.UI.WebControls.LinkButton lnStatus;
	protected System.Web.UI.WebControls.LinkButton lnReporting;
	protected System.Web.UI.WebControls.LinkButton lnDealers;
	protected System.Web.UI.WebControls.LinkButton lnSelling;
	protected System.Web.UI.WebControls.LinkButton lnAdmon;
	protected System.Web.UI.WebControls.LinkButton lnSwap;
	protected System.Web.UI.WebControls.Label lblUser1;
	protected System.Web.UI.WebControls.Label lblUser;
	protected System.Web.UI.WebControls.Label Label11;
	protected System.Web.UI.WebControls.DataGrid DGShipmentStatus;
	protected System.Web.UI.WebControls.Label Label1;
	protected System.Web.UI.WebControls.DataGrid DGDiferencias1;
	protected System.Web.UI.WebControls.Label Label6;
	protected System.Web.UI.WebControls.DataGrid DGDiferencias2;
	protected System.Web.UI.WebControls.Label Label7;
	protected System.Web.UI.WebControls.DataGrid DGDiferencias3;
	protected System.Web.UI.WebControls.Button Button2;
	protected System.Web.UI.WebControls.Label lbDiscrepancies;
	protected System.Web.UI.WebControls.DataGrid DGShipmentStatusDealer;
	protected System.Web.UI.WebControls.Button btBack;
	protected System.Web.UI.WebControls.LinkButton lnShipment;

	/// <summary>
	/// Attaches each control event to its handler; this has to happen before the page raises Load,
	/// or Page_Load would never be called.
	/// </summary>
	private void InitializeComponent()
	{
		this.ln_Consulta.Click += new EventHandler(this.ln_Consulta_Click);
		this.LinkButton2.Click += new EventHandler(this.LinkButton2_Click);
		this.lnStatus.Click += new EventHandler(this.lnStatus_Click);
		this.lnDealers.Click += new EventHandler(this.lnDealers_Click);
		this.lnShipment.Click += new EventHandler(this.lnShipment_Click);
		this.btBack.Click += new EventHandler(this.btBack_Click);
		this.DGShipmentStatus.ItemCommand += new DataGridCommandEventHandler(this.DGShipmentStatus_ItemCommand);
		this.DGShipmentStatus.SortCommand += new DataGridSortCommandEventHandler(this.DGShipmentStatus_SortCommand);
		this.DGShipmentStatusDealer.SortCommand += new DataGridSortCommandEventHandler(this.DGShipmentStatusDealer_SortCommand);
		this.DGDiferencias3.SelectedIndexChanged += new EventHandler(this.DGDiferencias3_SelectedIndexChanged);
		this.Load += Page_Load;
	}
	
	private void DGDiferencias3_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	}
	
	/// <summary>
	/// Returns to the query page, and the second argument true passes the current form values along
	/// with the transfer.
	/// </summary>
	private void ln_Consulta_Click(System.Object sender, System.EventArgs e)
	{
		Server.Transfer("ShipmentStatus.aspx", true);
	}
	/// <summary>
	/// Flips the session SortDir between " ASC" and " DESC", including the leading space; any other
	/// value is left as it is, and SortDir must already be in session because ToString is called on
	/// it.
	/// </summary>
	private void DGShipmentStatus_SortCommand(System.Object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
	{
		if (Session["SortDir"].ToString() == " ASC") {
			Session.Remove("SortDir");
			Session.Add("SortDir", " DESC");
		} else if (Session["SortDir"].ToString() == " DESC") {
            Session.Remove("SortDir");
            Session.Add("SortDir", " ASC");
		}
		
		// The clicked column and direction are appended to the base statement, so Sentencia must
		// end where a column name can follow. Example: Sentencia "... ORDER BY", SortExpression
		// "PartNumber" and SortDir " DESC" give "... ORDER BY PartNumber  DESC".
		string sSelStr = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
        // Session.Add replaces any earlier SelStr, so it holds the statement this page ran most
        // recently.
        Session.Add("SelStr", sSelStr);
		ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
	}
	
	private void DGShipmentStatus_ItemCommand(System.Object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
	{
		// Only the PartNumber command navigates; the part number is read from cell 18 and the
		// invoice from cell 3, so the grid's column order must keep those positions.
		if (e.CommandName == "PartNumber") {
			string PartNumber = e.Item.Cells[18].Text;
			string aFactura = e.Item.Cells[3].Text;
			
			// A row with empty part text stays on this page; otherwise the part, the invoice and
			// this page's name for the way back go into session before the transfer to
			// DetallePAM.aspx.
			if (!string.IsNullOrEmpty(PartNumber)) {
				Session.Add("PartNumber", PartNumber);
				Session.Add("HDMCInvoice", aFactura);
                Session.Add("pagAnterior", "ShipmentStatusResultados.aspx");
				Server.Transfer("DetallePAM.aspx",true);
            }
		}
	}
	
	/// <summary>
	/// Same toggle and rerun as the main grid's sort handler, for the grid shown to dealer
	/// profiles; both handlers share one SortDir, so sorting one grid also flips the direction the
	/// other grid will use next.
	/// </summary>
	private void DGShipmentStatusDealer_SortCommand(System.Object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
	{
		if (Session["SortDir"].ToString() == " ASC") {
			Session.Remove("SortDir");
			Session.Add("SortDir", " DESC");
		} else if (Session["SortDir"].ToString() == " DESC") {
            Session.Remove("SortDir");
            Session.Add("SortDir", " ASC");
        }
        string sSelStr = Session["Sentencia"].ToString() + " " + e.SortExpression + " " + Session["SortDir"].ToString();
        Session.Add("SelStr", sSelStr);
		ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
	}
	
	private void LinkButton2_Click(System.Object sender, System.EventArgs e)
	{
	}
	
	private void lnStatus_Click(System.Object sender, System.EventArgs e)
	{
	}
	
	private void btBack_Click(System.Object sender, System.EventArgs e)
	{
		Server.Transfer("ShipmentStatus.aspx", true);
    }
	
	private void lnDealers_Click(System.Object sender, System.EventArgs e)
	{
	}
	
	private void lnShipment_Click(System.Object sender, System.EventArgs e)
	{
	}
	
	/// <summary>
	/// The query runs only on the first request; on postbacks only the sort handlers refill the
	/// grids.
	/// </summary>
	private void Page_Load(System.Object sender, System.EventArgs e)
	{
		if (!IsPostBack) {
			// ValidaSesion transfers to WebForm1.aspx when no user key is in session, and
			// Server.Transfer ends the current request, so the lines below run only when that key
			// is present.
			ValidaSesion();

            string sSelStr;
			sSelStr = Session["Sentencia"].ToString();
			
			// SelStr starts as the unsorted base statement, which the sort handlers later extend.
			Session.Add("SelStr", sSelStr);
			ObtieneResultado(Session["Cx"].ToString(), Session["SelStr"].ToString());
			
			// Titulo must be in session, since ToString is called on it; its upper-cased text is
			// shown in Label11.
			string aTitulo = Session["Titulo"].ToString();
            Label11.Text = (aTitulo != null) ? aTitulo.ToUpper() : "";
		}
	}

	protected override void OnInit(System.EventArgs e)
	{
		// InitializeComponent runs before base.OnInit so the handlers, Load included, are attached
		// before the page raises those events.
		InitializeComponent();
		base.OnInit(e);
	}
	
	/// <summary>
	/// Sets which menu links are enabled from perfil_usuario. administrator, hdm, hdmc and 3pl
	/// enable only ln_Consulta; dealer and dealerRequest also enable lnDealers; asp and operator
	/// disable all eight links set here. Any other profile leaves the links as the markup declares
	/// them, and lnSwap is not changed by any branch.
	/// </summary>
	internal void ValidaSesion()
	{
		if (Session["cve_usuario"] == null) {
			Server.Transfer("WebForm1.aspx");
		} else {
			SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), - 1);
			lblUser.Visible = true;
			lblUser1.Visible = true;
			// string.Format turns a missing name into empty text instead of null before the trim.
			lblUser.Text = SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
            
            string aPerfil;
			aPerfil = Session["perfil_usuario"].ToString();

			if (aPerfil == "administrator") {
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = false;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "dealer" || aPerfil == "dealerRequest") {
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = true;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "hdm") {
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = false;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "hdmc") {
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = false;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "3pl") {
				ln_Consulta.Enabled = true;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = false;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "asp") {
				ln_Consulta.Enabled = false;
				LinkButton2.Enabled = false;
				lnDealers.Enabled = false;
				lnStatus.Enabled = false;
				lnReporting.Enabled = false;
				lnShipment.Enabled = false;
                lnSelling.Enabled = false;
                lnAdmon.Enabled = false;
			}
			if (aPerfil == "operator") {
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
	
	/// <summary>
	/// Fills the main result set into table Bext. Only when Titulo is exactly "Shipment Status"
	/// does it also run three discrepancy queries on the same connection, and then it binds
	/// everything in one DataBind call. SqlDataAdapter.Fill opens a closed connection and closes it
	/// again after each fill, so no explicit Open is needed.
	/// </summary>
	internal void ObtieneResultado(string AConexion, string AReporte)
	{
		System.Data.SqlClient.SqlConnection Conexion = new System.Data.SqlClient.SqlConnection(AConexion);
		
		System.Data.DataSet ds = new System.Data.DataSet();
		System.Data.SqlClient.SqlDataAdapter dbDat = new System.Data.SqlClient.SqlDataAdapter(AReporte, Conexion);
		dbDat.Fill(ds, "Bext");
		
		System.Data.SqlClient.SqlDataAdapter dbDatDif1;
		System.Data.DataSet dsDif1;
		
		System.Data.SqlClient.SqlDataAdapter dbDatDif2;
		System.Data.DataSet dsDif2;
		
        System.Data.SqlClient.SqlDataAdapter dbDatDif3;
        System.Data.DataSet dsDif3;

        System.Data.DataTable vdt = ds.Tables["Bext"];

        if (Session["Titulo"].ToString() == "Shipment Status") {
		
            string aSelStrDif1, aSelStrDif2, aSelStrDif3;
            string aComplementoQry;

            // complementoQry is appended directly after each discrepancy query's WHERE conditions,
            // so its text must continue that clause; all three queries receive the same filter.
            aComplementoQry = Session["complementoQry"].ToString();

            // Si el usuario loggeado es dealer, el resultado principal lo despliega en la forma correcta.
            if (Session["perfil_usuario"].ToString() == "dealer" || Session["perfil_usuario"].ToString() == "dealerRequest") {
                // Dealer profiles see DGShipmentStatusDealer and all others see DGShipmentStatus;
                // only the visible grid is given the data source.
                DGShipmentStatus.Visible = false;
                DGShipmentStatusDealer.Visible = true;
                DGShipmentStatusDealer.DataSource = vdt.DefaultView;
            } else {
                DGShipmentStatusDealer.Visible = false;
                DGShipmentStatus.Visible = true;
                DGShipmentStatus.DataSource = vdt.DefaultView;
            }

			// Desplegar los datos de la consulta para las diferencias.
			aSelStrDif1 = "SELECT DISTINCT " +
            "       p.claveproducto PartNumber, " +
            "       abs(( ( SELECT sum(ASNDetalle.cantidad) cantidad " +
            "              FROM ASNDetalle" +
            "                            WHERE ASNDetalle.folioasn = a.folioasn" +
            "                            AND ASNDetalle.añoasn = a.añoasn" +
            "                            AND ASNDetalle.producto = p.producto ) " +
            " -" +
            "                        ( SELECT sum(EntradaScannerPAM.cantidadScanner) cantidadScanner" +
            "                          FROM EntradaScannerPAM" +
            "                          WHERE NoFactura = a.NumeroDocumento" +
            "                          AND producto = ad.producto ) " +
            "                        )) Quantity," +
            "        OS = CASE " +
            " WHEN ( ( SELECT sum(ASNDetalle.cantidad) cantidad " +
            "           FROM ASNDetalle" +
            "                            WHERE ASNDetalle.folioasn = a.folioasn" +
            "                            AND ASNDetalle.añoasn = a.añoasn" +
            "                            AND ASNDetalle.producto = p.producto ) " +
            " -" +
            "                        ( SELECT sum(EntradaScannerPAM.cantidadScanner) cantidadScanner" +
            "                          FROM EntradaScannerPAM" +
            "                          WHERE NoFactura = a.NumeroDocumento" +
            "                          AND producto = ad.producto ) " +
            ")>0 THEN 'Shortage'" +
            " WHEN ( ( SELECT sum(ASNDetalle.cantidad) cantidad " +
            "          FROM ASNDetalle" +
            "                            WHERE ASNDetalle.folioasn = a.folioasn" +
            "                            AND ASNDetalle.añoasn = a.añoasn" +
            "                            AND ASNDetalle.producto = p.producto ) " +
            " -" +
            "                        ( SELECT sum(EntradaScannerPAM.cantidadScanner) cantidadScanner" +
            "                          FROM EntradaScannerPAM" +
            "                          WHERE NoFactura = a.NumeroDocumento" +
            "                          AND producto = ad.producto ) " +
            ")<0 THEN 'Overage' END " +
            " FROM ASN a" +
            " INNER JOIN ASNDetalle ad" +
            " ON a.añoasn = ad.añoasn" +
            " AND a.folioasn = ad.folioasn" +
            " INNER JOIN producto p" +
            " ON p.producto = ad.producto" +
            " INNER JOIN EntradaScannerPAM es" +
            " ON es.NoFactura = a.NumeroDocumento" +
            " AND es.producto = ad.producto" +
            " WHERE ( SELECT sum(ASNDetalle.cantidad) cantidad " +
            "     FROM ASNDetalle" +
            "                            WHERE ASNDetalle.folioasn = a.folioasn" +
            "                            AND ASNDetalle.añoasn = a.añoasn" +
            "                            AND ASNDetalle.producto = p.producto ) " +
            "                       <>" +
            "                        ( SELECT sum(EntradaScannerPAM.cantidadScanner) cantidadScanner" +
            "                          FROM EntradaScannerPAM" +
            "                          WHERE NoFactura = a.NumeroDocumento" +
            "                          AND producto = ad.producto ) AND p.claveproducto NOT IN ( 'F', 'FT') AND ad.pamstatus > 2 " +
            aComplementoQry;

			// First discrepancy: for each part, ASN quantity minus scanned quantity, for rows with
			// pamstatus above 2 and excluding parts F and FT. Quantity holds the absolute
			// difference and OS names its sign: ASN 10 and scanned 7 give 3 and Shortage, while
			// ASN 5 and scanned 8 give 3 and Overage. Parts with no scan rows drop out through the
			// inner join on EntradaScannerPAM.
			dbDatDif1 = new System.Data.SqlClient.SqlDataAdapter(aSelStrDif1, Conexion);
			dsDif1 = new System.Data.DataSet();
			dbDatDif1.Fill(dsDif1, "Bext");
			System.Data.DataTable vdt1 = dsDif1.Tables["Bext"];
			DGDiferencias1.Visible = true;
			DGDiferencias1.DataSource = vdt1.DefaultView;
			
			aSelStrDif2 = "SELECT DISTINCT " +
            "       p.claveproducto PartNumber, " +
            "       abs(isnull((SELECT  sum(cantidadScanner) cantidadScanner" +
            "                                    FROM EntradaScannerPAM" +
            "                                    WHERE NoFactura = a.NumeroDocumento" +
            "                                    AND producto = ad.producto), 0) -" +
            "                                    isnull((SELECT sum(cast((cantrenglon) as int)) cantRenglon" +
            "                                     FROM ASPPAM" +
            "                                     WHERE InvoiceNumber = a.NumeroDocumento" +
            "                                     AND PartNo = p.claveproducto), 0)) Quantity," +
            "       OS = CASE " +
            " WHEN (isnull((SELECT  sum(cantidadScanner) cantidadScanner" +
            "                                    FROM EntradaScannerPAM" +
            "                                    WHERE NoFactura = a.NumeroDocumento" +
            "                                    AND producto = ad.producto), 0) -" +
            "                                    isnull((SELECT sum(cast((cantrenglon) as int)) cantRenglon" +
            "                                     FROM ASPPAM" +
            "                                     WHERE InvoiceNumber = a.NumeroDocumento" +
            "                                     AND PartNo = p.claveproducto), 0))>0 THEN 'Shortage'" +
            " WHEN (isnull((SELECT  sum(cantidadScanner) cantidadScanner" +
            "                                    FROM EntradaScannerPAM" +
            "                                    WHERE NoFactura = a.NumeroDocumento" +
            "                                    AND producto = ad.producto), 0) -" +
            "                                    isnull((SELECT sum(cast((cantrenglon) as int)) cantRenglon" +
            "                                     FROM ASPPAM" +
            "                                     WHERE InvoiceNumber = a.NumeroDocumento" +
            "                                     AND PartNo = p.claveproducto), 0))<0 THEN " +
            " 'Overage' END" +
            " FROM ASN a" +
            " INNER JOIN ASNDetalle ad " +
            " ON a.añoasn = ad.añoasn" +
            " AND a.folioasn = ad.folioasn" +
            " INNER JOIN producto p" +
            " ON p.producto = ad.producto " +
            " INNER JOIN EntradaScannerPAM es" +
            " ON es.NoFactura = a.NumeroDocumento" +
            " AND es.producto = ad.producto" +
            " LEFT OUTER JOIN ASPPAM asp" +
            " ON asp.InvoiceNumber = a.NumeroDocumento" +
            " AND asp.PartNo = p.claveproducto" +
            " WHERE (isnull((SELECT  sum(cantidadScanner) cantidadScanner" +
            "                                    FROM EntradaScannerPAM" +
            "                                    WHERE NoFactura = a.NumeroDocumento" +
            "                                    AND producto = ad.producto), 0) <>" +
            "                                    isnull((SELECT sum(cast((cantrenglon) as int)) cantRenglon" +
            "                                     FROM ASPPAM" +
            "                                     WHERE InvoiceNumber = a.NumeroDocumento" +
            "                                     AND PartNo = p.claveproducto), 0)) AND p.claveproducto NOT IN ( 'F', 'FT') AND ad.pamstatus IN (5) " + aComplementoQry;

			// Second discrepancy, for pamstatus 5: scanned quantity minus the ASPPAM line quantity
			// cast to int, with a missing side counted as 0. Scanned 5 and ASPPAM 8 give -3, shown
			// as Quantity 3 and Overage; scanned 6 with no ASPPAM rows gives 6 and Shortage.
			dbDatDif2 = new System.Data.SqlClient.SqlDataAdapter(aSelStrDif2, Conexion);
			dsDif2 = new System.Data.DataSet();
			dbDatDif2.Fill(dsDif2, "Bext");
			System.Data.DataTable vdt2 = dsDif2.Tables["Bext"];
			DGDiferencias2.Visible = true;
			DGDiferencias2.DataSource = vdt2.DefaultView;
			
			aSelStrDif3 = "SELECT DISTINCT " +
            "        p.claveproducto PartNumber, " +
            " abs((substring(asp.cantrenglon, 1, len(asp.cantrenglon)-3)) " +
            " -asp.QuantityReceivedAtDealer) Quantity," +
            "        OS = CASE " +
            " WHEN ( (substring(asp.cantrenglon, 1, len(asp.cantrenglon)-3)) " +
            " -asp.QuantityReceivedAtDealer)>0 THEN 'Shortage'" +
            " WHEN ( (substring(asp.cantrenglon, 1, len(asp.cantrenglon)-3)) " +
            " -asp.QuantityReceivedAtDealer)<0 THEN 'Overage' END " +
            " FROM ASN a " +
            " INNER JOIN ASNDetalle ad " +
            " ON a.añoasn = ad.añoasn " +
            " AND a.folioasn = ad.folioasn" +
            " INNER JOIN producto p" +
            " ON p.producto = ad.producto " +
            " INNER JOIN EntradaScannerPAM es" +
            " ON es.NoFactura = a.NumeroDocumento" +
            " AND es.producto = ad.producto" +
            "      LEFT OUTER JOIN ASPPAM asp" +
            "      ON asp.InvoiceNumber = a.NumeroDocumento" +
            "      AND asp.PartNo = p.claveproducto" +
            "        WHERE isnull( (substring(asp.cantrenglon, 1, len(asp.cantrenglon)-3)) , 0)<>isnull(asp.QuantityReceivedAtDealer, 0) AND p.claveproducto NOT IN ( 'F', 'FT') AND ad.pamstatus = 6 " + aComplementoQry;
			// Third discrepancy, for pamstatus 6: ASPPAM cantrenglon with its last three
			// characters cut off, compared with QuantityReceivedAtDealer. A five-character value
			// keeps its first two characters before the subtraction. Positive differences read
			// Shortage and negative ones Overage, as in the other two tables.
			dbDatDif3 = new System.Data.SqlClient.SqlDataAdapter(aSelStrDif3, Conexion);
			dsDif3 = new System.Data.DataSet();
			dbDatDif3.Fill(dsDif3, "Bext");
			System.Data.DataTable vdt3 = dsDif3.Tables["Bext"];
			DGDiferencias3.Visible = true;
			DGDiferencias3.DataSource = vdt3.DefaultView;

			// Despliega los labels correspondientes a diferencias.
			Label1.Visible = true;
			Label6.Visible = true;
			Label7.Visible = true;

        }

        // Binds every control on the page at once; without this call the data sources assigned
        // above would not reach the grids. The close comes after each Fill has already closed the
        // connection again.
        this.DataBind();
		Conexion.Close();
	}
} // TWebForm7
}
