/*
 * Declares the page class for the Dealers namespace, which binds to its markup controls and has an
 * empty Load handler. The controls include login and password inputs, link buttons, two report
 * links with their images, four drop-down lists, and panels. The page fills nothing in code:
 * controls render with the values from the markup and view state. OnInit attaches Page_Load. The
 * nested TWebForm3Class holds a single static instance that can build new pages. The static
 * constructors chain to Dealers.Units.Dealers so that type is initialized first.
 */
namespace Dealers
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.SqlClient;
	[Borland.Delphi.TUnitName("Dealers")]
	public class TWebForm3 : System.Web.UI.Page
	{
		#region 'Automatically converted fields'

		#endregion

		#region 'Converted From pas File'

		/// <summary>
		/// Each protected field receives the control with the same ID from the markup. Field names
		/// and markup IDs must stay in step.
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
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.Image Im_Rep1;
		protected System.Web.UI.WebControls.LinkButton ln_Rep1;
		protected System.Web.UI.WebControls.Image Im_Rep2;
		protected System.Web.UI.WebControls.LinkButton ln_Rep2;
		protected System.Web.UI.WebControls.LinkButton logout;
		/// <summary>
		/// The drop-down lists are not filled here, so their items come only from the markup.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList cmbproducto;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Panel Pa_Filtro;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.LinkButton LinkButton7;
		protected System.Web.UI.WebControls.DropDownList DropDownList3;
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Attaches only the Load event. Buttons and lists post back without a handler in this
		/// class.
		/// </summary>
		private void  InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}
		
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// This handler does nothing, so no data is loaded on the first request or on postbacks.
		/// </summary>
		private void  Page_Load(Object sender, EventArgs e)
		{
		}
		
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Page_Load is attached during Init, before the page raises Load.
		/// </summary>
		protected override void  OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region "Methods moved from other file units"
		[System.CLSCompliantAttribute(false)]
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class TWebForm3Class : Borland.Delphi.b
		{
			/// <summary>
			/// Set once by the static constructor of this nested class and never reassigned here.
			/// </summary>
			public static TWebForm3.TWebForm3Class Instance;
			public TWebForm3Class():base()
			{
				// Records TWebForm3's type handle in the inherited FInstanceTypeHandle field.
				FInstanceTypeHandle = typeof(TWebForm3).TypeHandle;
			}
			static TWebForm3Class()
			{
				Instance = new TWebForm3.TWebForm3Class();
				// The order matters: Instance is assigned before the page's static constructor
				// runs, which in turn runs the Units type's constructor.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm3).TypeHandle);
			}
			/// <summary>
			/// Returns a new Dealers.TWebForm3 on every call, typed as Object.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307()
			{
				Dealers.TWebForm3 Result = new Dealers.TWebForm3();
				return Result;
			}
		}
		#endregion
		
		static TWebForm3()
		{
			// Forces Dealers.Units.Dealers to complete its static initialization before this page
			// type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Dealers.Units.Dealers).TypeHandle);
		}
	}
}
