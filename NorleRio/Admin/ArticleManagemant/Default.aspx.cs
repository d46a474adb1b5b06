/*
 * Shows how many rows the Articles table holds. A connection built at Init is opened in Load for
 * one COUNT query, and the finally block closes it on every path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BL;
using System.Data.SqlClient;

namespace NorleRio.Admin.ArticleManagemant {
    public partial class WebForm1 : System.Web.UI.Page {
        private SqlConnection conn;

        protected void Page_Init(object sender, EventArgs e) {
            conn = new SqlConnection(Database.getConnectionString());
        }

        protected void Page_Load(object sender, EventArgs e) {
            SelectInfoOnArticles();
        }

        private void SelectInfoOnArticles() {
            string cmdstr = "SELECT count(*) FROM Articles";
            SqlCommand cmd = new SqlCommand(cmdstr, conn);
            try {
                conn.Open();
                // SQL Server returns COUNT(*) as an int, so the cast holds; an empty table shows
                // 0.
                this.LabelCountArticles.Text = ((int)cmd.ExecuteScalar()).ToString();
            }
            finally {
                conn.Close();
            }
        }
    }
}
