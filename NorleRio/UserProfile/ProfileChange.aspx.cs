/*
 * Page whose Load handler is empty, so it renders only its markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace NorleRio {
    public partial class WebForm10 : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
