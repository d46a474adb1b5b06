/*
 * Page hosting a ControlAction user control. When the query string has an id parameter, Page_Load
 * switches the control to edit mode; otherwise it leaves the mode unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace NorleRio.Admin.Action
{
    public class WebForm4 : System.Web.UI.Page
    {
        protected NorleRio.Controls.ControlAction ControlAction;

        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];
            // Only the presence of id is checked, not its value, so even "?id=" with an empty
            // value counts.
            if (id != null)
            {
                ControlAction.SetTypeEvents(NorleRio.Controls.ControlAction.TypeEvents.Edit);
            }
        }
    }
}
