/*
 * Code-behind for an ASP.NET page that declares its panels, label and hyperlinks as fields and, at
 * init, wires an empty Load handler, so the page runs no logic of its own.
 */
namespace MainMenu
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MainMenu;

public class TWebForm1 : System.Web.UI.Page
{
    protected Panel pnLigas;
    protected Panel Panel1;
    protected Label Label1;
    protected HyperLink hlMotos;
    protected HyperLink hlPAM;
    protected Panel Panel2;
    protected HyperLink HyperLink1;
    protected Panel Panel3;
    #region Source Code
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    private void Page_Load(object sender, System.EventArgs e)
    {
    }
    #region Web Form Designer generated code
    protected override void OnInit(EventArgs e)
    {
      // Subscribing here, before base.OnInit, attaches Page_Load well before the Load event fires.
      InitializeComponent();
      base.OnInit(e);
    }
    #endregion
    #endregion
}
}
