/*
 * Exports a solved response surface to a file chosen in a save dialog, with the same action
 * offered from several places in the UI. The abstract base class holds both the action and the
 * visibility logic. Invoke finds the response-surface container, reads the fitting type and
 * whether any input is discrete, and builds the file-type filters from them. It then passes the
 * chosen folder, bare file name and a format tag to ExportResponseSurfaceInvoker. GuiItemCallBack
 * shows the entry when the export feature is on and a response-surface container is selected, and
 * enables it for solved surfaces of four fitting types. The subclasses differ in the attributes
 * that place the entry and in extra checks made before calling the base callback.
 */
using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Core.Commands.Standard;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using static Melmedex.UI.Views.TableModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using System.IO;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Holds no fields; each call reads everything it needs from the context it receives.
    /// </summary>
    public abstract class ExportResponseSurfaceDatabaseBaseGuiOperation : IGuiOperation,
        IGuiOperationContainer
    {
        
        public void Invoke(GuiOperationContext context)
        {
            // Without a response-surface container selected in the project view, the export does
            // nothing.
            DataContainerReference container = context.Workspace.GetModelContainerFromSelectionInProjectView("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface");
            if (container == null)
            {
                return;
            }
            DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context.CommandContext, container);
            // The fitting type decides which export formats the save dialog offers.
            enumFittingType fittingType = (enumFittingType)GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, metaModel, "FittingType");

            var inputsRef = Commands.Addin.GetInputsFromContainerNoLock(context.CommandContext, container);

            // Set when any input parameter is discrete; the loop stops at the first discrete input
            // it finds.
            bool hasDiscreteVariables = false;

            foreach (DataReference inputRef in inputsRef)
            {
                InputParameterDataObject input = context.Project.TryBind<InputParameterDataObject>(inputRef);
                
		        if (input.IsDiscrete)
                {
                    hasDiscreteVariables = true;
                    break;
                }
            }

            string fileName = null;
            int selectedFilterIndex = 0;
            // These formatted strings are also the keys of the format mapping built after the
            // dialog, so both places must use the same strings.
            string dxRomFilter = Message.Format("DesignXplorer Native Database (*.dxrom)|*.dxrom");
            string fmuFilter = Message.Format("Functional Mock-up Unit (version 1.0) (*.fmu)|*.fmu");
            string vhdlFilter = Message.Format("VHDL-AMS Language file (*.vhd) (Beta)|*.vhd");
        
            List<string> filters = new List<string>();
            // Both polynomial regression types offer FMU and DXROM, plus VHDL when no input is
            // discrete and the VHDL feature is on. Kriging and MARS offer FMU and DXROM, and any
            // other fitting type adds no filter.
            switch (fittingType)
            {
                case enumFittingType.ManualPolynomialRegression:
                case enumFittingType.StandardPolynomialRegression:
                    filters.Add(fmuFilter);
                    filters.Add(dxRomFilter);
                    if (!hasDiscreteVariables && Features.Current.GetFeatureState("DesignXplorer.ExportResponseSurfaceAsVHDL").IsEnabled)
                    {
                        filters.Add(vhdlFilter);
                    }
                    break;

                case enumFittingType.ManualKrigingFitting:
                    filters.Add(fmuFilter);
                    filters.Add(dxRomFilter);
                    break;

                case enumFittingType.MarsFitting:
                    filters.Add(fmuFilter);
                    filters.Add(dxRomFilter);
                    break;

                default:
                    // Do nothing
                    break;
            }
            // Each filter is a description and a pattern joined by '|', so two filters joined with
            // '|' form one four-field string for the dialog.
            string filefilter = string.Join("|", filters);
            // The dialog opens in the project's directory.
            string projectFilePath = context.Project.FileManager.GetProjectDirectoryPath();

            // Both fileName and selectedFilterIndex are passed by ref and receive the chosen path
            // and the chosen filter.
            var result = FileDialog.ShowSaveDialog(context.Workspace.FrameWindow.Window, projectFilePath, filefilter, default(FileDialogOptions), ref fileName, Message.Format("Export Response Surface"), "", true, ref selectedFilterIndex);
            if (result == DialogResult.OK)
            {
                // Maps the chosen filter string back to the format tag the export command expects.
                // VHDL is mapped only when its feature is on, which is also required before its
                // filter can be offered.
                Dictionary<string, string> _mapping = new Dictionary<string, string>();
                _mapping.Add(dxRomFilter, "DXROM");
                _mapping.Add(fmuFilter, "FMU");
                if (Features.Current.GetFeatureState("DesignXplorer.ExportResponseSurfaceAsVHDL").IsEnabled)
                {
                    _mapping.Add(vhdlFilter, "VHDL");
                }

                string saveExportFolder = Path.GetDirectoryName(fileName);
                // The index is read back into the filters list, so that list's order must match
                // the order of the filters shown in the dialog.
                string saveExportFormat = _mapping[filters[selectedFilterIndex]];
                // The extension is stripped and the path is rebuilt from the folder and the bare
                // name, so the export command receives a path without an extension plus a separate
                // format tag.
                fileName = Path.GetFileNameWithoutExtension(fileName);
                double maxPredictionLimit = 1.0;

                // The chosen folder is stored through OptionsHelper before the export runs, with a
                // fixed prediction limit of 1.0.
                OptionsHelper.SetExportUIFolder(saveExportFolder);
                ExportResponseSurfaceInvoker.InvokeAndWait(context.CommandContext, metaModel, Path.Combine(saveExportFolder, fileName), saveExportFormat, maxPredictionLimit);
            }   
        }

        
        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // Starts hidden, so the early returns for a disabled export feature or a missing
            // container leave the entry hidden.
            context.Visible = false;
            if (!Features.Current.GetFeatureState("DesignXplorer.ExportResponseSurface").IsEnabled)
                return;

            
            DataContainerReference container = context.Workspace.GetModelContainerFromSelectionInProjectView("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface");
            if (container == null)
            {
                return;
            }
            context.Visible = true;
            

            
            // Visibility checks use the query context, while Invoke uses the command context for
            // the same lookups.
            Melmedex.Core.DataModel.DataReference metaModel = Commands.Addin.GetMetaModelFromContainer(context.QueryContext, container);
            // Enabling needs both a solved meta-model and one of the four fitting types for which
            // Invoke builds filters.
            bool isMetaModelSolved = (enumMMSolveStatus)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, metaModel, "SolveStatus") == enumMMSolveStatus.Solved;
            bool isValidResponseSurfaceType = false;
            enumFittingType fittingType = (enumFittingType)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, metaModel, "FittingType");
            if (fittingType == enumFittingType.ManualPolynomialRegression || fittingType == enumFittingType.StandardPolynomialRegression
                || fittingType == enumFittingType.ManualKrigingFitting || fittingType == enumFittingType.MarsFitting)
            {
                isValidResponseSurfaceType = true;
            }
            
            context.Enabled = isMetaModelSolved && isValidResponseSurfaceType;            
        }
    }

    
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.InvisibleInRibbon |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInMenu |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInContextMenu)]
    [GuiOperationAttribute("Export Response Surface", ImageName = "ExportResponseSurface")]
    [ApplicableViewAttribute("ProjectSchematic")]
    [ToggleVisibilityContainerTypeAttribute("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    [ContextMenuEntryAttribute(Priority = 15.1f)]
    public class ExportResponseSurfaceDatabaseContextMenuGuiOperation : ExportResponseSurfaceDatabaseBaseGuiOperation
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // An entry that is already hidden skips the base check, which could otherwise set
            // Visible to true.
            if (!context.Visible)
            {
                return;
            }
            base.GuiItemCallBack(context);
        }
    }

    
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.InvisibleInRibbon |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInMenu |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInContextMenu)]
    [GuiOperationAttribute("Export Response Surface", ImageName = "ExportResponseSurface")]
    [ApplicableViewAttribute("Data")]
    [ToggleVisibilityAttribute(typeof(Melmedex.DesignXplorer.GUI.DXMetaModelNodeTag))]
    [ContextMenuEntryAttribute(Priority = 15.1f)]
    public class ExportResponseSurfaceDatabaseNodeContextMenuGuiOperation : ExportResponseSurfaceDatabaseBaseGuiOperation
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Like the project-schematic variant, this one keeps an already hidden entry hidden;
            // it is toggled by a meta-model node tag in the Data view.
            if (!context.Visible)
            {
                return;
            }
            base.GuiItemCallBack(context);
        }
    }
    
    
    /// <summary>
    /// The toolbar variant adds no override, so the base callback decides visibility without the
    /// early exit that the context-menu variants use.
    /// </summary>
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.InvisibleInContextMenu |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInRibbon |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInMenu)]
    [GuiOperationAttribute("Export Response Surface", ImageName = "ExportResponseSurface")]
    [ApplicableViewAttribute("TabularDataView")]
    [ApplicableViewAttribute("Property")]
    [ApplicableViewAttribute("Charts")]
    [ApplicableViewAttribute(TabSourceType = "Project")]
    [ToolbarButtonAttribute(Priority = 4.0f, ToolTipText = "Export full response surface as a reduced order model")]
    [ApplicableViewAttribute("Data")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    public class ExportResponseSurfaceDatabaseToolBarGuiOperation : ExportResponseSurfaceDatabaseBaseGuiOperation
    {

    }

    
    [GuiOperationAttribute("Export Response Surface", ImageName = "ExportResponseSurface")]
    [ApplicableViewAttribute("Charts")]
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.InvisibleInMenu |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInRibbon |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInToolbar)]
    [ContextMenuEntryAttribute(Priority = 15.3f, IsDefault = false)]
    public class ExportResponseSurfaceDatabaseOperation : ExportResponseSurfaceDatabaseBaseGuiOperation
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // In a chart view the base check runs only when the Data view's single selection is a
            // tree node whose outline entity has the type ResponseChart. In other views, or with
            // any other selection, Visible and Enabled stay as the context set them.
            if (context.View is ChartView)
            {
                Melmedex.UI.Views.DataView dataView = context.View.Workspace.GetView("Data") as Melmedex.UI.Views.DataView;
                if (dataView != null)
                {
                    DXTreeNodeTag tag = dataView.GetSingleUISelection<DXTreeNodeTag>();
                    if ((tag != null) && (tag.HasOutlineEntity()) && (tag.GetOutlineEntity().Type == "ResponseChart"))
                    {
                        base.GuiItemCallBack(context);
                    }
                }
            }
        }
    }
}
