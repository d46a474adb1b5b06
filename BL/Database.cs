/*
 * Static helpers for database access. The connection string is read from the application
 * configuration by a fixed name, and two lookups translate between a user name and its UserId in
 * aspnet_Users. Each lookup opens its own connection and closes it in a finally block.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace BL
{
    /// <summary>
    /// Класс содержащий статические методы для работы с бд
    /// </summary>
    public class Database
    {

        /// <summary>
        /// Name of the connectionStrings entry that every class here uses through
        /// getConnectionString.
        /// </summary>
        private static string connectionStringName = "norlerioConnectionString";

        /// <summary>
        /// Получить ConnectionString для связи с базой данных
        /// </summary>
        /// <returns></returns>
        public static string getConnectionString()
        {
            return ConfigurationManager.ConnectionStrings[connectionStringName].ToString();
        }


        /// <summary>
        /// Узнать GUID user по имени
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static Guid getUserGuid(string userName)
        {
            // A separate connection per call, so this can run while a caller's own connection
            // field is closed or in use elsewhere.
            SqlConnection conn = new SqlConnection(getConnectionString());
            string queryString = "SELECT UserId FROM aspnet_Users WHERE UserName = @userName";
            SqlCommand SelectCommand = new SqlCommand(queryString, conn);

            // Stays Guid.Empty when no user has this name, and callers test for that value; if
            // several rows match, the last one read wins.
            Guid guid = Guid.Empty;

            try
            {
                conn.Open();
                SelectCommand.Parameters.AddWithValue("@userName", userName);
                SqlDataReader dr = SelectCommand.ExecuteReader();

                while (dr.Read())
                {
                    guid = dr.GetGuid(0);
                }
                dr.Close();
            }
            catch (SqlException ex)
            {
                // SQL failures are written to the error log and rethrown.
                ErrLog.writeError(ex);
                throw;
            }
            finally
            {
                conn.Close();
            }

            return guid;
        }

        //#############################################################
        /// <summary>
        /// Узнать имя user по GUID
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public static string getUserName(Guid userGuid)
        {
            SqlConnection conn = new SqlConnection(getConnectionString());
            string queryString = "SELECT UserName FROM aspnet_Users WHERE UserId = @userId";
            SqlCommand SelectCommand = new SqlCommand(queryString, conn);

            // Returned as an empty string when no row matches the id.
            string userName = string.Empty;

            try
            {
                conn.Open();
                SelectCommand.Parameters.AddWithValue("@userId", userGuid);
                SqlDataReader dr = SelectCommand.ExecuteReader();

                while (dr.Read())
                {
                    userName = dr.GetString(0);
                }
                dr.Close();
            }
            finally
            {
                conn.Close();
            }

            return userName;
        }


    }
}
