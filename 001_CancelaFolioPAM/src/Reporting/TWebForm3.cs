/*
 * Declares the page class for the Reporting namespace, which binds to its markup controls and has
 * an empty Load handler. The controls include login and password inputs, navigation link buttons,
 * a report button, and four report links, each paired with an image. This is the only one of these
 * page classes that also imports System.IO, though nothing here uses it. OnInit attaches
 * Page_Load. The nested TWebForm3Class keeps one static instance that creates pages. The static
 * constructors chain to Reporting.Units.Reporting so it is initialized first.
 */
namespace Reporting
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data.SqlClient;
	using System.IO;
	[Borland.Delphi.TUnitName("Reporting")]
	public class TWebForm3 : System.Web.UI.Page
	{
		#region 'Automatically converted fields'

		#endregion

		#region 'Converted From pas File'

		/// <summary>
		/// Each protected field is bound to the markup control with the same ID.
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
		protected System.Web.UI.WebControls.Button Bt_Reporte;
		/// <summary>
		/// The Im_Rep and ln_Rep fields come in pairs, one image and one link per report, numbered
		/// 1 to 4.
		/// </summary>
		protected System.Web.UI.WebControls.Image Im_Rep1;
		protected System.Web.UI.WebControls.LinkButton ln_Rep1;
		protected System.Web.UI.WebControls.Image Im_Rep2;
		protected System.Web.UI.WebControls.LinkButton ln_Rep2;
		protected System.Web.UI.WebControls.Image Im_Rep3;
		protected System.Web.UI.WebControls.LinkButton ln_Rep3;
		protected System.Web.UI.WebControls.Image Im_Rep4;
		protected System.Web.UI.WebControls.LinkButton ln_Rep4;
		protected System.Web.UI.WebControls.LinkButton logout;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Wires only Load. None of the report links has a Click handler attached here.
		/// </summary>
		private void  InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}
		
		
		#endregion
		
		#endregion
		
		/// <summary>
		/// This handler does nothing, so the report links and images render exactly as the markup
		/// defines them.
		/// </summary>
		private void  Page_Load(Object sender, EventArgs e)
		{
		}
		
		#region 'Web Form Designer generated code'
		/// <summary>
		/// Init happens before Load, so Page_Load is attached in time for every request.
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
			/// Assigned once by the static constructor below.
			/// </summary>
			public static TWebForm3.TWebForm3Class Instance;
			public TWebForm3Class():base()
			{
				// Saves TWebForm3's type handle in the inherited FInstanceTypeHandle field.
				FInstanceTypeHandle = typeof(TWebForm3).TypeHandle;
			}
			static TWebForm3Class()
			{
				Instance = new TWebForm3.TWebForm3Class();
				// The page's static constructor runs after Instance exists and then initializes
				// the Units type.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWebForm3).TypeHandle);
			}
			/// <summary>
			/// Returns a new Reporting.TWebForm3 on every call, typed as Object.
			/// </summary>
			public virtual System.Object __n44d8890f883820620ec58307()
			{
				Reporting.TWebForm3 Result = new Reporting.TWebForm3();
				return Result;
			}
		}
		#endregion
		
		static TWebForm3()
		{
			// Forces Reporting.Units.Reporting to finish its static initialization before this
			// page type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Reporting.Units.Reporting).TypeHandle);
		}
	}
}
