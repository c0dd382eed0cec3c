/*
 * Runs a user administration page for web accounts whose profile is dealer or DealerRequest: it
 * lists them in a grid, opens one for editing, blocking or deletion, and adds new ones tied to a
 * customer. Page_Load first turns away anyone whose session profile is not administrator or hdmc.
 * On the first request it sets the menu links, and on every request it rebinds the grid before any
 * click handler runs. Every query opens its own SqlConnection from the connection string in
 * Session["Cx"]. Three panels take turns on screen: pnDatosUsuario for editing, pnNewUser for
 * adding and pnAvisos for the result message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace UserAdmon
{
    /// <summary>
    /// ASP.NET binds the protected control fields below by ID to the server controls declared in
    /// the page markup, and InitializeComponent attaches their handlers.
    /// </summary>
    [TUnitName("UserAdmon")]
    public class TWebForm7 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// Grid of dealer users; the row command handler reads cell 2 as the user id and cell 3 as
        /// the password, so the column order must keep those two positions.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgResultados2;
        protected System.Web.UI.WebControls.Button BtCancel;
        /// <summary>
        /// Edit panel filled by dgResultados2_ItemCommand and hidden again after save, delete or
        /// cancel.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnDatosUsuario;
        protected System.Web.UI.WebControls.Label lbDealerNo;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Label lbPassword;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Web.UI.WebControls.Panel Panel5;
        protected System.Web.UI.WebControls.Panel Panel6;
        protected System.Web.UI.WebControls.Label lbUserName;
        protected System.Web.UI.WebControls.TextBox tbUserName;
        protected System.Web.UI.WebControls.TextBox tbDealer;
        protected System.Web.UI.WebControls.TextBox tbUserId;
        protected System.Web.UI.WebControls.TextBox tbPassword;
        protected System.Web.UI.WebControls.Label lbUserId;
        protected System.Web.UI.WebControls.Button btChanges;
        protected System.Web.UI.WebControls.Button btDeleteUser;
        protected System.Web.UI.WebControls.Panel Panel7;
        protected System.Web.UI.WebControls.Panel Panel8;
        protected System.Web.UI.WebControls.Panel Panel9;
        protected System.Web.UI.WebControls.Panel Panel10;
        protected System.Web.UI.WebControls.Panel Panel11;
        protected System.Web.UI.WebControls.Panel Panel12;
        protected System.Web.UI.WebControls.Label lbEmail;
        protected System.Web.UI.WebControls.TextBox tbEmail;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        /// <summary>
        /// Holds lbAvisoUpdate, the single message label shared by the save, delete and add
        /// handlers.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnAvisos;
        protected System.Web.UI.WebControls.Label lbAvisoUpdate;
        protected System.Web.UI.WebControls.Button btNewUser;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox tbUserName2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox tbEmail2;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox tbUserId2;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox tbPassword2;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button3;
        /// <summary>
        /// Add-user panel shown by btNewUser_Click and hidden again once Button1_Click finishes.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnNewUser;
        /// <summary>
        /// Lists customers, showing RazonSocial and using NumeroCliente as the dealer number sent
        /// to DealerValido and InsertaUsuario.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList cmb_Dealer;
        protected System.Web.UI.WebControls.Panel Pa_Filtro;
        protected System.Web.UI.WebControls.LinkButton lnSwap;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Panel Panel13;
        /// <summary>
        /// Checked when the stored Bloqueado value is exactly "S"; on save it is written back as
        /// "S" or "N".
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbBloqueado;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Panel Panel14;
        protected System.Web.UI.WebControls.DropDownList cmb_Perfil;
        protected System.Web.UI.WebControls.Panel Panel15;
        protected System.Web.UI.WebControls.DropDownList cmb_perfil2;
        protected System.Web.UI.WebControls.Panel Panel16;
        protected System.Web.UI.WebControls.Label lbPerfil2;
        protected System.Web.UI.WebControls.Panel Panel17;

        /// <summary>
        /// Called from OnInit before base.OnInit, so every handler is attached before Load and the
        /// postback events are raised.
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
            this.btNewUser.Click += new System.EventHandler(this.btNewUser_Click);
            this.dgResultados2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgResultados2_ItemCommand);
            this.btChanges.Click += new System.EventHandler(this.btChanges_Click);
            this.btDeleteUser.Click += new System.EventHandler(this.btDeleteUser_Click);
            this.BtCancel.Click += new System.EventHandler(this.BtCancel_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Handles any command raised from a grid row: it hides the grid, the notice and the add
        /// panel, looks the user up again and fills the edit panel.
        /// </summary>
        private void dgResultados2_ItemCommand(System.Object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            this.dgResultados2.Visible = false;
            this.pnAvisos.Visible = false;
            this.pnNewUser.Visible = false;

            SqlDataReader query;
            SqlConnection conexion;
            SqlCommand comando;
            string vsentencia;

            // The row is matched on both user id and password taken from the grid cells, and only
            // dealer or dealerRequest profiles qualify.
            vsentencia = "SELECT Nombre, UserId, UserEmail, Password, DealerNo, bloqueado, perfil " + " FROM usuariosweb " + " WHERE perfil IN ('dealer', 'dealerRequest') AND UserId = @UserId" + " AND Password = @Password";

            conexion = new SqlConnection(Session["Cx"].ToString());
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@UserId", e.Item.Cells[2].Text);
            comando.Parameters.AddWithValue("@Password", e.Item.Cells[3].Text);
            conexion.Open();

            try
            {
                query = comando.ExecuteReader();
                // Read moves to the first row, and HasRows tells whether there was one; only that
                // first row is used.
                query.Read();
                if (query.HasRows)
                {
                    this.tbUserName.Text = SysUtils.Trim(query["Nombre"].ToString());
                    this.tbUserId.Text = SysUtils.Trim(query["UserId"].ToString());
                    this.tbPassword.Text = SysUtils.Trim(query["Password"].ToString());
                    this.tbDealer.Text = SysUtils.Trim(query["DealerNo"].ToString());
                    this.tbEmail.Text = SysUtils.Trim(query["UserEmail"].ToString());
                    string vbloq = SysUtils.Trim(query["bloqueado"].ToString());
                    // The stored profile must match one of the cmb_Perfil item values, because
                    // assigning a SelectedValue that is not in a populated list throws
                    // ArgumentOutOfRangeException.
                    this.cmb_Perfil.SelectedValue = SysUtils.Trim(query["perfil"].ToString());

                    // String.Compare is case-sensitive here, so "S" checks the box while "s" or
                    // "N" leaves it unchecked.
                    if (System.String.Compare( vbloq , "S")  == 0) 
                    {
                        this.cbBloqueado.Checked = true;
                    }
                    else
                    {
                        this.cbBloqueado.Checked = false;
                    }
                }
            }
            finally
            {
                // Closing the connection also closes the reader opened on it.
                conexion.Close();
            }

            // Shown even when no row matched, in which case the text boxes keep whatever values
            // they held before.
            this.pnDatosUsuario.Visible = true;

        }

        /// <summary>
        /// Save runs three steps in order: the user id must already exist, the dealer number must
        /// exist in cliente, and only then is the row updated; each outcome sets its own message.
        /// </summary>
        private void btChanges_Click(object sender, System.EventArgs e)
        {
            if (UserIdValido(this.tbUserId.Text))
            {
                
                if (DealerValido(this.tbDealer.Text))
                {
                    string Vbloqueado;

                    // Converts the checkbox to the "S"/"N" flag that the row command handler tests
                    // when loading.
                    if (this.cbBloqueado.Checked == true) {Vbloqueado = "S";} else {Vbloqueado = "N";}

                    if ( ! ActualizaUsuario(this.tbUserId.Text, this.tbPassword.Text, this.tbUserName.Text, this.tbDealer.Text, this.tbEmail.Text, Vbloqueado, this.cmb_Perfil.SelectedValue))
                    {

                        this.lbAvisoUpdate.Text = "User can not be updated, because there is no dealer with number " + this.tbDealer.Text;
                        this.lbAvisoUpdate.Visible = true;
                    }
                    else
                    {
                        this.lbAvisoUpdate.Text = "User Id " + this.tbUserId.Text + " succesfully updated.";
                        this.lbAvisoUpdate.Visible = true;
                    }
                }
                else
                {
                    this.lbAvisoUpdate.Text = "User can not be updated, because there is no  dealer with number " + this.tbDealer.Text;
                    this.lbAvisoUpdate.Visible = true;
                }
     
            }
            else
            {
                this.lbAvisoUpdate.Text = "User can not be updated, because there is not an existing user with user id " + this.tbUserId.Text;
                this.lbAvisoUpdate.Visible = true;
            }
           
            // Page_Load bound the grid before this handler ran, so it is bound again to show the
            // change.
            this.LlenaGridUsuarios((string) Session["Cx"]);
            this.pnAvisos.Visible = true;
            this.pnDatosUsuario.Visible = false;
        }

        /// <summary>
        /// Delete runs the same checks as save: the user id and dealer number must both exist
        /// before BorraUsuario runs.
        /// </summary>
        private void btDeleteUser_Click(object sender, System.EventArgs e)
        {
            if (UserIdValido(this.tbUserId.Text))
            {
                if (DealerValido(this.tbDealer.Text))
                {
                    // BorraUsuario removes only a row matching both the user id and the dealer
                    // number in the text boxes.
                    if ( ! BorraUsuario(this.tbUserId.Text, this.tbDealer.Text))
                    {
                        this.lbAvisoUpdate.Text = "User can not be deleted, because there is no dealer with number " + this.tbDealer.Text;
                        this.lbAvisoUpdate.Visible = true;
                    }
                    else
                    {
                        this.lbAvisoUpdate.Text = "User Id " + this.tbUserId.Text + " has been deleted.";
                        this.lbAvisoUpdate.Visible = true;
                    }
                }
                else
                {
                    this.lbAvisoUpdate.Text = "User can not be deleted, because there is no  dealer with number " + this.tbDealer.Text;
                    this.lbAvisoUpdate.Visible = true;
                }
     
            }
            else
            {
                this.lbAvisoUpdate.Text = "User can not be deleted, because there is not an existing user with user id " + this.tbUserId.Text;
                this.lbAvisoUpdate.Visible = true;
            }

            this.LlenaGridUsuarios((string)Session["Cx"]);
            this.pnAvisos.Visible = true;
            this.pnDatosUsuario.Visible = false;
        }

        /// <summary>
        /// Rebinds the grid and hides the edit panel and the notice without writing anything.
        /// </summary>
        private void BtCancel_Click(object sender, System.EventArgs e)
        {
            this.LlenaGridUsuarios((string)Session["Cx"]);
            this.pnAvisos.Visible = false;
            this.pnDatosUsuario.Visible = false;
        }

        /// <summary>
        /// Passing true to Server.Transfer keeps the posted form and query string available to the
        /// target page, while the browser URL stays the same.
        /// </summary>
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        /// <summary>
        /// Switches the page to add mode: the other panels are hidden, the add fields are cleared
        /// and the dealer list is loaded.
        /// </summary>
        private void btNewUser_Click(object sender, System.EventArgs e)
        {
            this.dgResultados2.Visible = false;
            this.pnDatosUsuario.Visible = false;
            this.pnAvisos.Visible = false;
            this.pnNewUser.Visible = true;

            this.tbUserName2.Text = "";
            this.tbEmail2.Text = "";
            this.tbUserId2.Text = "";
            this.tbPassword2.Text = "";
            // LlenaComboCliente calls Page.DataBind, which binds every control on the page, not
            // only the dropdown.
            this.LlenaComboCliente();  
            }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            // Negated on purpose: a new user id is accepted only when no row in usuariosweb
            // already has it, whatever its profile.
            if ( ! UserIdValido(this.tbUserId2.Text))
            {
                if (DealerValido(this.cmb_Dealer.SelectedValue))
                {
                    // The new row gets no Bloqueado value from this page; the checkbox is not read
                    // here.
                    if ( ! InsertaUsuario(this.tbUserId2.Text, this.tbPassword2.Text, this.tbUserName2.Text, this.cmb_Dealer.SelectedValue, this.tbEmail2.Text, this.cmb_perfil2.SelectedValue))
                    {
                        this.lbAvisoUpdate.Text = "User can not be added.";
                        this.lbAvisoUpdate.Visible = true;
                    }
                    else
                    {
                        this.lbAvisoUpdate.Text = "User Id " + this.tbUserId2.Text + " succesfully added.";
                        this.lbAvisoUpdate.Visible = true;
                    }
                }
                else
                {
                    this.lbAvisoUpdate.Text = "User can not be added, because there is no  dealer with number " + this.cmb_Dealer.SelectedValue;
                    this.lbAvisoUpdate.Visible = true;
                }
            }
            else
            {
                this.lbAvisoUpdate.Text = "User can not be added, because there is an existing user with user id " + this.tbUserId2.Text;
                this.lbAvisoUpdate.Visible = true;
            }
           
            // The grid is rebound so a newly added user shows up in the same response.
            this.LlenaGridUsuarios((string)Session["Cx"]);
            this.pnAvisos.Visible = true;
            this.pnDatosUsuario.Visible = false;
            this.pnNewUser.Visible = false;
        }

        private void Button3_Click(object sender, System.EventArgs e)
        {
        }

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx" , true);
        }

        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnSelling_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }


        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx", true);
        }

        private void lnSwap_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1Motos.aspx");
        }

        /// <summary>
        /// Access gate: a request with no cve_usuario in session, or a profile other than
        /// administrator or hdmc, is redirected. Convert.ToString turns a missing profile into "",
        /// which also fails the test.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string vperfil = System.Convert.ToString(Session["perfil_usuario"]);
            if ( Session["cve_usuario"] == null || ( System.String.Compare(vperfil, "administrator") != 0 && System.String.Compare(vperfil, "hdmc") != 0 ) )
            {
                // With endResponse true, Redirect ends the response by throwing
                // ThreadAbortException, so the return below is not reached.
                this.Response.Redirect("WebForm1Motos.aspx", true);
                return;
            }

            // Link Enabled states are kept in view state, so setting them on the first request is
            // enough for later postbacks.
            if ( ! this.IsPostBack )
            {
                //- Verificamos que exista una sessión vigente
                this.ValidaSesion();
            }


            // Runs on every request, postbacks included, before the click handlers, so each
            // response starts with a freshly bound grid.
            this.LlenaGridUsuarios((string) Session["Cx"]);
        }

        /// <summary>
        /// Handlers have to be attached here, before the base Init processing, so that Load and the
        /// control events find them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #region Web Form Designer generated code
      



        #region Rutinas
      
        /// <summary>
        /// Fills the grid with every dealer and DealerRequest user from the connection string
        /// passed in. Fill opens and closes the connection itself when it is closed, and the result
        /// goes into a table named "Bext".
        /// </summary>
        internal void LlenaGridUsuarios(string AConexion)
        {
            SqlConnection conn;
            DataSet dsConsulta;
            SqlDataAdapter daConsulta;
            DataTable dtConsulta;
            string vsentencia;
            

            vsentencia = "SELECT Nombre, UserId, Password, DealerNo, UserEmail, Bloqueado, perfil " + " FROM usuariosweb " + " WHERE perfil IN ('dealer', 'DealerRequest')";


            conn = new SqlConnection(AConexion);
            daConsulta = new SqlDataAdapter(vsentencia, conn);
            
            dsConsulta = new DataSet();

            daConsulta.Fill(dsConsulta, "Bext");

            dtConsulta = dsConsulta.Tables["Bext"];

            this.dgResultados2.Visible = true;

            this.dgResultados2.DataSource = dtConsulta.DefaultView;
            // Page.DataBind binds the whole page, so every other control with a data source is
            // bound again too.
            this.DataBind();
            conn.Close();
        }

        /// <summary>
        /// Loads all customers into cmb_Dealer, ordered by the second selected column, RazonSocial,
        /// so the list is sorted by name.
        /// </summary>
        internal void LlenaComboCliente()
        {
            DataSet dsConsulta;
            SqlConnection conn;
            SqlDataAdapter daConsulta;
            DataTable dtConsulta;

            
            string vsentencia;

                    vsentencia = "SELECT NumeroCliente, RazonSocial FROM Cliente " +
                                 " Order by 2";

            conn = new SqlConnection(Session["Cx"].ToString());
            daConsulta = new SqlDataAdapter(vsentencia, conn);
            
            dsConsulta = new DataSet();

            daConsulta.Fill(dsConsulta, "Bext");

            dtConsulta = dsConsulta.Tables["Bext"];


            this.cmb_Dealer.DataTextField = "RazonSocial";                   // set the field names
            this.cmb_Dealer.DataValueField = "NumeroCliente";
            this.cmb_Dealer.DataSource = dtConsulta.DefaultView;   // and the data source

            // Binds the whole page, including the grid, which stays hidden while the add panel is
            // open.
            this.DataBind();
        }

        /// <summary>
        /// Shows the signed-in user's name and enables menu links by profile. Profiles are compared
        /// exactly and case-sensitively, and a profile matching no branch leaves the links as
        /// declared. Page_Load lets only administrator and hdmc through, so in practice only those
        /// two branches take effect.
        /// </summary>
        internal void ValidaSesion()
        {
            if ( Session["cve_usuario"] != null )
            {
                string tipo_usuario;
                tipo_usuario = Session["perfil_usuario"].ToString();

                lblUser.Visible = true;
                lblUser1.Visible = true;

                // Formatting with "{0}" turns a missing name into an empty string before Trim.
                lblUser.Text = SysUtils.Trim(String.Format("{0}", Session["nombre_usuario"]));

                if ( System.String.Compare(tipo_usuario,"administrator") == 0) //- System = Administrador
                {
                    // Administrator: every link is enabled except lnAdmon.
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
                if ( System.String.Compare( tipo_usuario,"dealer") == 0) //- Dealer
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
                if ( System.String.Compare( tipo_usuario,"hdm") == 0) //- HDM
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
                if ( System.String.Compare( tipo_usuario,"hdmc") == 0) //- HDMC
                {
                    // Hdmc: every link is enabled except lnShipment.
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
                if ( System.String.Compare( tipo_usuario,"3pl") == 0) //- 3PL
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
                if ( System.String.Compare( tipo_usuario,"asp") == 0) //- ASP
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
                if ( System.String.Compare( tipo_usuario,"operator") == 0) //- Operador Logistico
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

        internal bool ActualizaUsuario(string AUserId, string APassword, 
                                       string AUserName, string ADealer,
                                       string AEmail, string ABloqueado, string Aperfil)
        {
            SqlConnection conexion;
            SqlCommand comando;
            string vsentencia;
            string vConexion;
            bool Result;

            vConexion = (string)Session["Cx"];

            vsentencia = "UPDATE usuariosweb SET Password = @Password" +
                                               " , UserId = @UserId" +
                                               " , Nombre = @Nombre" +
                                               " , DealerNo = @DealerNo" +
                                               " , UserEmail = @UserEmail" +
                                               " , perfil = @perfil" +
                                               " , Bloqueado = @Bloqueado" +
                                               " WHERE UserId = @UserId"; 

            conexion = new SqlConnection(vConexion);
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@Password", APassword);
            comando.Parameters.AddWithValue("@UserId", AUserId);
            comando.Parameters.AddWithValue("@Nombre", AUserName);
            comando.Parameters.AddWithValue("@DealerNo", ADealer);
            comando.Parameters.AddWithValue("@UserEmail", AEmail);
            comando.Parameters.AddWithValue("@perfil", Aperfil);
            comando.Parameters.AddWithValue("@Bloqueado", ABloqueado);
            conexion.Open();

            try
            {
                comando.ExecuteNonQuery();
                Result = true;
            }
            finally
            {
              conexion.Close();
            }
            return Result;
        }


        /// <summary>
        /// Inserts a user in two steps. First it reads the GrupoUsuarios of the chosen customer,
        /// using an empty string when no customer matches. Then it inserts the new row carrying
        /// that group, on a second connection. Returns true once the insert runs; errors propagate.
        /// </summary>
        internal bool InsertaUsuario(string AUserId, string APassword, 
                                       string AUserName, string ADealer,
                                       string AEmail, string APerfil)
        {
            SqlConnection conexion;
            SqlCommand comando;
            SqlConnection conexion2;
            SqlDataReader query;
            string vsentencia;
            string vConexion;
            bool Result;
            string Vgpousr;

            vsentencia = "SELECT GrupoUsuarios " + 
                         " FROM cliente " +
                         " WHERE numerocliente = @numerocliente"; 

            conexion2 = new SqlConnection(Session["Cx"].ToString());
            comando = new SqlCommand(vsentencia, conexion2);
            comando.Parameters.AddWithValue("@numerocliente", ADealer);
            conexion2.Open();

            try
            {
                query = comando.ExecuteReader();
                query.Read();
                // For example, a dealer number found in cliente copies its trimmed group name into
                // the new user, while an unknown number stores "".
                if (query.HasRows)
                {
                    Vgpousr = SysUtils.Trim(query["GrupoUsuarios"].ToString());
                }
                else
                {
                    Vgpousr = "";
                }
            }
            finally
            {
                conexion2.Close();
            }

            vConexion = (string)Session["Cx"];

            vsentencia = "INSERT INTO usuariosweb (UserId, Password, Perfil, Nombre, DealerNo, GrupoUsuarios, UserEmail) " +
                         "VALUES " + "(" + "@UserId" +
                                     ", "  + "@Password" +
                                     ", "  + "@Perfil" +
                                     ", "  + "@Nombre" +
                                     ", "  + "@DealerNo" +
                                     ", "  + "@GrupoUsuarios" +
                                     ", "  + "@UserEmail" + ")"; 

            conexion = new SqlConnection(vConexion);
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@UserId", AUserId);
            comando.Parameters.AddWithValue("@Password", APassword);
            comando.Parameters.AddWithValue("@Perfil", APerfil);
            comando.Parameters.AddWithValue("@Nombre", AUserName);
            comando.Parameters.AddWithValue("@DealerNo", ADealer);
            comando.Parameters.AddWithValue("@GrupoUsuarios", Vgpousr);
            comando.Parameters.AddWithValue("@UserEmail", AEmail);
            conexion.Open();

            try
            {
                comando.ExecuteNonQuery();
                Result = true;
            }
            finally
            {
              conexion.Close();
            }
            return Result;
        }

        /// <summary>
        /// Deletes rows that match both user id and dealer number. Result is true whenever the
        /// statement runs, even when it removes no rows, and errors propagate.
        /// </summary>
        internal bool BorraUsuario(string AUserId, string ADealer)
        {
            SqlConnection conexion;
            SqlCommand comando;
            string vsentencia;
            string vConexion;
            bool Result;

            vConexion = (string)Session["Cx"];

            vsentencia = "DELETE FROM usuariosweb " +
                         " WHERE UserId = @UserId" +
                         " AND DealerNo = @DealerNo"; 

            conexion = new SqlConnection(vConexion);
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@UserId", AUserId);
            comando.Parameters.AddWithValue("@DealerNo", ADealer);
            conexion.Open();

            try
            {
                comando.ExecuteNonQuery();
                Result = true;
            }
            finally
            {
              conexion.Close();
            }
            return Result;

        }

        /// <summary>
        /// Returns true when any usuariosweb row has this user id, with no filter on profile. Save
        /// and delete require true, while add requires false.
        /// </summary>
        internal bool UserIdValido(string AUserId)
        {
            SqlConnection conexion;
            SqlDataReader query;
            SqlCommand comando;
            string vsentencia;
            bool Result;

            vsentencia = "SELECT UserId " + " FROM usuariosweb " +
                         " WHERE UserId = @UserId";


            conexion = new SqlConnection(Session["Cx"].ToString());
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@UserId", AUserId);
            conexion.Open();

            try
            {
                query = comando.ExecuteReader();
                query.Read();
                if (query.HasRows)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }
            }
            finally
            {
                conexion.Close();
            }

            return Result;
        }

        /// <summary>
        /// Returns true when a cliente row has this numerocliente; save, delete and add all call it
        /// before writing.
        /// </summary>
        internal bool DealerValido(string ADealer)
        {
            SqlConnection conexion;
            SqlDataReader query;
            SqlCommand comando;
            string vsentencia;
            bool Result;

            vsentencia = "SELECT numerocliente " + " FROM cliente " +
                         " WHERE numerocliente = @numerocliente";


            conexion = new SqlConnection(Session["Cx"].ToString());
            comando = new SqlCommand(vsentencia, conexion);
            comando.Parameters.AddWithValue("@numerocliente", ADealer);
            conexion.Open();

            try
            {
                query = comando.ExecuteReader();
                query.Read();
                if (query.HasRows)
                {
                    Result = true;
                }
                else
                {
                    Result = false;
                }
            }
            finally
            {
                conexion.Close();
            }

            return Result;
        }




     
        #endregion



        #endregion
    }
}
