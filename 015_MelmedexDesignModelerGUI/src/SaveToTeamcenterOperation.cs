/*
 * Adds a File menu command that opens the Teamcenter dialog, first saving the project when it has
 * no project file or has unsaved changes. Invoke asks whether to save, runs the standard save
 * operation while SaveOperationCompleted listens for persistence events, and continues only if
 * that handler set the shared static flag. ShowTeamcenterDialog fetches the available connections
 * and hands them to a modal dialog. GuiItemCallBack hides the command on Unix and ties it to the
 * beta options setting in ASim mode.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.Core.Persistence;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.UI.Dialogs;

namespace Melmedex.DesignModeler.GUI
{
    [GuiOperation("Save to Teamcenter...", ImageName = "teamcenter", ShortcutKeys = Keys.Control | Keys.T, AllowNestedOperations = true)]
    [Visibility(AttributeOptions.LocalComponentSelected | AttributeOptions.ProjectTreeView | AttributeOptions.ComponentSelectionDefined)]
    [ToggleVisibility(typeof(DataReference))]
    // OldSupport: Beta options will have a visibility specifier set
    [MenuEntry("File", Priority = 3.10f)]
    [ValidationAttribute(15016)]
    public class SaveToTeamcenterOperation : GuiOperation
    {
        /// <summary>
        /// Static, so all instances share it; Invoke resets it to false before each save so that a
        /// success from an earlier save cannot carry over.
        /// </summary>
        static bool projectSaveSuccess = false;
        #region IGuiOperation Members

        /// <summary>
        /// This is a method that performs the work of the command.
        /// </summary>
        /// <param name="context"></param>
        public override void Invoke(GuiOperationContext context)
        {
            //if project is not saved, save the project first
            if (context.Project.FileManager.GetProjectFile() == null || context.Project.IsModified())
            {
                projectSaveSuccess = false;
                
                MessageDialog unsavedProjectDialog = new MessageDialog(MessageType.Question,
                                        Melmedex.Core.Locale.Message.Format("Unsaved Project"),
                                        Melmedex.Core.Locale.Message.Format("The project contains one or more files that have not been saved. Do you want to save the project now and continue?"),
                                        MessageDialogButtons.YesNo);
                DialogResult result = unsavedProjectDialog.ShowDialog();

                // Answering No ends the operation with nothing saved and no dialog shown.
                if (result == DialogResult.No)
                    return;

                Melmedex.UI.Standard.SaveProjectOperation saveOperation = new SaveProjectOperation();
                // A handler is added for this save attempt and removed once the save returns.
                EventHandler<PersistenceActionsEventArgs> saveHandler = new EventHandler<PersistenceActionsEventArgs>(SaveOperationCompleted);
                // The handler is attached before the save runs so that a SaveCompleted event
                // raised during it is caught, and the finally block detaches it even if the save
                // throws, so later persistence events cannot set the flag.
                context.Project.EventSource.PersistenceStateChanged += saveHandler;
                try
                {
                    saveOperation.Invoke(context);
                }
                finally
                {
                    context.Project.EventSource.PersistenceStateChanged -= saveHandler;
                }
                
                //if save operation is successful then proceed to the teamcenter dialog else show an error
                if (projectSaveSuccess)
                {
                    // Reached only when SaveOperationCompleted saw SaveCompleted during this save.
                    ShowTeamcenterDialog(context);
                }
                else
                {
                    // The variable is reused for an error dialog with a single OK button, and its
                    // result is ignored.
                    unsavedProjectDialog = new MessageDialog(MessageType.Question,
                                    Melmedex.Core.Locale.Message.Format("Project Not Saved"),
                                    Melmedex.Core.Locale.Message.Format("The project was not saved. 'Save to Teamcenter' operation cannot proceed.  Please save your project and try again."),
                                    MessageDialogButtons.OK);
                    unsavedProjectDialog.ShowDialog();
                }
               
            }
            else
            {
                // A saved, unmodified project goes straight to the dialog without prompting.
                ShowTeamcenterDialog(context);
            }

            
        }

        private void ShowTeamcenterDialog(GuiOperationContext context)
        {
            // Get teamcenter connections.
            List<string> connections = GetAllTeamcenterConnectionsInvoker.InvokeAndWait(context.CommandContext);

            TeamcenterDialog td = new TeamcenterDialog(context, connections);
            // Show teamcenter dialog
            td.ShowDialog();
        }

        private void SaveOperationCompleted(object sender, PersistenceActionsEventArgs e)
        {
            // Only SaveCompleted sets the flag; other persistence actions leave it unchanged, so a
            // save that never completes keeps the false that Invoke set.
            if (e.Action == PersistenceActions.SaveCompleted)
            {
                projectSaveSuccess = true;
            }
            
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // new operation: teamcenter support is not available in Unix
            // leverage visibility setting provided by framework for beta options
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // The chained assignment sets both Enabled and Visible to false.
                context.Visible = context.Enabled = false;
            }
            else if (ApplicationConfiguration.DefaultConfiguration.IsASimMode)
            {
                // In ASim mode the command follows the beta options setting, and the beta label is
                // appended to its menu text.
                context.Visible = context.Enabled = Melmedex.UI.OptionsHelper.ShowBetaOptions;
                context.Text = context.Text + Melmedex.UI.OptionsHelper.BetaLabel;
            }
            else
            {
                // Every other platform and mode shows and enables the command.
                context.Visible = context.Enabled = true;
            }
        }

        #endregion
    }
}
