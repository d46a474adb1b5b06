// Stand-in for AjaxControlToolkit's HTMLEditor.Editor (the toolkit is not served by any registry here):
// a text area whose posted text is Content; the toolbars only keep the buttons they are given.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit.HTMLEditor
{
    public class Toolbar
    {
        private readonly List<ToolbarButton.CommonButton> buttons = new List<ToolbarButton.CommonButton>();

        public List<ToolbarButton.CommonButton> Buttons { get { return buttons; } }
    }

    /// <summary>
    /// Renders a plain textarea whose posted text becomes Content, unlike the toolkit's editor,
    /// which draws a rich-text editing area with toolbars; buttons added to the toolbars here are
    /// kept but never drawn.
    /// </summary>
    public abstract class Editor : WebControl, IPostBackDataHandler
    {
        private readonly Toolbar topToolbar = new Toolbar();
        private readonly Toolbar bottomToolbar = new Toolbar();

        protected Editor()
        {
            FillTopToolbar();
            FillBottomToolbar();
        }

        public string Content
        {
            get { return (string)ViewState["Content"] ?? string.Empty; }
            set { ViewState["Content"] = value; }
        }

        protected Toolbar TopToolbar { get { return topToolbar; } }

        protected Toolbar BottomToolbar { get { return bottomToolbar; } }

        protected virtual void FillTopToolbar()
        {
        }

        protected virtual void FillBottomToolbar()
        {
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Textarea; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.WriteEncodedText(Content);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Content = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
