/*
 * Code-behind for a user control with user name and password fields and validators. Its load
 * handler is empty.
 */
namespace NorleRio.Controls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Data.SqlClient;
    using BL;

    public partial class WebUserControlLogin : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
