/*
 * A login page that checks a user id and password against UsuariosWeb in the Cydevex catalog and
 * counts failed tries in session. Page_Load reloads the try count into Intentos on each request,
 * since a new page object is built per request. btLogin1_Click, wired to both login buttons, calls
 * ValidaUsuario, which fills the session keys the other pages read, then transfers by profile.
 * After three failures it disables btLogin1 and refuses further tries.
 */
namespace Inicio4
{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using Inicio4;
  using System.Data.SqlClient;
  using System.Data.OleDb;
    
  public class TWebForm1 : System.Web.UI.Page
  {
    /// <summary>
    /// Per-request copy of the num_intentos session value; Page_Load sets it before any click
    /// handler runs.
    /// </summary>
    public int Intentos;
     
    /// <summary>
    /// Reads the first matching row, if any, and copies its id, name, profile and group into
    /// session, along with the password as typed. The result is true only when the stored Nombre is
    /// non-empty after trimming, so a match with a blank name returns false even though the session
    /// keys were written.
    /// </summary>
    internal bool ValidaUsuario(string AUser, string APass)
    {
	    string user;
	    String nombre;
	    string clave;
	    String ASQLDesc;

	    clave = "";
	    nombre = "";
	    // Cleared first so a failed lookup leaves no group from an earlier call on the label.
	    sGrupoUsuarios.Text = "";

	    SqlDataReader reader;
	    String sConexBinst;
      SqlConnection ConnBinst;
      SqlCommand CmdBind;
      sConexBinst = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];      
      
      ASQLDesc = "SELECT UserId cve_usuario, Nombre, Perfil,GrupoUsuarios FROM UsuariosWeb where UserId = @UserId and Password = @Password";
          
      ConnBinst = new SqlConnection(sConexBinst);
      CmdBind = new SqlCommand(ASQLDesc, ConnBinst);
      CmdBind.Parameters.AddWithValue("@UserId", AUser);
      CmdBind.Parameters.AddWithValue("@Password", APass);
    
      ConnBinst.Open();
      try
      {
        reader = CmdBind.ExecuteReader();
        reader.Read();

        if (reader.HasRows)
	      {
	        user = reader["cve_usuario"].ToString().Trim();
	        nombre = reader["nombre"].ToString().Trim();
	        clave = reader["Perfil"].ToString().Trim();
	        sGrupoUsuarios.Text = reader["GrupoUsuarios"].ToString().Trim();
	        Session.Add("cve_usuario", user);
	        Session.Add("nombre_usuario", nombre);
	        Session.Add("perfil_usuario", clave);
	        Session.Add("password_usuario", APass);

	        clave = Session["perfil_usuario"].ToString();
	        Session.Add("GrupoUsuarios", sGrupoUsuarios.Text);

	        // Creates the counter only when it is absent, leaving an existing count as it is.
	        if (Session["num_intentos"] == null)
		      {
		        Session.Add("num_intentos", Convert.ToString(Intentos));
		      }
	      }
        
      }
      finally
      {
        ConnBinst.Close();
      }

	    return (string.CompareOrdinal(nombre, "")  != 0);

    }
    #region Source Code
  protected ImageButton btLogin;
  protected Label Label1;
  protected Label Label2;
  protected Label Label3;
  protected Label sGrupoUsuarios;
  protected TextBox edUser;
  protected Panel pnLogin;
  protected TextBox edPassword;
  protected Panel Panel1;
  protected Label lbAviso;
  protected Panel pnAviso;
  protected Panel Panel5;
  protected Panel Panel2;
  protected Panel Panel3;
  protected Panel pnUser;
  protected Panel pn4;
  protected ImageButton btLogin1;
  protected Panel Panel4;
  protected Label lbWebSite;
  protected HyperLink HyperLink1;
  protected HyperLink HyperLink2;
  protected Panel Panel6;
    private void InitializeComponent()
    {
      this.btLogin1.Click += new System.Web.UI.ImageClickEventHandler(this.btLogin1_Click);
      this.btLogin.Click += new System.Web.UI.ImageClickEventHandler(this.btLogin1_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    /// <summary>
    /// Same counting as btLogin1_Click, but a success always goes to MainMenu.aspx and the button
    /// it disables is btLogin.
    /// </summary>
    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      if (Intentos >= 3)
      {
        btLogin.Enabled = false;
        return;
      }
      if (ValidaUsuario(edUser.Text, edPassword.Text))
      {
        pnAviso.Visible = false;
        Server.Transfer("MainMenu.aspx");
       
      }
      else
      {
        pnAviso.Visible = true;
        edUser.Text = "";
        Intentos++;
        Session.Add("num_intentos", Convert.ToString(Intentos));
      }

      if (Intentos >= 3)
      {
        btLogin.Enabled = false;
        Session.Add("num_intentos", Convert.ToString(Intentos));
      }
    }
    
    /// <summary>
    /// With the count already at 3, the handler only disables btLogin1. Example: num_intentos 2
    /// becomes Intentos 2 in Page_Load. A wrong password raises it to 3 and stores it, and the
    /// check below disables the button.
    /// </summary>
    private void btLogin1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      if (Intentos >= 3)
      {
        btLogin1.Enabled = false;
        return;
      }
      if (ValidaUsuario(edUser.Text, edPassword.Text))
      {
        pnAviso.Visible = false;
        string st_User;
	      
	      st_User = Session["perfil_usuario"].ToString();
        
	      // Only the exact profile 'acounting' gets MainMenu2.aspx; Server.Transfer ends the
	      // request in either branch.
	      if ((string.CompareOrdinal(st_User, "acounting") == 0))
	      {
	        Server.Transfer("MainMenu2.aspx");
	      }
	      else
	      {
	        Server.Transfer("MainMenu.aspx");
	      }
        pnLogin.Visible = false;
      }
      else
      {
        pnAviso.Visible = true;
        edUser.Text = "";
        Intentos++;
        Session.Add("num_intentos", Convert.ToString(Intentos));
      }

      if (Intentos >= 3)
      {
        btLogin1.Enabled = false;
        Session.Add("num_intentos", Convert.ToString(Intentos));
      }

    }
    
    /// <summary>
    /// pnAviso is hidden on every request; a failed login in the click handler, which runs after
    /// Load, shows it again. A missing key on postback counts as 0. The first load writes the count
    /// back, so num_intentos exists from then on.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      pnAviso.Visible = false;

      if (IsPostBack)
      {
        if(Session["num_intentos"] != null)
        {
          Intentos = Convert.ToInt32(Session["num_intentos"].ToString());
        }else{
          Intentos = 0;
        }
      }
      else
      {
        Intentos = (Session["num_intentos"] != null) ? Convert.ToInt32(Session["num_intentos"].ToString()) : 0;
        Session.Add("num_intentos", Convert.ToString(Intentos));
      }
      
    }
    #region Web Form Designer generated code
    protected override void OnInit(EventArgs e)
    {
      // Handlers are attached before base.OnInit so they are in place for Load and the postback
      // events.
      InitializeComponent();
      base.OnInit(e);
    }
    #endregion
    #endregion
  }
}
