/*
 * Renderer for the help panel. InternalCreateData creates its data with two localized labels under
 * "Title" and "EmptyContent". The two SetHtmlContent overloads switch between inline HTML and a
 * file: each one sets its own field and empties the other, so only one source is filled at a time.
 */
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("helpContentComponent", isActionComponent: true)]
    public class HelpContentComponentRenderer : ComponentRenderer, IHelpComponent
    {
        #region Constructor

        public HelpContentComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        #endregion

        protected override DataWebObject InternalCreateData()
        {
            HelpContentWebObject webObject = new HelpContentWebObject(_componentWebObject.Name);
            webObject.TranslatedTexts = new Dictionary<string, string>();
            // Both texts are formatted once, when the object is created, so they keep the locale
            // in force at that moment.
            webObject.TranslatedTexts["Title"] = Melmedex.Core.Locale.Message.Format("Help");
            webObject.TranslatedTexts["EmptyContent"] = Melmedex.Core.Locale.Message.Format("No wizard help is available");

            return webObject;
        }

        public void SetHtmlContent(string htmlFolder, string content)
        {
            string cntt = content.Replace("%appdir%", "file:///" + htmlFolder);

            (_data as HelpContentWebObject).Content = cntt;
            (_data as HelpContentWebObject).FileName = "";
        }

        /// <summary>
        /// Clearing Content makes the file the only source; the as-cast throws if _data is not a
        /// HelpContentWebObject.
        /// </summary>
        public void SetHtmlContent(string filename)
        {
            (_data as HelpContentWebObject).FileName = filename;
            (_data as HelpContentWebObject).Content = "";
        }
    }
}
