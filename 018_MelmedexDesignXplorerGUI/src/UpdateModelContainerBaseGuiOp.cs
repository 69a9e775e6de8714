/*
 * Base for GUI operations that update the component selected in the project schematic for a
 * DesignXplorer model container. Invoke finds the meta model of the selected container and runs
 * three checks in order: save rules for exported design points, a save when remote solving is
 * used, and a confirmation for a long Min-Max search. Only when all three pass does it start the
 * component update and wait for it inside the GUI operation. The callbacks share one
 * GuiInformationContext: DefinedGuiItemCallback sets Visible from the schematic selection,
 * subclasses and SelectedGuiItemCallback build on that, and GuiItemCallBack sets Enabled from a
 * can-update query.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Views;
using Melmedex.UI;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.ParameterManager;
using AddInRom = Melmedex.DesignXplorer.Commands.Addin;
using Interfaces = Melmedex.UI.Interfaces;
using ProgressMonitor = Melmedex.UI.ProgressMonitor;


namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Basic class for all GuiOperations used for updating a model container.
    /// </summary>
    public abstract class UpdateModelContainerBaseGuiOp : Interfaces.IGuiOperation, Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Invoking method of Update GUI operation.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            // The schematic is fetched from the workspace by name, so this works from whichever
            // view invoked it; without the schematic there is nothing to update.
            ProjectSchematic.View.ProjectSchematicView schematic 
                = context.View.Workspace.GetView("ProjectSchematic")
                as ProjectSchematic.View.ProjectSchematicView;
            if (schematic == null)
                return;

            DataContainerReference container = schematic.GetSingleUISelection<DataContainerReference>();
            DataReference model = AddInRom.GetMetaModelFromContainer(context.CommandContext, container);
            // With no meta model for the selected container the whole operation does nothing.
            if (model != null)
            {
                // Each check that returns false ends the operation before any update starts, and a
                // later check never runs after an earlier one refuses.
                if (!SaveProjectOnExportedDesignPoints(context, model))
                    return;

                if (!CheckProjectSavedIfRsmDpUpdatesEnabled(context))
                    return;

                if (!RunLongMinMaxSearch(context, model))
                    return;

                // The component is read only after the checks, so with no component selected the
                // dialogs can still appear but no update is started.
                ProjectSchematic.IComponentSelection component
                    = schematic.GetSingleUISelection<ProjectSchematic.IComponentSelection>();

                if (component != null)
                {
                    // Chooses the operation class used when resuming: remote solving adds
                    // RemoteCompatible and IsolateOperationToProcess, and local solving uses None.
                    bool useRemote = BackgroundTaskDataObject.UseRemote(context.CommandContext);
                    IProgressMonitor progressMonitor = new ProgressMonitor();
                    // The update runs asynchronously with the Wait continuation; the wait below
                    // keeps the GUI operation open until the command suspends or completes.
                    var updateComponent = ProjectSchematic.Commands.UpdateComponentCommand.InvokeAsync(
                        context.CommandContext,
                        progressMonitor,
                        component.Entity,
                        true,
                        postUpdateAction: ProjectSchematic.Commands.UpdateContinuation.Wait);

                    updateComponent.WaitForSuspendOrComplete(
                        new ResumeWithinGuiOperation(
                            useRemote ? OpClass.RemoteCompatible | OpClass.IsolateOperationToProcess : OpClass.None),
                        -1,
                        false);
                }
            }
        }

        /// <summary>
        /// Advises the user when a MinMax search is going to be run.  This can happen
        /// when updating parameters, and applies only if discrete parameters are used.
        /// </summary>
        static bool RunLongMinMaxSearch(GuiOperationContext context, DataReference model)
        {
            // The preference is read on every call, and when it is off the whole check is skipped
            // and true is returned.
            bool confirmIfLongMinMaxSearch =
                (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference(
                    "DX_ConfirmIfLongMinMaxSearch");

            // Only response surface models are checked; any other model type returns true at once.
            if (confirmIfLongMinMaxSearch && model.Type == "ResponseSurfaceModel")
            {
                // The parameter set is the container's source entity of type ParametricContext;
                // when there is none, no prompt is shown.
                DataReference parameterSet = AddInRom.GetSourceEntity(
                    context.CommandContext,
                    model.Container,
                    "ParametricContext");

                if (parameterSet != null)
                {
                    ParametricContextDataObject parameterSetObject
                        = context.Project.Bind<ParametricContextDataObject>(parameterSet);
                    // The prompt applies only when the cached parameter data includes discrete
                    // parameters.
                    if (parameterSetObject.ParameterDataCache.HasDiscrete)
                    {
                        bool searchIsEnabled;
                        // The MinMaxSearch reference and its Enabled property are read under the
                        // container read lock, and the first MinMaxSearch reference of the
                        // container is the one used.
                        using (context.CommandContext.ContainerReadLock(model.Container))
                        {
                            // Look for the MinMaxSearch entity reference.
                            DataReference minMaxSearch =
                                context.Project.GetDataReferencesByType(
                                    model.Container, "MinMaxSearch").First();

                            // Get its Enabled property value.
                            searchIsEnabled = (bool)context.Project.GetProperty(minMaxSearch, "Enabled");
                        }

                        if (searchIsEnabled)
                        {
                            // Set and show the dialog.
                            string text = Message.Format("The Min-Max Search can take a long time, due to the use of discrete parameters. Would you like to continue?");
                            // Button2 is the default, so pressing Enter answers No and cancels the
                            // update.
                            MessageDialog updateMinMax = new MessageDialog(MessageType.Question, Message.Format("MELMEDEX DesignXplorer"),
                                text, null, MessageDialogButtons.YesNo, defaultButton: MessageBoxDefaultButton.Button2 /* default to no */);
                            // Only an explicit No stops the update; any other result falls through
                            // to true.
                            var result = updateMinMax.ShowDialog(context.Workspace.FrameWindow.Window);

                            // if YES, proceed, if NO, don't.
                            if (result == DialogResult.No)
                                return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if the Update operation should be visible.
        /// </summary>
        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // Returns without touching Enabled when there is no schematic or no selected
            // component; this method only ever sets Enabled to true, never to false.
            ProjectSchematic.View.ProjectSchematicView schematic =
                    context.View.Workspace.GetView("ProjectSchematic")
                        as ProjectSchematic.View.ProjectSchematicView;
            if (schematic == null)
                return;

            ProjectSchematic.IComponentSelection component =
                    schematic.GetSingleUISelection<ProjectSchematic.IComponentSelection>();
            if (component == null)
                return;

            // Enabled becomes true only when the can-update query for the selected component's
            // entity returns true.
            if (ProjectSchematic.Queries.CanUpdateComponentQuery.InvokeAndWait(
                context.QueryContext, component.Entity, true))
                context.Enabled = true;
        }

        public static void ApplicableViewsGuiItemCallback(GuiInformationContext context)
        {
            List<string> applicableViewNames = new List<string>
            {
                "Data",
                "TabularDataView",
                "Property",
                "Charts"
            };

            // Checks every visible view in the workspace, not just the calling one. If none has
            // one of these names, Visible is left as the caller set it.
            bool viewTypeIsApplicable = context.View.Workspace.GetVisibleViews().Any(v =>
                applicableViewNames.Contains(v.Name));

            if (viewTypeIsApplicable)
                SelectedGuiItemCallback(context);
        }

        /// <summary>
        /// Reports the opposite of DefinedGuiItemCallback. Visible ends true when there is no
        /// schematic, no selected container, or the container is not a parametric DX container, and
        /// false when it is one.
        /// </summary>
        public static void SelectedGuiItemCallback(GuiInformationContext context)
        {
            DefinedGuiItemCallback(context);
            context.Visible = !context.Visible;
        }

        /// <summary>
        /// Checks the general visibility criterion & returns project schematic view.
        /// </summary>
        protected static ProjectSchematic.View.ProjectSchematicView DefinedGuiItemCallback(GuiInformationContext context)
        {
            // Hidden first, so both early returns leave the item hidden and return null.
            context.Visible = false;

            ProjectSchematic.View.ProjectSchematicView schematic =
                        context.View.Workspace.GetView("ProjectSchematic")
                            as ProjectSchematic.View.ProjectSchematicView;
            if (schematic == null)
                return null;

            DataContainerReference container = schematic.GetSingleUISelection<DataContainerReference>();
            if (container == null)
                return null;

            // Check Visible condition
            if (container.IsParametricDXContainer(context.QueryContext))
            {
                context.Visible = true;
            }

            // The schematic is returned even when the container is not parametric, so callers
            // check Visible as well as the return value.
            return schematic;
        }

        /// <summary>
        /// Check the option to save the project after starting updating responses if needed.
        /// </summary>
        static bool SaveProjectOnExportedDesignPoints(GuiOperationContext context, DataReference model)
        {
            // When retained design points are both shown and processed, the save rules for
            // exported design points are skipped entirely.
            if (RetainedDesignPointAvailability.ShowRetainedDesignPoints
                && RetainedDesignPointAvailability.ProcessRetainedDesignPoints)
            {
                return true;
            }

            // An archived project with exported design points is refused outright with a stop
            // message that asks for a Save As.
            if (!CanProceedWithExportedDesignPointUpdate(context.CommandContext, model))
            {
                string msg = Message.FormatWithContext("Melviren.ProjectSchematic", "You are working in a Workbench archived project. Before updating exported design points, you must save the project to a permanent location. Use \"File->Save As...\" to save the project and try again.");
                MessageDialog md = new MessageDialog(MessageType.Stop, null, msg);
                md.ShowDialog(context.Workspace.FrameWindow.Window);
                return false;
            }
            else if (!CanProceedWithDesignPointUpdate(context.CommandContext))
            {
                // Prompt the user to save the project if design points are exported
                if (AreDesignPointsExported(context.CommandContext, model))
                {
                    // This will allow the user to save
                    UIManager.Instance.InvokeOperation(typeof(Melmedex.UI.Standard.SaveProjectAsOperation));
                    // Save As has been offered and the check is repeated. If the project still has
                    // no file, a message is published and the update is refused.
                    if (!CanProceedWithDesignPointUpdate(context.CommandContext))
                    {
                        context.EventManager.PublishAndWait(
                            EventBuilder.BuildStandardMessageEvent(
                                MessageType.Question,
                                "Update",
                                "Update Component",
                                Message.FormatWithContext("Melviren.ProjectSchematic", "A save is needed before a exported design point can be updated")));

                        return false;
                    }
                }
            }
            // Reached when the project already has a file, when design points are not exported, or
            // when the save produced a project file.
            return true;
        }

        /// <summary>
        /// Check needed restrictions for updating exported design points.
        /// </summary>
        static bool CanProceedWithExportedDesignPointUpdate(IProtectedContext context, DataReference model)
        {
            // Refusal needs both conditions. An archived project without exported design points,
            // or a non-archived project with exported ones, may proceed.
            if (IsProjectOpenedFromArchiveQuery.InvokeAndWait(context) && AreDesignPointsExported(context, model))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check restrictions for updating the project.
        /// </summary>
        static bool CanProceedWithDesignPointUpdate(IProtectedContext context)
        {
            // A project must be saved before updating DesignPoints
            return context.Project.FileManager.GetProjectFile() != null;
        }

        /// <summary>
        /// Checks whether a design point simulation should be preserved.
        /// </summary>
        static bool AreDesignPointsExported(IProtectedContext context, DataReference model)
        {
            using (context.ContainerReadLock(model.Container))
            {
                // ExportDesignPoints counts only when PreserveDesignPoints is true; for example,
                // Preserve false with Export true gives false. Both properties are read under the
                // container read lock.
                if ((bool)context.Project.GetProperty(model, "PreserveDesignPoints"))
                    return (bool)context.Project.GetProperty(model, "ExportDesignPoints");
            }
            return false;
        }

        /// <summary>
        /// Check the option to save the project after starting updating DesignPoints if needed.
        /// </summary>
        public static bool CheckProjectSavedIfRsmDpUpdatesEnabled(GuiOperationContext context)
        {
            // Local solving never requires a save, so the check passes at once.
            if (!UseRemote(context.CommandContext))
                return true;

            // Passes without prompting when the project has a file, was not opened from an archive
            // and is unmodified. Because of short-circuiting, the save offer is made only
            // otherwise, and its result decides.
            return
                // project is saved
                (context.Project.FileManager.GetProjectFile() != null
                 && // we are not using a project archive 
                 !IsProjectOpenedFromArchiveQuery.InvokeAndWait(context.CommandContext)
                 && // project is not modified
                 !context.Project.IsModified())
                ||
                // other wise, ask and save the project in either .wbpz or .wbpj
                ProjectOperationUtility.OfferToSaveBeforeProceeding(context);
        }

        /// <summary>
        /// Determines if capabilities of Remote Solve Manager or Job Manager API should be used.
        /// </summary>
        static bool UseRemote(IProtectedContext context)
        {
            // Remote use needs both the design point solve settings to request it and the job
            // manager to be loaded; if either is false, the remote save check is skipped.
            return ProjectSchematic.Data.DesignPointSolveSettingsEntity.UseRemote(context)
                && Melmedex.JobManager.JobManager.IsLoaded;
        }
    }
}
