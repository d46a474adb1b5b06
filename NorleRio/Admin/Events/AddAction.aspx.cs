/*
 * Switches the shared event control to Add mode during page Load, which runs before the control's
 * own Load reads that mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NorleRio.Controls;

namespace NorleRio.Admin.Action {
    public partial class WebForm2 : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            ControlAction.SetTypeEvents(ControlAction.TypeEvents.Add);
        }
    }
}
