/*
 * Signs a user in against UsuariosWeb and counts sign-in attempts in the session. Page_Load
 * restores the count from the session. Button1_Click calls ValidaUsuario, which on a matching user
 * id and password stores the user's key, name, profile, password and group in the session; the
 * click then shows either the link panel or the error message. Once the count passes 3, the button
 * is disabled on that request and on later requests in the same session.
 */
namespace Inicio
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	[Borland.Delphi.TUnitName("Inicio")]
	public class TWebForm6 : System.Web.UI.Page
	{
		protected Label Label1;

		protected TextBox edUser;

		protected TextBox edPass;

		protected Label Label2;

		protected Label Label3;

		protected ImageButton ImageButton1;

		protected Panel pnlRegistro;

		protected Label lblMensaje;

		protected Label Label5;

		protected TextBox TextBox1;

		protected TextBox TextBox2;

		protected Label Label6;

		protected Label Label7;

		protected ImageButton ImageButton2;

		protected Panel Panel1;

		protected System.Web.UI.WebControls.Image Image1;

		protected Label Label8;

		protected Panel Panel2;

		protected Label Label9;

		protected Button Button1;

		protected HyperLink liPAM;

		protected HyperLink liMotos;

		protected LinkButton sGrupoUsuarios;

		protected LinkButton sNumIntentos;

		protected Panel pnLigas;

		/// <summary>
		/// Holds the count for the current request only; the session value "num_intentos" carries
		/// it between requests.
		/// </summary>
		public int Intentos;

		private void InitializeComponent()
		{
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if (ValidaUsuario(edUser.Text, edPass.Text))
			{
				lblMensaje.Visible = false;
				pnLigas.Visible = true;
				pnlRegistro.Visible = false;
			}
			else
			{
				pnLigas.Visible = false;
				lblMensaje.Visible = true;
				edUser.Text = "";
				// Example: the session holds "3", so a failed click makes the count 4, stores "4"
				// and disables the button below; the next Page_Load reads 4 and keeps the button
				// disabled.
				Intentos = Intentos + 1;
				int k = Intentos;
				string S = System.Convert.ToString(k);
				Session.Add("num_intentos", S);
			}
			// Reached on both branches, and a successful sign-in has already raised the count
			// inside ValidaUsuario.
			if (Intentos > 3)
			{
				Button1.Enabled = false;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["num_intentos"] != null)
			{
				Intentos = System.Convert.ToInt32(Session["num_intentos"].ToString());
			}
			else
			{
				Intentos = 0;
			}
			if (Intentos > 3)
			{
				Button1.Enabled = false;
			}
		}

		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Returns true only when a row matched and its trimmed name is non-empty; a match with an
		/// empty name still fills the session but returns false.
		/// </summary>
		internal bool ValidaUsuario(string AUser, string APass)
		{
			bool Result = false;
			sGrupoUsuarios.Text = "";
			string CNX = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
			string SQL = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @User and Password = @Pass";
			string nombre = null;
			System.Data.SqlClient.SqlConnection Con = new System.Data.SqlClient.SqlConnection(CNX);
			System.Data.SqlClient.SqlCommand Com = new System.Data.SqlClient.SqlCommand(SQL, Con);
			Com.Parameters.AddWithValue("@User", AUser);
			Com.Parameters.AddWithValue("@Pass", APass);
			Con.Open();
			try
			{
				System.Data.SqlClient.SqlDataReader DR = Com.ExecuteReader();
				DR.Read();
				if (DR.HasRows)
				{
					string cve_user = Borland.Vcl.Units.SysUtils.Trim(DR["cve_usuario"].ToString());
					nombre = Borland.Vcl.Units.SysUtils.Trim(DR["nombre"].ToString());
					string perfil = Borland.Vcl.Units.SysUtils.Trim(DR["Perfil"].ToString());
					sGrupoUsuarios.Text = Borland.Vcl.Units.SysUtils.Trim(DR["GrupoUsuarios"].ToString());
					Session.Add("cve_usuario", cve_user);
					Session.Add("nombre_usuario", nombre);
					Session.Add("perfil_usuario", perfil);
					Session.Add("password_usuario", APass);
					perfil = Session["perfil_usuario"].ToString();
					Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);
					// A successful sign-in also raises the stored attempt count, starting at 1
					// when no count is stored.
					if (Session["num_intentos"] != null)
					{
						Intentos = System.Convert.ToInt32(Session["num_intentos"].ToString()) + 1;
					}
					else
					{
						Intentos = 1;
					}
					int k = Intentos;
					string S = System.Convert.ToString(k);
					Session.Add("num_intentos", S);
				}
				// nombre stays null when no row matched, and null + "" is "", so Result is false
				// in that case.
				Result = (nombre + "") != "";
			}
			finally
			{
				Con.Close();
			}
			return Result;
		}
	}
}
