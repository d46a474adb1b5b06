using System;

namespace BL
{
	/// <summary>
	/// Apart from addArticle and isArticle, these members take no article argument. They therefore
	/// act on one current article that the implementation keeps. Setter changes are meant to be
	/// stored together by saveChangeInArticle, not one at a time.
	/// </summary>
	public interface IArticleManagemant
	{
		/// <summary>
		/// Add new article
		/// </summary>
		/// <param name="name">if array null pblish => false</param>
        void addArticle(string name, string text, string autor);
		/// <summary>
		/// save all changes
		/// </summary>
		void saveChangeInArticle();
        
		/// <summary>
		/// IS ARTICLE(by named)
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		bool isArticle(string name);

        /// <summary>
        /// IS ARTICLE(by GUID)
        /// </summary>
        /// <param name="ArticleId"></param>
        /// <returns></returns>
        bool isArticle(Guid ArticleId);
        /// <summary>
		/// GET name of article
		/// </summary>
		/// <returns></returns>
		string getNameArticle();
		
		/// <summary>
		/// GET created date-time
		/// </summary>
		/// <returns></returns>
		DateTime getCreatedArticle();
		
		/// <summary>
		/// GET article
		/// </summary>
		/// <returns></returns>
		string getTextArticle();
		/// <summary>
		/// get author(GUID)
		/// </summary>
		/// <returns></returns>
		Guid getAutorArticle();

		/// <summary>
		/// GET image name
		/// </summary>
		/// <returns>if null - there's no image</returns>
		string getImageArticle();
		/// <summary>
		/// get info does article is publish or not
		/// </summary>
		/// <returns></returns>
		bool getIsPublishedArticle();

        /// <summary>
        /// With no id on the getters and setters, this id is what binds them to a single article
        /// record.
        /// </summary>
        void setArticleId(Guid id);
		
		/// <summary>
		/// Set name of article
		/// </summary>
		/// <param name="name"></param>
		void setNameArticle(string name);
		
		/// <summary>
		/// SET text of article
		/// </summary>
		/// <param name="text"></param>
		void setTextArticle(string text);
		
		/// <summary>
		/// SET image name
		/// </summary>
		/// <param name="image"></param>
		void setImageArticle(string image);
		
		/// <summary>
		/// SET is publish
		/// </summary>
		/// <param name="published"></param>
		void setPublishArticle(bool published);
	}
}
