/*
 * Lets a logged-in user register a club or team name. The button handler only copies the typed
 * name and the user name into fields. Page_PreRender, which runs later in the same postback,
 * validates the name, checks that it is unique in CTProfile, and then calls the add_reg_CTProfile
 * procedure. On success it redirects to the new profile page. Validation failures are reported
 * through revNameCTProfile's message and IsValid flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

using BL;

namespace NorleRio
{
    public class WebForm4 : System.Web.UI.Page
    {
        protected Label labelNameCTProfile;
        protected TextBox textBoxNameCTProfile;
        protected RequiredFieldValidator rfvNameCTProfile;
        protected RegularExpressionValidator revNameCTProfile;
        protected Button btnReg;

        /// <summary>
        /// These are per-request fields: they are set only when btnReg_Click has run in this
        /// postback, and are null otherwise, so PreRender does nothing on other requests.
        /// </summary>
        string userName = null;
        string profileName = null;

        SqlConnection conn = null;

        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                if (userName != null && profileName != null)
                {
                    // Names over 50 characters are rejected before any database work.
                    if (profileName.Length > 50)
                    {
                        revNameCTProfile.ErrorMessage = "Jméno klubu/týmu nesmí být delší než 50 znaků)";
                        revNameCTProfile.IsValid = false;
                        return;
                    }

                    // Every character must be a letter, digit or whitespace. For example, "FC Rio
                    // 2" passes, while "Rio_1" fails on the underscore.
                    foreach (char c in profileName)
                    {
                        if (!(char.IsWhiteSpace(c) || char.IsNumber(c) || char.IsLetter(c)))
                        {
                            revNameCTProfile.ErrorMessage = "Byly zadány nepovolené znaky. Jméno může obsahovat znaky (a-z, A-Z, 0-9, - a bílý znak)"; 
                            revNameCTProfile.IsValid = false;
                            return;
                        } 
                    }

                    conn = new SqlConnection(Database.getConnectionString());
                    SqlCommand cmdVerify = new SqlCommand(
                        "SELECT count(*) FROM CTProfile WHERE CTName = @CTName", conn);
                    SqlParameter spCTName = new SqlParameter("@CTName", SqlDbType.NVarChar);
                    spCTName.SqlValue = profileName;
                    cmdVerify.Parameters.Add(spCTName);

                    try
                    {
                        conn.Open();
                        // count(*) comes back as an int, so the cast matches; any existing row
                        // with the same CTName stops registration.
                        if ((int)cmdVerify.ExecuteScalar() > 0)
                        {
                            revNameCTProfile.ErrorMessage = "Tento klub/tým je již zaregistrován, zadejte prosím jiné jméno.";
                            revNameCTProfile.IsValid = false;
                            conn.Close();
                            return;
                        }

                        // The connection is closed here and reopened for the insert, so the two
                        // commands never overlap on one connection.
                        if (conn.State == ConnectionState.Open)
                            conn.Close();

                        string sql = "EXEC [add_reg_CTProfile] @username, @profilename";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.Parameters.Add("@username", SqlDbType.NVarChar);
                        cmd.Parameters["@username"].Value = userName;
                        cmd.Parameters.AddWithValue("@profilename", profileName);
                        try
                        {
                            conn.Open();
                            // The page is left only when the procedure reports affected rows.
                            // Response.Redirect ends the request, and the finally blocks still run
                            // and close the connection again, which SqlConnection allows.
                            if (cmd.ExecuteNonQuery() > 0)
                            {
                                conn.Close();
                                // The name goes into the query string unencoded; the character
                                // rule above allows only letters, digits and whitespace.
                                Response.Redirect("~/ClubTeam/Profile.aspx?CTProfile=" + profileName);
                            }
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            { // Nepřihlášeným nepovolí vstup na stránku
                // Anonymous users are sent to the login page with a ReturnUrl that brings them
                // back here after signing in.
                Response.Redirect("~/Login.aspx?ReturnUrl=~/Registration/RegCT.aspx");
            }
        }

        /// <summary>
        /// Runs after Page_Load and before Page_PreRender, which is why PreRender can see the
        /// values captured here.
        /// </summary>
        protected void btnReg_Click(object sender, EventArgs e)
        {
            profileName = textBoxNameCTProfile.Text;
            userName = HttpContext.Current.User.Identity.Name;
        }
    }
}
