/*
 * Declares the page class for the DealerSold namespace, which holds references to its markup
 * controls and has a Load handler with no body. These controls include login and password inputs,
 * link buttons, nine panels plus Pa_Filtro, and a date picker. OnInit calls InitializeComponent,
 * which attaches Page_Load. The nested TWebForm3Class keeps one static instance whose method
 * builds new page objects. Two static constructors make sure DealerSold.Units.DealerSold is
 * initialized before this page type is used.
 */
namespace DealerSold
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.SqlClient;
	[Borland.Delphi.TUnitName("DealerSold")]
	public class TWebForm3 : System.Web.UI.Page
	{
		#region 'Automatically converted fields'

		#endregion

		#region 'Converted From pas File'

		/// <summary>
		/// ASP.NET assigns each protected field the control from the markup that has the same ID,
		/// so renaming a field needs the same change in the markup.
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
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		protected System.Web.UI.WebControls.Panel Panel9;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Panel Panel5;
		protected System.Web.UI.WebControls.Panel Panel6;
		protected System.Web.UI.WebControls.Panel Panel7;
		protected System.Web.UI.WebControls.Panel Panel8;
		protected System.Web.UI.WebControls.Panel Pa_Filtro;
		protected System.Web.UI.WebControls.Panel Panel10;
		/// <summary>
		/// This is the only control here whose type comes from the TMSWebControls namespace and not
		/// from System.Web.UI.WebControls.
		/// </summary>
		protected TMSWebControls.DatePicker da_Ini;
		protected System.Web.UI.WebControls.Panel Panel11;
		protected System.Web.UI.WebControls.Panel Panel12;
		protected System.Web.UI.WebControls.Panel Panel13;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Only the Load event is wired. No button on this page has a Click handler attached in
		/// this class.
		/// </summary>
		private void  InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}
		
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// The body is empty, so every request renders the controls as set by the markup and view
		/// state.
		/// </summary>
		private void  Page_Load(Object sender, EventArgs e)
		{
		}
		
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Init runs before Load, so attaching Page_Load here means it is in place for every
		/// request, postbacks included.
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
			/// The static constructor below assigns this once. Reading it through the type triggers
			/// that constructor first.
			/// </summary>
			public static TWebForm3.TWebForm3Class Instance;
			public TWebForm3Class():base()
			{
				// Stores the page type's handle in FInstanceTypeHandle, a field inherited from the
				// base class.
				FInstanceTypeHandle = typeof(TWebForm3).TypeHandle;
			}
			static TWebForm3Class()
			{
				Instance = new TWebForm3.TWebForm3Class();
				// Runs TWebForm3's static constructor right after Instance is set. That
				// constructor then initializes the Units type.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm3).TypeHandle);
			}
			/// <summary>
			/// Each call creates a new DealerSold.TWebForm3 and returns it typed as Object, so
			/// callers must cast it.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307()
			{
				DealerSold.TWebForm3 Result = new DealerSold.TWebForm3();
				return Result;
			}
		}
		#endregion
		
		static TWebForm3()
		{
			// Runs the static constructor of DealerSold.Units.DealerSold if it has not run yet.
			// This happens before any static use of this page type completes.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DealerSold.Units.DealerSold).TypeHandle);
		}
	}
}
