/*
 * Code-behind for an ASP.NET page holding text boxes, link buttons and a label. It hooks a load
 * handler at initialization that does nothing, and no click handler is attached, so pressing a
 * link only posts the page back.
 */
namespace DetalleBike2
{
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class TWebForm4 : System.Web.UI.Page
	{
		/// <summary>
		/// Each protected field is filled by the page only when its markup declares a control with
		/// this exact ID and type; otherwise it stays null.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton login;
		protected System.Web.UI.WebControls.TextBox Ed_Login;
		protected System.Web.UI.WebControls.LinkButton ln_Pass;
		protected System.Web.UI.WebControls.TextBox Ed_Pass;
		protected System.Web.UI.WebControls.LinkButton ln_Go;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton ln_Consulta;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.Label Label1;

		public TWebForm4()
		{
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
	}
}
