/*
 * Opens a dialog showing the report image of the design point behind the first selected point on a
 * chart. Both members follow the same chain: the chart view, its ChartController, the
 * BaseChartDataObject behind it, the model container's module data, and finally its
 * DesignPointReportSetting. The first selected chart point's input parameter values are mapped
 * back to project parameters. The parameter set observer then uses them to find a matching design
 * point. GuiItemCallBack shows the item when points are selected and an observer exists, and
 * enables it only when the matched design point has been solved. Invoke caches that point's image
 * and opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI.Synchronizers;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// GUI Operation for Showing Related Report Image of Chart View
    /// </summary>
    [GuiOperation("Show Report Image", AllowNestedOperations = false),
    Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Unchecked),
    ContextMenuEntry(Priority = 12.1f)]
    public class ShowReportImage : IGuiOperation
    {
        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            ChartView chartView = context.View as ChartView;            
            if (chartView is null || chartView.Model is null)
                return;
            ChartController chartController = (chartView.Model.Controller(context.CommandContext) as ChartController);
            if (chartController is null)
                return;
            IChartDataModelAccess chartDataModelAccess = chartController.ChartDataModelAccess;
            // The data model access must be a BaseChartDataObject, because its Model gives the
            // container that holds the module data.
            if (!(chartDataModelAccess is BaseChartDataObject))
                return;
            BaseChartDataObject chartDataObject = (BaseChartDataObject)chartDataModelAccess;
                
            DataContainerReference modelContainer = chartDataObject.Model.Container;
            DataObjectContainer moduleData = null;
            // The read lock covers only the container object lookup and is released before the
            // settings are queried.
            using (context.CommandContext.ContainerReadLock(modelContainer))
                moduleData = context.CommandContext.Project.GetContainerObject(modelContainer, "DesignXplorer_MagicKey") as DataObjectContainer;
            if (moduleData is null)
                return;
            // If the module data has no DesignPointReportSetting object, nothing is shown.
            var reportSettingsEntity = (DesignPointReportSettingEntity)moduleData.GetDataObjectsByType("DesignPointReportSetting").TryFirst();
            if (reportSettingsEntity is null)
                return;
            // This is the configured image name, which is joined below with the design point name
            // to form the cache key.
            string reportabilityPoint = reportSettingsEntity.DesignPointReportImage;
            
            // Only the first qualifier is used below; GuiItemCallBack shows the item only when
            // this list is not empty.
            List<ChartPointQualifier> qualifiers = chartDataModelAccess.GetSelectedChartPointQualifiers(context.CommandContext).ToList();
            var parameterSetObserver = DesignXplorer.Commands.Addin.ParameterSetObserver;
            if (parameterSetObserver is not null)
            {
                Dictionary<DataReference, object> parameterValues = new Dictionary<DataReference, Object>();
                // Only input parameters are kept, keyed by the project parameter that each
                // DesignXplorer parameter adapts; outputs and parameters with no project
                // counterpart are left out of the lookup.
                foreach(var kvp in qualifiers[0].ParameterValues)
                {
                    DXParameterDataObject parameter = context.CommandContext.Project.TryBind<DXParameterDataObject>(kvp.Key);
                    if (parameter is not null && parameter.Input)
                    {
                        DataReference parameterRef = DesignXplorer.Commands.Addin.GetProjectParameterFromIParameterItf(context.CommandContext, parameter.AdaptedObject);
                        Quantity value = new Quantity();
                        if (!(parameterRef is null))
                        {
                            Quantity.TryParse(kvp.Value, out value);
                            // Assigning through the indexer means that if two chart parameters
                            // resolve to the same project parameter, the last value wins.
                            parameterValues[parameterRef] = value;
                        }
                    }
                }                
                // The observer looks for a design point matching these values; a null result means
                // no match, and no dialog opens.
                DataReference designPointDataModel = DesignXplorer.Commands.Addin.ParameterSetObserver.GetDesignPointFromParametersValues(parameterValues);
                if (!(designPointDataModel is null))
                {
                    // Report image names and paths are loaded from the module data before the path
                    // lookup below.
                    chartController.ReportImageManagerBase.FetchReportImageNameAndPaths(moduleData);
                    
                    // For example, a design point named DP3 with the setting Image gives the key
                    // "DP3 Image".
                    string reportabilityPointForImageNameCreation = designPointDataModel.Name + " " + reportabilityPoint;
                    string reportImagePath = chartController.ReportImageManagerBase.GetDesignPointReportImagePath(designPointDataModel);
                    
                    // The image is put into the cache under the same key that the dialog below is
                    // opened with.
                    ReportImageCache.Instance.GetOrCreateIcon(reportabilityPointForImageNameCreation, reportImagePath, 80);
                    var designPointDataObject = context.CommandContext.Project.TryBind<DesignPointEntity>(designPointDataModel);
                    
                    // The dialog description uses the design point's DisplayText, while the cache
                    // key uses its Name.
                    string imageDesc = designPointDataObject.DisplayText + " " + reportabilityPoint;
                    ReportImageDialog.PopupDialog(reportabilityPointForImageNameCreation, imageDesc);                    
                }
            }
        }
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The item starts hidden and disabled, and each failed lookup below returns with it
            // still in that state.
            context.Visible = false;
            context.Enabled = false;
            ChartView chartView = context.View as ChartView;
            if (chartView is null || chartView.Model is null)
                return;
            // The controller is looked up with CurrentContext's command context, while the module
            // data below is read through the query context.
            ChartController chartController = (chartView.Model.Controller(CurrentContext.AsCommandContext) as ChartController);
            if (chartController is null)
                return;
            IChartDataModelAccess chartDataModelAccess = chartController.ChartDataModelAccess;
            if (!(chartDataModelAccess is BaseChartDataObject))
                return;
            BaseChartDataObject chartDataObject = (BaseChartDataObject)chartDataModelAccess;

            DataContainerReference modelContainer = chartDataObject.Model.Container;
            DataObjectContainer moduleData = null;
            using (context.QueryContext.ContainerReadLock(modelContainer))
                moduleData = context.QueryContext.Project.GetContainerObject(modelContainer, "DesignXplorer_MagicKey") as DataObjectContainer;
            if (moduleData is null)
                return;
            var reportSettingsEntity = (DesignPointReportSettingEntity)moduleData.GetDataObjectsByType("DesignPointReportSetting").TryFirst();
            if (reportSettingsEntity is null)
                return;
            string reportabilityPoint = reportSettingsEntity.DesignPointReportImage;
            // A setting equal to DefaultReportImageName keeps the item hidden.
            if (reportabilityPoint == DesignPointReportSettingEntity.DefaultReportImageName)
                return;

            List<ChartPointQualifier> qualifiers = chartDataModelAccess.GetSelectedChartPointQualifiers(context.QueryContext).ToList();
            var parameterSetObserver = DesignXplorer.Commands.Addin.ParameterSetObserver;
            // The item becomes visible as soon as a point is selected and an observer exists.
            // Whether it is enabled depends on the design point lookup that follows.
            if (qualifiers.Count > 0 && parameterSetObserver is not null)
            {
                context.Visible = true;
                Dictionary<DataReference, object> parameterValues = new Dictionary<DataReference, object>();
                foreach (var kvp in qualifiers[0].ParameterValues)
                {

                    DXParameterDataObject parameter = context.QueryContext.Project.TryBind<DXParameterDataObject>(kvp.Key);


                    if (parameter is not null && parameter.Input)
                    {
                        DataReference parameterRef = DesignXplorer.Commands.Addin.GetProjectParameterFromIParameterItf(context.QueryContext, parameter.AdaptedObject);
                        Quantity value = new Quantity();
                        if (!(parameterRef is null))
                        {
                            Quantity.TryParse(kvp.Value, out value);
                            parameterValues[parameterRef] = value;
                        }
                    }
                }
                
                // The values are mapped the same way as in Invoke, so the enabled state reflects
                // the same design point that Invoke would show.
                DataReference designPointDataModel = DesignXplorer.Commands.Addin.ParameterSetObserver.GetDesignPointFromParametersValues(parameterValues);
                if (!(designPointDataModel is null))
                {
                    var designPointDataObject = context.QueryContext.Project.TryBind<DesignPointEntity>(designPointDataModel);
                    // Only a solved design point enables the item; an unmatched or unsolved point
                    // leaves it visible but disabled.
                    if (designPointDataObject.HasBeenSolved)
                    {
                        context.Enabled = true;
                    }
                }
            }
        }

        #endregion
    }
}
