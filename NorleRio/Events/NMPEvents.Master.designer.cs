namespace NorleRio.Events
{
    public partial class NMPEvents
    {
        protected global::System.Web.UI.WebControls.Label LabelNameCard;
    }
}
