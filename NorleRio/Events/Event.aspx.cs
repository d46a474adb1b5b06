using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

// Diakritika
using BL;

namespace NorleRio.Events
{
    public class WebForm1 : System.Web.UI.Page
    {
        // Default Image
        private const string ImagePathDefault = "~\\images\\default_event.png";
        // Redirect when no event id or no event content
        private const string RedirectPath = "~/Events/Default.aspx";

        protected Image Image_Event;
        protected Label Label_Date;
        protected Label Label_Date_End;
        protected Label Label_NameEvent;
        protected Literal Literal_Event_Text;

        // Get event info
        private SqlConnection conn = null;
        private string nameEventTmp = null;
        private DateTime? dateEventStartTmp = null;
        private DateTime? dateEventEndTmp = null;
        private string textTmp = null;
        private string imageTmp = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // When no valid event ID will be redirect
            Guid eventId;
            // Response.Redirect ends the response, so the query never runs with an invalid id.
            if (!Guid.TryParse(Request.QueryString["id"], out eventId))
            {
                Response.Redirect(RedirectPath);
            }

            // Get event content:
            using (conn = new SqlConnection(Database.getConnectionString()))
            {
                // String of sql commad - All event data
                string sqlCmdString = "SELECT * FROM GetAllPublishedEvents WHERE EventId = @EventId";
                // SQL command
                SqlCommand sqlCmd = new SqlCommand(sqlCmdString, conn);
                // Add parameter string eventId
                sqlCmd.Parameters.AddWithValue("@eventId", eventId);

                // Open connection
                conn.Open();
                // Return data
                SqlDataReader reader = sqlCmd.ExecuteReader();
                // Read data
                while (reader.Read())
                {
                    // NameEvent, DateEventStart, Text and Image must not be NULL for these casts.
                    // Only DateEventEnd may be NULL. If several rows match, the last one wins.
                    nameEventTmp = (string)reader["NameEvent"];
                    dateEventStartTmp = (DateTime)reader["DateEventStart"];
                    dateEventEndTmp = reader["DateEventEnd"] as DateTime?;
                    textTmp = (string)reader["Text"];
                    imageTmp = (string)reader["Image"];
                }
                
                // Close connection
                conn.Close();

                // Change title
                Title = Title + " - " + nameEventTmp;

                // If content is not set redirect
                if (string.IsNullOrEmpty(nameEventTmp) && !dateEventStartTmp.HasValue && !dateEventEndTmp.HasValue)
                {
                    Response.Redirect(RedirectPath);
                }

                // When no image is set default image will be shown
                if (!string.IsNullOrEmpty(imageTmp))
                {
                    // Uses the same folder rule as WebForm2.GetUrlImage: the name without
                    // diacritics.
                    Image_Event.ImageUrl = "~\\images\\events\\" + Diacritics.RemoveDiacritics(nameEventTmp) + "\\" + imageTmp;
                }
                else
                {
                    Image_Event.ImageUrl = ImagePathDefault;
                }
                Label_Date.Text = string.Format("{0:d. M. yyyy}", dateEventStartTmp);
                // A missing end date formats as an empty string.
                Label_Date_End.Text = string.Format("{0:d. M. yyyy}", dateEventEndTmp);
                Label_NameEvent.Text = nameEventTmp;
                // The event text is written out as HTML, not encoded.
                Literal_Event_Text.Text = textTmp;
            }
        }
    }
}
