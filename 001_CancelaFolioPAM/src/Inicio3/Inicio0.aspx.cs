/*
 * Runs a login page that checks a user id and password against the UsuariosWeb table, shows links
 * on success and a notice on failure, and disables the login button once three attempts have
 * failed. The failure count lives in session state under num_intentos as a string. Page_Load
 * copies it into the Intentos field, and ASP.NET runs Page_Load before btLogin_Click, so the click
 * handler starts from the stored count. ValidaUsuario opens its own connection per call, copies
 * the matched user's id, name, profile, password and group into session, and fills the
 * sGrupoUsuarios label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Borland.Delphi;
using Borland.Vcl.Units;
using FlexCel.Core;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace Inicio3
{
    public class TWebForm1 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox edUser;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox edPassword;
        protected System.Web.UI.WebControls.Button btLogin;
        protected System.Web.UI.WebControls.HyperLink hlPAM;
        protected System.Web.UI.WebControls.HyperLink hlMotos;
        protected System.Web.UI.WebControls.Label sGrupoUsuarios;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Panel pnAviso;
        protected System.Web.UI.WebControls.Label lbAviso;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel pnLogin;
        protected System.Web.UI.WebControls.Panel pnLigas;
        protected System.Web.UI.WebControls.Panel Panel5;

        /// <summary>
        /// A new page instance is created for every request, so this field only holds the count for
        /// the current request; the session copy is what carries it to the next one.
        /// </summary>
        public int Intentos=0;

        private void InitializeComponent()
        {
            this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void btLogin_Click(System.Object sender, System.EventArgs e)
        {
            // On success the count is left unchanged; only a failure raises it.
            if (ValidaUsuario(edUser.Text, edPassword.Text))
            {
                pnAviso.Visible = false;
                pnLigas.Visible = true;
                pnLogin.Visible = false;
                
            }
            else
            {
                pnLigas.Visible = false;
                pnAviso.Visible = true;
                edUser.Text = "";

                // Example: a stored "1" restored in Page_Load becomes 2 here and is saved as "2";
                // a third failure reaches 3 and disables the button below.
                Intentos = Intentos + 1;
                Session.Add("num_intentos", Convert.ToString(Intentos));
            }

            // This check also runs after a successful login, so a count already at 3 or more keeps
            // the button disabled.
            if (Intentos >= 3)
            {
                btLogin.Enabled = false;
                Session.Add("num_intentos", Convert.ToString(Intentos));
            }
        }
        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            // Both panels are hidden at the start of every request, and only the click handler
            // shows one of them again.
            pnLigas.Visible = false;
            pnAviso.Visible = false; 


            if (IsPostBack==true)
            {
                // On a postback with no session entry, for example after the session expired, the
                // count restarts at 0.
                if (Session["num_intentos"] != null)
                {
                    Intentos = SysUtils.StrToInt(Session["num_intentos"].ToString());
                }
                else
                {
                    Intentos = 0;
                }
            }
            else if (Session["num_intentos"] != null)
            {
                Intentos = SysUtils.StrToInt(Session["num_intentos"].ToString());
                // On a first visit with a stored count of 3 or more, the button starts disabled,
                // so reloading the page does not lift the lock within the session.
                if (Intentos >= 3)
                {
                    btLogin.Enabled = false;
                }
            }
            else
            {
                Intentos=0;
                // Seeding "0" here means ValidaUsuario later finds the key already present and
                // does not write it.
                Session.Add("num_intentos", Convert.ToString(Intentos));
            }
        }
        //******************************************************************************************************
        protected override void OnInit(EventArgs e)
        {
            // Wiring happens before base.OnInit so the Load and Click handlers are attached before
            // those events fire.
            InitializeComponent();
            base.OnInit(e);
        }
        internal bool ValidaUsuario(string AUser, string APass)
        {
            // Cleared first so that a failed lookup leaves the group label empty.
            sGrupoUsuarios.Text = "";

            SqlDataReader Result;
            SqlConnection SqlConnection2;
            SqlCommand SqlCommand2;
            bool ValidaUsuario;
            string cve_usuario = "", cve_grupoempresarial, nombre_usuario = default; ;
            string ConnStr = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
            string sql = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
            SqlConnection2 = new SqlConnection(ConnStr);
            {
                SqlCommand2 = new SqlCommand(sql, SqlConnection2);
                SqlCommand2.Parameters.AddWithValue("@UserId", (object)AUser ?? DBNull.Value);
                SqlCommand2.Parameters.AddWithValue("@Password", (object)APass ?? DBNull.Value);

                SqlConnection2.Open();
                try
                {
                    Result = SqlCommand2.ExecuteReader();
                    Result.Read();
                    // Read moves to the first row; if several rows match, only the first is used.
                    if (Result.HasRows)
                    {
                        cve_usuario = SysUtils.Trim(Result["cve_usuario"].ToString());
                        nombre_usuario = SysUtils.Trim(Result["nombre"].ToString());
                        cve_grupoempresarial = SysUtils.Trim(Result["Perfil"].ToString());
                        sGrupoUsuarios.Text = SysUtils.Trim(Result["GrupoUsuarios"].ToString());

                        Session.Add("cve_usuario", cve_usuario);
                        Session.Add("nombre_usuario", nombre_usuario);
                        Session.Add("perfil_usuario", cve_grupoempresarial);
                        Session.Add("password_usuario", APass);
                        


                        //**************************************************************************************************
                        cve_grupoempresarial = Session["perfil_usuario"].ToString();
                        // The group is stored from the label text, so the session and the label
                        // hold the same trimmed value.
                        Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);

                        //--- NUMERO INTENTOS -----------
                        if (Session["num_intentos"] == null)
                        {
                            int i = Intentos;
                            string NumeroIntentos = Convert.ToString(i);
                            Session.Add("num_intentos", NumeroIntentos);
                        }
                    }
                    // A missing row leaves nombre_usuario null, and a row with a blank Nombre
                    // leaves it empty; both yield false, which btLogin_Click counts as a failed
                    // attempt.
                    ValidaUsuario = !string.IsNullOrEmpty(nombre_usuario);

                }
                finally
                {
                    // Closed in finally so an exception while reading still releases the
                    // connection; the Open call before the try is not covered.
                    SqlConnection2.Close();
                }
            }
            return ValidaUsuario;
        }
        //**************************
    } // TWebForm1
} // Inicio3
