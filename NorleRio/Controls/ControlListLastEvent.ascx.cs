/*
 * User control with two GridViews over SqlDataSources. GetDate formats date values for display.
 */
namespace NorleRio.Controls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class ControlListLastEvent : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Null and DBNull give an empty string. Otherwise the value is cast to DateTime and
        /// printed as day, month without leading zeros, and a four-digit year, separated by ". ".
        /// </summary>
        public static string GetDate(object Created)
        {
            if (Created != null && !DBNull.Value.Equals(Created))
                return string.Format("{0:d. M. yyyy}", (DateTime)Created);
            else return string.Empty;
        }
    }
}
