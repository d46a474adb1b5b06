// Stand-in for AjaxControlToolkit's ComboBox (the toolkit is not served by any registry here):
// a plain drop-down list.
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ComboBox : DropDownList
    {
    }
}
