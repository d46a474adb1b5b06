/*
 * Stores a user's photos as files named by a new GUID plus type in one work directory, records
 * each in the Photos table, and renders the user's photos as an HTML list. savePhoto writes the
 * file before the row and deletes the file again if the insert fails with a SQL error.
 * getHtmlModelGallery reads file names back through getNamePhotos, which rebuilds them from
 * PhotoId and type in the same GUID-dot-type form. The user name given to the constructor selects
 * the user's rows and also forms the image URLs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DL;

using System.Data.SqlClient;
using System.Data;
using System.IO;
namespace BL.PhotoGallery
{
    /// <summary>
    /// BL Photo Gallery 
    /// </summary>
    public class PhotoGallery : IPhotoGallery
    {
        //#################################################################################
        #region Variables
        SqlConnection conn;

        private string rootDirectory;
        private string workDirectory;
        private string userName;

        /// <summary>
        /// Bound once to the root and work directory; all file writes and deletes go through it.
        /// </summary>
        DirectoryFile dFile;
        
        /// <summary>
        /// Width and height in pixels written on every image, so each one shows as a 75 by 75
        /// thumbnail.
        /// </summary>
        private static int imgSize = 75;
        #endregion
        //#################################################################################
        #region save and get
        //=======================================================
        public PhotoGallery(string rootDirectory, string workDirectory, string userName)
        {
            this.rootDirectory = rootDirectory;
            this.workDirectory = workDirectory;
            this.userName = userName;
            conn = new SqlConnection(Database.getConnectionString());
            dFile = new DirectoryFile(rootDirectory, workDirectory);
        }
        //=======================================================
        /// <summary>
        /// Сохранить фото
        /// </summary>
        /// <param name="photo"></param>
        public void savePhoto(byte[] photo, string fileType)
        {
            // A null type passes; a type with characters invalid in a file name, such as a
            // separator, throws before anything is written.
            if (fileType != null && fileType.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("fileType");
            }

            //створюємо папку користувачу якщо її немає
            if (!dFile.isWorkDirectory())
            {
                //створюємо 
                dFile.createWorkDirectory(workDirectory);
            }

            // The same GUID names the file and becomes PhotoId, which lets getNamePhotos rebuild
            // the file name from the row.
            Guid guid = Guid.NewGuid();

            string nameimageType = guid + "." + fileType;

            //записуємо фото в директорію
            dFile.saveFileInWorkDirectory(photo, nameimageType);
            
            // Called after the file exists, so a failed insert can delete it.
            savePhotoToDatabase(guid, fileType);
        }

        //=======================================================
        /// <summary>
        /// Сохранить фото в базе
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="fileType"></param>
        private void savePhotoToDatabase(Guid guid, string fileType)
        {
            //take uid
            Guid userGuid = Database.getUserGuid(userName);
            // No row is inserted when the user name has no UserId.
            if (userGuid == Guid.Empty)
            {
                return;
            }
            //query sql
            string queryString =
            "INSERT INTO Photos (PhotoId, UserId, date, type) VALUES (@photoId, @userId, GETDATE(), @type)";

            //prepare query
            SqlCommand scmd = new SqlCommand(queryString, conn);
            // The date comes from the server's GETDATE() in the SQL text rather than from the
            // application clock.
            scmd.Parameters.AddWithValue("@photoId",guid);
            scmd.Parameters.AddWithValue("@userId", userGuid);
            scmd.Parameters.AddWithValue("@type", fileType);

            //execute query			
            try
            {
                conn.Open();
                scmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // The error is logged, the file without a row is removed, and the error is passed
                // on.
                ErrLog.writeError(ex);
                //фото без записи в базе не остается
                dFile.deleteFileInWorkDirectory(guid + "." + fileType);
                throw;
            }
            finally
            {
                conn.Close();
            }
        }

        //=======================================================
        /// <summary>
        /// Взять имена всех фото из базы
        /// </summary>
        /// <param name="publish"></param>
        /// <returns></returns>
        private List<string> getNamePhotos(EnumPhotoGallery publish)
        {
            Guid uid = Database.getUserGuid(userName);
            if (uid == Guid.Empty)
            {
                // Null for an unknown user; an empty list means the user has no matching photos.
                return null;
            }
            string queryString;

            // RANDOM and ProfileDetail fall to the default and list every photo of the user, like
            // All.
            switch (publish)
            {
                case EnumPhotoGallery.All:
                    queryString =
                "SELECT PhotoId, type FROM Photos WHERE UserId = @userId";
                    break;
                case EnumPhotoGallery.OnlyPublish:
                    queryString =
                "SELECT PhotoId, type FROM Photos WHERE UserId = @userId AND Publish = 1";
                    break;
                case EnumPhotoGallery.OnlyNoPublish:
                    // Unpublished covers rows whose Publish is NULL as well as any value other
                    // than 1.
                    queryString =
                "SELECT PhotoId, type FROM Photos WHERE UserId = @userId AND (Publish is null OR Publish <> 1)";
                    break;
                default:
                    queryString =
                "SELECT PhotoId, type FROM Photos WHERE UserId = @userId";
                    break;
            }

            //prepare query
            SqlCommand scmd = new SqlCommand(queryString, conn);
            scmd.Parameters.AddWithValue("@userId", uid);

            //execute query			
            try
            {
                conn.Open();
                SqlDataReader dr = scmd.ExecuteReader();
            
                List<string> listPhots = new List<string>();
                while (dr.Read())
                {
                    Guid guid = dr.GetGuid(0);
                    string type = dr.GetString(1);

                    // Rebuilds the stored file name, e.g. a PhotoId with type "jpg" gives the GUID
                    // text followed by ".jpg".
                    listPhots.Add(guid.ToString() + "." + type);
                }
                dr.Close();

                return listPhots;
            }
            finally
            {
                conn.Close();
            }
        }

        
        //########################################################
        /// <summary>
        /// Получить html модели Галереи
        /// </summary>
        /// <param name="publish"></param>
        /// <returns></returns>
        public string getHtmlModelGallery(EnumPhotoGallery publish)
        {
            //взять имена всех фоток
            List<string> namesPhots = getNamePhotos(publish);
            // Both null and an empty list yield an empty string rather than an empty list element.
            if (namesPhots == null || namesPhots.Count == 0)
            {
                return string.Empty;
            }

            string model = "<ul>";
            // The user name is HTML-encoded once and reused in the link, the image source and the
            // alt text.
            string htmlUserName = System.Net.WebUtility.HtmlEncode(userName);

            foreach (string namePhoto in namesPhots)
            {
                model += "<li>";
                // The relative URL uses the user name as its folder, so it reaches the files only
                // when the work directory is served under images/photos with that name.
                model += "<a href=\"../images/photos/" + htmlUserName + "/" + namePhoto + "\">";
                model += "<img src=\"../images/photos/" + htmlUserName + "/" + namePhoto + "\" ";
                model += "width=\""+imgSize+"\" height=\""+imgSize+"\" ";
                model += "alt=\"" + htmlUserName + "\" />";
                model += "</a>";
                model += "</li>";
            }

            //end of html model
            model += "</ul>";

            return model;
        }

        #endregion
        //#################################################################################
        
    }
}
