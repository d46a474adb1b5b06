/*
 * Appends the stack trace and message of an exception to a fixed log file, creating the file on
 * first use. The database classes call it when a SqlException is caught.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.IO;

namespace BL
{
    /// <summary>
    /// Class for write in file sql exceptions
    /// </summary>
    class ErrLog
    {
        /// <summary>
        /// Single log location shared by every call.
        /// </summary>
        private static string fileError = @"C:\\Users\\Sample\\Documents\\error.log";
        /// <summary>
        /// write exception into file
        /// </summary>
        /// <param name="exception"></param>
        public static void writeError(Exception exception)
        {
            FileStream fsFileErr;

            if (!File.Exists(fileError))
            {
                fsFileErr = new FileStream(fileError, FileMode.CreateNew);
            }
            else
            {
                fsFileErr = new FileStream(fileError, FileMode.Append, FileAccess.Write);
            }

            // Passing true asks for file and line details in the trace when symbols are present.
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(exception, true);

            StreamWriter sw = new StreamWriter(fsFileErr);
            sw.Write(stackTrace.ToString());
            // The message follows the trace directly, and nothing is written between entries.
            sw.Write(exception.Message);

            sw.Close();
            fsFileErr.Close();
        }
    }
}
