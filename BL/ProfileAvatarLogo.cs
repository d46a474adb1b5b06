/*
 * Keeps one avatar or logo per profile. The image file sits in a work directory handled by
 * DirectoryFile, and its file name sits in a table column. The table, column and key-column names
 * come from the constructor, and the key value sqlProfil selects the row. isProfileAvatarLogo
 * reads the column, getProfileAvatarLogo returns the first file in the directory when the column
 * is set, setProfileAvatarLogo records a new name, and deleteProfileAvatarLogo clears both the
 * files and the column. The class also reads and writes UserDescription in aspnet_Users by user
 * name, with all queries sharing one connection opened and closed per call.
 */
using System.Text;
using DL;
using System.Data.SqlClient;
using System.Data;

namespace BL
{
    /// <summary>
    /// Класс обеспечивает взаимодействие между созданным сайтом (BL). 
    /// С одной стороны с директорий с фалами (DL), с другой стороны с базой данных(BD).
    /// При умышленной перезаписи фала с база данных ссылки будут ошибочными.
    /// </summary>
    public class ProfileAvatarLogo : IProfileAvatarLogo
    {
        #region Variables
        private DirectoryFile df = null;
        SqlConnection conn = null;

        /// <summary>
        /// Table, column and key-column names are placed into the SQL text as given; only the key
        /// value and the file name are sent as parameters.
        /// </summary>
        private string sqlTableName = null;
        private string sqlColumnName = null;

        private string sqlProfil = null;
        private string sqlWhereProfil = null;
        #endregion

        //===============================================
        /// <summary>
        /// Конструктор класса аватарки и логотипа
        /// </summary>
        /// <param name="rootDirectory"></param>
        /// <param name="workDirectory"></param>
        /// <param name="sqlTableName"></param>
        /// <param name="sqlColumnName"></param>
        /// <param name="sqlWhereProfil"></param>
        /// <param name="sqlProfil"></param>
        public ProfileAvatarLogo(string rootDirectory, string workDirectory, string sqlTableName, string sqlColumnName, string sqlWhereProfil, string sqlProfil)
        {
            // Bound once to the root and work directory; every file operation in this class uses
            // it.
            df = new DirectoryFile(rootDirectory, workDirectory);
            conn = new SqlConnection(Database.getConnectionString());

            this.sqlTableName = sqlTableName;
            this.sqlColumnName = sqlColumnName;
            this.sqlProfil = sqlProfil;
            this.sqlWhereProfil = sqlWhereProfil;

            // Starts as the key value; isProfileAvatarLogo replaces it with the stored column
            // value once that is non-empty.
            profileName = sqlProfil;
        }

        #region  bool isProfileAvatarLogo
        //===============================================
        /// <summary>
        /// Существует ли запись аватарки или логотипа
        /// </summary>
        /// <returns></returns>
        public bool isProfileAvatarLogo()
        {

            // Example: table Profiles, column Logo and key column Name give SELECT Logo FROM
            // Profiles WHERE Name = @sqlProfil.
            string sql = "SELECT " + sqlColumnName + " FROM " + sqlTableName + " WHERE " + sqlWhereProfil + " = @sqlProfil";

            SqlCommand scmd = new SqlCommand(sql, conn);
            scmd.Parameters.AddWithValue("@sqlProfil", sqlProfil);

            string res = string.Empty;

            conn.Open();
            SqlDataReader dr = scmd.ExecuteReader();
            while (dr.Read())
            {
                // A NULL column becomes an empty string through ToString, so NULL and empty both
                // count as no image; with several rows the last one wins.
                res = dr[sqlColumnName].ToString();
            }

            dr.Close();
            conn.Close();
            

            if (res != string.Empty && res != null)
            {
                //изменить путь к файлу и имя на надлежащие
                profileName = res;
                return true;
            }

            return false;
        }
        #endregion

        #region string getProfileAvatarLogo
        //===============================================
        /// <summary>
        /// Взять аватарку или логотип
        /// </summary>
        /// <returns></returns>
        public string getProfileAvatarLogo()
        {
            if (isProfileAvatarLogo())
            {
                // The directory listing, not the stored name, decides what is returned, so the
                // directory is expected to hold only the current image.
                string[] imgs = df.getFilesInWorkDirectory();
                if (imgs != null)
                {
                    return imgs[0];
                }
            }
            return null;
        }
        #endregion

