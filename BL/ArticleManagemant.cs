/*
 * Loads one row from the Articles table into an in-memory Article, lets callers read and change
 * its fields, and writes them back; it also inserts new articles. An isArticle call is the entry
 * point: when it finds a row, it loads that row through SetArticle. From then on the getters,
 * setters and saveChangeInArticle all work on the loaded object. Until a lookup succeeds, getters
 * return null, Guid.Empty, DateTime.MinValue or false, setters do nothing and saving returns at
 * once. All methods share one SqlConnection, and each method opens and closes it around its own
 * command.
 */
using System;
using System.Linq;
using DL;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;


namespace BL
{
	public class ArticleManagemant : IArticleManagemant
	{
		#region variables
		/// <summary>
		/// Set only by SetArticle; null means no article is loaded.
		/// </summary>
		Article article;

		/// <summary>
		/// One connection per instance, shared by every method; each method closes it before
		/// another opens it, so calls on one instance cannot overlap.
		/// </summary>
		SqlConnection conn;
		#endregion
		//#################################################################################


		public ArticleManagemant()
		{
			article = null;
			conn = new SqlConnection(Database.getConnectionString());
		}
		//=========================================
		public void saveChangeInArticle()
		{
			// There is nothing to save until isArticle has loaded a row.
			if (article == null) return;

			string queryString = "UPDATE Articles SET Publish = @Publish, Name = @Name, Text= @Text, Image = @Image WHERE ArticleId = @ArticleId";

			SqlCommand scmd = new SqlCommand(queryString, conn);
			scmd.Parameters.AddWithValue("@Publish", article.IsPublished);
			scmd.Parameters.AddWithValue("@Name", article.Name);
			scmd.Parameters.AddWithValue("@Text", article.Text);
			// An article without an image is stored with an empty Image rather than NULL.
			scmd.Parameters.AddWithValue("@Image", article.PathImage == null ? string.Empty : article.PathImage);
			// The row is matched by the loaded ArticleId, which setArticleId can change
			// beforehand.
			scmd.Parameters.AddWithValue("@ArticleId", article.ArticleId);
			try
			{
				conn.Open();
				scmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		//=========================================
		public void addArticle(string name, string text, string autor)
		{
			//take user id in database
			Guid userID = Database.getUserGuid(autor);

			//query sql
			string queryString =
			"INSERT INTO Articles (ArticleId, UserId, Name, Publish, Created, Text) VALUES (@ArticleId, @UserId, @Name, 'FALSE', @Created, @Text)";

			//prepare query
			SqlCommand scmd = new SqlCommand(queryString, conn);
			// Each new article gets a fresh id, starts unpublished through the 'FALSE' literal and
			// is stamped with local time. If the author has no user row, getUserGuid yields
			// Guid.Empty and that value is inserted as UserId.
			scmd.Parameters.AddWithValue("@ArticleId", Guid.NewGuid());
			scmd.Parameters.AddWithValue("@UserId", userID);
			scmd.Parameters.AddWithValue("@Name", name);
			scmd.Parameters.AddWithValue("@Created", DateTime.Now);
			scmd.Parameters.AddWithValue("@Text", text);

			//execute query			
			conn.Open();
			if (scmd.ExecuteNonQuery() > 0)
			{
				//relise
				conn.Close();
			}
			else
			{
				//relise
				conn.Close();
			}
		}

        #region isArticle
        //=========================================
        public bool isArticle(Guid ArticleId)
        {
            string sql = "SELECT count(*) FROM Articles where ([ArticleId] = @id)";
            SqlCommand scmd = new SqlCommand(sql, conn);
            scmd.Parameters.AddWithValue("@id", ArticleId);
            conn.Open();
            // count(*) comes back as an int, so the cast holds; more than zero means a row with
            // this id exists.
            if ((int)scmd.ExecuteScalar() > 0)
            {
                // Closed first because SetArticle opens the same connection, and opening it while
                // it is already open would throw.
                conn.Close();
                SetArticle(ArticleId, null);
                return true;
            }
            else
            {
                conn.Close();
                return false;
            }
        }
        //=========================================
        /// <summary>
        /// Проверка существует ли статья с таким именем
        /// </summary>
        /// <param name="name"></param>
		public bool isArticle(string name)
		{
			//checking 'is ARTICLE'
			//take name
			string sql = "SELECT count(*) FROM Articles where Name = @Name";
            
            // The name is sent as NVarChar of size 50, so a longer value is truncated to that size
            // for the comparison.
            SqlParameter param = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
            param.Value = name;
			SqlCommand scmd = new SqlCommand(sql, conn);
			scmd.Parameters.Add(param);
			
			bool result = false;
            try
			{
				conn.Open();
				if ((int)scmd.ExecuteScalar() > 0)
				{
					result = true;
					// Closed before SetArticle reuses the connection; the second Close in finally
					// has no effect on a closed connection.
					conn.Close();
					SetArticle(Guid.Empty, name);
				}
			}
            catch (SqlException ex)
            {
                // Query failures are logged and then passed on.
                ErrLog.writeError(ex);
                throw;
            }
			finally
			{
				conn.Close();
			}
			return result;
		}
        #endregion
        //=========================================
        /// <summary>
        /// Установка объекта article в нежную запись
        /// </summary>
        /// <param name="name"></param>
		private void SetArticle(Guid ArticleId, string name)
		{
			//query 
			string queryString = string.Empty;
			// Exactly one criterion must be given: an id with a null name, or Guid.Empty with a
			// name. Both isArticle overloads call it this way.
			SqlCommand scmd = null;

			//если ИД незначения null
			if (name == null && ArticleId != Guid.Empty)
			{
				queryString = "SELECT * FROM Articles where ArticleId = @ArticleId";

				//prepare query
				scmd = new SqlCommand(queryString, conn);
				scmd.Parameters.AddWithValue("@ArticleId", ArticleId);
			}
			//если имя незначения null
			if (name != null && ArticleId == Guid.Empty)
			{
				queryString = "SELECT * FROM Articles where Name = @Name";

				//prepare query
				scmd = new SqlCommand(queryString, conn);
				scmd.Parameters.AddWithValue("@Name", name);
			}

			//execute query
			try
			{
				conn.Open();
				SqlDataReader reader = scmd.ExecuteReader();
				// If several rows match, as can happen with a name lookup, each one replaces
				// article and the last row read is kept.
				while (reader.Read())
				{
	                //All variable
					Guid vArticleId = (Guid)reader["ArticleId"];
					DateTime vCreated = (DateTime)reader["Created"];
					Guid vUserId = (Guid)reader["UserId"];
					bool vPublish; 
	                    // IsDBNull takes ordinals, so SELECT * must return Publish at position 2
	                    // and Image at position 6. A NULL Publish counts as unpublished and a NULL
	                    // Image becomes null.
	                    if (reader.IsDBNull(2)) vPublish = false; 
	                    else vPublish = (bool)reader["Publish"];
					string vImage;
	                    if (reader.IsDBNull(6)) vImage = null; 
	                    else vImage = (string)reader["Image"];
					string vText = (string)reader["Text"];

					//watching query name&id
					article = new Article(vArticleId, (string)reader["Name"], vPublish, vText, vImage);
	                article.Created = vCreated;
					article.UserId = vUserId;
				}
				reader.Close();
			}
			finally
			{
				conn.Close();
			}
		}


		//clear file from tag's
		public static string removeHtmlTagsInText(string html)
		{
			// Removes everything from a < to the next >, e.g. "<b>Hi</b> there" becomes "Hi
			// there"; text between tags is kept.
			return Regex.Replace(html, @"<[^>]*>", String.Empty);
		}


		#region GET
		//===================================================
		//GET
		//===================================================
		public string getNameArticle()
		{
			// Each getter reads the loaded article and falls back to a default when none is
			// loaded.
			if(article!=null)
				return article.Name;
			return null;
		}
		//===================================================
		public DateTime getCreatedArticle()
		{
			if(article!=null)
				return article.Created;
			return DateTime.MinValue;
		}
		//===================================================
		public string getTextArticle()
		{
			if(article!=null)
				return article.Text;
			return null;
		}
		//===================================================
		public Guid getAutorArticle()
		{
			if(article!=null)
				return article.UserId;
			return Guid.Empty;
		}
		//===================================================
		public string getImageArticle()
		{
			if(article!=null)
				return article.PathImage;
			return null;
		}
		//===================================================
        public bool getIsPublishedArticle()
        {
            if (article != null)
                return article.IsPublished;
            return false;
        }
		#endregion
		//===================================================
		#region SET
		//===================================================
		//SET
		//===================================================
		public void setNameArticle(string name)
		{
			// Setters change only the in-memory article; nothing reaches the database until
			// saveChangeInArticle.
			if(article!=null)
				article.Name=name;
		}
		//===================================================
		public void setTextArticle(string text)
		{
			if(article!=null)
				article.Text=text;
		}
		//===================================================
		public void setImageArticle(string image)
		{
			if(article!=null)
				article.PathImage=image;
		}
		//===================================================
		public void setPublishArticle(bool published)
		{
			if(article!=null)
				article.IsPublished=published;
		}
        //===================================================
        public void setArticleId(Guid id)
        {
            if (article != null)
            {
                // Changing the id redirects the next saveChangeInArticle to the row with this id.
                article.ArticleId = id;
            }
        }
		#endregion
	}
}
