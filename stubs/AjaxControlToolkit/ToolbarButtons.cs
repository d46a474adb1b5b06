// Stand-in for AjaxControlToolkit's HTMLEditor toolbar buttons (the toolkit is not served by any
// registry here): names only, the stand-in editor has no toolbar to draw them in.
namespace AjaxControlToolkit.HTMLEditor.ToolbarButton
{
    public abstract class CommonButton
    {
    }

    public class Bold : CommonButton
    {
    }

    public class Italic : CommonButton
    {
    }

    public class DesignMode : CommonButton
    {
    }

    public class PreviewMode : CommonButton
    {
    }
}
