/*
 * Imports every design point from the project's parameter set into the model behind the current
 * selection, as a context-menu command. Invoke builds an ImportOperationsHelper to resolve the
 * target model and asks DesignSetHelper to check each point's input values. It then shows one of
 * two dialogs, depending on whether range expansion can be offered, and hands the full point list
 * to ImportDesignPointsInvoker with or without expansion. GuiItemCallBack uses the same helper, so
 * the entry's visibility and enabled state come from the same model analysis that Invoke relies
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Graphics;

namespace Melmedex.DesignXplorer.GUI
{
    
    /// <summary>
    /// The visibility flags hide the entry from ribbon, menu and toolbar, leaving a context-menu
    /// entry at priority 15.3 in the three listed views.
    /// </summary>
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.InvisibleInRibbon |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInMenu |
        Melmedex.UI.Attributes.AttributeOptions.InvisibleInToolbar)]
    [GuiOperationAttribute("Copy all Design Points from the Parameter Set", ImageName = "copy")]
    [ToggleVisibilityContainerTypeAttribute("Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [ToggleVisibilityAttribute(typeof(Coordinate))]
    [ApplicableViewAttribute("TabularDataView")]
    [ApplicableViewAttribute("ProjectSchematic")]
    [ApplicableViewAttribute("Data")]
    [ContextMenuEntryAttribute(Priority = 15.3f)]
    [ToggleVisibilityImplementsAttribute(typeof(ModelDataObject))]
    public class CopyAllDesignPointValuesToModelContainerBaseGuiOp : IGuiOperation,
        IGuiOperationContainer
    {
        
        public void Invoke(GuiOperationContext context)
        {
            // The monitor is disposed when the using block ends, including on the early returns
            // after Cancel.
            using (IProgressMonitor monitor = new Melmedex.UI.ProgressMonitor())
            {
                // The helper analyses the current view selection for design points; Model is null
                // when no model data object was bound, and then nothing is imported.
                ImportOperationsHelper opHelper = new ImportOperationsHelper(context, enumPointTypes.DesignPoint);

                DataReference model = opHelper.Model;
                if (null != model)
                {
                    // This fetches every design point in the project, not only the selected rows.
                    DataReferenceSet allDesignPoints = GetAllDesignPointsQuery.InvokeAndWait(context.CommandContext);
                    List<DataReference> validDesignPoints = new List<DataReference>();

                    DesignSetHelper dph = new DesignSetHelper(context.CommandContext, model);
                    // Starts true and is cleared as soon as one valid point reports a null or
                    // empty dictionary. For example, with three valid points where the second
                    // returns no entries, it ends false and the OK/Cancel dialog is used instead
                    // of Yes/No/Cancel.
                    bool canPromptForRangeExpansion = true;
                    bool outOfRange, missingInput;
                    Dictionary<DataReference, Pair<string, object>> context2;
                    foreach (var dp in allDesignPoints)
                    {
                        // A point counts as valid only when the check returns true and no input is
                        // missing; points that fail still go into the import list below.
                        if (dph.CheckDesignPointInputValues(dp, out missingInput, out context2) && !missingInput)
                        {
                            validDesignPoints.Add(dp);
                            if(context2 == null || context2.Count == 0)
                            {
                                canPromptForRangeExpansion = false;
                            }
                        }
                    }

                    // With no valid points no dialog appears, and control falls through to the
                    // import without range expansion.
                    if (0 < validDesignPoints.Count)
                    {
                        // ask if it can expand ranges?
                        if (canPromptForRangeExpansion && opHelper.ModelSupportsExpandRanges)
                        {
                            string question = Message.Format("Some Design Points do not fall within the parameter range(s). Click Yes to expand the range(s) of the affected parameter(s). Click No to import the Design Points without expanding the parameter range(s) (Design Points outside of the range(s) will not be imported).");
                            DialogResult result = MessageBox.Show(
                                UIManager.Instance.MainWindow.Window,
                                question,
                                Message.Format("MELMEDEX DesignXplorer"),
                                MessageBoxType.Question,
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxDefaultButton.Button2);

                            // Cancel leaves without importing anything.
                            if (result == DialogResult.Cancel)
                                return;

                            if (result == DialogResult.Yes)
                            {
                                // Yes imports with the expansion flag set to true, then returns so
                                // the non-expanding import below does not also run.
                                ImportDesignPointsInvoker.InvokeAndWait(context.CommandContext, monitor, model, new List<DataReference>(allDesignPoints), true);
                                return;
                            }
                        }
                        else
                        {
                            string question = Message.Format("Some Design Points do not fall within the parameter range(s). Design Points outside of the range(s) will not be imported.");

                            DialogResult result = MessageBox.Show(
                                UIManager.Instance.MainWindow.Window,
                                question,
                                Message.Format("MELMEDEX DesignXplorer"),
                                MessageBoxType.Question,
                                MessageBoxButtons.OKCancel,
                                MessageBoxDefaultButton.Button1);

                            // OK falls through to the non-expanding import.
                            if (result == DialogResult.Cancel)
                                return;
                        }
                    }

                    // fallback when there is no message to ask the user
                    // or if when message was asked the user requested to copy without expanding the ranges
                    ImportDesignPointsInvoker.InvokeAndWait(context.CommandContext, monitor, model, new List<DataReference>(allDesignPoints), false);
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // An entry that is already hidden stays hidden and is not re-analysed.
            if (!context.Visible) return;
            ImportOperationsHelper opHelper = new ImportOperationsHelper(context, enumPointTypes.DesignPoint);

            context.Visible = opHelper.OperationVisible;
            context.Enabled = opHelper.OperationEnabled;
        }
    }
}
