/*
 * Shared user control that creates or edits an event, in a mode the host page sets through
 * SetTypeEvents before the control's Load. Init builds the events manager rooted at the events
 * image folder. On postback, Load rebuilds the calendar dates from the date text boxes; on a first
 * Edit request it fills every field from the Events row whose id is in the query. The Save click
 * then reads those dates and the editor text, turns any uploaded image into bytes and a format
 * name, and passes them to the manager's add or change call before redirecting.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Drawing;
using AjaxControlToolkit;
using BL;

namespace NorleRio.Controls {
    public partial class ControlAction : System.Web.UI.UserControl {

        #region Methods For Manipulation With Action


        /// <summary>
        /// Add is the first member, so it is the value of typeEvents when no host page calls
        /// SetTypeEvents.
        /// </summary>
        public enum TypeEvents { Add, Edit };

        #region Variable
        private IEventsManagemant actionManagemant;
        private TypeEvents typeEvents;
        #endregion

        #region Init Variable
        private static string eventsRootDirectory = "~/images/events/";
        #endregion

        protected void Page_Init(object sender, EventArgs e) {
            // Server.MapPath turns the virtual events folder into a physical path, which is passed
            // to the manager.
            actionManagemant = new EventsManagemant(Server.MapPath(eventsRootDirectory));
        }

        /// <summary>
        /// Nacte kalendar, odchyti primy udalosti na kalendar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e) {
            //Pokud se jedna o tridu TypeEvents.Edit
            if (typeEvents == TypeEvents.Edit) {
                // Edit needs an event id; without one the user is sent to the events admin page
                // and the request ends.
                if (Request.QueryString["id"] == null) {
                    Response.Redirect("~/Admin/Events/Default.aspx");
                }
                this.CheckBoxIsPublished.Visible = true;
                //pokud je postback, je nutne zmenit format do spravneho.
                //DatumMonth.Day.Year => Day.Month.Year
                if (this.Page.IsPostBack) {
                    // On postback the calendar extenders are reloaded from the posted text, so
                    // Save, which runs after Load, reads the dates the user typed.
                    SetTimeOnCalender();
                    ControlDateTime();
                }
                if (!this.Page.IsPostBack) {
                    // Only the first request loads the stored event; doing it on postback would
                    // overwrite the user's edits before Save.
                    SetAllComponents();
                }
            }
            //Pokud se jedna o tridu TypeEvents.Add
            if (typeEvents == TypeEvents.Add) {
                if (this.Page.IsPostBack) {
                    // Add mode rebuilds the dates only when both boxes are filled, because an
                    // empty start date makes SetTimeOnCalender throw.
                    if (this.TextBoxDateActionStart.Text != string.Empty && this.TextBoxDateActionEnd.Text != string.Empty) {
                        SetTimeOnCalender();
                    }
                }
            }
        }

        private void ControlDateTime() {
            DateTime dateStart = this.CalendarExt.SelectedDate.GetValueOrDefault();
            DateTime dateEnd = this.CalendarExtender1.SelectedDate.GetValueOrDefault();
        }

        private void SetAllComponents() {
            string cmdstr = "SELECT Publish, Name, Text, Image, DateEventStart, DateEventEnd FROM Events WHERE EventId = @eventId";

            SqlConnection conn = new SqlConnection(Database.getConnectionString());
            SqlCommand cmd = new SqlCommand(cmdstr, conn);
            // The query id is passed as a parameter; an id that matches no row leaves every field
            // at its markup default.
            cmd.Parameters.AddWithValue("@eventId", Request.QueryString["id"]);
            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read()) {
                    // A NULL Publish value is treated the same as false.
                    if (reader.IsDBNull(0) || reader.GetBoolean(0) == false)
                        this.CheckBoxIsPublished.Checked = false;
                    else this.CheckBoxIsPublished.Checked = true;
                    this.TextBoxActionName.Text = reader.GetString(1);
                    this.LiteEditorControl.Content = reader.GetString(2);
                    string nameImage = reader.GetString(3);
                    // An event that already has an image hides the upload field and its validator
                    // and shows the delete button.
                    if (nameImage != string.Empty) {
                        this.FileUploadActionImage.Visible = false;
                        ValidatorFileUpload.Visible = false;
                        this.ButtonDeleteImage.Visible = true;
                    }
                    this.CalendarExt.SelectedDate = reader.GetDateTime(4);
                    // The end date is optional, and NULL leaves the second calendar unset.
                    if (!reader.IsDBNull(5))
                        this.CalendarExtender1.SelectedDate = reader.GetDateTime(5);
                }
            }
            finally {
                conn.Close();
            }
        }

        private void SetTimeOnCalender() {
            try {
                // Convert.ToDateTime parses with the current culture; text it rejects falls
                // through to the manual month.day.year parse below.
                this.CalendarExt.SelectedDate = Convert.ToDateTime(this.TextBoxDateActionStart.Text);
            }
            catch (FormatException) {
                string item = this.TextBoxDateActionStart.Text;
                string tmp = string.Empty;
                int[] datum = new int[3];
                int i = 0;
                // Splits on '.', dropping zeros at the start of a part. For example, "03.15.2012"
                // gives 3, 15 and 2012, read as month, day and year: March 15, 2012. A part made
                // only of zeros becomes empty and Convert.ToInt32 throws, and more than two dots
                // run past the three-slot array.
                foreach (char c in item) {
                    if (c == '.') {
                        datum[i++] = Convert.ToInt32(tmp);
                        tmp = string.Empty;
                        continue;
                    }
                    if (c == '0' && tmp.Length == 0)
                        continue;
                    tmp += c;
                }
                datum[i] = Convert.ToInt32(tmp);
                // The DateTime constructor throws ArgumentOutOfRangeException when the numbers
                // form no real date, such as month 15.
                DateTime dd = new DateTime(datum[2], datum[0], datum[1]);
                this.CalendarExt.SelectedDate = dd;
            }
            try {
                this.CalendarExtender1.SelectedDate = Convert.ToDateTime(this.TextBoxDateActionEnd.Text);
            }
            catch (FormatException) {
                // Unlike the start date, an empty end date is allowed and leaves the second
                // calendar as it was.
                string item = this.TextBoxDateActionEnd.Text;
                //datum konce akce neni vyplneno
                if (item == string.Empty)
                    return;
                string tmp = string.Empty;
                int[] datum = new int[3];
                int i = 0;
                foreach (char c in item) {
                    if (c == '.') {
                        datum[i++] = Convert.ToInt32(tmp);
                        tmp = string.Empty;
                        continue;
                    }
                    if (c == '0' && tmp.Length == 0)
                        continue;
                    tmp += c;
                }
                datum[i] = Convert.ToInt32(tmp);
                DateTime dd = new DateTime(datum[2], datum[0], datum[1]);
                this.CalendarExtender1.SelectedDate = dd;
            }
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Zpracovava <code>ButtonSave_Click</code> volanou udalost
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ButtonSave_Click(object sender, EventArgs e) {
            // Redirects only when AddEditNewAction returns true, so a rejected image keeps the
            // user on the form with the validator message; an edit returns to the same event.
            if (typeEvents == TypeEvents.Add) {
                if (AddEditNewAction())
                    Response.Redirect("~/Admin/Events/ListAction.aspx");
            }
            if (typeEvents == TypeEvents.Edit) {
                if (AddEditNewAction())
                    Response.Redirect("~/Admin/Events/EditAction.aspx?id=" + Request.QueryString["id"]);
            }
        }

        /// <summary>
        /// Metoda na pridani nebo zmenu akce.
        /// </summary>
        private bool AddEditNewAction(){
            if (this.FileUploadActionImage.HasFile) {
                System.Web.HttpPostedFile hpfImageActionLook = this.FileUploadActionImage.PostedFile;
                int imageSizecontentLength = this.FileUploadActionImage.PostedFile.ContentLength;
                // Uploads over 100000 bytes mark the validator invalid and stop before anything is
                // saved.
                if (imageSizecontentLength > 100000) {
                    //překontrolovat velikost fotky
                    ValidatorFileUpload.ErrorMessage = "Maximální povolená velikost obrázku je do 100kB";
                    ValidatorFileUpload.IsValid = false;
                    return false;
                }
                // The whole upload is read into one array sized by ContentLength, the size checked
                // above.
                byte[] myBLobArray = new byte[hpfImageActionLook.ContentLength];
                hpfImageActionLook.InputStream.Read(myBLobArray, 0, hpfImageActionLook.ContentLength);
                string format = string.Empty;
                // Maps the browser-sent MIME type to a format name: image/jpg and image/jpeg both
                // give jpg, and any other type gives "none", which is still passed on.
                switch (hpfImageActionLook.ContentType) {
                    case "image/jpg": format = "jpg";
                        break;
                    case "image/jpeg": format = "jpg";
                        break;
                    case "image/gif": format = "gif";
                        break;
                    case "image/png": format = "png";
                        break;
                    case "image/bmp": format = "bmp";
                        break;
                    default: format = "none";
                        break;
                }
                if (TypeEvents.Add == typeEvents) {
                    actionManagemant.addEvent(TextBoxActionName.Text, LiteEditorControl.Content, myBLobArray, format, CalendarExt.SelectedDate.GetValueOrDefault(), CalendarExtender1.SelectedDate.GetValueOrDefault());
                }
                if (TypeEvents.Edit == typeEvents) {
                    // Edit also passes the Publish checkbox, which is shown only in Edit mode;
                    // Guid.Parse throws FormatException if the id is not a GUID.
                    actionManagemant.changeEvent(Guid.Parse(Request.QueryString["id"]), TextBoxActionName.Text, LiteEditorControl.Content, myBLobArray, format, CalendarExt.SelectedDate.GetValueOrDefault(), CalendarExtender1.SelectedDate.GetValueOrDefault(), CheckBoxIsPublished.Checked);
                }
            }
            else {
                if (TypeEvents.Add == typeEvents) {
                    // Without an upload, a null image and an empty format are passed; unset dates
                    // fall back to DateTime's default through GetValueOrDefault.
                    actionManagemant.addEvent(TextBoxActionName.Text, LiteEditorControl.Content, null, string.Empty, CalendarExt.SelectedDate.GetValueOrDefault(), CalendarExtender1.SelectedDate.GetValueOrDefault());
                }
                if (TypeEvents.Edit == typeEvents) {
                    actionManagemant.changeEvent(Guid.Parse(Request.QueryString["id"]), TextBoxActionName.Text, LiteEditorControl.Content, null, string.Empty, CalendarExt.SelectedDate.GetValueOrDefault(), CalendarExtender1.SelectedDate.GetValueOrDefault(), CheckBoxIsPublished.Checked);
                }
            }
            return true;
        }

        /// <summary>
        /// Akce udalost pro mazani obrazku.
        /// </summary>
        protected void ButtonDeleteImage_Click(object sender, EventArgs e) {
            // Redirecting to the edit page reloads it as a first request, so SetAllComponents
            // rereads the event.
            actionManagemant.deleteImageEvent(Guid.Parse(Request.QueryString["id"]));
            Response.Redirect("~/Admin/Events/EditAction.aspx?id=" + Request.QueryString["id"]);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Nastavi typ trid v dané třídě.
        /// </summary>
        /// <param name="events">Nastavena hodntota tridy <code>TypeEvents</code>. (Add nebo Edit)</param>
        public void SetTypeEvents(TypeEvents events) {
            // Must be called before this control's Load, as the host page's Load does, because
            // Load branches on the mode.
            typeEvents = events;
        }
        #endregion
    }
}
