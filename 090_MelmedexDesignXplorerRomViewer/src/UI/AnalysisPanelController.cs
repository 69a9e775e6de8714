/*
 * Drives the properties panel that shows an analysis: Initialize sets its display options, and
 * SetAnalysis fills it with the analysis user object's properties.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class AnalysisPanelController : ComponentController<PropertiesComponentRenderer>
    {
        public AnalysisPanelController(ICustomAppExtAPI api, PropertiesComponentRenderer controlledObj) : base(api, controlledObj)
        {
        }

        public void Initialize()
        {
            Component.OneLineDisplay = false;
            // Labels are drawn in white.
            Component.LabelColor = "#FFFFFF";
        }

        internal void SetAnalysis(AnalysisUserObjectController analysis)
        {
            Component.SetProperties(analysis.UserObject.Properties);
        }
    }

}
