/*
 * Editor derived from the AjaxControlToolkit HTML editor with a reduced toolbar set: Bold and
 * Italic on top, Design and Preview mode below. The base Fill methods are not called, so only
 * these four buttons appear.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using AjaxControlToolkit;
using AjaxControlToolkit.HTMLEditor;
using AjaxControlToolkit.HTMLEditor.ToolbarButton;

namespace NorleRio.Controls
{
    public class LiteEditorControl : AjaxControlToolkit.HTMLEditor.Editor
    {
        protected override void FillTopToolbar()
        {
            TopToolbar.Buttons.Add(new Bold());
            TopToolbar.Buttons.Add(new Italic());
        }

        protected override void FillBottomToolbar()
        {
            BottomToolbar.Buttons.Add(new DesignMode());
            BottomToolbar.Buttons.Add(new PreviewMode());
        }
    }
}
