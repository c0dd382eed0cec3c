/*
 * Shows bike requests in a grid so staff can open a bike's detail page, approve a request or
 * reject it. On the first request it checks the login held in session, copies the query stored
 * under "Sentencia" to "SelStr" and fills the grid by running that query on the connection string
 * stored under "Cx". An approval marks the order scanned and shows a one-row confirmation grid. A
 * rejection calls a stored procedure and refreshes the list, and both outcomes send mail to the
 * dealer. Sorting, paging and the confirm button all re-run the "SelStr" query, so those session
 * keys must be set before this page is reached. Three further page classes in other namespaces do
 * nothing beyond wiring their Load event.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.Mail;
using FlexCel.Core;
using FlexCel.Pdf;
using FlexCel.Render;
using FlexCel.Report;
using TMSWebControls;

namespace ApproveRequest{ 
	public class TWebForm4:System.Web.UI.Page{
		/// <summary>
		/// Built once, when the type is first initialised, from the user, server and password app
		/// settings; the catalog name is fixed. The approve and reject statements use this string,
		/// while grid fills use the session "Cx" string.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.Label lbConfirma;
		protected System.Web.UI.WebControls.Button BtOK;
		protected System.Web.UI.WebControls.DataGrid dgConfirma;
	    protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		/// <summary>
		/// OnInit calls this before base.OnInit, so every handler is attached before Load and the
		/// postback events fire.
		/// </summary>
		private void InitializeComponent(){    
			this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
			this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
			this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
			this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
			this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
			this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
			this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
			this.BtOK.Click += new System.EventHandler(this.BtOK_Click1);
			this.DGResultado.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado_ItemCommand);
			this.DGResultado.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DGResultado_PageIndexChanged);
			this.DGResultado.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DGResultado_SortCommand);
			this.DGResultado.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DGResultado_ItemDataBound);
			this.DGResultado.SelectedIndexChanged += new System.EventHandler(this.DGResultado_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
	    }
		/// <summary>
		/// Dispatches on the row's command name. Cell indexes follow the grid's column layout: 12
		/// holds the VIN, 13 the company, 14 the order and 15 the order year, and cells 2 to 8 hold
		/// the bike details quoted in the mail.
		/// </summary>
		private void DGResultado_ItemCommand(object source,System.Web.UI.WebControls.DataGridCommandEventArgs e){ 
			SqlDataReader DReader = default;
			SqlConnection Cnx = default, Cnx2 = default;
			SqlCommand Comm = default;
			string Emailst = default, AConexion = default, ASQL = default, NombreS = default, NoCliente = default, serie;
			// CompareOrdinal returns 0 only for an exact, case-sensitive match, so "vin" would not
			// match "VIN".
			if(System.Convert.ToInt32(System.String.CompareOrdinal(e.CommandName.ToString(),"VIN")) == 0){ 
				serie = e.Item.Cells[12].Text;
				// With an empty VIN nothing happens, because the later command checks cannot match
				// "VIN".
				if(!System.String.IsNullOrEmpty(serie)){ 
					Session.Add("Serie",serie);
					// Server.Transfer ends the current request, so the Approve and NotApprove
					// checks below are never reached after it.
					Server.Transfer("DetalleBike.aspx",true);
				}
			}
			string matriculaempresa, factura, aniofac;
			if(System.String.CompareOrdinal(e.CommandName.ToString(),"Approve") == 0){ 
				matriculaempresa = e.Item.Cells[13].Text;
				factura = e.Item.Cells[14].Text;
				aniofac = e.Item.Cells[15].Text;
				// Looks up the dealer's number, name and email for the order identified by order,
				// year and company.
				ASQL = "SELECT NumeroCliente, RazonSocial, Email FROM cliente c INNER JOIN pedido p ON c.Cliente = p.cliente WHERE pedido = @pedido AND añoped = @anio AND empresa = @empresa";
				Cnx = new SqlConnection(CNXBEXT);
				Comm = new SqlCommand(ASQL,Cnx);
				Comm.Parameters.Add(new SqlParameter("@pedido",factura));
				Comm.Parameters.Add(new SqlParameter("@anio",aniofac));
				Comm.Parameters.Add(new SqlParameter("@empresa",matriculaempresa));
				Cnx.Open();
				try{ 
					DReader = Comm.ExecuteReader();
					// Only the first row is read. If there is none, the three locals stay null and
					// the mail carries blank dealer fields.
					DReader.Read();
					if(DReader.HasRows){ 
						NoCliente = DReader["NumeroCliente"].ToString().Trim();
						NombreS = DReader["RazonSocial"].ToString().Trim();
						Emailst = DReader["Email"].ToString().Trim();
					}
				}
				finally{ 
					// Closing the connection also ends the open reader, which is not closed
					// separately.
					Cnx.Close();
				}
				AConexion = CNXBEXT;
				// Flags the same order as scanned. It is keyed on the same three cells as the
				// lookup above.
				ASQL = "UPDATE Pedido SET Scaneado = 'S' WHERE Empresa = @empresa AND Pedido = @pedido AND AñoPed = @anio";
				Cnx2 = new SqlConnection(AConexion);
				Comm = new SqlCommand(ASQL,Cnx2);
				Comm.Parameters.Add(new SqlParameter("@empresa",matriculaempresa));
				Comm.Parameters.Add(new SqlParameter("@pedido",factura));
				Comm.Parameters.Add(new SqlParameter("@anio",aniofac));
				Cnx2.Open();
				try{ 
					Comm.ExecuteNonQuery();
					// Falls back to a fixed support address when the lookup found no row or a
					// blank email.
					if(System.String.IsNullOrEmpty(Emailst)){ 
						Emailst = "orders.support@vendor.example";
					}
					// Sent inside the try, so a mail failure still closes the connection, but the
					// confirmation grid and message below are then not shown.
					this.SendEmail(Emailst,"Bike with \nModel: "+e.Item.Cells[3].Text+"\n"+"Year: "+e.Item.Cells[2].Text+"\n"+"Color: "+e.Item.Cells[4].Text+"\n"+"Wheel: "+e.Item.Cells[6].Text+"\n"+"Security System: "+e.Item.Cells[7].Text+"\n"+"FO#: "+e.Item.Cells[8].Text+"\n"+"VIN #: "+e.Item.Cells[12].Text+"\n"+"has been requested by dealer "+NoCliente+" "+NombreS+" and approved by Cydevex-Dalverex Motor Company.","Requested has been approved.");
					this.DGResultado.Visible = false;
					// Narrows the stored base query to the one VIN. Single quotes are doubled, so
					// a VIN O'X is written as 'O''X'. The text is appended after " AND", so the
					// stored query must already have a WHERE clause.
					string SQLStr = Session["Sentencia"].ToString()+" AND ad.serie = "+"'"+e.Item.Cells[12].Text.Replace("'","''")+"'";
					// LlenaDGConfirma calls Page.DataBind, which also rebinds the hidden main
					// grid.
					this.LlenaDGConfirma(CNXBEXT,SQLStr);
					this.dgConfirma.Visible = true;
					this.lbConfirma.Text = "The bike has been requested and approved.";
					this.lbConfirma.Visible = true;
					this.BtOK.Visible = true;
				}
				finally{ 
					Cnx2.Close();
				}
			}
			if(System.String.CompareOrdinal(e.CommandName.ToString(),"NotApprove") == 0){ 
				matriculaempresa = e.Item.Cells[13].Text;
				factura = e.Item.Cells[14].Text;
				aniofac = e.Item.Cells[15].Text;
				ASQL = "SELECT NumeroCliente, RazonSocial, Email FROM cliente c INNER JOIN pedido p ON c.Cliente = p.cliente WHERE pedido = @pedido AND añoped = @anio AND empresa = @empresa";
				Cnx = new SqlConnection(CNXBEXT);
				Comm = new SqlCommand(ASQL,Cnx);
				Comm.Parameters.Add(new SqlParameter("@pedido",factura));
				Comm.Parameters.Add(new SqlParameter("@anio",aniofac));
				Comm.Parameters.Add(new SqlParameter("@empresa",matriculaempresa));
				Cnx.Open();
				try{ 
					DReader = Comm.ExecuteReader();
					DReader.Read();
					if(DReader.HasRows){ 
						NoCliente = DReader["NumeroCliente"].ToString().Trim();
						NombreS = DReader["RazonSocial"].ToString().Trim();
						Emailst = DReader["Email"].ToString().Trim();
					}
				}
				finally{ 
					Cnx.Close();
				}
				AConexion = CNXBEXT;
				// The command type stays Text, so this runs as a batch that calls the procedure
				// with @serie bound as a parameter.
				ASQL = "spBorraPedido @serie";
				Cnx2 = new SqlConnection(AConexion);
				Comm = new SqlCommand(ASQL,Cnx2);
				Comm.Parameters.Add(new SqlParameter("@serie",e.Item.Cells[12].Text));
				Cnx2.Open();
				try{ 
					Comm.ExecuteNonQuery();
				}
				finally{ 
					Cnx2.Close();
				}
				// The list is refreshed before the mail is sent, so the removed row is already
				// gone even if sending fails. Using "SelStr" keeps the current sort order.
				this.ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
				if(System.String.IsNullOrEmpty(Emailst)){ 
					Emailst = "orders.support@vendor.example";
				}
				this.SendEmail(Emailst,"Bike with \nModel: "+e.Item.Cells[3].Text+"\n"+"Year: "+e.Item.Cells[2].Text+"\n"+"Color: "+e.Item.Cells[4].Text+"\n"+"Wheel: "+e.Item.Cells[6].Text+"\n"+"Security System: "+e.Item.Cells[7].Text+"\n"+"FO#: "+e.Item.Cells[8].Text+"\n"+"VIN #: "+e.Item.Cells[12].Text+"\n"+"has been requested by dealer "+NoCliente+" "+NombreS+" but not approved. ","Requested not approved.");
			}
		}
		/// <summary>
		/// A DataGrid does not keep its data across postbacks, so the new page index is set first
		/// and then the source is re-queried and rebound.
		/// </summary>
		private void DGResultado_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e){ 
			DGResultado.CurrentPageIndex = e.NewPageIndex;
			this.ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		private void DGResultado_SortCommand(object source,System.Web.UI.WebControls.DataGridSortCommandEventArgs e){ 
			// Directions are stored with a leading space so they can be concatenated directly. For
			// example, " ASC" becomes " DESC". Any other stored value is left unchanged.
			if(System.Convert.ToInt32(System.String.CompareOrdinal(Session["SortDir"].ToString()," ASC")) == 0){ 
				Session.Remove("SortDir");
				Session.Add("SortDir"," DESC");
			}
			else if(System.Convert.ToInt32(System.String.CompareOrdinal(Session["SortDir"].ToString()," DESC")) == 0){ 
				Session.Remove("SortDir");
				Session.Add("SortDir"," ASC");
			}
			// The sort expression and direction are appended verbatim to the stored query text.
			// For example, with the expression Modelo and direction " DESC", the result is
			// "<Sentencia> Modelo  DESC".
			string str1 = Session["Sentencia"].ToString()+" "+e.SortExpression.ToString()+" "+Session["SortDir"].ToString();
			// Session.Add overwrites an existing key, so paging and refreshes now reuse this
			// ordered query.
			Session.Add("SelStr",str1);
			this.ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		/// <summary>
		/// Enables exactly one of cells 9 and 10 for each row, based on the "S" or "N" flag in cell
		/// 15. Header rows and rows with any other value keep the enablement from the markup.
		/// </summary>
		private void DGResultado_ItemDataBound(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e){ 
			string estatusSwap = e.Item.Cells[15].Text;
			if(System.Convert.ToInt32(System.String.CompareOrdinal(estatusSwap,"S")) == 0){ 
				e.Item.Cells[9].Enabled = false;
				e.Item.Cells[10].Enabled = true;
			}
			if(System.Convert.ToInt32(System.String.CompareOrdinal(estatusSwap,"N")) == 0){ 
				e.Item.Cells[9].Enabled = true;
				e.Item.Cells[10].Enabled = false;
			}
		}
		/// <summary>
		/// Each of these navigation links moves to another page on the server. Only some of them
		/// pass true to keep the posted form and query string.
		/// </summary>
		private void ln_Consulta_Click(object sender,System.EventArgs e){ 
			this.Server.Transfer("WebForm1Motos.aspx");
		}
		private void LinkButton2_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx",true);
		}
		private void lnStatus_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx");
		}
		private void lnReporting_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx");
		}
		private void lnDealers_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx");
		}
		private void lnShipment_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx");
		}
		private void BtOK_Click(object sender,System.EventArgs e){ 
			this.DGResultado.Visible = true;
			this.lbConfirma.Visible = false;
			this.BtOK.Visible = false;
		}
		/// <summary>
		/// Hides the confirmation controls and re-queries the list. ObtieneResultado makes the main
		/// grid visible again, which undoes the hiding done during approval.
		/// </summary>
		private void BtOK_Click1(object sender,System.EventArgs e){ 
			this.BtOK.Visible = false;
			this.lbConfirma.Visible = false;
			this.dgConfirma.Visible = false;
			this.ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
		}
		private void DGResultado_SelectedIndexChanged(object sender,System.EventArgs e){ 
		}
		private void lnSelling_Click(object sender,System.EventArgs e){ 
			this.Server.Transfer("Selling.aspx",true);
		}
		private void lnSwap_Click(object sender,System.EventArgs e){ 
			Server.Transfer("WebForm1Motos.aspx");
		}
		private void lnAdmon_Click(object sender,System.EventArgs e){ 
		}
		/// <summary>
		/// Only the first request validates and loads data. Postbacks rely on view state for the
		/// grid and re-check the login only when the user key has vanished.
		/// </summary>
		private void Page_Load(object sender,System.EventArgs e){ 
			if(!this.IsPostBack){ 
				// When no user is in session, ValidaSesion transfers away and ends the request, so
				// the query below does not run.
				this.ValidaSesion();
				string str1 = Session["Sentencia"].ToString();
				Session.Add("SelStr",str1);
				this.ObtieneResultado(Session["Cx"].ToString(),Session["SelStr"].ToString());
			}
			else if(Session["cve_usuario"] == null) this.ValidaSesion();
		}
		protected override void  OnInit(System.EventArgs e){ 
			this.InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// The adapter opens and closes the connection itself during Fill. The result lands in a
		/// table named "Bext", whose default view becomes the grid source.
		/// </summary>
		internal void ObtieneResultado(string AConexion,string AReporte){ 
			SqlConnection MyConnection = new SqlConnection(AConexion);
			DataSet DS;
			SqlDataAdapter MyCommand = new SqlDataAdapter(AReporte,MyConnection);
			DS = new DataSet();
			MyCommand.Fill(DS,"Bext");
			DataTable DT = DS.Tables["Bext"];
			this.DGResultado.Visible = true;
			this.DGResultado.DataSource = DT.DefaultView;
			// Page.DataBind binds every control on the page, not just this grid, so dgConfirma is
			// rebound with whatever source it still holds.
			this.DataBind();
			MyConnection.Close();
		}
		/// <summary>
		/// Works the same way as ObtieneResultado, but fills the confirmation grid. Here the query
		/// is expected to return only the approved bike.
		/// </summary>
		internal void LlenaDGConfirma(string AConexion,string AReporte){ 
			SqlConnection MyConnection = new SqlConnection(AConexion);
			DataSet DS;
			SqlDataAdapter MyCommand = new SqlDataAdapter(AReporte,MyConnection);
			DS = new DataSet();
			MyCommand.Fill(DS,"Bext");
			DataTable DT = DS.Tables["Bext"];
			this.dgConfirma.Visible = true;
			this.dgConfirma.DataSource = DT.DefaultView;
			this.DataBind();
			MyConnection.Close();
		}
		/// <summary>
		/// Builds a System.Web.Mail message with a fixed sender and blind-copy list. The recipient,
		/// body and subject come from the caller.
		/// </summary>
		internal void SendEmail(string aEmail,string aMensaje,string aSubject){ 
			MailMessage email = new MailMessage();
			email.From = "soporte@vendor.example";
			email.To = aEmail;
			email.Bcc = "dealer.ops1@manufacturer.example, dealer.ops2@manufacturer.example, dealer.ops3@manufacturer.example, orders.support@vendor.example ";
			email.Subject = aSubject;
			try{ 
				email.Body = aMensaje;
			}
			finally{ 
			}
			// The SMTP host is read from the "ServidorSMTP" app setting on every send. Sending is
			// synchronous, and any failure propagates to the calling handler.
			SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];
			SmtpMail.Send(email);
		}
		/// <summary>
		/// Sends users with no stored user key to the login page. Otherwise it shows the user's
		/// name and enables the navigation links by profile.
		/// </summary>
		internal void ValidaSesion(){ 
			if(Session["cve_usuario"] == null){ 
				this.Server.Transfer("WebForm1.aspx");
			}
			else{ 
				this.lblUser.Visible = true;
				this.lblUser1.Visible = true;
				this.lblUser.Text = String.Format("{0}",Session["nombre_usuario"]).Trim();
				string perfil = Session["perfil_usuario"].ToString();
				// Each profile check is independent and exact. "dealer" and "dealerRequest" share
				// one setting, and a profile that matches none of these leaves the links as the
				// markup declares them.
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"administrator")) == 0){ 
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"dealer")) == 0 || System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"dealerRequest")) == 0){ 
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"hdm")) == 0){ 
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"hdmc")) == 0){ 
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = true;
				}
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"3pl")) == 0){ 
					this.ln_Consulta.Enabled = true;
					this.LinkButton2.Enabled = true;
					this.lnDealers.Enabled = true;
					this.lnStatus.Enabled = true;
					this.lnReporting.Enabled = true;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = true;
					this.lnSwap.Enabled = true;
					this.lnAdmon.Enabled = false;
				}
				// The "asp" profile disables every navigation link, and "operator" below keeps
				// only the shipment link enabled.
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"asp")) == 0){ 
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = false;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
				if(System.Convert.ToInt32(System.String.CompareOrdinal(perfil,"operator")) == 0){ 
					this.ln_Consulta.Enabled = false;
					this.LinkButton2.Enabled = false;
					this.lnDealers.Enabled = false;
					this.lnStatus.Enabled = false;
					this.lnReporting.Enabled = false;
					this.lnShipment.Enabled = true;
					this.lnSelling.Enabled = false;
					this.lnSwap.Enabled = false;
					this.lnAdmon.Enabled = false;
				}
			}
		}
	}
}

namespace ListaVinDealer{ 
	/// <summary>
	/// Declares the controls that the page markup binds by field name. Its only wiring is the Load
	/// event, attached in OnInit.
	/// </summary>
	public class TWebForm4:System.Web.UI.Page{ 
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.Label Label1;
		private void InitializeComponent(){    this.Load += new System.EventHandler(this.Page_Load);
	    }
		private void Page_Load(object sender,System.EventArgs e){ 
		}
		protected override void  OnInit(System.EventArgs e){ 
			this.InitializeComponent();
			base.OnInit(e);
		}
	}
}

namespace ListaVinRojaDealer{ 
	/// <summary>
	/// Has the same shape as the ListaVinDealer page: controls declared by name, with only Load
	/// attached during OnInit.
	/// </summary>
	public class TWebForm4:System.Web.UI.Page{ 
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.Label Label1;
		private void InitializeComponent(){    this.Load += new System.EventHandler(this.Page_Load);
	    }
		private void Page_Load(object sender,System.EventArgs e){ 
		}
		protected override void  OnInit(System.EventArgs e){ 
			this.InitializeComponent();
			base.OnInit(e);
		}
	}
}

namespace BikesDeliveredToDealer{ 
	/// <summary>
	/// Has the same structure as the two pages above. The same control set is declared, and
	/// InitializeComponent hooks only Page_Load.
	/// </summary>
	public class TWebForm4:System.Web.UI.Page{ 
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.Label Label1;
		private void InitializeComponent(){    this.Load += new System.EventHandler(this.Page_Load);
	    }
		private void Page_Load(object sender,System.EventArgs e){ 
		}
		protected override void  OnInit(System.EventArgs e){ 
			this.InitializeComponent();
			base.OnInit(e);
		}
	}
}
