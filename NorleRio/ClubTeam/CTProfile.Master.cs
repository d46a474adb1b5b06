/*
 * Master page code-behind that declares two labels and a nested content placeholder; Page_Load is
 * empty, so the labels keep what the markup sets.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

using BL;

namespace NorleRio.ClubTeam
{
    public class CTProfile : System.Web.UI.MasterPage
    {
        protected Label LabelNameCard;
        protected Label LabelProfileName;
        protected ContentPlaceHolder CTProfileNestedMPMain;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
