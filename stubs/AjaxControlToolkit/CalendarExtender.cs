// Stand-in for AjaxControlToolkit's CalendarExtender (the toolkit is not served by any registry here).
// No pop-up calendar: it only writes SelectedDate, in Format, into its empty target TextBox.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format { get; set; }

        public DateTime? SelectedDate { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            TextBox target = NamingContainer.FindControl(TargetControlID) as TextBox;
            if (SelectedDate.HasValue && target != null && target.Text == string.Empty)
                target.Text = SelectedDate.Value.ToString(Format ?? "d");
        }
    }
}
