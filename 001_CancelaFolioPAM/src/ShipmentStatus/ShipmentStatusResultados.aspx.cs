/*
 * Serves an ASP.NET shipment status search page. On the first request ValidaSesion reads session
 * values to show the user name and to enable or disable two navigation links by profile.
 * Bt_Reporte_Click builds a SQL SELECT over ASN headers, their detail lines, products, dealers and
 * two left-joined scanner and dealer-receipt tables. It narrows that query by the user's group and
 * by the filled filter boxes, escaping each value with SqlText, then stores the text in session
 * and transfers to ShipmentStatusResultados.aspx. Nine link buttons transfer to WebForm1PAM.aspx.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ShipmentStatus
{
	[Borland.Delphi.TUnitName("ShipmentStatus")]
	public class TWebForm7 : System.Web.UI.Page
	{
    protected System.Web.UI.WebControls.LinkButton login;
    protected System.Web.UI.WebControls.TextBox Ed_Login;
    protected System.Web.UI.WebControls.LinkButton ln_Pass;
    protected System.Web.UI.WebControls.TextBox Ed_Pass;
    protected System.Web.UI.WebControls.LinkButton ln_Go;
    protected System.Web.UI.WebControls.LinkButton LinkButton1;
    protected System.Web.UI.WebControls.LinkButton ln_Consulta;
    protected System.Web.UI.WebControls.LinkButton LinkButton2;
    protected System.Web.UI.WebControls.LinkButton lnStatus;
    protected System.Web.UI.WebControls.LinkButton lnReporting;
    protected System.Web.UI.WebControls.LinkButton lnDealers;
    protected System.Web.UI.WebControls.LinkButton lnShipment;
    protected System.Web.UI.WebControls.LinkButton lnSelling;
    protected System.Web.UI.WebControls.LinkButton lnAdmon;
    protected System.Web.UI.WebControls.LinkButton lnSwap;
    protected System.Web.UI.WebControls.Label lblUser1;
    protected System.Web.UI.WebControls.Label lblUser;
    /// <summary>
    /// Its text becomes an exact match on ad.OrderNumber.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbOrderNumber;
    /// <summary>
    /// Its text becomes a starts-with pattern on the customer PO number.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbCOStarts;
    /// <summary>
    /// Its text becomes an exact match on a.NumeroDocumento.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbHDMCInvoice;
    protected System.Web.UI.WebControls.Panel Pa_Filtro;
    protected System.Web.UI.WebControls.Button Bt_Reporte;
    protected System.Web.UI.WebControls.Button btExcel;
    protected System.Web.UI.WebControls.Image Im_Rep1;
    protected System.Web.UI.WebControls.LinkButton ln_Rep1;
    protected System.Web.UI.WebControls.Image Im_Rep2;
    protected System.Web.UI.WebControls.LinkButton ln_Rep2;
    protected System.Web.UI.WebControls.Image Im_Rep3;
    protected System.Web.UI.WebControls.LinkButton ln_Rep3;
    protected System.Web.UI.WebControls.Image Im_Rep4;
    protected System.Web.UI.WebControls.LinkButton ln_Rep4;
    protected System.Web.UI.WebControls.Image Im_Rep5;
    protected System.Web.UI.WebControls.LinkButton ln_Rep5;
    protected System.Web.UI.WebControls.Image imBikesAtStore;
    protected System.Web.UI.WebControls.LinkButton lnBikesAtStore;
    protected System.Web.UI.WebControls.Image imBikesSold;
    protected System.Web.UI.WebControls.LinkButton lnBikesSold;
    protected System.Web.UI.WebControls.Image Im_Rep6;
    protected System.Web.UI.WebControls.LinkButton ln_BikeStatus;
    protected System.Web.UI.WebControls.LinkButton btMail;
    protected System.Web.UI.WebControls.LinkButton btChangePassword;
    protected System.Web.UI.WebControls.LinkButton logout;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Panel Panel3;
    protected System.Web.UI.WebControls.Panel Panel4;
    /// <summary>
    /// Its text becomes a contains pattern on the customer PO number, with % on both sides.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox tbCOContains;
    protected System.Web.UI.WebControls.Panel Panel5;

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the click and Load handlers are attached
		/// before the base class raises Init.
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
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
            this.lnBikesSold.Click += new System.EventHandler(this.lnBikesSold_Click);
            this.btMail.Click += new System.EventHandler(this.btMail_Click);
            this.btChangePassword.Click += new System.EventHandler(this.btChangePassword_Click);
            this.logout.Click += new System.EventHandler(this.logout_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion



		#region -- Methods ---


		/// <summary>
		/// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
		/// example it's becomes it''s. A null input is returned as null, which the string
		/// concatenations in Bt_Reporte_Click then treat as empty, giving ''.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		private void Bt_Reporte_Click(object sender, System.EventArgs e)
		{
			// The base query keeps only detail lines with a non-empty order number, a dealer and a
			// positive quantity. The two LEFT OUTER JOINs keep a line even when no scanner or
			// dealer-receipt row matches, leaving those columns null, and DISTINCT collapses
			// identical rows the joins repeat. CONVERT style 7 formats each date as month
			// abbreviation, day and two-digit year, and the POD column is built as an HTML link
			// string inside the query. The trailing space lets later clauses be appended directly.
			string cqry = "SELECT DISTINCT "+
							"c.razonsocial OrderingDealer, "+
							"ad.OrderNumber, "+
							"ad.CustomerPONumber, "+
							"a.NumeroDocumento HDMCInvoiceNumber, "+
							"p.claveproducto PartNumber, "+
							"p.descripcion Description, "+
							"ad.cantidad ASNQuantity, "+
							"es.cantidadScanner QuantityReceivedAtUSBorder, "+
							"asp.CantRenglon QuantityShippedFromMexicanBorder, "+
							"ad.QuantitySplit QuantityInSplitStatus, "+
							"ad.QuantityShippedFromUSWarehouse QuantityReturnedToACE, "+
							"asp.QuantityReceivedAtDealer, "+
							"es.ubicacion UnitOfMeasure, "+
							"CONVERT(char(12), DateShipped, 7) DateShippedToUSBorder, "+
							"CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceivedAtUSWarehouse, "+
							"CONVERT(char(12), es.fReciboFactura, 7) DateInspectedAtUSWarehouse, "+
							"CONVERT(char(12), ad.DateShippedFromMexicanBorder, 7) DateShippedFromMexicanBorder, "+
							"CONVERT(char(12), asp.FReciboDealer, 7) DateReceivedByDealer, "+
							"'<a href=/hd3/POD/'+POD+'>'+POD+'</a>' POD "+ 
							" FROM ASN a " +
							"  INNER JOIN ASNDetalle ad " +
							"  ON a.añoasn = ad.añoasn " +
							"  AND a.folioasn = ad.folioasn " +
							"  INNER JOIN producto p " +
							"  ON p.producto = ad.producto " +
							"  INNER JOIN cliente c " +
							"  ON c.numerocliente  = a.OrderingDealer " +
							"  LEFT OUTER JOIN EntradaScannerPAM es " +
							"  ON es.NoFactura = a.NumeroDocumento " +
							"  AND es.producto = ad.producto " +
							"  AND es.Partida = ad.InvoiceLineNum " +
							"  LEFT OUTER JOIN ASPPAM asp " +
							"  ON asp.InvoiceNumber = a.NumeroDocumento " +
							"  AND asp.PartNo = p.claveproducto "+
 							" WHERE ad.OrderNumber <> '' " +
							"  AND a.OrderingDealer IS NOT NULL " +
							"  AND ad.cantidad > 0 ";

			// Without Session["perfil_usuario"] the user is sent back to the start page. For these
			// profiles Session["GrupoUsuarios"] must be set, or ToString throws. For these profiles
			// the rows are limited to the user's own group.
			if (Session["perfil_usuario"] == null)
			{
				Server.Transfer("Inicio4.aspx");
				return;
			}
			if ((Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealer") == 0) || (Borland.Delphi.Units.System.rt(Session["perfil_usuario"].ToString(), "dealerRequest") == 0))
			{
				cqry = cqry + " AND c.GrupoUsuarios='"+SqlText(Session["GrupoUsuarios"].ToString())+"'  ";
			}

			// cqryCompl collects only the filter clauses, without the base query or the group
			// limit, and is stored separately for the target page. It starts as " AND 1=1" so it
			// is a valid fragment with no filters; an order number replaces that start rather than
			// appending to it. Example: order number A1 and starts-with X give " AND
			// ad.OrderNumber = 'A1' AND ad.CustomerPONumber LIKE 'X%'".
			string cqryCompl = " AND 1=1";
			if (Borland.Delphi.Units.System.rt(this.tbOrderNumber.Text, "") != 0)
			{
				cqry = cqry + " AND ad.OrderNumber = " + "'" + SqlText(this.tbOrderNumber.Text) + "'";
				cqryCompl = " AND ad.OrderNumber = '" +SqlText(this.tbOrderNumber.Text)+"'";
			}


			if (Borland.Delphi.Units.System.rt(this.tbCOStarts.Text, "") != 0)
			{
				// Example: X gives LIKE 'X%'. If the contains box is also filled, both LIKE
				// conditions must hold.
				cqry = cqry + " AND ad.CustomerPONumber LIKE " + "'" + SqlText(this.tbCOStarts.Text) + "%" + "'";
				cqryCompl = cqryCompl+" AND ad.CustomerPONumber LIKE " + "'" + SqlText(this.tbCOStarts.Text) + "%" + "'";
			}
			if (Borland.Delphi.Units.System.rt(this.tbCOContains.Text, "") != 0)
			{
				cqry = cqry + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(this.tbCOContains.Text) + "%" + "'";
				cqryCompl = cqryCompl + " AND ad.CustomerPONumber LIKE " + "'" + "%" + SqlText(this.tbCOContains.Text) + "%" + "'";
			}
			if (Borland.Delphi.Units.System.rt(this.tbHDMCInvoice.Text, "") != 0)
			{
				cqry = cqry + " AND a.NumeroDocumento = " + "'" + SqlText(this.tbHDMCInvoice.Text) + "'";
				cqryCompl = cqryCompl + " AND a.NumeroDocumento = " + "'" + SqlText(this.tbHDMCInvoice.Text) + "'";

			}

			// This block runs only when none of the four filter clauses above was added, and it
			// then limits the search to rows whose añoasn equals '5000'.
			if (
				(Borland.Delphi.Units.System.rt(this.tbOrderNumber.Text, "") == 0) && 
				(Borland.Delphi.Units.System.rt(this.tbCOStarts.Text, "") == 0) && 
                                (Borland.Delphi.Units.System.rt(this.tbCOContains.Text, "") == 0) && 
				(Borland.Delphi.Units.System.rt(this.tbHDMCInvoice.Text, "") == 0)
				)
			{
				cqry = cqry + " AND a.añoasn = " + "'" +"5000"+"'";
			}

			// Session.Add replaces any earlier value under the same key, so each search overwrites
			// the title, the full query and the filter-only fragment left by the previous one. The
			// title is the button's caption.
			Session.Add("Titulo", Bt_Reporte.Text);
			Session.Add("Sentencia", cqry);
			Session.Add("complementoQry", cqryCompl);
			// Passing true keeps the form collection, so the filter box values reach the
			// transferred page.
			Server.Transfer("ShipmentStatusResultados.aspx", true);
		}





		#endregion

		private void ln_Consulta_Click(object sender, System.EventArgs e)
		{
			// This and the navigation handlers below transfer to WebForm1PAM.aspx while keeping
			// the form values.
			Server.Transfer("WebForm1PAM.aspx", true);
		}

		private void logout_Click(object sender, System.EventArgs e)
		{
			// Goes to Inicio4.aspx, the same start page Bt_Reporte_Click uses when no profile is
			// in session.
			Server.Transfer("Inicio4.aspx");
		}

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

		private void lnShipment_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx", true);
		}

		private void lnSelling_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx", true);
		}

		private void lnAdmon_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx", true);
		}

		private void lnSwap_Click(object sender, System.EventArgs e)
		{
			Server.Transfer("WebForm1PAM.aspx", true);
		}

		private void lnBikesSold_Click(object sender, System.EventArgs e)
		{
		}

		private void btMail_Click(object sender, System.EventArgs e)
		{
		}

		private void btChangePassword_Click(object sender, System.EventArgs e)
		{
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Session checks run only on the initial request; a postback does not recompute the
			// labels or link states.
			if(!IsPostBack) 
			{
				ValidaSesion();
			}
		}

		internal void ValidaSesion()
		{
			// Without cve_usuario nothing changes, so the user labels and the password and mail
			// buttons keep the state set in the page markup.
			if (Session["cve_usuario"] != null)
			{			
				// Assumes perfil_usuario is set whenever cve_usuario is; otherwise ToString
				// throws.
				string cPerfil = Session["perfil_usuario"].ToString();
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				// String.Format turns a missing nombre_usuario into an empty string before Trim
				// runs.
				this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(String.Format("{0}",Session["nombre_usuario"]));
				this.btChangePassword.Visible = true;
				this.btMail.Visible = true;
				// The profile checks are independent ifs that all write the same two links, so the
				// last one whose rt call returns 0 decides their Enabled state. The first five
				// checks enable both links and the asp and operator checks disable them; a profile
				// matching none leaves the markup state.
				if (Borland.Delphi.Units.System.rt(cPerfil, "administrator") == 0)
				{
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;
				}

				if ((Borland.Delphi.Units.System.rt(cPerfil, "dealer") == 0) || (Borland.Delphi.Units.System.rt(cPerfil, "dealerRequest") == 0))
				{
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;
				}
				
				if (Borland.Delphi.Units.System.rt(cPerfil, "hdm") == 0)
				{
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;

				}

				if (Borland.Delphi.Units.System.rt(cPerfil, "hdmc") == 0)
				{
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;
				}

				if (Borland.Delphi.Units.System.rt(cPerfil, "3pl") == 0)
				{
					this.ln_Consulta.Enabled = true;
					this.lnDealers.Enabled = true;
				}

				if (Borland.Delphi.Units.System.rt(cPerfil, "asp") == 0)
				{
					this.ln_Consulta.Enabled = false;
					this.lnDealers.Enabled = false;
				}

				if (Borland.Delphi.Units.System.rt(cPerfil, "operator") == 0)
				{
					this.ln_Consulta.Enabled = false;
					this.lnDealers.Enabled = false;
				}
			}
		}
	}
}
