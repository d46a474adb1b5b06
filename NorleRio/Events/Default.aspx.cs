using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using BL;


namespace NorleRio.Events {
    public partial class WebForm2 : System.Web.UI.Page {

        #region Init Variables
        private static string imagesPath = "~\\images\\events\\";
        private static string imageDefaultPath = "~\\images\\default_event.png";
        #endregion

        protected void Page_Load(object sender, EventArgs e) {
            // Binds the whole page on every load, postbacks included.
            this.DataBind();
        }

        /// <summary>
        /// Saves z textu odstrani HTML/ASPX a orez esa na 650 znaku.
        /// </summary>
        /// <param name="Text">Plny text pro orez.</param>
        public string GetLiteral(object Text) {
            // Tags are stripped first, then the text is cut to 650 characters plus "...". A
            // 700-character text becomes 653 characters.
            Text = StripHTML((string)Text);
            if (Text.ToString().Length > 650)
                return Text.ToString().Substring(0, 650) + "...";
            else return Text.ToString();
        }

        /// <summary>
        /// Zbavi definovany text vsech html a asp znacek
        /// </summary>
        /// <param name="str">Retezec pro zpracovni regularnim vyrazem.</param>
        /// <returns>Retezec bez html znaku.</returns>
        private string StripHTML(string str) {
            try {
                // The lazy match removes each tag on its own, so "<b>x</b>" gives "x". "." does
                // not match a newline, so a tag split across lines is kept.
                string pattern = "<.*?>";
                return Regex.Replace(str, pattern, String.Empty);
            }
            catch {
                // Any failure, for example a null input, gives an empty string.
                return String.Empty;
            }
        }

        /// <summary>
        /// Prevede datovy typ DateTime do daoveho formatu pro zobrazeni datumu pridani.
        /// </summary>
        /// <param name="Created">Datum vloni dle typu DateTime.</param>
        /// <returns>Formatovane datum pro zobrazeni.</returns>
        public static string GetDate(object Created) {
            // The month name follows the current culture.
            return string.Format("{0:d. MMMM yyyy}", (DateTime)Created);
        }

        public static string GetUrlImage(object nameEvent, object imageEvent) {
            // The folder is the event name without diacritics, matching how event images are
            // stored.
            if (imageEvent == null || imageEvent.ToString() == string.Empty)
                return imageDefaultPath;
            else return imagesPath + Diacritics.RemoveDiacritics(nameEvent.ToString()) + "\\" + imageEvent.ToString();
        }
    }
}
