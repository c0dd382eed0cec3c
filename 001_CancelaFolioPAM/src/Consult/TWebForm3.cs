/*
 * Declares a page whose designer fields mirror controls in its markup. Its only behavior is
 * attaching an empty Page_Load handler during Init. Its static constructor makes the Consult unit
 * type's class constructor run before the page is first used. The nested helper class keeps a
 * static instance of itself, records this page's type handle and can create new page instances.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web.UI;
using System.Web.UI.WebControls;
using Borland.Delphi.Design;
using Borland.Delphi;
using Borland.Vcl.Design.ClassDesigner;
using Borland.Vcl;
using System.Data.SqlClient;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
namespace Consult
{
	[Borland.Delphi.TUnitName("Consult")]
	public class TWebForm3 : Page
	{

		// Sección de campos administrados por el Diseñador

        protected LinkButton login;
        protected TextBox Ed_Login;
        protected LinkButton ln_Pass;
        protected TextBox Ed_Pass;
        protected LinkButton ln_Go;
        protected LinkButton LinkButton1;
        protected LinkButton ln_Consulta;
        protected LinkButton LinkButton2;
        protected LinkButton LinkButton3;
        protected LinkButton LinkButton4;
        protected Button Bt_Reporte;
        protected Image Im_Rep1;
        protected LinkButton ln_Rep1;
        protected Image Im_Rep2;
        protected LinkButton ln_Rep2;
        protected Image Im_Rep3;
        protected LinkButton ln_Rep3;
        protected Image Im_Rep4;
        protected LinkButton ln_Rep4;
        protected LinkButton logout;
        protected DropDownList cmbproducto;
        protected DropDownList DropDownList1;
        protected DropDownList DropDownList2;
        protected Panel Pa_Filtro;
        protected Panel Panel1;
        protected Panel Panel2;
        protected Panel Panel3;
        protected DropDownList DropDownList3;

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		protected override void OnInit(System.EventArgs e)
		{
			// Attaches the Load handler while Init runs, so it is in place before the Load stage
			// of the same request; base.OnInit then raises the Init event.
			this.InitializeComponent();
			base.OnInit(e);
		}

		// Funciones de unidad miembro
		static TWebForm3()
		{
			// Runs the Consult unit type's class constructor once, before any member of this page
			// type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consult.Units.Consult).TypeHandle);
		}

		public TWebForm3()
		{
		}

		// Sección de declaración de clases internas
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class cm : Borland.Delphi.b
		{

			/// <summary>
			/// Static instance of the helper, created when the helper type is initialized.
			/// </summary>
			public static Consult.TWebForm3.cm ms = new Consult.TWebForm3.cm();

			public cm()
			{
				// Stores the page's type handle in the inherited field, which ties this helper to
				// this page type.
				this.FInstanceTypeHandle = typeof(Consult.TWebForm3).TypeHandle;
			}
			static cm()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consult.TWebForm3).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				// Returns a fresh page object on each call, typed as object.
				object Result = new Consult.TWebForm3();
				return Result;
			}
		}

	}
}
