/*
 * Keeps events as rows in the Events table, each with an optional image. The image's file name is
 * stored in the Image column, and the file itself lives in a folder under rootDirectory named
 * after the event. eventDirectory turns an event name into that folder path and refuses names that
 * would resolve outside the root or to the root itself; every folder path here goes through it.
 * addEvent validates, inserts the row and then writes the file. changeEvent moves the folder when
 * the name changes, replaces the image and updates the row, and deleteImageEvent removes the file
 * and blanks the column.
 */
using System;
using System.IO;
using DL;
using System.Data.SqlClient;

namespace BL
{
    public class EventsManagemant : IEventsManagemant
    {

        #region Variables
        /// <summary>
        /// One connection shared by all methods; each opens and closes it around a single command,
        /// so methods that chain lookups run them one after another.
        /// </summary>
        SqlConnection conn;

        /// <summary>
        /// Prefix for event folders, joined to the folder name by plain concatenation, so it needs
        /// a trailing separator to form a subfolder.
        /// </summary>
        private string rootDirectory;
        /// <summary>
        /// Reassigned before file operations; DeleteOldImageEvent uses whatever the caller set
        /// last.
        /// </summary>
        DirectoryFile df;
        #endregion
        //#################################################################################
        #region addEvent
        
        
        /// <summary>
        /// Конструктор класса событий
        /// </summary>
        /// <param name="rootDirectory"></param>
        public EventsManagemant(string rootDirectory)
        {
            init(rootDirectory);
        }
        //=======================================================
        /// <summary>
        /// Инициализация класса
        /// </summary>
        /// <param name="rootDirectory"></param>
        private void init(string rootDirectory)
        {
            conn = new SqlConnection(Database.getConnectionString());
            this.rootDirectory = rootDirectory;
        }
        //=======================================================
        /// <summary>
        /// Папка события внутри корневой папки
        /// </summary>
        /// <param name="nameEvent"></param>
        /// <returns></returns>
        private string eventDirectory(string nameEvent)
        {
            // Example: rootDirectory "ev/" and name "Été 2" give "ev/Ete_2/".
            string directory = rootDirectory + Diacritics.RemoveDiacritics(nameEvent) + Path.DirectorySeparatorChar;
            // An empty root resolves against the current directory; the trailing separator is
            // added so that "ev" cannot match a sibling such as "ev2".
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(rootDirectory) ? "." : rootDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(directory);
            // Rejects a path that leaves the root, e.g. a name ".." resolving above it, and an
            // empty name, whose path equals the root and fails the length test. If rootDirectory
            // lacks its trailing separator, "ev" plus "x" gives "evx/", which lies outside "ev/"
            // and also throws.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) || fullPath.Length <= basePath.Length)
                throw new ArgumentException("nameEvent");
            // Returns the path as built, relative if rootDirectory is relative, not the resolved
            // full path.
            return directory;
        }
        //=======================================================
        /// <summary>
        /// Проверка расширения файла-картинки
        /// </summary>
        /// <param name="imageType"></param>
        private static void checkImageType(string imageType)
        {
            // A null type passes; any character not allowed in a file name, such as a path
            // separator, throws.
            if (imageType != null && imageType.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("imageType");
        }
        //=======================================================
        /// <summary>
        /// Проверка существует ли event с таким именем
        /// </summary>
        /// <param name="NameEvent">Проверяемое имя</param>
        /// <returns></returns>
        public bool isEvent(string NameEvent)
        {
            string noDubl = "SELECT count(*) FROM Events WHERE Name = @name";

            SqlCommand scmd = new SqlCommand(noDubl, conn);
            scmd.Parameters.AddWithValue("@name", NameEvent);

            try
            {
                conn.Open();
                // True when at least one row has exactly this name.
                if ((int)scmd.ExecuteScalar() > 0)
                {
                    conn.Close(); return true;
                }
            }
            finally
            {
                conn.Close();
            }

            return false;
        }
        //=======================================================
        /// <summary>
        /// Добавить Event
        /// </summary>
        /// <param name="NameEvent"></param>
        /// <param name="Text"></param>
        /// <param name="image"></param>
        /// <param name="imageType"></param>
        /// <param name="DateEventStart"></param>
        /// <param name="DateEventEnd"></param>
        public void addEvent(string NameEvent, string Text, byte[] image, string imageType, DateTime DateEventStart, DateTime DateEventEnd)
        {
            //запихнуть имя
            string localName;
            // Only an exactly empty imageType means no image; the row then gets an empty Image and
            // no file is written.
            if (imageType == string.Empty)
            {
                localName = string.Empty;
            }
            else
            {
                checkImageType(imageType);
                // Called only for its check: an invalid name throws here, before any row is
                // inserted.
                eventDirectory(NameEvent);
                // The stored name is a new GUID plus the extension, so repeated uploads do not
                // collide within the folder.
                localName = Guid.NewGuid().ToString() + "." + imageType;
            }

            Event newEvent = new Event(NameEvent, Text, localName, DateEventStart, DateEventEnd);

            //записать в базу
            addEventToDatabase(newEvent);

            // The file is written after the insert, and only when an image name was made.
            if(localName != string.Empty)
                //записатьв фаил
                addImageEvent(Diacritics.RemoveDiacritics(NameEvent), image, localName);
        }
        //=======================================================
        /// <summary>
        /// Добавить файл-картинку в папку event
        /// </summary>
        /// <param name="NameEvent"></param>
        /// <param name="image"></param>
        /// <param name="imageName"></param>
        private void addImageEvent(string NameEvent, byte[] image, string imageName)
        {
            // The name arriving from addEvent is already stripped; stripping it again inside
            // eventDirectory leaves it unchanged.
            df = new DirectoryFile(rootDirectory, eventDirectory(NameEvent));
            // The folder is created with the first image.
            if (!df.isWorkDirectory())
            {
                df.createWorkDirectory(Diacritics.RemoveDiacritics(NameEvent));
            }
            df.saveFileInWorkDirectory(image, imageName);
        }
        //=======================================================
        /// <summary>
        /// запихнуть event  Database
        /// </summary>
        /// <param name="newEvent"></param>
        private void addEventToDatabase(Event newEvent)
        {
            string string_sql =
            "INSERT INTO Events (EventId,Name,Created,Text,Image,DateEventStart, DateEventEnd) VALUES (@guid,@name,@created,@text,@image,@dateEvent,@dateEventEnd)";
            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
            
            // The event id is generated here, so callers never choose it; Created is local server
            // time.
            sqlcomm.Parameters.AddWithValue("@guid", Guid.NewGuid());
            sqlcomm.Parameters.AddWithValue("@name", newEvent.Name);
            sqlcomm.Parameters.AddWithValue("@created", DateTime.Now);
            sqlcomm.Parameters.AddWithValue("@text", newEvent.Text);
            sqlcomm.Parameters.AddWithValue("@image", newEvent.Image);
            sqlcomm.Parameters.AddWithValue("@dateEvent", newEvent.DateEventStart);
            sqlcomm.Parameters.AddWithValue("@dateEventEnd", newEvent.DateEventEnd);
            
            
            try
            {
                conn.Open();
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion
        //#################################################################################
        #region EditEvent
        //=======================================================
        /// <summary>
        /// Изменить событие
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="Name"></param>
        /// <param name="Text"></param>
        /// <param name="image"></param>
        /// <param name="imageType"></param>
        /// <param name="DateEventStart"></param>
        /// <param name="DateEventEnd"></param>
        /// <param name="IsPublished"></param>
        public void changeEvent(Guid guid, string Name, string Text, byte[] image, string imageType, DateTime DateEventStart,
             DateTime DateEventEnd, bool IsPublished)
        {
            //при смене имени папка с картинкой переходит к новому имени
            string oldName = SelectNameFromDatabase(guid);
            // The old name is read first so that an existing image folder follows a rename.
            // Nothing moves when the old folder is missing or a folder with the new name already
            // exists. When the name is unchanged the second test fails, so the folder stays.
            // eventDirectory throws on an invalid old or new name before any change.
            if (!string.IsNullOrEmpty(oldName) && Directory.Exists(eventDirectory(oldName)) && !Directory.Exists(eventDirectory(Name)))
                Directory.Move(eventDirectory(oldName), eventDirectory(Name));

            // A new image needs both bytes and a non-empty type; otherwise the else branch updates
            // every field except Image.
            if (image != null && !string.IsNullOrEmpty(imageType))
            {
                // The type is checked before the old image is deleted. df is then bound to the
                // folder under the new name, which after the move above is where the old file
                // lives.
                checkImageType(imageType);
                //эвенты будут храниться локально!!!
                df = new DirectoryFile(rootDirectory, eventDirectory(Name));

                //delete old image in Event
                DeleteOldImageEvent(guid);

                string localName = string.Empty;
                //save new image in Event
                if (imageType != null && imageType != string.Empty)
                {
                    localName = Guid.NewGuid().ToString() + "." + imageType;
                    //полное имя файла с расширением будет ид + его расширение
                    addImageEvent(Name, image, localName);
                }
                //запихивание в database имени изображения

                //Changing data in data base
                string string_sql =
                "UPDATE Events SET Publish = @publish, Name = @name, Text = @text, Image = @image, DateEventStart = @dateEvent, DateEventEnd = @dateEventEnd WHERE EventId = @eventId";

                SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
                sqlcomm.Parameters.AddWithValue("@publish", IsPublished);
                sqlcomm.Parameters.AddWithValue("@name", Name);
                sqlcomm.Parameters.AddWithValue("@text", Text);
                // Image gets the new file name, in the same GUID-plus-extension form that addEvent
                // uses.
                sqlcomm.Parameters.AddWithValue("@image", localName);
                sqlcomm.Parameters.AddWithValue("@dateEvent", DateEventStart);
                // DateTime.MinValue stands for no end date and is stored as NULL.
                sqlcomm.Parameters.AddWithValue("@dateEventEnd", DateEventEnd == DateTime.MinValue ? (object)DBNull.Value : DateEventEnd);
                sqlcomm.Parameters.AddWithValue("@eventId", guid);

                try
                {
                    conn.Open();
                    sqlcomm.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
            }
            else
            {
                //Changing data in data base
                string string_sql =
                "UPDATE Events SET Publish = @publish, Name = @name, Text = @text, DateEventStart = @dateEvent, DateEventEnd = @dateEventEnd WHERE EventId = @eventId";

                SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
                sqlcomm.Parameters.AddWithValue("@publish", IsPublished);
                sqlcomm.Parameters.AddWithValue("@name", Name);
                sqlcomm.Parameters.AddWithValue("@text", Text);
                sqlcomm.Parameters.AddWithValue("@dateEvent", DateEventStart);
                sqlcomm.Parameters.AddWithValue("@dateEventEnd", DateEventEnd == DateTime.MinValue ? (object)DBNull.Value : DateEventEnd);
                sqlcomm.Parameters.AddWithValue("@eventId", guid);

                try
                {
                    conn.Open();
                    sqlcomm.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
            }

        }
        //=======================================================
        /// <summary>
        /// Удалить старый фаил-картинку события
        /// </summary>
        /// <param name="EventId"></param>
        private void DeleteOldImageEvent(Guid EventId)
        {
            //взять имя старого файла изображения
            string imageName = SelectImageNameFromDatabase(EventId);
            //delete old
            if (imageName != null)
            {
                // Deletes from df's folder, so the caller must bind df to the event's folder
                // first.
                df.deleteFileInWorkDirectory(imageName);
            }

        }
        //=======================================================
        /// <summary>
        /// Выбор имени файла-картинки из БД
        /// </summary>
        /// <param name="EventId"></param>
        /// <returns></returns>
        private string SelectImageNameFromDatabase(Guid EventId)
        {
            string string_sql = "SELECT Image FROM Events WHERE EventId = @eventId";

            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
            sqlcomm.Parameters.AddWithValue("@eventId", EventId);
            string res = string.Empty;
            try
            {
                conn.Open();
                // ExecuteScalar yields the first column of the first row, or null when no event
                // has this id.
                res = (string)sqlcomm.ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }

            return res;
        }

        #endregion
        //#################################################################################
        #region DeleteEvent

        //=======================================================
        /// <summary>
        /// Удаление файла-картинки с папки и БД
        /// </summary>
        /// <param name="EventId"></param>
        public void deleteImageEvent(Guid EventId)
        {
            //взять имя старого файла изображения
            string imageName = SelectImageNameFromDatabase(EventId);
            // Null means there is no event row with this id.
            if (imageName != null)
            {
                //взять имя ивента
                string eventName = SelectNameFromDatabase(EventId);
                // Without a name there is no folder to resolve, so nothing is deleted.
                if (eventName == string.Empty || eventName==null)
                {
                    return;
                }
                //создать дир фотки
                df = new DirectoryFile(rootDirectory, eventDirectory(eventName));
                //удалить фотку
                df.deleteFileInWorkDirectory(imageName);

                //записать пусто в бд
                DeleteImageEventInDatabase(EventId);
            }
        }
        //=======================================================
        /// <summary>
        /// Удалить название фала-картинки из БД
        /// </summary>
        /// <param name="EventId"></param>
        private void DeleteImageEventInDatabase(Guid EventId)
        {
            string string_sql = "UPDATE Events SET Image=@image WHERE EventId = @eventId";

            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
            // The empty string is the same no-image marker that addEvent writes.
            sqlcomm.Parameters.AddWithValue("@image", string.Empty);
            sqlcomm.Parameters.AddWithValue("@eventId", EventId);

            try
            {
                conn.Open();
                sqlcomm.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }
        //=======================================================
        /// <summary>
        /// Выборка имени
        /// </summary>
        /// <param name="EventId"></param>
        /// <returns></returns>
        private string SelectNameFromDatabase(Guid EventId)
        {
            string string_sql = "SELECT Name FROM Events WHERE EventId = @eventId";

            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
            sqlcomm.Parameters.AddWithValue("@eventId", EventId);

            try
            {
                conn.Open();
                string res = (string)sqlcomm.ExecuteScalar();
                // Closed here and again in finally; a second Close on a closed connection has no
                // effect.
                conn.Close();
                return res;
            }
            finally
            {
                conn.Close();
            }

            return string.Empty;
        }
        #endregion
    }
}
