/*
 * Home page whose list items get an avatar URL from getAvatarPath; Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BL;

namespace NorleRio
{
    public partial class WebForm8 : System.Web.UI.Page
    {
        #region Init Variables
        private static string defaultAvatarPath = "~\\images\\avatars\\";
        private static string defaultAvatarImagePath = "~\\images\\default_avatar.png";
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Vrati cestu k avatarovy na serveru.
        /// </summary>
        /// <returns>Retezec na relativni adresu.</returns>
        protected string getAvatarPath() {
            string pathAvatar = defaultAvatarPath;
            if (Eval("UserName") != DBNull.Value && Eval("UserName").ToString() != string.Empty)
                pathAvatar += Eval("UserName");
            if (Eval("Avatar") != DBNull.Value && Eval("Avatar").ToString() != string.Empty)
                pathAvatar = pathAvatar + "\\" + Eval("Avatar").ToString();
            else pathAvatar = defaultAvatarImagePath;
            return pathAvatar;
        }
    }
}
