/*
 * Shows a data grid of serialized stock units and runs a stored procedure for a row when one of
 * that row's grid commands fires. On each load the page reads its database settings from app
 * settings, runs one joined query and binds the result to the grid. The grid's item command
 * handler reads two cell texts from the chosen row, opens its own connection to the same database
 * and runs the procedure with those values. The two paths share only the connection settings.
 */
namespace SubmitOrder
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using System.Data.SqlClient;

	public class TWebForm4 : System.Web.UI.Page
	{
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
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.LinkButton LinkButton7;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.LinkButton LinkButton8;
		protected System.Web.UI.WebControls.LinkButton LinkButton9;
		protected System.Web.UI.WebControls.LinkButton LinkButton10;
		protected System.Web.UI.WebControls.LinkButton LinkButton11;
		protected System.Web.UI.WebControls.LinkButton LinkButton12;
		protected System.Web.UI.WebControls.LinkButton LinkButton13;
		protected System.Web.UI.WebControls.LinkButton LinkButton14;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.LinkButton LinkButton15;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Grid of available units, filled by LlenaGridMotosDisponibles; its ItemCommand event
		/// drives the stored procedure call.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid DGMotosDisponibles;

		public TWebForm4()
		{
		}

		private void InitializeComponent()
		{
			DGMotosDisponibles.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(DGMotosDisponibles_ItemCommand);
			this.Load += new System.EventHandler(Page_Load);
		}

		protected override void OnInit(System.EventArgs e)
		{
			// Handlers are attached before base.OnInit runs, so Page_Load is registered before the
			// Load event fires.
			InitializeComponent();
			base.OnInit(e);
		}

		private void DGMotosDisponibles_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string Serie;
			string Mensaje;
			string Fo;
			SqlConnection Conexion;
			SqlCommand Comando;
			// Cells are read by position, so these indexes depend on the grid's column layout;
			// reordering the columns changes which values reach the procedure.
			Serie = e.Item.Cells[2].Text;
			Fo = e.Item.Cells[4].Text;
			// The user, server and password come from app settings, while the catalog is fixed;
			// LlenaGridMotosDisponibles builds the same string.
			Conexion = new SqlConnection("user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"]);
			Mensaje = String.Format("sp_WebHDSubePedidos '{0}', '{1}', '{2}'", Fo, Serie);
			Comando = new SqlCommand(Mensaje, Conexion);
			// Open sits outside the try, so if it throws there is no open connection for finally
			// to close.
			Conexion.Open();
			try
			{
				Comando.ExecuteNonQuery();
			}
			finally
			{
				Conexion.Close();
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, so the grid is queried and rebound each
			// time.
			LlenaGridMotosDisponibles();
		}

		internal void LlenaGridMotosDisponibles()
		{
			string strDisponibles;
			string strconexion;
			DataSet dsDisponibles;
			DataTable DisponiblesTable;
			strconexion = "user id=" + System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=Cydevex;password=" + System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
			// Only rows with a non-null wheel and a quantity above zero are returned. The aliases
			// (Family, Model, VIN, DateInWarehouse) become the result's column names.
			strDisponibles = "SELECT " + "f.descripcion Family, esl.ModelYear, p.descripcion Model, esl.Color, esl.Serie VIN, esl.Wheel, " + " esl.SecuritySystem, " + " esl.FO#, e.FEntrada DateInWarehouse " + " FROM existenciaserielote esl " + " INNER JOIN detalleentrada de ON esl.Almacen = de.Almacen AND esl.Producto = de.Producto AND esl.Consecutivo = de.Consecutivo " + " INNER JOIN Entrada e ON e.Almacen = de.Almacen AND e.AñoEPT = de.AñoEPT AND e.EntradaPT = de.EntradaPT " + " INNER JOIN ASNDetalle ad ON ad.producto = esl.producto AND ad.serie = esl.serie " + " INNER JOIN ASN a ON a.AñoASN = ad.AñoASN AND a.FolioASN = ad.FolioASN " + " INNER JOIN Producto p ON esl.producto = p.producto " + " INNER JOIN FamiliaPT f ON p.familiapt = f.familiapt " + " WHERE esl.wheel IS NOT NULL AND esl.cantidad > 0 ";
			SqlConnection cnnDisponibles = new SqlConnection(strconexion);
			cnnDisponibles.Open();
			try
			{
				SqlDataAdapter daDisponibles = new SqlDataAdapter(strDisponibles, cnnDisponibles);
				dsDisponibles = new DataSet();
				// The table is named Disponibles so the next line can fetch it by that name.
				daDisponibles.Fill(dsDisponibles, "Disponibles");
				DisponiblesTable = dsDisponibles.Tables["Disponibles"];
				DGMotosDisponibles.DataSource = DisponiblesTable.DefaultView;
				// Page-level DataBind binds every control on the page, the grid included.
				this.DataBind();
			}
			finally
			{
				// Closing in finally releases the connection even when Fill or binding throws.
				cnnDisponibles.Close();
			}
		}
	}
}
