/*
 * Declares a page with an empty load handler and a nested metaclass that builds it. Static
 * constructors chain setup: the metaclass sets its singleton Instance, then runs the page's class
 * constructor, which runs the MainMenu2.Units.MainMenu2 one.
 */
namespace MainMenu2
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.SessionState;
	using System.Web.UI;
	using Borland.Delphi;
	
	#region Define Unit MainMenu2
	[Borland.Delphi.TUnitName("MainMenu2")]
	public partial class TWebForm7 : System.Web.UI.Page
	{
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(System.EventArgs e)
		{
			// Attaches Page_Load before base.OnInit so the handler is in place before Load fires.
			InitializeComponent();
			base.OnInit(e);
		}

		#region Initializer
        static TWebForm7()
        {
            // Makes sure the unit class is initialized before this page is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainMenu2.Units.MainMenu2).TypeHandle);
        }
		#endregion Initializer

		public TWebForm7()
		{
		}

		#region Initializer
	    [System.Runtime.InteropServices.ComVisible(false)]
	    [System.CLSCompliant(false)]
	    public class TWebForm7Meta : Borland.Delphi.b
	    {
	         public static MainMenu2.TWebForm7.TWebForm7Meta Instance;

	         public TWebForm7Meta()
	         {
		         FInstanceTypeHandle = typeof(MainMenu2.TWebForm7).TypeHandle;
	         }

	         static TWebForm7Meta()
	         {
		         Instance = new MainMenu2.TWebForm7.TWebForm7Meta();
		         // Runs after Instance is set, so Instance is already assigned when the page's
		         // class constructor runs.
		         System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainMenu2.TWebForm7).TypeHandle);
	         }

	         /// <summary>
	         /// Each call returns a new page built by the parameterless constructor.
	         /// </summary>
	         public virtual object CreateInstance()
	         {
	         	object result;
	            result = new TWebForm7();
	         	return result;
	         }
	    }
		#endregion Initializer
	}
	#endregion Define Unit MainMenu2
}
