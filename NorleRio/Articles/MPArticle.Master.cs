/*
 * Master page for article pages; its Load handler is empty, so it adds only markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace NorleRio.Articles {
    public partial class MPArticles : System.Web.UI.MasterPage {
        protected void Page_Load(object sender, EventArgs e) {

        }
    }
}
