/*
 * Code-behind for a master page that declares two hyperlinks and a content placeholder from its
 * markup; its Page_Load handler is empty, so it adds no behaviour.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace NorleRio.Admin.ArticleManagemant
{
    public class ArticleNMP : System.Web.UI.MasterPage
    {
        protected HyperLink HyperLinlListArticle;
        protected HyperLink HyperLinkAddArticle;
        protected ContentPlaceHolder ArticleMain;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
