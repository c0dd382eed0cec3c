/*
 * Declares a login page whose controls are fields and whose working logic, ValidaUsuario, checks a
 * user id and password against the UsuariosWeb table and copies the matched user's data into
 * session state. OnInit attaches the Load event to TWebForm1_Load, which has an empty body. On a
 * match, the session counter num_intentos goes up by one, so in this page it counts successful
 * validations rather than failed ones.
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

namespace Inicio2
{
    public class TWebForm1 : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.TextBox edUser;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.TextBox edPassword;
        protected System.Web.UI.WebControls.Panel Panel4;
        protected System.Web.UI.WebControls.Button btLogin;

        /// <summary>
        /// Holds the value of the session counter num_intentos for the current request; only
        /// ValidaUsuario sets it, and only after a matching row is found.
        /// </summary>
        public int Intentos;

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // InitializeComponent runs first so the Load handler is attached before base.OnInit
            // raises Init and the page later raises Load.
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.TWebForm1_Load);
        }

        protected System.Web.UI.WebControls.Panel pnRegistro;
        protected System.Web.UI.WebControls.Panel pnLigas;
        protected System.Web.UI.WebControls.HyperLink hlPAM;
        protected System.Web.UI.WebControls.Panel pnAviso;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink hlMotos;

        private void TWebForm1_Load(System.Object sender, System.EventArgs e)
        {

        }

        private void Page_Load(System.Object sender, System.EventArgs e)
        {

        }

        //******************************************************************************************************
        internal bool ValidaUsuario(string AUser, string APass)
        {
            SqlDataReader Result;
            SqlConnection SqlConnection2;
            SqlCommand SqlCommand2;
            int i;
            bool ValidaUsuario;
            string cve_usuario = "", cve_grupoempresarial, nombre_usuario = default;
            // Built from the UsuarioBD, ServidorBD and PasswordBD application settings; a missing
            // setting is concatenated as an empty string.
            string ConnStr = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
            string sql = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
            SqlConnection2 = new SqlConnection(ConnStr);
            {
                SqlCommand2 = new SqlCommand(sql, SqlConnection2);
                // A null argument is passed as DBNull.Value so the parameter is still supplied to
                // the query.
                SqlCommand2.Parameters.AddWithValue("@UserId", (object)AUser ?? DBNull.Value);
                SqlCommand2.Parameters.AddWithValue("@Password", (object)APass ?? DBNull.Value);

                // Open sits outside the try, so a connection failure propagates without reaching
                // the finally block.
                SqlConnection2.Open();
                try
                {
                    Result = SqlCommand2.ExecuteReader();
                    // Read moves to the first matching row; if several rows match, only the first
                    // is used.
                    Result.Read();
                    if (Result.HasRows)
                    {
                        cve_usuario = SysUtils.Trim(Result["cve_usuario"].ToString());
                        // The lookup of "nombre" finds the Nombre column because the SqlDataReader
                        // indexer falls back to a case-insensitive name match.
                        nombre_usuario = SysUtils.Trim(Result["nombre"].ToString());
                        cve_grupoempresarial = SysUtils.Trim(Result["Perfil"].ToString());


                        // Session.Add replaces any existing value under the same key, so a later
                        // login overwrites the previous entries.
                        Session.Add("cve_usuario", cve_usuario);
                        Session.Add("nombre_usuario", nombre_usuario);
                        Session.Add("perfil_usuario", cve_grupoempresarial);
                        Session.Add("password_usuario", APass);

                        //**************************************************************************************************
                        cve_grupoempresarial = Session["perfil_usuario"].ToString();


                        //--- NUMERO INTENTOS -----------
                        if (Session["num_intentos"] != null)
                        {
                            // The counter is stored as a string. For example, a stored "2" becomes
                            // Intentos 3 and is written back as "3".
                            Intentos = SysUtils.StrToInt(Session["num_intentos"].ToString()) + 1;                        
                        }
                        else
                        {
                            Intentos = 1;
                            
                        }
                        i = Intentos;
                        string NumeroIntentos = Convert.ToString(i);
                        Session.Add("num_intentos", NumeroIntentos);


                    }
                    // Success needs a non-empty Nombre, not just a row. With no row,
                    // nombre_usuario keeps its default null, and a row with a blank name also
                    // yields false.
                    ValidaUsuario = !string.IsNullOrEmpty(nombre_usuario);

                }
                finally
                {
                    // Closing in finally releases the connection even when reading a column
                    // throws.
                    SqlConnection2.Close();
                }
            }
            return ValidaUsuario;
        }
        //**************************

    } // TWebForm1
} // Inicio2
