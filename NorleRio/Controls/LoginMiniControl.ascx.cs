/*
 * Code-behind for a small login control that declares a panel and a Login control from its markup;
 * Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace NorleRio.Controls
{
    public class LoginMiniControl : System.Web.UI.UserControl
    {
        protected Panel PanelMiniLogin;
        protected Login Login1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
