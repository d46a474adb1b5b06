/*
 * Edit-article page. It reads the article id from the query string and puts the shared
 * ControlArticle into edit mode for that article.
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
    using NorleRio.Controls;

    public partial class WebForm4 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request.QueryString["id"];

            // Without an id, the control is neither initialised nor loaded.
            if (id != null)
            {
                this.controlArticleEdit.init(720, 500, TypeManagemant.Edit);
                // init runs first. The id must be in the hyphenated 8-4-4-4-12 hex form, or
                // ParseExact throws FormatException.
                this.controlArticleEdit.editArticle(Guid.ParseExact(id, "D"));
            }
        }
    }
}