        #region string setProfileAvatarLogo(string fileName)
        //===============================================
        /// <summary>
        /// Установка аватарки и логотипа
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string setProfileAvatarLogo(string fileName)
        {
            // The folder is created from the key value with accents removed and spaces turned into
            // underscores.
            if (!df.isWorkDirectory())
            {
                df.createWorkDirectory(Diacritics.RemoveDiacritics(sqlProfil));
            }

            //Changing data in data base
            string string_sql =
            "UPDATE " + sqlTableName + " SET " + sqlColumnName + " = @fileName WHERE " + sqlWhereProfil + " = @sqlProfil";

            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);

            sqlcomm.Parameters.AddWithValue("@fileName", fileName);
            sqlcomm.Parameters.AddWithValue("@sqlProfil", sqlProfil);


            conn.Open();
            sqlcomm.ExecuteNonQuery();
            conn.Close();

            // Only the name is recorded and no file is written; the result is the work directory
            // joined with fileName by plain concatenation.
            return df.getWorkDirectory() + fileName;
        }
        #endregion

        #region bool deleteProfileAvatarLogo()
        //===============================================
        /// <summary>
        /// Удалить запись и файл аватарки или логотипа
        /// </summary>
        /// <returns></returns>
        public bool deleteProfileAvatarLogo()
        {
            // The column is cleared in every case. The result is true when the directory existed,
            // whether or not its files were deleted, and false when it did not.
            if (df.isWorkDirectory())
            {
                if (df.deleteFilesInWorkDirectory())
                {
                    DeleteAvatarLogoInDatabase();
                    return true;
                }
                else
                {
                    DeleteAvatarLogoInDatabase();
                    return true;
                }
            }
            else
            {
                DeleteAvatarLogoInDatabase();
                return false;
            }
        }
        #endregion

        #region void DeleteAvatarLogoInDatabase()
        //===============================================
        /// <summary>
        /// Удалить запись об аватаре и лого в бд
        /// </summary>
        private void DeleteAvatarLogoInDatabase()
        {

            // Writes an empty string, which isProfileAvatarLogo reads as no image.
            string string_sql =
            "UPDATE " + sqlTableName + " SET " + sqlColumnName + " = '' WHERE " + sqlWhereProfil + " = @sqlProfil";

            SqlCommand sqlcomm = new SqlCommand(string_sql, conn);
            sqlcomm.Parameters.AddWithValue("@sqlProfil", sqlProfil);

            conn.Open();
            sqlcomm.ExecuteNonQuery();
            conn.Close();
        }
        #endregion

        //===============================================
        /// <summary>
        /// Indicates the name of pofile
        /// </summary>
        private string profileName;

        #region  string getProfileName()
        //===============================================
        /// <summary>
        /// Получить имя профиля
        /// </summary>
        /// <returns></returns>
        public string getProfileName()
        {
           // Returns the key value or, after a successful isProfileAvatarLogo, the stored column
           // value.
           return profileName;
        }
        #endregion

        #region string getUserDescription(string userName)
        //===============================================
        /// <summary>
        /// Получить Description
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string getUserDescription(string userName)
        {
            //query sql
            string queryString =
            "SELECT UserDescription FROM aspnet_Users WHERE UserName = @userName";

            //prepare query
            SqlCommand scmd = new SqlCommand(queryString, conn);
            scmd.Parameters.AddWithValue("@userName", userName);

            string res = string.Empty; 

            //execute query
            conn.Open();
            SqlDataReader dr = scmd.ExecuteReader();
            while(dr.Read()) 
            {
                // A NULL leaves res empty; if several rows match, the last one wins.
                if(!dr.IsDBNull(0))
                res = dr.GetString(0);
            }
            conn.Close();

            // Both a NULL and an empty description come back as null.
            if (res == string.Empty)
                return null;

            return res;
        }
        #endregion

        #region void setUserDescription(string desc, string userName)
        //===============================================
        /// <summary>
        /// Вставить UserDescription
        /// </summary>
        /// <param name="desc"></param> 
        public void setUserDescription(string desc, string userName)
        {
            //query sql
            string queryString = 
            "UPDATE aspnet_Users SET UserDescription = @desc WHERE UserName = @userName";

            //prepare query
            SqlCommand scmd = new SqlCommand(queryString, conn);
            scmd.Parameters.AddWithValue("@desc", desc);
            scmd.Parameters.AddWithValue("@userName", userName);

            //execute query			
			try
			{
				conn.Open();
				scmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				// A SQL failure is logged and not rethrown, so the call returns normally.
				ErrLog.writeError(ex);
			}
			finally
			{
				conn.Close(); 
			}
            
        }
        #endregion



     }
}
