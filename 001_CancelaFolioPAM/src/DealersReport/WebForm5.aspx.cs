/*
 * Shows a report filter for dealers: clicking the first report link loads every client from the
 * database into the dealer drop-down, adds a placeholder entry, and reveals the filter panel and
 * report button. Only that link and page load are wired to handlers. The connection string is
 * assembled from the UsuarioBD, ServidorBD and PasswordBD application settings, with a fixed
 * catalog.
 */
namespace DealersReport
{
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
	
	[Borland.Delphi.TUnitName("DealersReport")]
	public class TWebForm5 : System.Web.UI.Page
	{
		/// <summary>
		/// Evaluated once, when the type is first initialized, so every later use in this process
		/// sees the same string.
		/// </summary>
		public static readonly string CNXBEXT = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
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
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TBVIN;
		protected System.Web.UI.WebControls.TextBox TBFO;
		protected System.Web.UI.WebControls.DropDownList cmb_Dealer;
		protected System.Web.UI.WebControls.DropDownList cmb_Border;
		protected System.Web.UI.WebControls.Panel Pa_Filtro;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.Image Im_Rep1;
		protected System.Web.UI.WebControls.LinkButton ln_Rep1;
		protected System.Web.UI.WebControls.Image Im_Rep2;
		protected System.Web.UI.WebControls.LinkButton ln_Rep2;
		protected System.Web.UI.WebControls.Image Im_Rep3;
		protected System.Web.UI.WebControls.LinkButton ln_Rep3;
		protected System.Web.UI.WebControls.LinkButton logout;
		
        /// <summary>
        /// Fills the dealer combo before the panel is shown, then makes the panel and button
        /// visible. The button caption is copied from ln_Rep2, not ln_Rep1.
        /// </summary>
        private void ln_Rep1_Click(object sender, System.EventArgs e)
        {
            LlenaComboCliente();
            this.Pa_Filtro.Visible = true;
            this.Bt_Reporte.Visible = true;
            this.Bt_Reporte.Text = this.ln_Rep2.Text;
        }
		
		private void Page_Load(System.Object sender, System.EventArgs e)
		{
		}
		
		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ln_Rep1.Click += new System.EventHandler(this.ln_Rep1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		internal void LlenaComboCliente()
		{
            DataSet DR;
			SqlConnection Cx;
			SqlDataAdapter DA;
			DataTable DT;
			// The UNION adds a placeholder row with value -1 and also drops duplicate client rows.
			// Ordering by the second column (the name) places ' No Selection' ahead of names that
			// begin with a letter or digit, because of its leading space.
			string Sentencia = "SELECT p.NumeroCliente, p.RazonSocial FROM Cliente p  Union Select -1,' No Selection' Order by 2";
			Cx = new SqlConnection(TWebForm5.CNXBEXT);
			DA = new SqlDataAdapter(Sentencia, Cx);
			DR = new DataSet();
			// Fill opens and closes the connection itself, so no explicit Open or Close is needed
			// here.
			DA.Fill(DR, "Bext");
			DT = DR.Tables["Bext"];
			this.cmb_Dealer.DataTextField = "RazonSocial";
			this.cmb_Dealer.DataValueField = "NumeroCliente";
			this.cmb_Dealer.DataSource = DT.DefaultView;
			// Binds the whole page, not just cmb_Dealer, so every data-bound control on the form
			// is rebound as well.
			this.DataBind();
		}
	}
}
