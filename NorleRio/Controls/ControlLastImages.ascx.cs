/*
 * User control that adds jQuery, the lightbox plugin script and its stylesheet to the hosting
 * page's head on every load. It also provides getImagePath for data-binding expressions, which
 * builds a photo path under ~\images\photos\ from the current item's UserName, PhotoId and type
 * values. getImagePath reads the item through Eval, so it works only while a data item is being
 * bound.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using BL;

namespace NorleRio.Controls
{
    public class ControlLastImages : System.Web.UI.UserControl
    {
        private const string photosPath = "~\\images\\photos\\";

        private SqlConnection conn;

        protected SqlDataSource SqlDataSource1;
        protected ListView ListView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            conn = new SqlConnection(Database.getConnectionString());
            string sql = "SELECT TOP 6 PhotoId, UserName, type FROM Photos JOIN aspnet_Users ON Photos.UserId = aspnet_Users.UserId WHERE Publish = 1 order by date desc";
            SqlCommand cmd = new SqlCommand(sql, conn);
            conn.Open();
            SqlDataReader reader = cmd.ExecuteReader();
            reader.Close();
            conn.Close();

            // Runs on every request, postbacks included, so the head elements are added each time
            // the control loads.
            ConnectJS();
        }

        /// <summary>
        /// The src and href values are relative, so they resolve against the URL of the page
        /// hosting the control, not the control's folder. Page.Header is null unless the page has a
        /// head element with runat=server, and in that case adding to it fails.
        /// </summary>
        private void ConnectJS()
        { 
            HtmlGenericControl jQueryControl = new HtmlGenericControl();
            jQueryControl.TagName = "script";
            jQueryControl.Attributes.Add("type", "text/javascript");
            jQueryControl.Attributes.Add("src", "../js/jquery.js");

            HtmlGenericControl jQueryLightboxControl = new HtmlGenericControl();
            jQueryLightboxControl.TagName = "script";
            jQueryLightboxControl.Attributes.Add("type", "text/javascript");
            jQueryLightboxControl.Attributes.Add("src", "../js/gallery/jquery.lightbox-0.5.js");

            HtmlGenericControl jQueryLightboxStyleControl = new HtmlGenericControl();
            jQueryLightboxStyleControl.TagName = "link";
            jQueryLightboxStyleControl.Attributes.Add("rel","stylesheet");
            jQueryLightboxStyleControl.Attributes.Add("type", "text/css");
            jQueryLightboxStyleControl.Attributes.Add("href", "../App_Themes/Default/jquery.lightbox-0.5");
            jQueryLightboxStyleControl.Attributes.Add("media", "screen");          

            // The elements are appended in this order so that jQuery is loaded before the lightbox
            // plugin that builds on it.
            this.Page.Header.Controls.Add(jQueryControl);
            this.Page.Header.Controls.Add(jQueryLightboxControl);
            this.Page.Header.Controls.Add(jQueryLightboxStyleControl);
        }

        /// <summary>
        /// Worked example: UserName jan, PhotoId 5 and type jpg give ~\images\photos\jan\5.jpg.
        /// Each part is appended only when its check passes.
        /// </summary>
        protected string getImagePath()
        {
            string path = photosPath;
            if (this.Eval("UserName") != System.DBNull.Value && this.Eval("UserName").ToString() != string.Empty)
            {
                path += this.Eval("UserName");
            }
            // This checks PhotoId for DBNull but checks type for emptiness, so both values must be
            // present before the file part is added.
            if (this.Eval("PhotoId") != System.DBNull.Value && this.Eval("type").ToString() != string.Empty)
            {
                path += "\\" + this.Eval("PhotoId") + "." + this.Eval("type");
            }

            return path;
        }
    }
}
