namespace NorleRio.Admin.Action {
    public partial class WebForm2 {
        protected global::NorleRio.Controls.ControlAction ControlAction;
    }
}
