/*
 * Lets a logged-in user browse available bike stock and, for dealer profiles, place a request for
 * one unit. Page_Load checks the session, copies query text prepared elsewhere (session key
 * Sentencia) into SelStr, and fills dgResultados2 through GeneraReporte; sorting appends a column
 * and direction to that text. Selecting a row shows its details in dgConfirma and stores the VIN,
 * the item and a mail body in session. BtOK then submits the request through a stored procedure
 * and mails a notice, while BtCancel only returns to the list. ValidaSesion enables the menu links
 * per profile, and the remaining links transfer to other pages.
 */
namespace WebForm4
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Borland.Vcl.Units;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	
	[Borland.Delphi.TUnitName("WebForm4")]
	public class TWebForm4 : System.Web.UI.Page
	{
		/// <summary>
		/// Evaluated once, when the type is first initialized, from the UsuarioBD, ServidorBD and
		/// PasswordBD application settings.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
		protected System.Web.UI.WebControls.DataGrid DGResultado;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button BtOK;
		protected System.Web.UI.WebControls.Button BtCancel;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton lnStatus;
		protected System.Web.UI.WebControls.LinkButton lnReporting;
		protected System.Web.UI.WebControls.LinkButton lnShipment;
		protected System.Web.UI.WebControls.Label lblUser1;
		protected System.Web.UI.WebControls.Label lblUser;
		protected System.Web.UI.WebControls.LinkButton lnDealers;
		protected System.Web.UI.WebControls.DataGrid dgConfirma;
		protected System.Web.UI.WebControls.Label lbConfirma1;
		protected System.Web.UI.WebControls.Label lbConfirma2;
		protected System.Web.UI.WebControls.DataGrid dgResultados2;
		protected System.Web.UI.WebControls.LinkButton lnSelling;
		protected System.Web.UI.WebControls.LinkButton lnAdmon;
		protected System.Web.UI.WebControls.LinkButton lnSwap;
		
		/// <summary>
		/// Looks up the clicked VIN (cell 5) among stock that has no row in apartadopt and shows it
		/// for confirmation, storing the item (cell 3) and the VIN for BtOK_Click. Unlike
		/// dgResultados2_ItemCommand, it does not check the command name and does not store
		/// BodyMail, which SendEmail later reads.
		/// </summary>
		private void DGResultado_ItemCommand1(System.Object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            this.DGResultado.Visible = false;
			SqlConnection Cx;
			DataSet DR;
			SqlDataAdapter DA;
			DataTable DT;
			// The NOT EXISTS test sits in the last join's ON clause, so a unit already present in
			// apartadopt yields no row, and dgConfirma then shows an empty grid.
			string Sentencia = "SELECT DISTINCT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FEntrada, 7) DateInWarehouse  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )  WHERE esl.serie  = @Serie";
            Cx = new SqlConnection(CNXBEXT);
			DA = new SqlDataAdapter(Sentencia, Cx);
			DA.SelectCommand.Parameters.AddWithValue("@Serie", e.Item.Cells[5].Text);
			DR = new DataSet();
			DA.Fill(DR, "Bext");
			DT = DR.Tables["Bext"];
            this.dgConfirma.Visible = true;
			this.dgConfirma.DataSource = DT.DefaultView;
			// Rebinds the whole page, so the other grids are bound again in the same pass.
			this.DataBind();
            Cx.Close();

            this.lbConfirma1.Visible = true;
            this.lbConfirma2.Visible = true;
            this.BtOK.Visible = true;
            this.BtCancel.Visible = true;
            // Remove followed by Add replaces any earlier selection. BtOK_Click reads both keys,
            // so a confirmation must follow a row selection in the same session.
            Session.Remove("ItemP");
            Session.Remove("VinP");
            Session.Add("ItemP", e.Item.Cells[3].Text);
            Session.Add("VinP", e.Item.Cells[5].Text);
        }

        /// <summary>
        /// Only the dealer and dealerRequest profiles place an order: the user's client number and
        /// email are read, the order is stored through SubePedido, the list is refreshed and a mail
        /// is sent. Every other profile only gets the list back, with the confirmation area hidden.
        /// </summary>
        private void BtOK_Click(object sender, System.EventArgs e)
        {
            SqlDataReader DR;
            SqlConnection conn;
            SqlCommand comand;
            string sEmail = null;
            if ((string.CompareOrdinal(Session["perfil_usuario"].ToString(), "dealer") == 0) || (string.CompareOrdinal(Session["perfil_usuario"].ToString(), "dealerRequest") == 0))
            {
                // TOP 1 keeps a single row if a user maps to several client rows; with no ORDER
                // BY, the server decides which row that is.
                string SentenciaB = "SELECT TOP 1 NumeroCliente, u.UserEmail Email FROM cliente c INNER JOIN UsuariosWeb u ON c.NumeroCliente = u.DealerNo WHERE Userid = @UserId";
                string Ldealer_Email;
                conn = new SqlConnection(CNXBEXT);
                comand = new SqlCommand(SentenciaB, conn);
                comand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
                conn.Open();
                try
                {
                    DR = comand.ExecuteReader();
                    DR.Read();
                    if (DR.HasRows)
                    {
                        sEmail = SysUtils.Trim(DR["Email"].ToString());
                    }
                    // NumeroCliente is read outside the HasRows test, so a user with no matching
                    // client row makes this line throw, and no order is placed.
                    Ldealer_Email = SysUtils.Trim(DR["NumeroCliente"].ToString());
                }
                finally
                {
                    conn.Close();
                }
                // The request is stored before the report is regenerated, so the refreshed list
                // already reflects it. The mail is sent last, so an SMTP failure surfaces only
                // after the order has been saved.
                SubePedido(Ldealer_Email, Session["VinP"].ToString(), Session["ItemP"].ToString());
                GeneraReporte(CNXBEXT, "");
                this.dgResultados2.Visible = true;
                this.lbConfirma1.Visible = false;
                this.lbConfirma2.Visible = false;
                this.dgConfirma.Visible = false;
                this.BtOK.Visible = false;
                this.BtCancel.Visible = false;
                SendEmail(sEmail);
            }
            else
            {
                GeneraReporte(CNXBEXT, "");
                this.dgResultados2.Visible = true;
                this.lbConfirma1.Visible = false;
                this.lbConfirma2.Visible = false;
                this.dgConfirma.Visible = false;
                this.BtOK.Visible = false;
                this.BtCancel.Visible = false;
            }
        }

        /// <summary>
        /// Reloads the list and hides the confirmation area. The ItemP and VinP session keys stay
        /// set until the next selection overwrites them.
        /// </summary>
        private void BtCancel_Click(object sender, System.EventArgs e)
        {
            this.GeneraReporte(CNXBEXT, "");
            this.dgResultados2.Visible = true;
            this.lbConfirma1.Visible = false;
            this.lbConfirma2.Visible = false;
            this.dgConfirma.Visible = false;
            this.BtOK.Visible = false;
            this.BtCancel.Visible = false;
        }

        /// <summary>
        /// Each menu link hands the request to another page on the server, without a browser
        /// redirect. The overload taking true also passes the current form and query-string values
        /// along.
        /// </summary>
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx",true);
        }

        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1Motos.aspx");
        }

        protected void dgResultados2_ItemCommand(object source, DataGridCommandEventArgs e)
        {

            // Only the Select command acts; any other row command is ignored.
            if (string.CompareOrdinal(e.CommandName, "Select") == 0)
            {
                this.dgResultados2.Visible = false;
                SqlConnection Cx;
                DataSet DR;
                SqlDataAdapter DA;
                DataTable DT;
                string Sentencia = "SELECT DISTINCT f.descripcion Family, ad.Model Year, p.descripcion Model, ad.Color, esl.Serie VIN, ad.Wheel,  ad.SecuritySystem,  ad.FO#, CONVERT(char(12), e.FEntrada, 7) DateInWarehouse  FROM existenciaserielote esl  INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo  INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT  INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie  INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN  INNER JOIN Producto p ON esl.producto = p.producto  INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt  AND NOT EXISTS (SELECT * FROM apartadopt WHERE apartadopt.almacen = esl.almacen AND apartadopt.producto = esl.producto AND apartadopt.consecutivo = esl.consecutivo )  WHERE esl.serie  = @Serie";
                Cx = new SqlConnection(CNXBEXT);
                DA = new SqlDataAdapter(Sentencia, Cx);
                // Cell 5 holds the VIN in this grid, as in DGResultado, so the same stock query
                // serves both grids.
                DA.SelectCommand.Parameters.AddWithValue("@Serie", e.Item.Cells[5].Text);
                DR = new DataSet();
                DA.Fill(DR, "Bext");
                DT = DR.Tables["Bext"];
                this.dgConfirma.Visible = true;
                this.dgConfirma.DataSource = DT.DefaultView;
                this.DataBind();
                Cx.Close();

                this.lbConfirma1.Visible = true;
                this.lbConfirma2.Visible = true;
                this.BtOK.Visible = true;
                this.BtCancel.Visible = true;
                // Cells are read by position: 2 Year, 3 Model, 4 Color, 5 VIN, 6 Wheel, 7 Security
                // System, 8 FO#. Reordering the grid columns changes what is stored and mailed.
                Session.Remove("ItemP");
                Session.Remove("VinP");
                Session.Add("ItemP", e.Item.Cells[3].Text);
                Session.Add("VinP", e.Item.Cells[5].Text);
                //Prepara BodyMail
                Session.Add("BodyMail", "Your request for bike with " + "\n" +
                    "Model: " + e.Item.Cells[3].Text + "\n" +
                    "Year: " + e.Item.Cells[2].Text + "\n" +
                    "Color: " + e.Item.Cells[4].Text + "\n" +
                    "Wheel: " + e.Item.Cells[6].Text + "\n" +
                    "Security System: " + e.Item.Cells[7].Text + "\n" +
                    "FO#: " + e.Item.Cells[8].Text + "\n" +
                    "VIN #: " + e.Item.Cells[5].Text + "\n");
            }
        }

        private void lnSelling_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("Selling.aspx",true);
        }

        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            Server.Transfer("WebForm1.aspx");
        }

        /// <summary>
        /// Flips session key SortDir between ' ASC' and ' DESC' (leading space kept) and leaves any
        /// other value untouched. SortDir must already exist, since nothing on this page creates
        /// it. Example: SortExpression VIN with SortDir ' ASC' gives SortDir ' DESC' and SortStr '
        /// VIN  DESC'.
        /// </summary>
        private void dgResultados2_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            if (string.CompareOrdinal(Session["SortDir"].ToString(), " ASC") == 0)
            {
                Session.Remove("SortDir");
                Session.Add("SortDir", " DESC");
            }
            else
            {
                if (string.CompareOrdinal(Session["SortDir"].ToString(), " DESC") == 0)
                {
                    Session.Remove("SortDir");
                    Session.Add("SortDir", " ASC");
                }
            }
            // The suffix carries no ORDER BY keyword, and GeneraReporte appends it directly to
            // SelStr. The stored statement must therefore end where such a column-and-direction
            // suffix is valid SQL.
            string SortExpr = " " + e.SortExpression + " " + Session["SortDir"].ToString();
            Session.Add("SortStr", SortExpr);
            // Uses the connection string held in session key Cx, not CNXBEXT.
            GeneraReporte(Session["Cx"].ToString(), "");
        }

		
		/// <summary>
		/// A first load validates the session before reading Sentencia and Cx, so a visitor with no
		/// user is transferred away first; it then resets sorting and renders the base query. On
		/// postback the grid is not refilled here, and validation runs again only if the user key
		/// has been lost.
		/// </summary>
		private void Page_Load(System.Object sender, System.EventArgs e)
		{
            if (this.IsPostBack == false)
            {
                ValidaSesion();
                Session.Add("SortStr", "");
                string sent = Session["Sentencia"].ToString();
                Session.Add("SelStr", sent);
                GeneraReporte(Session["Cx"].ToString(), "");
            }
            else if (Session["cve_usuario"] == null) ValidaSesion();
		}
		
		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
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
			this.dgResultados2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgResultados2_ItemCommand);
			this.dgResultados2.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgResultados2_SortCommand);
			this.DGResultado.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DGResultado_ItemCommand1);
			this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
			this.BtCancel.Click += new System.EventHandler(this.BtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// Reads the dealer's company name for the greeting, then sends one message that holds both
		/// the dealer acknowledgement and the notice for the inventory staff on Bcc. If no company
		/// row is found, the name is left blank in the text.
		/// </summary>
		internal void SendEmail(string aEmail)
		{
			System.Web.Mail.MailMessage MyMail;

            string dealerComp = null;
            SqlConnection conn;
			SqlDataReader DR;
			SqlCommand comand;
			// BodyMail is set only by dgResultados2_ItemCommand; without it, this line throws
			// before any mail is built.
			string Bcuerpo = Session["BodyMail"].ToString();

			string SentenciaB = "SELECT  c.RazonSocial FROM usuariosweb u INNER JOIN cliente c ON c.NumeroCliente = u.DealerNo WHERE u.UserId = @UserId";
			conn = new SqlConnection(CNXBEXT);
			comand = new SqlCommand(SentenciaB, conn);
			comand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
			conn.Open();
			try
			{
				DR = comand.ExecuteReader();
				DR.Read();
				if (DR.HasRows)
				{
					dealerComp = SysUtils.Trim(DR["RazonSocial"].ToString());
				}
			}
			finally
			{
				conn.Close();
			}
            MyMail = new System.Web.Mail.MailMessage();
            MyMail.From = "soporte@mail.example";
            // aEmail is the address found in BtOK_Click, and it stays null when that lookup
            // returned no row.
            MyMail.To = aEmail;
			MyMail.Bcc = "inventory.desk1@mail.example, inventory.desk2@mail.example, inventory.desk3@mail.example, inventory.desk4@mail.example ";
            MyMail.Subject = "Requested Bike";
			try
			{
				MyMail.Body = "Dear " + dealerComp + " Dealer: " + "\n" + Bcuerpo + " has been received." +
					"  Cydevex-Dalverex will confirm the status of your request within 24 hours." + "\n" + "\n" +
					"Dear Cydevex-Dalverex Motor Company: " + "\n" + "Bike with VIN # " + Session["VinP"].ToString() + " has been requested by dealer " + dealerComp +
					". Please enter the LORRINOR-HD bike inventory web page to approve or disapprove the order. You will be able to view the bike in the \"Order Status\" module.    ";
			}
			finally
			{
			}
            // SmtpServer is a static setting that applies to every send in the application; it is
            // set from ServidorSMTP just before each send.
            System.Web.Mail.SmtpMail.SmtpServer = System.Configuration.ConfigurationManager.AppSettings["ServidorSMTP"];
            System.Web.Mail.SmtpMail.Send(MyMail);
		}
		
		/// <summary>
		/// Fills dgResultados2 from session key SelStr plus any SortStr suffix, using the
		/// connection string passed in, so callers choose between Session Cx and CNXBEXT.
		/// </summary>
		internal void GeneraReporte(string AConexion, string AReporte)
		{
			string Sentencia;
            SqlConnection conn;
			SqlDataReader DR;
			DataSet DR2;
			SqlDataAdapter DA;
			DataTable DT;
			SqlCommand comand;
			string innerDealerNo;
			string SentenciaB = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @UserId";
			conn = new SqlConnection(AConexion);
			comand = new SqlCommand(SentenciaB, conn);
			comand.Parameters.AddWithValue("@UserId", Session["cve_usuario"].ToString());
			conn.Open();
			try
			{
				DR = comand.ExecuteReader();
				DR.Read();
				if (DR.HasRows)
				{
					innerDealerNo = SysUtils.Trim(DR["DealerNo"].ToString());
				}
			}
			finally
			{
				conn.Close();
			}
			Sentencia = (Session["SelStr"].ToString());
			// An empty SortStr leaves the base statement unchanged. Page_Load and ValidaSesion
			// reset it to empty, so each fresh load starts unsorted.
			if (string.CompareOrdinal(Session["SortStr"].ToString(), "") != 0)
			{
				Sentencia += Session["SortStr"].ToString();
			}
			conn = new SqlConnection(AConexion);
			DA = new SqlDataAdapter(Sentencia, conn);
			DR2 = new DataSet();
			DA.Fill(DR2, "Bext");
			DT = DR2.Tables["Bext"];
			this.dgResultados2.Visible = true;
			this.dgResultados2.DataSource = DT.DefaultView;
			this.DataBind();
			conn.Close();
		}
		
		/// <summary>
		/// Runs sp_WebHDSubePedidos with the dealer, VIN and item as a text batch; a batch that
		/// starts with a procedure name executes that procedure without EXEC. The connection is
		/// closed in finally even when the procedure raises an error, and the error then propagates
		/// to BtOK_Click.
		/// </summary>
		internal void SubePedido(string ADealer, string AVin, string AItem)
		{
            SqlConnection conn;
			string Cx = CNXBEXT;
			string Procedimiento = "sp_WebHDSubePedidos @Dealer, @Vin, @Item";
			conn = new SqlConnection(Cx);
			string resultado = "W";
            SqlCommand comand = new SqlCommand(Procedimiento, conn);
			comand.Parameters.AddWithValue("@Dealer", ADealer);
			comand.Parameters.AddWithValue("@Vin", AVin);
			comand.Parameters.AddWithValue("@Item", AItem);
			conn.Open();
			try
			{
                comand.ExecuteNonQuery();
            }
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// With no user key, the request is transferred to WebForm1.aspx. Otherwise the method
		/// shows the user's name and sets each menu link's Enabled state from the profile. The
		/// checks are separate ifs on exact, case-sensitive matches, so an unknown profile keeps
		/// the markup's defaults.
		/// </summary>
		internal void ValidaSesion()
		{
			int PNo;
			string Vperfil;
			if (Session["cve_usuario"]==null)
			{
                Server.Transfer("WebForm1.aspx");
				return;
			}
			Session.Add("SortStr", "");
			PNo = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
			lblUser.Visible = true;
			lblUser1.Visible = true;
			// Formatting with {0} turns a missing name into an empty string instead of throwing.
			lblUser.Text = SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
			Vperfil = Session["perfil_usuario"].ToString();
			if (string.CompareOrdinal(Vperfil, "administrator") == 0)
			{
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
            // Dealer profiles can reach only LinkButton2, lnDealers, lnSelling and lnSwap.
            if (string.CompareOrdinal(Vperfil, "dealer") == 0 || string.CompareOrdinal(Vperfil, "dealerRequest") == 0)
			{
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
			// Example: hdm disables LinkButton2, lnStatus, lnShipment and lnAdmon and enables the
			// other five links.
			if (string.CompareOrdinal(Vperfil, "hdm") == 0)
			{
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
			if (string.CompareOrdinal(Vperfil, "hdmc") == 0)
			{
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
			if (string.CompareOrdinal(Vperfil, "3pl") == 0)
			{
				this.ln_Consulta.Enabled = true;
				this.LinkButton2.Enabled = true;
				this.lnDealers.Enabled = true;
				this.lnStatus.Enabled = true;
                this.lnReporting.Enabled = true;
				this.lnShipment.Enabled = true;
                this.lnSelling.Enabled = true;
                this.lnSwap.Enabled = true;
                this.lnAdmon.Enabled = true;
			}
            // The asp profile disables every link; operator, below, leaves only lnShipment
            // enabled.
            if (string.CompareOrdinal(Vperfil, "asp") == 0)
            {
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
            if (string.CompareOrdinal(Vperfil, "operator") == 0)
            {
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
