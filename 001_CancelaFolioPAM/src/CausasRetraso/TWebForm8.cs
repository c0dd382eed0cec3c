/*
 * Shows ASN invoices from the HDPAM database that have status 3 and a non-empty order number in a
 * grid, and writes each row's delay cause back to the ASN table. On the first request, Page_Load
 * re-checks credentials already in the session through ValidaUsuario. ValidaSesion then either
 * sends the visitor to the login page or enables menu links by profile, and LlenaGridPAMInspected
 * loads the grid. Both image buttons run LeeGrid, which saves every grid row's cause and then
 * reloads the grid. The session holds the user state that ValidaUsuario writes and ValidaSesion
 * reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using TMSWebControls;
using Borland.Vcl.Units;

namespace CausasRetraso
{
    public class TWebForm8 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.LinkButton login;
        protected System.Web.UI.WebControls.TextBox Ed_Login;
        protected System.Web.UI.WebControls.LinkButton ln_Pass;
        protected System.Web.UI.WebControls.TextBox Ed_Pass;
        protected System.Web.UI.WebControls.LinkButton ln_Go;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        protected System.Web.UI.WebControls.LinkButton sGrupoUsuarios;
        protected System.Web.UI.WebControls.Label lbOpcion;
        protected System.Web.UI.WebControls.Label lbAviso;
        protected System.Web.UI.WebControls.ImageButton ImageButton3;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.Panel PnBackForward;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.LinkButton btChangePassword;
        protected System.Web.UI.WebControls.Label lbFolio;
        protected TMSWebControls.AdvWebGrid DynGrid21;
        protected TMSWebControls.AdvWebGrid GrEntrega;
        protected TMSWebControls.AdvWebGrid GrEncabezadoEntrega;
        protected TMSWebControls.AdvWebGrid GrPickList;
        /// <summary>
        /// Built once per application domain from the UsuarioBD, ServidorBD and PasswordBD app
        /// settings, against the HDPAM catalog; ValidaUsuario builds its own string with the same
        /// settings but the Cydevex catalog.
        /// </summary>
        public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];

        /// <summary>
        /// Attaches the two image-button clicks and the page Load event; OnInit runs this before
        /// base.OnInit, so Page_Load is wired before the Load phase fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageButton3.Click += new ImageClickEventHandler(this.ImageButton3_Click);
            this.ImageButton1.Click += new ImageClickEventHandler(this.ImageButton1_Click);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Saves the delay causes now in the grid, then reloads it.
        /// </summary>
        private void ImageButton3_Click(System.Object sender, System.Web.UI.ImageClickEventArgs e)
        {
            LeeGrid();
           
        }

        /// <summary>
        /// Same action as ImageButton3: save every row, then refresh the grid.
        /// </summary>
        private void ImageButton1_Click(System.Object sender, System.Web.UI.ImageClickEventArgs e)
        {
           
                LeeGrid();
        }

        private void Page_Load(Object sender, System.EventArgs e)
        {
            // The first GET does the full setup; a postback only checks that a user is still in
            // the session.
            if (!IsPostBack)
            {
                // Copies the HDPAM connection string into the session under "Cx" for other pages
                // that read it.
                Session.Add("Cx", CNXBEXT);
                // Re-runs the login query with the stored id and password, so a changed profile or
                // name is picked up; its bool result is ignored here.
                if (Session["password_usuario"] != null)
                {
                    ValidaUsuario(Session["cve_usuario"].ToString(), Session["password_usuario"].ToString());
                }
                // If no user is in the session, ValidaSesion transfers to Inicio4.aspx, and
                // Server.Transfer ends this request before the grid is filled.
                ValidaSesion();
                LlenaGridPAMInspected();
            }
            else if (Session["cve_usuario"] == null) ValidaSesion();
            
        }

        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Looks up the user by id and password in UsuariosWeb and, on a match, stores id, name,
        /// profile, password and group in the session. It returns true only when the matched row
        /// has a non-empty trimmed name. No row, or a row with a blank name, both give false, but a
        /// blank-name row still fills the session.
        /// </summary>
        internal bool ValidaUsuario(string AUser, string APass)
        {
            // Cleared first, so a failed lookup leaves no stale group text from an earlier call.
            sGrupoUsuarios.Text = "";
            String CNXB = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
            SqlDataReader qU;
            SqlConnection cU;
            SqlCommand sc;
            bool result;
            String cve_usuario,
                nombre = "",
                Perfil;

            String SQ;
            SQ = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @user and Password = @pass"; 
            cU = new SqlConnection(CNXB);
            sc = new SqlCommand(SQ, cU);
            // Parameters keep the values out of the SQL text; a null id or password is sent as an
            // empty string.
            sc.Parameters.AddWithValue("@user", AUser ?? "");
            sc.Parameters.AddWithValue("@pass", APass ?? "");
            cU.Open();
                                       
            try
            {
                qU = sc.ExecuteReader();
                // Reads only the first row; when no row matches, HasRows is false and the session
                // is left untouched.
                qU.Read();
                if (qU.HasRows)
                {
                    cve_usuario = SysUtils.Trim(qU["cve_usuario"].ToString());
                    nombre = SysUtils.Trim(qU["nombre"].ToString());
                    Perfil = SysUtils.Trim(qU["Perfil"].ToString());
                    sGrupoUsuarios.Text = SysUtils.Trim(qU["GrupoUsuarios"].ToString());
                    // Session.Add replaces any existing value under the same key, so repeated
                    // validations overwrite rather than duplicate.
                    Session.Add("cve_usuario", cve_usuario);
                    Session.Add("nombre_usuario", nombre);
                    Session.Add("perfil_usuario", Perfil);
                    Session.Add("password_usuario", APass);
                    Perfil = Session["perfil_usuario"].ToString();
                    Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
                }
                // nombre keeps its initial "" when no row matched, which makes this comparison
                // false.
                result = System.String.CompareOrdinal(nombre, "") != 0;
            }
            finally
            {
                cU.Close();
            }
            return result;
        }

        /// <summary>
        /// Redirects when no user is logged in; otherwise shows the user's name and sets which menu
        /// links are enabled for the session profile. Profile names are compared ordinally, so case
        /// must match exactly. A profile matching none of the branches keeps whatever Enabled
        /// values the controls already had.
        /// </summary>
        internal void ValidaSesion()
        {
            if ((Session["cve_usuario"] == null))
            {
                Server.Transfer("Inicio4.aspx");
                return;
            }
            // The profile is read after the null check on cve_usuario; it assumes ValidaUsuario
            // stored both keys together.
            String FPerfil = Session["perfil_usuario"].ToString();
            lblUser.Visible = true;
            lblUser1.Visible = true;
            lblUser.Text = SysUtils.Trim(String.Format("{0}",
                new object[] { Session["nombre_usuario"] }));
            
            btChangePassword.Visible = true;
            // administrator and acounting get every link. hdmc differs only by having shipments
            // off, and 3pl only by having admin off.
            if ((System.String.CompareOrdinal(FPerfil, "administrator") == 0) || (System.String.CompareOrdinal(FPerfil, "acounting") == 0))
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
            // dealer and dealerRequest differ only in LinkButton2, which dealerRequest may use.
            if ((System.String.CompareOrdinal(FPerfil, "dealer") == 0))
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
            if ((System.String.CompareOrdinal(FPerfil, "dealerRequest") == 0))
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
            if ((System.String.CompareOrdinal(FPerfil, "hdm") == 0))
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
            if ((System.String.CompareOrdinal(FPerfil, "hdmc") == 0))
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
            if ((System.String.CompareOrdinal(FPerfil, "3pl") == 0))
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
            // asp disables every menu link; operator below keeps only shipments.
            if ((System.String.CompareOrdinal(FPerfil, "asp") == 0))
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
            if ((System.String.CompareOrdinal(FPerfil, "operator") == 0))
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

        /// <summary>
        /// Runs the inspected-ASN query and binds its rows to DynGrid21, with one row per ASN
        /// header after grouping and the product value summed from ASNDetalle. Only lines with a
        /// positive quantity that also match a scanner entry for the same invoice and product are
        /// counted. The LEFT JOIN keeps ASNs that have no delay cause yet, with a null description.
        /// </summary>
        internal void LlenaGridPAMInspected()
        {
            DynGrid21.Clear();
            DataTable objDataTable;
            SqlConnection objSqlConnection;
            DataSet objDataset;
            SqlDataAdapter objCommand;
            String SQ;
        
            // CONVERT style 7 renders dates as "Mon dd, yy". DiasHabilesInWH subtracts 2 days for
            // each week boundary crossed; for example, received Friday and viewed Monday gives 3 -
            // 1*2 = 1.
            SQ = " SELECT DISTINCT c.razonsocial OrderingDealer, a.NumeroDocumento HDMCInvoiceNumber, " +
        "        CONVERT(char(12), dbo.SiguienteDiaHabil(a.DateShipped, a.NumeroDocumento), 7) ETABorder, " +
        "        CONVERT(char(12), a.DateReceivedInWarehouse, 7) DateReceived, DATEDIFF(day, DateReceivedInWarehouse, getdate())  DaysInWarehouse, " +
        " datediff(d, DateReceivedInWarehouse, getdate())-datediff(wk, DateReceivedInWarehouse, getdate())*2  DiasHabilesInWH , " +
        "CAST(a.DateShipped AS datetime) ds, CAST(a.DateReceivedInWarehouse AS datetime) dr, CAST(CONVERT(char(12), es.fReciboFactura, 7) AS datetime) fr, " +
        "CONVERT(char(12), es.fReciboFactura, 7) DateInspected  , " +
        "sum(ad.TotalValueOfLine) [ProductValue], a.ControlFH, cr.Descripcion DCausaDeRetraso, a.añoasn anoasn, a.folioasn, a.CausaDeRetraso " +
        " FROM ASN a " +
        "      INNER JOIN ASNDetalle ad " +
        "      ON a.añoasn = ad.añoasn " +
        "      AND a.folioasn = ad.folioasn " +
        "      INNER JOIN cliente c " +
        "      ON c.numerocliente  = a.OrderingDealer " +
        "      INNER JOIN EntradaScannerPAM es " +
        "      ON es.NoFactura = a.NumeroDocumento " +
        "      AND es.producto = ad.producto " +
        "      LEFT OUTER JOIN CausaRetraso cr " +
        "      ON a.CausaDeRetraso = cr.CausaRetraso " +
        " WHERE PAMStatus = 3 " +
        "       AND OrderNumber <> '' " +
        "      AND OrderingDealer IS NOT NULL " +
        " AND ad.cantidad > 0 " +
        " GROUP BY c.razonsocial, a.NumeroDocumento, " +
        " DateReceivedInWarehouse, a.DateShipped, es.fReciboFactura, a.ControlFH, cr.Descripcion, a.añoasn, a.folioasn, a.CausaDeRetraso ";

            objSqlConnection = new SqlConnection(CNXBEXT);
            objCommand = new SqlDataAdapter(SQ, objSqlConnection);
            objDataset = new DataSet();
            // Fill opens the closed connection itself and closes it again when done.
            objCommand.Fill(objDataset, "Entrega");
            objDataTable = objDataset.Tables["Entrega"];
            // Utilizar la propiedad de vista predeterminada del control de datos en la asignación:
            DynGrid21.DataSource = objDataTable.DefaultView;
            // RowCount is also the loop bound LeeGrid uses when it writes rows back.
            DynGrid21.RowCount = objDataTable.Rows.Count;
            DynGrid21.TotalRows = objDataTable.Rows.Count;

            // Binds the whole page, not just the grid.
            this.DataBind();
            objSqlConnection.Close();
        }

        /// <summary>
        /// Clears the login and password boxes and shows the user labels and change-password link
        /// when passed false, or hides them when passed true.
        /// </summary>
        internal void Visible_Acceso(bool fbVisible)
        {
            Ed_Login.Text = "";
            Ed_Pass.Text = "";
            lblUser.Visible = !fbVisible;
            lblUser1.Visible = !fbVisible;
            btChangePassword.Visible = !fbVisible;
        }

        /// <summary>
        /// Runs the SQ text as a command with no parameters on a new HDPAM connection, closing it
        /// in the finally block.
        /// </summary>
        internal void ActualizaCausasDeRetraso()
        {
            SqlConnection objSqlConnection;
            SqlCommand objCommand;
            String SQ;
            SQ = "spActualizaCausasDeRetraso @aoasn int, @folioasn int, @CausaDeretraso int AS ";                        
            objSqlConnection = new SqlConnection(CNXBEXT);
            objCommand = new SqlCommand(SQ, objSqlConnection);
            objSqlConnection.Open();
            try
            {
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                objSqlConnection.Close();
            }
        }

        /// <summary>
        /// For each grid row, updates that ASN's CausaDeRetraso, using one new connection and
        /// command per row. It then reloads the grid, so the display shows what the database now
        /// holds.
        /// </summary>
        internal void LeeGrid()
        {
          
            for(int idx = 0; idx < DynGrid21.RowCount; idx ++)
            {           
            String SQ;          
            String SW,OS,sSucOrigen;           
            // Grid cells 8 and 9 give the ASN year and folio that pick the row to update, and cell
            // 0 gives the cause value written.
            OS =SysUtils.Trim(DynGrid21[8, idx]);
            SW = SysUtils.Trim(DynGrid21[9, idx]);         
            sSucOrigen = DynGrid21[0, idx];
     
            SQ = " UPDATE ASN SET CausaDeRetraso = @causa WHERE añoasn = @anoasn AND folioasn = @folioasn"; 
  
            SqlConnection objSqlConnection;
            SqlCommand objCommand;
            objSqlConnection = new SqlConnection(CNXBEXT);
            objCommand = new SqlCommand(SQ, objSqlConnection);
            // The values are sent as strings, so SQL Server converts them to the column types; a
            // null cell becomes an empty string.
            objCommand.Parameters.AddWithValue("@causa", sSucOrigen ?? "");
            objCommand.Parameters.AddWithValue("@anoasn", OS ?? "");
            objCommand.Parameters.AddWithValue("@folioasn", SW ?? "");
            objSqlConnection.Open();
            try
            {
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                objSqlConnection.Close();
            }
             }

            // Reloading after the loop replaces the grid contents and row count with fresh query
            // results.
            LlenaGridPAMInspected();
            
        }
        
        /// <summary>
        /// Fills a DataSet table named "Bext" by running the AReporte query on the AConexion
        /// connection, then rebinds the page.
        /// </summary>
        internal void ObtieneResultado(string AConexion, string AReporte, string ASubReporte)
        {
            SqlConnection objSqlConnection_1 = new SqlConnection(AConexion);
            DataSet objDataset;
            SqlDataAdapter objCommand_1 = new SqlDataAdapter(AReporte, objSqlConnection_1);
            objDataset = new DataSet();
            objCommand_1.Fill(objDataset, "Bext");
            DataTable objDataTable = objDataset.Tables["Bext"];
            this.DataBind();            
            objSqlConnection_1.Close();
        }
    }
}
