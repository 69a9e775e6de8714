/*
 * Sets up the HTML heading above the analysis panel, giving it the analysis-title CSS class and
 * the fixed text "Analysis" when Initialize runs.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.DesignXplorer.RomViewer.Core;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class AnalysisTitleController : ComponentController<IHtmlComponent>
    {

        public AnalysisTitleController(ICustomAppExtAPI api, IHtmlComponent controlledObj) : base(api, controlledObj)
        {
        }

        /// <summary>
        /// The cast assumes the component passed in is a ComponentRenderer; any other
        /// implementation throws InvalidCastException here.
        /// </summary>
        public void Initialize()
        {
            ((ComponentRenderer)ControlledObject).AddClassName("analysis-title");
            ControlledObject.SetHtmlContent("Analysis");
        }
    }

}
