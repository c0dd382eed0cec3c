/*
 * Lets a signed-in user pick a recent PAM delivery, send it back to the in-transit status and log
 * who did it. On first load, Page_Load calls ValidaSesion, which checks the session, shows the
 * user name and enables menu links by profile. It then calls LlenaComboInvoice to fill the folio
 * list from HDPAM. Choosing a folio splits it by fixed positions into the pedimento and dealer
 * labels. Bt_Reporte_Click reads those labels to run the cancel procedure and write a BitacoraPOD
 * row. The remaining link handlers only transfer to other pages.
 */
namespace CancelaFolioPAM

{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using CancelaFolioPAM;
  using System.Data.SqlClient;
  using System.Data;
  using System.Data.OleDb;
  
  public class TWebForm1 : System.Web.UI.Page
  {
    /// <summary>
    /// Loads folios, built as 'orderingdealer/pedimento'. Rows qualify when the ASPPAM invoice
    /// matches an ASN that has a detail line at pamstatus 6 and FReciboDealer is later than one day
    /// before the server's current time. DISTINCT drops the repeats that the detail join produces.
    /// </summary>
    internal void LlenaComboInvoice()
    {
      DataSet DsWellerio;
      SqlConnection ConnWellerio;
      SqlDataAdapter SdaWellerio;
      DataTable Wellerio;
      String ASQLDesc;
      // The UNION adds a row with folio '/' and empty keys. This gives the list a blank entry,
      // which sorts ahead of the real folios because its sort keys are empty strings.
      ASQLDesc = "SELECT DISTINCT asp.orderingdealer + '/' + asp.pedimento folio,    asp.pedimento  pedimento, asp.orderingdealer  " +
                " FROM ASPPAM asp  INNER JOIN ASN a  ON a.NumeroDocumento = asp.InvoiceNumber  INNER JOIN ASNDetalle ad  ON a.añoasn = ad.añoasn  " +
                " AND a.folioasn = ad.folioasn  AND asp.FReciboDealer > getdate()-1  AND ad.pamstatus = 6  UNION  " +
                " SELECT '/' folio, '' pedimento, '' orderingdealer  ORDER BY asp.orderingdealer, asp.pedimento ";
      ConnWellerio = new SqlConnection(TWebForm1.CNXBEXT);
      SdaWellerio = new SqlDataAdapter(ASQLDesc, ConnWellerio);
      DsWellerio = new DataSet();
      SdaWellerio.Fill(DsWellerio, "Wellerio");
      Wellerio = DsWellerio.Tables["Wellerio"];
      cmbInvoice.DataTextField = "folio";
      cmbInvoice.DataValueField = "folio";
      cmbInvoice.DataSource = Wellerio.DefaultView;
      // Page.DataBind binds every control on the page, cmbInvoice included. Both text and value
      // are the folio string, which cmbInvoice_SelectedIndexChanged later slices.
      DataBind();
    }
    
