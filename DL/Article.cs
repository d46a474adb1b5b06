using System;

namespace DL
{
    /// <summary>
    /// Plain data holder for one article. The property setters store values unchanged, with no null
    /// or length checks.
    /// </summary>
    public class Article
    {
        // перечень полей
        private Guid articleId;
        private Guid userId;
        private bool isPublished;
        private String name;
        private DateTime created;
        private String text;
        private String pathImage;
        // перечень свойств

        /// <summary>
        /// идентификатор статьи
        /// </summary>
        public Guid ArticleId { get { return articleId; } set { articleId = value; } }

        /// <summary>
        /// идентификатор пользователя
        /// </summary>
        public Guid UserId { get { return userId; } set { userId = value; } }

        /// <summary>
        /// значения опубликована 1 или не опубликована 0
        /// </summary>
        public bool IsPublished { get { return isPublished; } set { isPublished = value; } }

        /// <summary>
        /// название/заголовок статья
        /// </summary>
        public String Name { get { return name; } set { name = value; } }

        /// <summary>
        /// дата создания статьи
        /// </summary>
        public DateTime Created { get { return created; } set { created = value; } }

        /// <summary>
        /// текст статьи
        /// </summary>
        public String Text { get { return text; } set { text = value; } }

        /// <summary>
        /// путь к обложке статьи
        /// </summary>
        public String PathImage { get { return pathImage; } set { pathImage = value; } }
        /// <summary>
        /// добавление новой статьи в таблицу статей пользователя
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="Name"></param>
        /// <param name="IsPublished"></param>
        /// <param name="Text"></param>
        /// <param name="pathImage"></param>
        public Article(Guid UserId, string Name, bool IsPublished, string Text, string pathImage)
        {
            // присваивание значений полей в конструкторе
            this.articleId = default(Guid);
            // The identifier and creation date keep their type defaults because neither comes from
            // the arguments.
            this.userId = UserId;
            this.isPublished = IsPublished;
            this.name = Name;
            this.created = default(DateTime);
            this.text = Text;
            // The cover path is stored as given, so null or an empty string is not rejected.
            this.pathImage = pathImage;
        }
    }
}
