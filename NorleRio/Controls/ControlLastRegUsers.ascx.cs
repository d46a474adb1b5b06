/*
 * User control whose getAvatarPath, called from binding expressions while its ListView binds,
 * builds each user's avatar path or falls back to the shared default image.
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
    public class ControlLastRegUsers : System.Web.UI.UserControl
    {
        protected SqlDataSource SqlDataSource1;
        protected ListView ListView1;

        private static string defaultAvatarPath = "~\\images\\avatars\\";
        private static string defaultAvatarImagePath = "~\\images\\default_avatar.png";

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Worked example: UserName jan and Avatar a.png give ~\images\avatars\jan\a.png. An empty
        /// or null Avatar replaces the whole path with ~\images\default_avatar.png, whatever the
        /// user name is.
        /// </summary>
        protected string getAvatarPath()
        {
            string path = defaultAvatarPath;
            if (this.Eval("UserName") != System.DBNull.Value && this.Eval("UserName").ToString() != string.Empty)
            {
                path += this.Eval("UserName");
            }

            if (this.Eval("Avatar") != System.DBNull.Value && this.Eval("Avatar").ToString() != string.Empty)
            {
                path += "\\" + this.Eval("Avatar");
            }
            else
            {
                path = defaultAvatarImagePath;
            }

            return path;
        }
    }
}
