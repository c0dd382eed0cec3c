using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GetLastError.Units;

using TMSWebControlsWeb;
namespace GetLastError {
    public class TWebForm7 : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;

        /// 
        ///		Designer support - do not modify
        ///		the contents of this method with the code editor
        ///		
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Empty handler, so the page shows only what its markup and other code put in Label11,
        /// Panel1 and Panel2.
        /// </summary>
        private void Page_Load(System.Object sender, System.EventArgs e) {
        }

        /// <summary>
        /// InitializeComponent must run before base.OnInit, because base.OnInit leads on to the
        /// Load event and Page_Load would not be attached in time.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {
            //
            // Required for Designer support
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
    }

}
