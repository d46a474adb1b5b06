using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

// Diakritika
using BL;

namespace NorleRio
{
    public class WebForm9 : System.Web.UI.Page
    {
        // Default Image
        private const string ImagePathDefault = "~\\images\\default_article.png";
        // Redirect when no article id or no article content
        private const string RedirectPath = "~/Articles/Default.aspx";

        protected Image Image_Article;
        protected Label Label_Date;
        protected HyperLink HyperLink_Autor;
        protected Label Label_NameArticle;
        protected Literal Literal_Article_Text;

        // Get article info
        private SqlConnection conn = null;
        private string nameArticleTmp = null;
        private DateTime? createdTmp = null;
        private string textTmp = null;
        private string imageTmp = null;
        private string autorTmp = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // When no valid article ID will be redirect
            Guid articleId;
            if (!Guid.TryParse(Request.QueryString["id"], out articleId))
            {
                // Response.Redirect(string) ends the request, so the query below never runs
                // without a valid id.
                Response.Redirect(RedirectPath);
            }

            // Get article content:
            using (conn = new SqlConnection(Database.getConnectionString()))
            {
                // String of sql commad - All article data
                string sqlCmdString = "SELECT * FROM GetAllPublishedArticles WHERE ArticleId = @articleId";
                // SQL command
                SqlCommand sqlCmd = new SqlCommand(sqlCmdString, conn);
                // Add parameter string articleId
                sqlCmd.Parameters.AddWithValue("@articleId", articleId);

                // Open connection
                conn.Open();
                // Return data
                SqlDataReader reader = sqlCmd.ExecuteReader();

                // Read data
                while (reader.Read())
                {
                    // Direct casts throw InvalidCastException on DBNull, so these columns must be
                    // non-null in GetAllPublishedArticles. If several rows match, the last one
                    // wins.
                    nameArticleTmp = (string)reader["NameArticle"];
                    createdTmp = (DateTime)reader["Created"];
                    textTmp = (string)reader["Text"];
                    imageTmp = (string)reader["Image"];
                    autorTmp = (string)reader["Autor"];
                }

                // Close connection
                conn.Close();

                // If content is not set redirect
                if (string.IsNullOrEmpty(nameArticleTmp) && !createdTmp.HasValue && string.IsNullOrEmpty(autorTmp))
                {
                    // All three values stay unset only when no row was read, and then the visitor
                    // is sent back to the list.
                    Response.Redirect(RedirectPath);
                }

                // When no image is set default image will be shown
                if (!string.IsNullOrEmpty(imageTmp))
                {
                    // Images are expected under images/articles/<article name without
                    // diacritics>/, so that folder must be named the same way when images are
                    // stored.
                    Image_Article.ImageUrl = "~\\images\\articles\\" + Diacritics.RemoveDiacritics(nameArticleTmp) + "\\" + imageTmp;
                }
                else
                {
                    Image_Article.ImageUrl = ImagePathDefault;
                }

                // The month name follows the current culture. A null date formats as an empty
                // string.
                Label_Date.Text = string.Format("{0:d. MMMM yyyy}", createdTmp);
                // The author name goes into the query string as it is.
                HyperLink_Autor.NavigateUrl = "~/User/UserProfile.aspx?User=" + autorTmp;
                HyperLink_Autor.Text = autorTmp;
                Label_NameArticle.Text = nameArticleTmp;
                // A Literal writes the text as markup, so stored article HTML is rendered.
                Literal_Article_Text.Text = textTmp;
            }
        }
    }
}
