/*
 * Lists the serial numbers in BikeStatus 4 whose ASN was ordered by the logged-in user's dealer,
 * and lets the user attach selling comments to one of them. Saving sets that serial's ASNDetalle
 * row to status '5' with the comments and the current date, then rebuilds the list. Page_Load
 * calls ValidaSesion and then LlenaComboVIN on the first request. Picking a serial, or refilling
 * the list, loads any stored comments and locks the textbox when some exist. The Session keys
 * cve_usuario, nombre_usuario and perfil_usuario are shared state: ValidaSesion reads all three,
 * and LlenaComboVIN reads cve_usuario. Every link button just transfers to another page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Borland.Delphi;
using Borland.Vcl;


namespace Selling
{
    /// <summary>Represents the class TWebForm7.</summary>    
    [global::Borland.Delphi.TUnitName("Selling")]
    public class TWebForm7 : global::System.Web.UI.Page
    {
        /// <summary>
        /// Built once, when the class is first used, from the AppSettings keys UsuarioBD,
        /// ServidorBD and PasswordBD, with the catalog fixed to Cydevex. A missing key concatenates
        /// as an empty string, and later edits to these settings are not seen until the application
        /// restarts.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        /// <summary>
        /// These protected fields are linked by ID to the controls declared in the page markup.
        /// Their Click handlers are attached in InitializeComponent.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button Bt_Reporte;
        protected System.Web.UI.WebControls.LinkButton logout;
        /// <summary>
        /// Takes the selling comments for the selected serial. It is disabled and filled in when
        /// the serial already has comments stored.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox tbCommentsShipped;
        protected System.Web.UI.WebControls.DropDownList cmbVIN;
        protected System.Web.UI.WebControls.Panel Pa_Filtro;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        protected System.Web.UI.WebControls.LinkButton lnSwap;

        /// <summary>Represents the method InitializeComponent.</summary>          
        private void InitializeComponent()
        {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnSelling.Click += new System.EventHandler(this.LinkButton1_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
            this.cmbVIN.SelectedIndexChanged += new System.EventHandler(this.cmbVIN_SelectedIndexChanged);
            this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
            this.logout.Click += new System.EventHandler(this.logout_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>Represents the method Bt_Reporte_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void Bt_Reporte_Click(object sender, System.EventArgs e)
        {
            string squery;
            System.Data.SqlClient.SqlConnection cnx;
            System.Data.SqlClient.SqlCommand cmdx;
            string vcomments;
            vcomments = tbCommentsShipped.Text;
            // The statement updates every ASNDetalle row with the selected Serie. Status 5 takes
            // the serial out of the status 4 filter in LlenaComboVIN, so the serial drops from the
            // list on the refill below.
            squery = "UPDATE ASNDetalle SET BikeStatus = '5', CommentsSelling = @comments" + ", DateSelling = getdate() " + " WHERE Serie = @serie";
            cnx = new System.Data.SqlClient.SqlConnection(CNXBEXT);
            cmdx = new System.Data.SqlClient.SqlCommand(squery, cnx);
            cmdx.Parameters.AddWithValue("@comments", vcomments);
            cmdx.Parameters.AddWithValue("@serie", cmbVIN.SelectedValue);
            try
            {
                // The connection is closed in finally even when the update throws. The exception
                // still propagates, so the textbox is not cleared and the list is not refilled.
                cnx.Open();
                cmdx.ExecuteNonQuery();
            }
            finally
            {
                cnx.Close();
            }

            // The form is reset and the list is rebuilt, so the serial just updated disappears.
            // The refill also loads comments for the new first item.
            tbCommentsShipped.Text = "";
            LlenaComboVIN();
        }

        /// <summary>Represents the method cmbVIN_SelectedIndexChanged.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void cmbVIN_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            System.Data.SqlClient.SqlConnection cnx;
            System.Data.SqlClient.SqlDataReader rs;
            System.Data.SqlClient.SqlCommand cmdx;
            string cxasn;
            string query;
            cxasn = CNXBEXT;
            // Only CommentsSelling is read from the result, even though the query selects every
            // column.
            query = "SELECT * FROM asndetalle WHERE serie = @serie";
            cnx = new System.Data.SqlClient.SqlConnection(cxasn);
            cmdx = new System.Data.SqlClient.SqlCommand(query, cnx);
            cmdx.Parameters.AddWithValue("@serie", this.cmbVIN.SelectedValue);
            try
            {
                cnx.Open();
                // The textbox is reset to editable and empty first. A serial with no comments then
                // does not keep the locked text of the one chosen before.
                tbCommentsShipped.Enabled = true;
                tbCommentsShipped.Text = "";
                rs = cmdx.ExecuteReader();
                // Read advances once, so only the first matching row counts. When no row matches,
                // HasRows is false and the && stops before the column is read.
                rs.Read();
                // A NULL column turns into "" through DBNull.ToString, so NULL and empty comments
                // both leave the textbox editable.
                if (rs.HasRows && System.String.CompareOrdinal(rs["CommentsSelling"].ToString(), "") != 0)
                {
                    tbCommentsShipped.Enabled = false;
                    tbCommentsShipped.Text = rs["CommentsSelling"].ToString();
                }


            }
            finally
            {
                cnx.Close();
            }

        }

        /// <summary>Represents the method ln_Consulta_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            // Server.Transfer runs the target page inside the same request, so the browser keeps
            // showing this page's URL. It also ends the processing of this page.
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method LinkButton2_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnStatus_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnReporting_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnDealers_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnShipment_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method LinkButton1_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            // This handler is the one wired to lnSelling in InitializeComponent.
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnAdmon_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method lnSwap_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>Represents the method logout_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void logout_Click(object sender, System.EventArgs e)
        {
            // The only link that goes somewhere other than WebForm1Motos.aspx.
            this.Server.Transfer("Inicio4.aspx");
        }

        /// <summary>Represents the method Page_Load.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void Page_Load(object sender, System.EventArgs e)
        {
            // On the first request the session is checked and the list is filled. On a postback
            // the list, the labels and the link states come back from view state. The session is
            // checked again only when cve_usuario has been lost.
            if (this.IsPostBack == false)
            {
                // This must run before LlenaComboVIN, which calls ToString on
                // Session["cve_usuario"] and would throw on null. When the key is missing,
                // ValidaSesion transfers away, which ends the request before the list is filled.
                this.ValidaSesion();
                this.LlenaComboVIN();
            }
            else if (Session["cve_usuario"] == null) this.ValidaSesion();

        }

        /// <summary>Represents the method OnInit.</summary>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        protected override void OnInit(System.EventArgs e)
        {
            // The handlers, including the one for Load, must be attached before base.OnInit and
            // before the Load event is raised. Otherwise Page_Load and the click handlers would
            // never run.
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>Represents the method LlenaComboVIN.</summary>                
        internal void LlenaComboVIN()
        {
            string squery;
            System.Data.SqlClient.SqlDataReader rs;
            System.Data.SqlClient.SqlConnection cnx;
            System.Data.SqlClient.SqlCommand cmdx;
            System.Data.SqlClient.SqlDataAdapter sda;
            System.Data.DataSet ds;
            System.Data.DataTable dt;
            string query;
            string cxasn;
            string query2;


            // First step: find the dealer number of the user in the session, which then filters
            // the serial query.
            query2 = "SELECT  DealerNo FROM usuariosweb WHERE UserId = @userid";
            cnx = new System.Data.SqlClient.SqlConnection(CNXBEXT);
            cmdx = new System.Data.SqlClient.SqlCommand(query2, cnx);
            cmdx.Parameters.AddWithValue("@userid", Session["cve_usuario"].ToString());
            // Opening happens before the try block, so if Open fails there is nothing to close.
            cnx.Open();
            string dealerno = "";
            try
            {
                rs = cmdx.ExecuteReader();
                rs.Read();
                // When the user has no usuariosweb row, dealerno stays "". The serial query then
                // matches only ASN rows whose OrderingDealer equals the empty string.
                if (rs.HasRows)
                {
                    dealerno = Borland.Vcl.Units.SysUtils.Trim(rs["DealerNo"].ToString());
                }

            }
            finally
            {
                cnx.Close();
            }

            // Serials in existenciaserielote with a detallesalida row on the same Almacen,
            // Producto and Consecutivo, matched to ASNDetalle by producto and Serie and then to
            // ASN by folio and year. The later inner join and the WHERE on ad columns drop serials
            // with no ASNDetalle row, despite the left join. There is no DISTINCT, so a serial
            // matching several detallesalida rows appears more than once.
            squery = "SELECT esl.Serie " + " FROM existenciaserielote esl " + " INNER JOIN detallesalida ds " + " ON esl.Almacen = ds.Almacen " + " AND esl.Producto = ds.Producto " + " AND esl.Consecutivo = ds.Consecutivo " + " LEFT OUTER JOIN ASNDetalle ad " + " ON esl.producto = ad.producto " + " AND esl.Serie = ad.Serie " + " INNER JOIN ASN a ON a.FolioASN = ad.FolioASN " + " AND a.AñoASN = ad.AñoASN " + " WHERE ad.BikeStatus = 4 AND esl.serie <> '' AND a.OrderingDealer = @dealer";
            cnx = new System.Data.SqlClient.SqlConnection(CNXBEXT);
            sda = new System.Data.SqlClient.SqlDataAdapter(squery, cnx);
            sda.SelectCommand.Parameters.AddWithValue("@dealer", dealerno ?? "");
            ds = new System.Data.DataSet();
            // Fill opens the closed connection itself and closes it again afterwards.
            sda.Fill(ds, "Bext");
            dt = ds.Tables["Bext"];
            this.cmbVIN.DataTextField = "Serie";
            this.cmbVIN.DataValueField = "Serie";
            this.cmbVIN.DataSource = dt.DefaultView;
            // Page.DataBind binds every control on the page, not only cmbVIN. After binding, the
            // first item is selected, or SelectedValue is "" when the list is empty. Example: with
            // rows A1 and B2, the lookup below uses A1.
            this.DataBind();
            cxasn = CNXBEXT;
            // This repeats the lookup in cmbVIN_SelectedIndexChanged for the item selected by
            // default, since binding raises no SelectedIndexChanged event.
            query = "SELECT * FROM asndetalle WHERE serie <> '' AND serie = @serie";
            cnx = new System.Data.SqlClient.SqlConnection(cxasn);
            cmdx = new System.Data.SqlClient.SqlCommand(query, cnx);
            cmdx.Parameters.AddWithValue("@serie", this.cmbVIN.SelectedValue);
            cnx.Open();
            try
            {
                tbCommentsShipped.Enabled = true;
                tbCommentsShipped.Text = "";
                rs = cmdx.ExecuteReader();
                rs.Read();
                // The extra empty-SelectedValue check keeps an empty list from locking the
                // textbox.
                if (rs.HasRows && System.String.CompareOrdinal(this.cmbVIN.SelectedValue, "") != 0 && System.String.CompareOrdinal(rs["CommentsSelling"].ToString(), "") != 0)
                {
                    tbCommentsShipped.Enabled = false;
                    tbCommentsShipped.Text = rs["CommentsSelling"].ToString();
                }


            }
            finally
            {
                cnx.Close();
            }

        }

        /// <summary>Represents the method ValidaSesion.</summary>                
        internal void ValidaSesion()
        {
            int id_usuario;
            string perfil;
            // With no user key in the session, the request is sent to WebForm1.aspx and the rest
            // of the page does not run.
            if (Session["cve_usuario"] == null)
            {
                this.Server.Transfer("WebForm1.aspx");
            }
            else
            {
                id_usuario = Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
                this.lblUser.Visible = true;
                this.lblUser1.Visible = true;
                // String.Format turns a missing nombre_usuario into "" before Trim, so the label
                // never gets null.
                this.lblUser.Text = Borland.Vcl.Units.SysUtils.Trim(System.String.Format("{0}", Session["nombre_usuario"]));
                // Precondition: perfil_usuario must be set whenever cve_usuario is, because
                // ToString on a missing value throws NullReferenceException.
                perfil = Session["perfil_usuario"].ToString();
                // Each profile is an exact, case-sensitive match, and only one block can match. An
                // unknown profile leaves every link in the state the markup gives it.
                if (System.String.CompareOrdinal(perfil, "administrator") == 0)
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

                // The non-short-circuit | evaluates both comparisons but gives the same result as
                // ||. Dealers get only LinkButton2, lnDealers, lnSelling and lnSwap.
                if (System.String.CompareOrdinal(perfil, "dealer") == 0 | System.String.CompareOrdinal(perfil, "dealerRequest") == 0)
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

                // Of the navigation links, hdm gets only ln_Consulta, lnDealers and lnReporting.
                if (System.String.CompareOrdinal(perfil, "hdm") == 0)
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton2.Enabled = false;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnSwap.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                // hdmc is the only profile that enables lnAdmon, and it leaves only lnShipment
                // off.
                if (System.String.CompareOrdinal(perfil, "hdmc") == 0)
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

                // 3pl gets the same link set as administrator: everything except lnAdmon.
                if (System.String.CompareOrdinal(perfil, "3pl") == 0)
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

                // asp gets every navigation link disabled; the logout link is not changed here.
                if (System.String.CompareOrdinal(perfil, "asp") == 0)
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

                // operator gets only lnShipment, although that link transfers to the same page as
                // the others.
                if (System.String.CompareOrdinal(perfil, "operator") == 0)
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
}
