/*
 * Web page that runs a query held in session state, shows the result in a DataGrid and sends the
 * user to a detail page for the row clicked. On every request Page_Load reads the connection
 * string, query text and title from Session, and GeneraReporte fills and binds the grid, then
 * records which cell holds the VIN. A grid item command stores that cell's text in Session under
 * Serie and transfers to DetalleBike.aspx.
 */
namespace WebForm2
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using TMSWebControls;
  using System.Data.Common;
  using System.Data.SqlClient;

  // WebForm2.TWebForm2
  [TUnitName("WebForm2")]
  public class TWebForm2 : Page
  {
    [ComVisibleAttribute(false)]
    [CLSCompliantAttribute(false)]
    public class MetaTWebForm2 : Borland.Delphi.b
    {
      public static TWebForm2.MetaTWebForm2 Instance;
      public MetaTWebForm2()
      {
        FInstanceTypeHandle = typeof(TWebForm2).TypeHandle;
      }
      static MetaTWebForm2()
      {
        Instance = new TWebForm2.MetaTWebForm2();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(TWebForm2).TypeHandle );
      }
      public virtual object CreateInstance()
      {
        object e;
        TWebForm2 e1;
        e1 = new TWebForm2(  );
        e = e1;
        return e;
      }
    }

    protected DataGrid DgResultado;
    protected LinkButton ln_Consulta;
    protected LinkButton LinkButton2;
    protected LinkButton LinkButton4;
    protected LinkButton LinkButton6;
    protected Label Label1;
    protected Button Button1;
    internal string[] ArColNam = new string[51];
    /// <summary>
    /// Grid cell index of the VIN column, recomputed by GeneraReporte on every load and read by
    /// DgResultado_ItemCommand.
    /// </summary>
    internal int pvColLink;
    /// <summary>
    /// Built once, when the type initializes, from the UsuarioBD, ServidorBD2 and PasswordBD app
    /// settings against the Cydevex catalog.
    /// </summary>
    public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD2"] + "\";persist security info=True;initial catalog=Cydevex;" + "password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
    public const string QRYPRUEBA = "sp_WebHDMotorcyclesReceived  1, 'Ene 1 2005' ,'Dic 31 2007'";
    public const string QRYINVEMTORY = "sp_WebHDMotorcyclesInInventory 1";
    private void InitializeComponent()
    {
      this.LinkButton2.Click += new EventHandler(this.LinkButton2_Click);
      this.DgResultado.ItemCommand += new DataGridCommandEventHandler(this.DgResultado_ItemCommand);
      this.DgResultado.SortCommand += new DataGridSortCommandEventHandler(this.DgResultado_SortCommand);
      this.Load += new EventHandler(this.Page_Load);
    }
    private void DgResultado_SortCommand( object source, DataGridSortCommandEventArgs e )
    {
    }
    private void DgResultado_ItemCommand( object source, DataGridCommandEventArgs e )
    {
      // On a postback this handler runs after Page_Load, so pvColLink has already been recomputed
      // for this request. Example: if VIN # is column 2 of the table, pvColLink is 3 and the text
      // of cell 3 is taken.
      string f = ((TableRow)e.Item).Cells[pvColLink].Text;
      this.Session.Add("Serie", f);
      // Passing true keeps the form and query string collections available to DetalleBike.aspx.
      Server.Transfer("DetalleBike.aspx", true);
    }
    private void LinkButton2_Click( object sender, EventArgs e )
    {
    }
    private void Page_Load( object sender, EventArgs e )
    {
      // Session keys Cx, Sentencia, Campolink and Titulo must be set before this page is
      // requested; if one is missing, ToString throws NullReferenceException. The grid is
      // requeried and rebound on postbacks too.
      GeneraReporte((string)this.Session["Cx"].ToString(),(string)this.Session["Sentencia"].ToString(),(string)this.Session["Campolink"].ToString());
      this.Label1.Text = this.Session["Titulo"].ToString();
    }
    protected override void OnInit( EventArgs e )
    {
      // Wiring the handlers before base.OnInit puts the Load subscription in place before the page
      // raises Load.
      InitializeComponent();
      base.OnInit(e);
    }
    internal void GeneraReporte( string AConexion, string AReporte, string Alink )
    {
      SqlConnection e = new SqlConnection(AConexion);
      DataSet f;
      DataTable n;
      SqlDataAdapter p = new SqlDataAdapter(AReporte,e);
      f = new DataSet();
      // Fill opens the connection itself when it is closed, so no explicit Open is needed; the
      // rows go into a table named Bext.
      p.Fill(f,"Bext");
      n = f.Tables["Bext"];
      this.DgResultado.Visible = true;
      this.DgResultado.DataSource = n.DefaultView;
      // Page-level DataBind binds every child control, including DgResultado.
      this.DataBind();
      // IndexOf returns -1 when there is no VIN # column, which makes pvColLink 0.
      pvColLink = n.Columns.IndexOf("VIN #") + 1;
      e.Close();
    }
    static TWebForm2()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(WebForm2.Units.WebForm2).TypeHandle );
    }

    #region Constructors
    public TWebForm2() { }
    #endregion Constructors
  }
}
