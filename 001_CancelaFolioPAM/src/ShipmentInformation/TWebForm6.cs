/*
 * Lets a user pick a vehicle serial whose ASNDetalle row has BikeStatus 3, then record its
 * shipped-from-border and received-by-dealer statuses, comments and received date. Page_Load
 * checks the session, and LlenaComboVIN fills cmbVIN and preloads the first serial's row. Choosing
 * another serial reloads the form through cmbVIN_SelectedIndexChanged. Boxes that already hold a
 * stored value come back disabled, so only blank ones can be typed into. Bt_Reporte_Click writes
 * the texts back and, when a received date is given, sets BikeStatus to 4, which drops the serial
 * from the next list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using Borland.Vcl.Units;

namespace ShipmentInformation
{
  public class TWebForm6 : System.Web.UI.Page
  {
    /// <summary>
    /// Built once, when the type is first used, from the UsuarioBD, ServidorBD and PasswordBD
    /// appSettings keys. Every query on the page opens its own SqlConnection with it.
    /// </summary>
    public static readonly String CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
    
    protected LinkButton  ln_Consulta;
	  protected LinkButton  LinkButton2;
	  protected LinkButton  lnStatus;
	  protected LinkButton  lnReporting;
	  protected LinkButton  lnDealers;
	  protected LinkButton  lnShipment;
	  protected Label  Label1;
	  protected TextBox  TBVIN;
	  protected TextBox  tbStatus;
	  protected DropDownList  cmb_Dealer;
	  protected DropDownList  cmb_Border;
	  protected Panel  Pa_Filtro;
	  protected Button  Bt_Reporte;
	  protected LinkButton  logout;
	  protected Label  Label2;
	  protected DropDownList  cmbVIN;
	  protected TextBox  tbStatusReceived;
	  protected Panel  Panel1;
    /// <summary>
    /// None of the resets in this class clear it. It changes only when a stored
    /// DateReceivedByDealer is loaded or the user picks a date.
    /// </summary>
    protected TMSWebControls.DatePicker dpDateReceived;
	  protected TextBox  tbStatusShipped;
	  protected Label  lblUser1;
	  protected Label  lblUser;
	  protected Panel  Panel2;
	  protected Panel  Panel3;
	  protected Panel  Panel4;
	  protected Panel  Panel5;
	  protected Panel  Panel6;
	  protected Panel  Panel7;
	  protected Panel  Panel8;
	  protected Panel  Panel9;
	  protected TextBox  tbCommentsShipped;
	  protected Panel  Panel10;
	  protected Panel  Panel11;
	  protected Panel  Panel12;
	  protected Panel  Panel13;
	  protected Panel  Panel14;
	  protected Panel  Panel15;
	  protected TextBox  tbCommentsReceived;
	  protected Panel  Panel16;
	  protected Button  btAditionalCapture;
	  protected LinkButton  lnAdmon;
	  protected LinkButton  lnSwap;

    #region Web Form Designer generated code
    /// <summary>
    /// Wires each control event, including the page Load, to its handler. OnInit calls this before
    /// base.OnInit, so the handlers are attached before those events are raised.
    /// </summary>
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
      this.cmbVIN.Load += new System.EventHandler(this.cmbVIN_Load);
      this.cmbVIN.DataBinding += new System.EventHandler(this.cmbVIN_DataBinding);
      this.cmbVIN.SelectedIndexChanged += new System.EventHandler(this.cmbVIN_SelectedIndexChanged);
      this.cmbVIN.PreRender += new System.EventHandler(this.cmbVIN_PreRender);
      this.cmbVIN.Disposed += new System.EventHandler(this.cmbVIN_Disposed);
      this.Bt_Reporte.Click += new System.EventHandler(this.Bt_Reporte_Click);
      this.btAditionalCapture.Click += new System.EventHandler(this.btAditionalCapture_Click);
      this.logout.Click += new System.EventHandler(this.logout_Click);
      this.Load += new System.EventHandler(this.Page_Load);

    }
    #endregion

    /// <summary>
    /// Saves the four text boxes and the picker date against the selected serial, then resets the
    /// form and rebuilds the list.
    /// </summary>
    private void Bt_Reporte_Click(object sender, EventArgs e)
    {     
     string DtDateReceived;
     string dispCnn;
     string SQL;
     // llamada a llenar datos         
     string TxtShipped = tbStatusShipped.Text;
     string TxtComShipped;
     string TxtStatusReceived = tbStatusReceived.Text;
     TxtComShipped = tbCommentsShipped.Text;
     string TxtComReceived = tbCommentsReceived.Text;
     
         // The month abbreviation follows the current culture. The checks below rewrite the four
         // Spanish abbreviations that differ from English and keep everything after the first four
         // characters, so "Ene dd yyyy" becomes "Jan dd yyyy".
         DtDateReceived = dpDateReceived.Date.ToString("MMM dd yyyy");
    
        if (DtDateReceived.Substring(0, 3) == "Ene")
        {
          DtDateReceived = "Jan " + DtDateReceived.Substring(4);
        }

        if (DtDateReceived.Substring(0, 3) == "Abr")
        {
          DtDateReceived = "Apr " + DtDateReceived.Substring(4);
        }

        if (DtDateReceived.Substring(0, 3) == "Ago")
        {
          DtDateReceived = "Aug " + DtDateReceived.Substring(4);
        }

        if (DtDateReceived.Substring(0, 3) == "Dic")
        {
         DtDateReceived = "Dec " + DtDateReceived.Substring(4);
        }


     dispCnn = CNXBEXT;

     // A picker date equal to DateTime.MinValue formats as "Jan 01 0001". In that case only the
     // four texts are updated, and BikeStatus and DateReceivedByDealer stay as they were.
     if (DtDateReceived == "Jan 01 0001")
     {
       SQL = "UPDATE " + "ASNDetalle" + " SET  StatusShippedFromMexicanBorder = @Shipped, StatusReceivedByDealer = @Received, CommentsShippedFromMexicanBorder = @ComShipped, CommentsReceivedByDealer = @ComReceived WHERE Serie = @Serie";
     }
     else
     {
       // With a real date the row moves to BikeStatus 4. LlenaComboVIN lists only status 3, so
       // after the reload below this serial no longer appears.
       SQL = "UPDATE " + "ASNDetalle" + " SET BikeStatus = '4', StatusShippedFromMexicanBorder = @Shipped, StatusReceivedByDealer = @Received, CommentsShippedFromMexicanBorder = @ComShipped, CommentsReceivedByDealer = @ComReceived, DateReceivedByDealer = @DateReceived WHERE Serie = @Serie";
     }
     SqlConnection cnn = new SqlConnection(dispCnn);
     SqlCommand cmd = new SqlCommand(SQL, cnn);
     cmd.Parameters.AddWithValue("@Shipped", TxtShipped);
     cmd.Parameters.AddWithValue("@Received", TxtStatusReceived);
     cmd.Parameters.AddWithValue("@ComShipped", TxtComShipped);
     cmd.Parameters.AddWithValue("@ComReceived", TxtComReceived);
     // Passed as the English month text built above, not as a DateTime value.
     cmd.Parameters.AddWithValue("@DateReceived", DtDateReceived);
     cmd.Parameters.AddWithValue("@Serie", cmbVIN.SelectedValue);
     cnn.Open();
    
     // The finally block closes the connection even when the update throws. The exception still
     // propagates and skips the form reset below.
     try {
       cmd.ExecuteNonQuery();
    } 
     finally {
     cnn.Close();
     }

     tbStatusShipped.Text  = "";
     tbStatusReceived.Text  = "";
     tbCommentsShipped.Text  = "";
     tbCommentsReceived.Text  = "";
     tbStatusShipped.Enabled = false;
     tbStatusReceived.Enabled = false;
     tbCommentsShipped.Enabled = false;
     tbCommentsReceived.Enabled = false;
     // Rebuilds the list and loads its first serial, which refills the boxes and sets their
     // enabled state from that serial's stored values.
     LlenaComboVIN();
   }

    /// <summary>
    /// Reloads the chosen serial's ASNDetalle row into the form.
    /// </summary>
    private void cmbVIN_SelectedIndexChanged(Object sender, EventArgs e)
    {
        SqlDataReader sqldr;
        SqlCommand cmd;
        SqlConnection cnn;
        string dispCnn;
        string SQL;

        dispCnn = CNXBEXT;
        SQL = "SELECT * FROM asndetalle WHERE serie = @Serie";
        cnn = new SqlConnection(dispCnn);
        cmd = new SqlCommand(SQL, cnn);
        cmd.Parameters.AddWithValue("@Serie", cmbVIN.SelectedValue);
        cnn.Open();
 
        // All four boxes start enabled and empty, so values from the previous serial neither
        // linger nor stay locked.
        tbStatusShipped.Text = "";
        tbStatusShipped.Enabled = true;
        tbStatusReceived.Enabled = true;
        tbStatusReceived.Text = "";
        tbCommentsShipped.Enabled = true;
        tbCommentsShipped.Text = "";
        tbCommentsReceived.Enabled = true;
        tbCommentsReceived.Text = "";
        try
        {
          sqldr = cmd.ExecuteReader();
          // The result of Read is not used; HasRows decides whether any column is copied. An
          // unknown serial therefore leaves the boxes empty and editable.
          sqldr.Read();
          if (sqldr.HasRows)
          {
            // A DBNull column converts to an empty string, so null and empty both count as not yet
            // recorded. A recorded value is shown and the box is locked.
            if ( sqldr["StatusShippedFromMexicanBorder"].ToString() != "")
            {
             tbStatusShipped.Enabled = false;
               tbStatusShipped.Text = sqldr["StatusShippedFromMexicanBorder"].ToString();
             }
             if ( sqldr["StatusReceivedByDealer"].ToString() != "")
             {
               tbStatusReceived.Enabled = false;
               tbStatusReceived.Text = sqldr["StatusReceivedByDealer"].ToString();
             }
             if ( sqldr["CommentsReceivedByDealer"].ToString() != "")
             {
               tbCommentsReceived.Enabled = false;
               tbCommentsReceived.Text = sqldr["CommentsReceivedByDealer"].ToString();
             }
             if ( sqldr["CommentsShippedFromMexicanBorder"].ToString() != "")
             {
               tbCommentsShipped.Enabled = false;
               tbCommentsShipped.Text = sqldr["CommentsShippedFromMexicanBorder"].ToString();
             }
             // When the row has no date, the picker keeps its current value.
             if (sqldr["DateReceivedByDealer"].ToString() != "")
             {
               dpDateReceived.Date = SysUtils.StrToDateTime(sqldr["DateReceivedByDealer"].ToString());
             }
          }
        }
        finally
        {
          cnn.Close();
        }
    }

    /// <summary>
    /// Attached in InitializeComponent but has no body, so the event has no effect here.
    /// </summary>
    private void cmbVIN_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Runs when the page-wide DataBind in LlenaComboVIN reaches this list. It fills and locks only
    /// the two status boxes and the date. When it is reached from there, the box reset that follows
    /// DataBind overwrites its box changes.
    /// </summary>
    private void cmbVIN_DataBinding(object sender, EventArgs e)
    {
        SqlDataReader sqldr;
        SqlCommand cmd;
        SqlConnection cnn;
        string dispCnn;
        string SQL;

        dispCnn = CNXBEXT;
        SQL = "SELECT * FROM asndetalle WHERE serie = @Serie";
        cnn = new SqlConnection(dispCnn);
        cmd = new SqlCommand(SQL, cnn);
        cmd.Parameters.AddWithValue("@Serie", cmbVIN.SelectedValue);
        cnn.Open();

        try
        {
          sqldr = cmd.ExecuteReader();
          sqldr.Read();
          // The empty-value check skips the copy when no serial is selected at this point.
          if (sqldr.HasRows && cmbVIN.SelectedValue != "")
          {
            if (sqldr["StatusShippedFromMexicanBorder"].ToString() != "")
            {
              tbStatusShipped.Enabled = false;
              tbStatusShipped.Text = sqldr["StatusShippedFromMexicanBorder"].ToString();
            }
            if (sqldr["StatusReceivedByDealer"].ToString() != "")
            {
              tbStatusReceived.Enabled = false;
              tbStatusReceived.Text = sqldr["StatusReceivedByDealer"].ToString();
            }
            if (sqldr["DateReceivedByDealer"].ToString() != "")
            {
              dpDateReceived.Date = SysUtils.StrToDateTime(sqldr["DateReceivedByDealer"].ToString());
            }
          }
        }
        finally
        {
          cnn.Close();
        }
    }

    private void cmbVIN_Disposed(object sender, System.EventArgs e)
    {

    }

    private void cmbVIN_PreRender(object sender, System.EventArgs e)
    {

    }

    private void lnShipment_Click(object sender, EventArgs e)
    {    
       // Server.Transfer hands the request to the other page on the server, without a round trip
       // to the browser.
       Server.Transfer("WebForm1Motos.aspx");
    }

    private void ln_Consulta_Click(object sender, EventArgs e)
    {
       Server.Transfer("WebForm1Motos.aspx");
    }

    private void LinkButton2_Click(object sender, EventArgs e)
    {
       // Passing true explicitly keeps this page's Form and QueryString collections available to
       // the target page.
       Server.Transfer("WebForm1Motos.aspx", true);
    }            

    private void lnStatus_Click(object sender, EventArgs e)
    {        
      Server.Transfer("WebForm1Motos.aspx");
    }

    private void lnReporting_Click(object sender, EventArgs e)
    {
      Server.Transfer("WebForm1Motos.aspx");
    }
    
    private void lnDealers_Click(object sender, EventArgs e)
    {
      Server.Transfer("WebForm1Motos.aspx");
    }

    private void btAditionalCapture_Click(object sender, EventArgs e)
    {
      // Leads to the extra capture page. ValidaSesion shows this button only for specific user
      // names.
      Server.Transfer("CapturaTijuana.aspx");
    }
    
    /// <summary>
    /// Has no body, so clicking this link only causes a postback and runs Page_Load.
    /// </summary>
    private void lnAdmon_Click(object sender, EventArgs e)
    {
    }

    private void lnSwap_Click(object sender, EventArgs e)
    {
      Server.Transfer("WebForm1Motos.aspx");
    }

    private void logout_Click(object sender, EventArgs e)
    {
      Server.Transfer("Inicio4.aspx");
    }
            
    /// <summary>
    /// On the first request the session is checked and the list is filled. On postbacks the list is
    /// not refilled, and the session is checked again only when cve_usuario is missing.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
      // Poner aquí el código de usuario para inicializar la página
      if (!IsPostBack)
      {
        ValidaSesion();    
        // Not reached when ValidaSesion transfers away, because Server.Transfer ends the current
        // request.
        LlenaComboVIN();    
      }
      else if (Session["cve_usuario"] == null) ValidaSesion();
    }

    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: esta llamada es requerida por el Diseñador de Web Forms ASP.NET.
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    /// Fills cmbVIN with serials whose ASNDetalle row has BikeStatus 3 and a non-empty serial. It
    /// then loads the first listed serial's row into the form, the same way
    /// cmbVIN_SelectedIndexChanged does.
    /// </summary>
    internal void LlenaComboVIN()
    {
      SqlDataReader sqldr;
      SqlCommand cmd;
      SqlConnection cnn;
      string dispCnn;
      string SQL;
      DataSet PolizasDS;
      SqlConnection sqlCon;
      SqlDataAdapter Polizas;
      DataTable poldtb;
      string laQuery;
 
      laQuery = "SELECT esl.Serie  FROM existenciaserielote esl  INNER JOIN detallesalida ds  ON esl.Almacen = ds.Almacen  AND esl.Producto = ds.Producto  AND esl.Consecutivo = ds.Consecutivo  LEFT OUTER JOIN ASNDetalle ad  ON esl.producto = ad.producto  AND esl.Serie = ad.Serie  WHERE ad.BikeStatus = 3 AND esl.serie <> ''";
      sqlCon = new SqlConnection(CNXBEXT);
      Polizas = new SqlDataAdapter(laQuery, sqlCon);
      PolizasDS = new DataSet();
      // Fill opens and closes sqlCon itself, so no explicit Open is needed.
      Polizas.Fill(PolizasDS, "Bext");
      poldtb = PolizasDS.Tables["Bext"];
      cmbVIN.DataTextField = "Serie";
      cmbVIN.DataValueField = "Serie";
      cmbVIN.DataSource = poldtb.DefaultView;
      // Binds the whole page, which raises cmbVIN_DataBinding. Afterwards SelectedValue is the
      // first serial, or empty when the query returned no rows.
      DataBind();  
      dispCnn = CNXBEXT;
      // The serie <> '' condition means an empty SelectedValue matches no row. An empty list
      // therefore leaves all four boxes empty and enabled.
      SQL = "SELECT * FROM asndetalle WHERE serie <> '' AND serie = @Serie";
      cnn = new SqlConnection(dispCnn);
      cmd = new SqlCommand(SQL, cnn);
      cmd.Parameters.AddWithValue("@Serie", cmbVIN.SelectedValue);
      cnn.Open();
      tbStatusShipped.Text = "";
      tbStatusShipped.Enabled = true;
      tbStatusReceived.Enabled = true;
      tbStatusReceived.Text = "";
      tbCommentsShipped.Enabled = true;
      tbCommentsShipped.Text = "";
      tbCommentsReceived.Enabled = true;
      tbCommentsReceived.Text = "";
      try
      {
        sqldr = cmd.ExecuteReader();
        sqldr.Read();
        if (sqldr.HasRows && cmbVIN.SelectedValue != "")
        {
          if (sqldr["StatusShippedFromMexicanBorder"].ToString() != "")
          {
            tbStatusShipped.Enabled = false;
            tbStatusShipped.Text = sqldr["StatusShippedFromMexicanBorder"].ToString();
          }
          if (sqldr["StatusReceivedByDealer"].ToString() != "")
          {
            tbStatusReceived.Enabled = false;
            tbStatusReceived.Text = sqldr["StatusReceivedByDealer"].ToString();
          }
          if (sqldr["CommentsReceivedByDealer"].ToString() != "")
          {
            tbCommentsReceived.Enabled = false;
            tbCommentsReceived.Text = sqldr["CommentsReceivedByDealer"].ToString();
          }
          if (sqldr["CommentsShippedFromMexicanBorder"].ToString() != "")
          {
            tbCommentsShipped.Enabled = false;
            tbCommentsShipped.Text = sqldr["CommentsShippedFromMexicanBorder"].ToString();
          }
          if (sqldr["DateReceivedByDealer"].ToString() != "")
          {
            dpDateReceived.Date = SysUtils.StrToDateTime(sqldr["DateReceivedByDealer"].ToString());
          }
        }
      }
      finally
      {
        cnn.Close();
      }
    }

    /// <summary>
    /// Sends requests with no cve_usuario in session to WebForm1Motos.aspx. Otherwise it shows the
    /// user name and enables the menu links for the profile stored in perfil_usuario.
    /// </summary>
    internal void ValidaSesion()
    {
        if (Session["cve_usuario"] == null)
            Server.Transfer("WebForm1Motos.aspx");
        else
        {      
          int lPerfil = SysUtils.StrToIntDef(Session["cve_usuario"].ToString(), -1);
          lblUser.Visible = true;
          lblUser1.Visible = true;
          lblUser.Text = SysUtils.Trim(string.Format("{0}", Session["nombre_usuario"]));
          
          string Perfil;
          Perfil = Session["perfil_usuario"].ToString();
          // Each profile block sets all six menu links. A profile matching none of them leaves the
          // links as they were, and lnAdmon and lnSwap are not changed here.
          if (Perfil == "administrator")
          {
            ln_Consulta.Enabled = true;
            LinkButton2.Enabled = true;
            lnDealers.Enabled = true;
            lnStatus.Enabled = true;
            lnReporting.Enabled = true;
            lnShipment.Enabled =  true;
          }

          if (Perfil == "dealer" || Perfil == "dealerRequest")
          {
            ln_Consulta.Enabled = false;
            LinkButton2.Enabled = true;
            lnDealers.Enabled = true;
            lnStatus.Enabled = false;
            lnReporting.Enabled = false;                                  
            lnShipment.Enabled =  false;
          }

          if (Perfil == "hdm")
          {
             ln_Consulta.Enabled = true;
             LinkButton2.Enabled = false;
             lnDealers.Enabled = true;
             lnStatus.Enabled = false;
             lnReporting.Enabled = true;            
             lnShipment.Enabled =  false;
          }

          if (Perfil == "hdmc")
          {
             ln_Consulta.Enabled = true;
             LinkButton2.Enabled = true;
             lnDealers.Enabled = true;
             lnStatus.Enabled = true;
             lnReporting.Enabled = true;            
             lnShipment.Enabled =  false;
           }

          if (Perfil == "3pl")
          {
             ln_Consulta.Enabled = true;
             LinkButton2.Enabled = true;
             lnDealers.Enabled = true;
             lnStatus.Enabled = true;
             lnReporting.Enabled = true;                                  
             lnShipment.Enabled =  true;
          }

          if (Perfil == "asp")
          {
             ln_Consulta.Enabled = false;
             LinkButton2.Enabled = false;
             lnDealers.Enabled = false;
             lnStatus.Enabled = false;
             lnReporting.Enabled = false;
             lnShipment.Enabled =  false;
          }

          if (Perfil == "operator")
          {
             ln_Consulta.Enabled = false;
             LinkButton2.Enabled = false;
             lnDealers.Enabled = false;
             lnStatus.Enabled = false;
             lnReporting.Enabled = false;
             lnShipment.Enabled =  true;
          }
          // The extra capture button is made visible only for three specific user names. Nothing
          // here sets it back to hidden for anyone else.
          if (Session["nombre_usuario"].ToString() == "Laura Ortiz" || Session["nombre_usuario"].ToString() == "Pedro Salas" ||   Session["nombre_usuario"].ToString() == "Marta Ruiz")
          {
            btAditionalCapture.Visible = true;
          }
        }
    }
  }
}
