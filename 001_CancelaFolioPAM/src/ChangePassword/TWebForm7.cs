/*
 * Runs a password-change page. On the first request it checks the session, fills the user and
 * masked-password labels, and enables or disables the navigation links according to the session's
 * profile string. Every navigation link hands the request on to WebForm1.aspx with
 * Server.Transfer, and requests without a logged-in user end up there too. The update button
 * compares the two password boxes, then CambiaPassword runs a parameterized UPDATE on the
 * usuariosweb table that only matches when the stored password equals the one held in session.
 * CambiaPassword reports success through the passwordActualizado field and, on success, replaces
 * the session password, while the session keys cve_usuario, password_usuario, nombre_usuario,
 * perfil_usuario and Cx are read here and expected to already hold values.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Borland.Delphi;
using Borland.Vcl;


namespace ChangePassword
{
    /// <summary>Represents the class TWebForm7.</summary>    
    [global::Borland.Delphi.TUnitName("ChangePassword")]
    public class TWebForm7 : global::System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton login;
        protected System.Web.UI.WebControls.TextBox Ed_Login;
        protected System.Web.UI.WebControls.LinkButton ln_Pass;
        protected System.Web.UI.WebControls.TextBox Ed_Pass;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.Label lblUser1;
        protected System.Web.UI.WebControls.Label lblUser;
        protected System.Web.UI.WebControls.TextBox TBVIN;
        protected System.Web.UI.WebControls.TextBox TBFO;
        protected System.Web.UI.WebControls.DropDownList cmb_Dealer;
        protected System.Web.UI.WebControls.CheckBoxList cbDealer;
        protected System.Web.UI.WebControls.DropDownList cmb_Border;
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
        protected System.Web.UI.WebControls.LinkButton LinkButton4;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.LinkButton LinkButton5;
        protected System.Web.UI.WebControls.LinkButton ln_Go;
        protected System.Web.UI.WebControls.LinkButton LinkButton7;
        protected System.Web.UI.WebControls.LinkButton ln_Consulta;
        protected System.Web.UI.WebControls.LinkButton LinkButton9;
        protected System.Web.UI.WebControls.LinkButton lnStatus;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.LinkButton lnReporting;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.LinkButton lnDealers;
        protected System.Web.UI.WebControls.LinkButton lnShipment;
        protected System.Web.UI.WebControls.LinkButton lnSelling;
        protected System.Web.UI.WebControls.LinkButton btChangePassword;
        protected System.Web.UI.WebControls.LinkButton logout;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label lblUsuario;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        /// <summary>
        /// Only ever shows the fixed mask ********; the real current password is kept in session,
        /// not on the page.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblPassword;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.TextBox tbPassword;
        protected System.Web.UI.WebControls.Button btActualizaPassword;
        protected System.Web.UI.WebControls.TextBox tbConfirmaPassword;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.LinkButton lnAdmon;
        /// <summary>
        /// Outcome message for a password update; each branch of btActualizaPassword_Click sets its
        /// text and makes it visible.
        /// </summary>
        protected System.Web.UI.WebControls.Label lbAviso;
        /// <summary>
        /// Result of the last CambiaPassword call: true when the UPDATE changed at least one row. A
        /// new page object serves each request, so it starts false, and btActualizaPassword_Click
        /// reads it right after CambiaPassword returns.
        /// </summary>
        private bool passwordActualizado;

        /// <summary>Represents the method InitializeComponent.</summary>          
        private void InitializeComponent()
        {
            this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
            this.LinkButton9.Click += new System.EventHandler(this.LinkButton9_Click);
            this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
            this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
            this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
            this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
            this.lnSelling.Click += new System.EventHandler(this.lnSelling_Click);
            this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
            this.btActualizaPassword.Click += new System.EventHandler(this.btActualizaPassword_Click);
            this.btChangePassword.Click += new System.EventHandler(this.btChangePassword_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>Represents the method btChangePassword_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void btChangePassword_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>Represents the method ln_Consulta_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void ln_Consulta_Click(object sender, System.EventArgs e)
        {
            // Server.Transfer hands the current request to WebForm1.aspx on the server, so the
            // browser's address does not change and the rest of this page's processing does not
            // run; the other navigation handlers below do the same.
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method LinkButton9_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void LinkButton9_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method lnStatus_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnStatus_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method lnReporting_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnReporting_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method lnDealers_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnDealers_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method lnShipment_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnShipment_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method lnSelling_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnSelling_Click(object sender, System.EventArgs e)
        {
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method btActualizaPassword_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void btActualizaPassword_Click(object sender, System.EventArgs e)
        {
            // Either key missing means no logged-in user in this session, so the request goes back
            // to WebForm1.aspx before ToString is called on a null value further down.
            if (Session["cve_usuario"] == null || Session["password_usuario"] == null)
            {
                this.Server.Transfer("WebForm1.aspx");
                return;
            }
            // CompareOrdinal is an exact, case-sensitive character match, so "Abc1" and "abc1"
            // differ and lead to the retype message. Two empty boxes also compare equal, so an
            // empty new password is passed on to CambiaPassword.
            if (System.String.CompareOrdinal(tbPassword.Text, tbConfirmaPassword.Text) == 0)
            {
                // The session password is sent as the current password, and the UPDATE's WHERE
                // clause checks it against the stored value, so the user is not asked to type the
                // old password.
                this.CambiaPassword(Session["cve_usuario"].ToString(), Session["password_usuario"].ToString(), tbConfirmaPassword.Text);
                // The flag is the only way CambiaPassword reports its result; if the UPDATE
                // throws, the exception leaves this handler and no message is set.
                if (this.passwordActualizado)
                {
                    this.lbAviso.Text = "Password has been changed";
                    this.lbAviso.Visible = true;
                    // Resets the mask rather than showing anything derived from the new password.
                    this.lblPassword.Text = "********";
                }
                else
                {
                    // Reached when zero rows matched, for example when the stored password no
                    // longer equals the one held in session.
                    this.lbAviso.Text = "Password can not be changed.";
                    this.lbAviso.Visible = true;
                }
            }
            else
            {
                this.lbAviso.Text = "Password can not be changed, please retype password.";
                this.lbAviso.Visible = true;
            }

        }

        /// <summary>Represents the method lnAdmon_Click.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void lnAdmon_Click(object sender, System.EventArgs e)
        {
            // lnAdmon is enabled only for the hdmc profile in ValidaSesion, yet its click goes to
            // the same page as every other link.
            this.Server.Transfer("WebForm1.aspx");
        }

        /// <summary>Represents the method Page_Load.</summary>        
        /// <param name="sender">Represents the parameter sender of type System.Object.</param>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first GET fills the labels and sets link states; on postbacks the Text and
            // Enabled values come back through view state, so ValidaSesion does not run again.
            if (this.IsPostBack == false)
            {
                this.ValidaSesion();
                // Relies on ValidaSesion having already transferred any request without
                // cve_usuario; Server.Transfer ends this page's processing, so this line is only
                // reached with a value present.
                lblUsuario.Text = Session["cve_usuario"].ToString();
                lblPassword.Text = "********";
            }

        }

        /// <summary>Represents the method OnInit.</summary>        
        /// <param name="e">Represents the parameter e of type System.EventArgs.</param>        
        protected override void OnInit(System.EventArgs e)
        {
            // Event subscriptions are not kept between requests, so the handlers are attached on
            // every request here, before Load and the postback click events are raised.
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>Represents the method ValidaSesion.</summary>                
        internal void ValidaSesion()
        {
            int id_usuario;
            string perfil;
            if (Session["cve_usuario"] == null)
            {
                this.Server.Transfer("WebForm1.aspx");
            }
            else
            {
                // StrToIntDef gives -1 instead of throwing when the key is not a whole number:
                // "abc" yields -1, while "42" yields 42.
                id_usuario = Borland.Vcl.Units.SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
                this.Label4.Visible = true;
                // String.Format turns a missing (null) nombre_usuario into an empty string, so
                // Label4 ends up blank rather than the call failing; Trim then drops surrounding
                // spaces.
                this.Label4.Text = Borland.Vcl.Units.SysUtils.Trim(System.String.Format("{0}", Session["nombre_usuario"]));
                perfil = Session["perfil_usuario"].ToString();
                // Each profile check below is a separate if, not else-if, and every comparison is
                // exact and case-sensitive; one string can equal at most one literal, so at most
                // one block runs. A profile matching none of them, such as "Administrator", leaves
                // every link with the Enabled value it already had.
                if (System.String.CompareOrdinal(perfil, "administrator") == 0)
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton9.Enabled = true;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = true;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = true;
                    this.lnSelling.Enabled = true;
                    // administrator gets every navigation link except lnAdmon.
                    this.lnAdmon.Enabled = false;
                }

                // The single | evaluates both comparisons, but the result is the same as ||: true
                // for either dealer or dealerRequest.
                if (System.String.CompareOrdinal(perfil, "dealer") == 0 | System.String.CompareOrdinal(perfil, "dealerRequest") == 0)
                {
                    this.ln_Consulta.Enabled = false;
                    this.LinkButton9.Enabled = true;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = true;
                    this.lnAdmon.Enabled = false;
                }

                // hdm can open ln_Consulta, lnDealers and lnReporting only.
                if (System.String.CompareOrdinal(perfil, "hdm") == 0)
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton9.Enabled = false;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                // hdmc is the only profile that enables lnAdmon; it disables just lnShipment.
                if (System.String.CompareOrdinal(perfil, "hdmc") == 0)
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton9.Enabled = true;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = true;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = true;
                    this.lnAdmon.Enabled = true;
                }

                // 3pl matches administrator: every link but lnAdmon.
                if (System.String.CompareOrdinal(perfil, "3pl") == 0)
                {
                    this.ln_Consulta.Enabled = true;
                    this.LinkButton9.Enabled = true;
                    this.lnDealers.Enabled = true;
                    this.lnStatus.Enabled = true;
                    this.lnReporting.Enabled = true;
                    this.lnShipment.Enabled = true;
                    this.lnSelling.Enabled = true;
                    this.lnAdmon.Enabled = false;
                }

                // asp disables all eight navigation links, so none of them can be clicked.
                if (System.String.CompareOrdinal(perfil, "asp") == 0)
                {
                    this.ln_Consulta.Enabled = false;
                    this.LinkButton9.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = false;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

                // operator can reach only lnShipment.
                if (System.String.CompareOrdinal(perfil, "operator") == 0)
                {
                    this.ln_Consulta.Enabled = false;
                    this.LinkButton9.Enabled = false;
                    this.lnDealers.Enabled = false;
                    this.lnStatus.Enabled = false;
                    this.lnReporting.Enabled = false;
                    this.lnShipment.Enabled = true;
                    this.lnSelling.Enabled = false;
                    this.lnAdmon.Enabled = false;
                }

            }

        }

        /// <summary>Represents the method CambiaPassword.</summary>
        /// <param name="AUserId">Represents the parameter AUserId of type string.</param>
        /// <param name="APassword">Represents the parameter APassword of type string.</param>
        /// <param name="ANewPassword">Represents the parameter ANewPassword of type string.</param>                
        internal void CambiaPassword(string AUserId, string APassword, string ANewPassword)
        {
            string cx;
            string query;
            System.Data.SqlClient.SqlConnection cnx;
            System.Data.SqlClient.SqlCommand cmdx;
            // The connection string comes from session key Cx; if that key is absent, ToString
            // throws before any connection is created.
            cx = Session["Cx"].ToString();
            // The WHERE clause matches both the user id and the current password, so a row changes
            // only when the caller supplies the password that is stored. All three values go in as
            // parameters, not as text joined into the SQL.
            query = "UPDATE usuariosweb SET Password = @newpassword" + " WHERE UserId = @userid" + " AND Password = @password";
            cnx = new System.Data.SqlClient.SqlConnection(cx);
            cmdx = new System.Data.SqlClient.SqlCommand(query, cnx);
            // The ?? maps a null argument to DBNull.Value, which is how ADO.NET represents SQL
            // NULL. Here callers pass ToString results and text box text.
            cmdx.Parameters.AddWithValue("@newpassword", (object)ANewPassword ?? System.DBNull.Value);
            cmdx.Parameters.AddWithValue("@userid", (object)AUserId ?? System.DBNull.Value);
            cmdx.Parameters.AddWithValue("@password", (object)APassword ?? System.DBNull.Value);
            try
            {
                cnx.Open();
                // ExecuteNonQuery returns the number of rows changed. Any positive count counts as
                // success, while 0 means no row had that UserId and Password pair; a stale session
                // password, for example, gives 0 and leaves the flag false.
                this.passwordActualizado = cmdx.ExecuteNonQuery() > 0;
                if (this.passwordActualizado)
                {
                    // Keeps the session in step with the database, so a second change in the same
                    // session matches the new stored password in its WHERE clause.
                    Session["password_usuario"] = ANewPassword;
                }
            }
            finally
            {
                // finally closes the connection even when Open or ExecuteNonQuery throws. The
                // exception still reaches the caller, and passwordActualizado keeps its earlier
                // value.
                cnx.Close();
            }

        }
    }
}
