/*
 * Add-article page. On every load, including postbacks, it puts the shared ControlArticle into
 * TypeManagemant.Add mode with the same two numbers the edit page passes.
 */
namespace NorleRio.Admin.ArticleManagemant
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    using NorleRio.Controls;

    public partial class WebForm2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.controlArticleAdd.init(720, 500, TypeManagemant.Add);
        }
    }
}
