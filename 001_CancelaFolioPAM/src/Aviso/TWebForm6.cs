using System;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;

namespace Aviso
{
  public class TWebForm6 : System.Web.UI.Page
  {
    protected Label  Label1;
    protected Button Button1;

    #region Web Form Designer generated code
    private void InitializeComponent()
    {    
      this.Button1.Click += new System.EventHandler(this.Button1_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    private void Button1_Click(object sender, EventArgs e)
    {
      // Server.Transfer runs Reporteador.aspx within the same request, so the browser keeps this
      // page's URL and nothing after this call in the handler runs.
      Server.Transfer("Reporteador.aspx");
    }

    private void Page_Load(object sender, EventArgs e)
    {
      // Poner aquí el código de usuario para inicializar la página
    }

    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: esta llamada es requerida por el Diseñador de Web Forms ASP.NET.
      //
      InitializeComponent();
      base.OnInit(e);
    }
  }
}
