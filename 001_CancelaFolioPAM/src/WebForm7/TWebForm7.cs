/*
 * An ASP.NET page that declares one grid control and does no work of its own when it loads. During
 * init it hooks its empty Page_Load handler to Load. The nested MetaClass keeps one shared
 * instance that records the page's type handle and can create new pages.
 */
namespace WebForm7
{

	[Borland.Delphi.TUnitName("WebForm7")]
	public class TWebForm7 : System.Web.UI.Page
	{
		protected global::TMSWebControls.AdvWebGrid GrPAMDeliveredToDealerG;
		
		#region Web Form Designer generated code
		private void InitializeComponent() {
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e) {
		}
		
		protected override void OnInit(System.EventArgs e) {
			
			// The Load handler is attached here, before base.OnInit, so it is in place when the
			// Load event is raised.
			InitializeComponent();
			base.OnInit(e);
		}
		
		static TWebForm7() {
			// Runs the static constructor of WebForm7.Units.WebForm7 before this page type is
			// first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebForm7.Units.WebForm7).TypeHandle);
		}
		
		public TWebForm7() {
		}
		
		[System.CLSCompliantAttribute(false)]
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class MetaClass : Borland.Delphi.b {
			public static global::WebForm7.TWebForm7.MetaClass Instance;
			public MetaClass() {
				this.FInstanceTypeHandle = typeof(global::WebForm7.TWebForm7).TypeHandle;
			}
			static MetaClass() {
				global::WebForm7.TWebForm7.MetaClass.Instance = new global::WebForm7.TWebForm7.MetaClass();
				// Sets Instance first, then runs the page's own static constructor.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WebForm7.TWebForm7).TypeHandle);
			}
			public virtual object CreateInstance() {
				// Builds each page through the public parameterless constructor.
				object e = new global::WebForm7.TWebForm7();
				return e;
			}
		}
	}
}