    /// <summary>
    /// Without cve_usuario in session, the request is handed to WebForm1.aspx. Server.Transfer ends
    /// the current request, so nothing after it runs. Otherwise the user name goes to lblUser and
    /// TBVIN, and the profile decides which menu links are enabled.
    /// </summary>
    internal void ValidaSesion()
    {
      
      if (Session["cve_usuario"] == null)
      {
        Server.Transfer("WebForm1.aspx");
      }
      else
      {
        lblUser.Visible = true;
        
        lblUser1.Visible = true;
        
        lblUser.Text = String.Format("{0}",Session["nombre_usuario"]).Trim();
        TBVIN.Text = String.Format("{0}",Session["nombre_usuario"]).Trim();
      
	      String st_User;
	      st_User = Session["perfil_usuario"].ToString();
	      
	      // Ordinal comparisons are case-sensitive, so 'Administrator' matches no branch. Profiles
	      // not listed here leave every link as the markup sets it, and no branch touches lnSwap.
	      if (string.CompareOrdinal(st_User, "administrator") == 0)
	      {
	        ln_Consulta.Enabled = true;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      // The profiles administrator, dealer, dealerRequest, hdm, hdmc and 3pl all end the same
	      // way: only ln_Consulta is enabled.
	      if ((string.CompareOrdinal(st_User, "dealer") == 0) || (string.CompareOrdinal(st_User, "dealerRequest") == 0))
	      {
	        ln_Consulta.Enabled = true;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      if (string.CompareOrdinal(st_User, "hdm") == 0)
	      {
	        ln_Consulta.Enabled = true;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      if (string.CompareOrdinal(st_User, "hdmc") == 0)
	      {
	        ln_Consulta.Enabled = true;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      if (string.CompareOrdinal(st_User, "3pl") == 0)
	      {
	        ln_Consulta.Enabled = true;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      // The asp profile disables every link handled here.
	      if (string.CompareOrdinal(st_User, "asp") == 0)
	      {
	        ln_Consulta.Enabled = false;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = false;
	        lnAdmon.Enabled = false;
	      }
	      
	      // The operator profile gets only lnShipment.
	      if (string.CompareOrdinal(st_User, "operator") == 0)
	      {
	        ln_Consulta.Enabled = false;
	        LinkButton2.Enabled = false;
	        lnDealers.Enabled = false;
	        lnStatus.Enabled = false;
	        lnReporting.Enabled = false;
	        lnShipment.Enabled = true;
	        lnAdmon.Enabled = false;
	      }
      }
    }
    
    /// <summary>
    /// A 1-based substring that clamps instead of throwing. Null, a start past the end or a
    /// non-positive count give an empty string; a start below 1 becomes 1; and the count is cut to
    /// what remains. Example: Copy("ABCDE", 2, 10) cuts Count to 5 - 2 + 1 = 4 and returns "BCDE".
    /// </summary>
    private static string Copy(string S, int Index, int Count)
    {
      if (S == null)
        return "";
      if (Index < 1)
        Index = 1;
      if ((Index > S.Length) || (Count <= 0))
        return "";
      if (Count > S.Length - Index + 1)
        Count = S.Length - Index + 1;
      return S.Substring(Index - 1, Count);
    }
    
    /// <summary>
    /// Built once, when the class is first used, from the UsuarioBD, ServidorBD and PasswordBD app
    /// settings, and pointed at the HDPAM catalog. Every query on this page uses it.
    /// </summary>
    public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
    protected LinkButton ln_Consulta;
    protected LinkButton LinkButton2;
    protected LinkButton lnStatus;
    protected LinkButton lnReporting;
    protected LinkButton lnDealers;
    protected LinkButton lnShipment;
    protected LinkButton lnAdmon;
    protected LinkButton lnSwap;
    protected Label lblUser1;
    protected Label lblUser;
    protected Button Bt_Reporte;
    protected Button btAditionalCapture;
    protected LinkButton logout;
    protected Panel Pa_Filtro;
    protected Panel Panel1;
    protected DropDownList cmbInvoice;
    protected TextBox TBVIN;
    protected Label lbPedimento;
    protected Label lbDealer;
    protected Label lbAviso;
    #region Source Code
    private void InitializeComponent()
    {
      this.ln_Consulta.Click += new System.EventHandler(this.ln_Consulta_Click);
      this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
      this.lnStatus.Click += new System.EventHandler(this.lnStatus_Click);
      this.lnReporting.Click += new System.EventHandler(this.lnReporting_Click);
      this.lnDealers.Click += new System.EventHandler(this.lnDealers_Click);
      this.lnShipment.Click += new System.EventHandler(this.lnShipment_Click);
      this.lnAdmon.Click += new System.EventHandler(this.lnAdmon_Click);
      this.lnSwap.Click += new System.EventHandler(this.lnSwap_Click);
      this.cmbInvoice.SelectedIndexChanged += new System.EventHandler(this.cmbInvoice_SelectedIndexChanged);
      this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
      this.logout.Click += new System.EventHandler(this.logout_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    /// <summary>
    /// Runs spCancelaEntregaPAM with the pedimento and dealer held in the labels, then logs a
    /// 'Borrado' event with the user name and server time. The two steps use separate connections
    /// and run in that order. If the procedure throws, the finally closes its connection and the
    /// exception leaves the handler before the log insert.
    /// </summary>
    private void Bt_Reporte_Click(object sender, System.EventArgs e)
    {
      String sSQL;
      SqlConnection ConnBinst;
      SqlCommand CmdBind;
      
      sSQL = "EXEC spCancelaEntregaPAM @Pedimento, @Dealer";
      ConnBinst = new SqlConnection(CNXBEXT);
      CmdBind = new SqlCommand(sSQL, ConnBinst);
      CmdBind.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
      CmdBind.Parameters.AddWithValue("@Dealer", lbDealer.Text);
      
      ConnBinst.Open();
      try
      {
        CmdBind.ExecuteNonQuery();
      }
      finally
      {
        ConnBinst.Close();
      }
      
      sSQL = "INSERT INTO BitacoraPOD (" +
            "Pedimento, Dealer, Evento, Nombre, FEvento) "+ 
            "VALUES(@Pedimento, @Dealer, 'Borrado', @Nombre, getdate())";
      
      ConnBinst = new SqlConnection(CNXBEXT);
      CmdBind = new SqlCommand(sSQL, ConnBinst);
      CmdBind.Parameters.AddWithValue("@Pedimento", lbPedimento.Text);
      CmdBind.Parameters.AddWithValue("@Dealer", lbDealer.Text);
      CmdBind.Parameters.AddWithValue("@Nombre", lblUser.Text);
      
      ConnBinst.Open();
      try
      {
        CmdBind.ExecuteNonQuery();
      }
      finally
      {
        ConnBinst.Close();
      }
      // The message shows the whole folio from the list, not the split label values.
      lbAviso.Text = "Order number "+ cmbInvoice.SelectedValue+ " has been returned to the " +
        "'"+ "PAM in Transit to Dealer " +"'"+ " status."; 
      lbAviso.Visible = true;
    }
    
    /// <summary>
    /// Slices the selected folio by fixed positions: the pedimento is up to 23 characters from
    /// position 7, and the dealer is the first 4 characters. For the blank '/' entry, position 7 is
    /// past the end, so lbPedimento becomes empty and lbDealer becomes '/'.
    /// </summary>
    private void cmbInvoice_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      lbPedimento.Text = Copy(cmbInvoice.SelectedValue,7,23);
      lbDealer.Text = Copy(cmbInvoice.SelectedValue,1,4);
      
    }
    
    /// <summary>
    /// Goes to Inicio4.aspx by server-side transfer, so the address shown in the browser does not
    /// change.
    /// </summary>
    private void logout_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("Inicio4.aspx");
      
    }
    /// <summary>
    /// Every menu link handler below transfers to WebForm1PAM.aspx with preserveForm true, so that
    /// page can still read the posted form and query string.
    /// </summary>
    private void ln_Consulta_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void LinkButton2_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnStatus_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnReporting_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnDealers_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnShipment_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnAdmon_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    private void lnSwap_Click(object sender, System.EventArgs e)
    {
      Server.Transfer("WebForm1PAM.aspx", true);
    }
    
    /// <summary>
    /// The session check and list fill run only on first load. On postback the list keeps its items
    /// from view state, and the session is rechecked only when cve_usuario is gone.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      if (! IsPostBack)
      {
        ValidaSesion();
        LlenaComboInvoice();
      }
      else if (Session["cve_usuario"] == null) ValidaSesion();
    }

    #region Web Form Designer generated code
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      // InitializeComponent runs before base.OnInit, so the Load and click handlers are attached
      // before the page raises those events.
      base.OnInit(e);
    }
	    #endregion
    #endregion
  }
}
