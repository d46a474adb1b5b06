/*
 * User control with a ListView over a SqlDataSource. getLogoPath builds each item's logo URL from
 * the bound CTName and Logo columns.
 */
namespace NorleRio.Controls
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class ControlLastRegUser : System.Web.UI.UserControl
    {
        private static string defaultLogoPath = "~\\images\\logos\\";
        private static string defaultLogoImagePath = "~\\images\\default_logo.png";

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses Eval, so it only works while an item is being data-bound. Example: CTName "Alfa"
        /// and Logo "a.png" give "~\images\logos\Alfa\a.png". A null or empty Logo gives the
        /// default image whatever CTName holds.
        /// </summary>
        protected string getLogoPath()
        {
            string logoPath = defaultLogoPath;

            if (this.Eval("CTName") != System.DBNull.Value && this.Eval("CTName").ToString() != string.Empty)
            {
                logoPath += this.Eval("CTName");
            }

            if (this.Eval("Logo") != System.DBNull.Value && this.Eval("Logo").ToString() != string.Empty)
            {
                logoPath += "\\" + this.Eval("Logo").ToString();
            }
            else
            {
                logoPath = defaultLogoImagePath;
            }

            return logoPath;
        }
    }
}
