/*
 * Connects project lifecycle events from the UI event manager to repository actions. The
 * constructor registers the instance with the event manager. IsMatch accepts six event names on
 * the "Project" topic, and Receive sends each one to its handler. An interrupted open or unarchive
 * invokes the matching operation again, exit and replace requests may send local changes through
 * SendChangesToRepository, and a completed replace reloads the project's repository setting and
 * may pull project and file changes. Save As on a repository project asks for confirmation.
 * Handlers read shared singletons such as RepositoryModel.Instance and refuse by throwing an
 * exception, which propagates out of Receive.
 */
using System;

namespace Melmedex.EKM.Gui
{
    using Melmedex.Core.Events;
    using Melmedex.Core.Messaging;
    using Melmedex.EKM.Dialogs;
    using Melmedex.EKM.Models;
    using Melmedex.EKM.Operations;
    using Melmedex.ProjectSchematic;
    using Melmedex.UI;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Toolkit;

    class GuiEventObserver : IEventObserver, IEventFilter
    {
        internal GuiEventObserver()
        {
            // Passing this in both roles pairs this instance's IsMatch as the filter with its own
            // Receive as the observer.
            UIManager.Instance.EventManager.Subscribe(this, this);
        }

        public bool IsMatch(IEvent eventInfo)
        {
            // The topic is checked first, so a listed name on any other topic is rejected.
            if (eventInfo.Topic != "Project")
            {
                return false;
            }
            
            // These six names are exactly the cases handled in Receive; a name added to only one
            // of the two places is either filtered out or falls through the switch with no action.
            return
                eventInfo.Name == "OpenOperationInterrupted" ||
                eventInfo.Name == "UnarchiveOperationInterrupted" ||
                eventInfo.Name == "ProjectReplaceRequested" ||
                eventInfo.Name == "ProjectReplaced" ||
                eventInfo.Name == "ProjectSaveAsRequested" ||
                eventInfo.Name == "ApplicationAboutToExit";
        }

        public void Receive(IEvent eventInfo)
        {
            switch (eventInfo.Name)
            {
                case "OpenOperationInterrupted":
                    this.OnOpenInterrupted();
                    break;
                case "ProjectReplaceRequested":
                    this.OnReplaceRequested(eventInfo);
                    break;
                case "ProjectReplaced":
                    this.OnReplaced(eventInfo);
                    break;
                case "ProjectSaveAsRequested":
                    this.OnSaveAsRequested();
                    break;
                case "ApplicationAboutToExit":
                    this.OnAboutToExit();
                    break;
                case "UnarchiveOperationInterrupted":
                    this.OnUnarchiveInterrupted();
                    break;
            }
        }

        void OnUnarchiveInterrupted()
        {
            // An interrupted unarchive is answered by invoking the archive import operation again
            // through the UI manager.
            UIManager.Instance.InvokeOperation(typeof(ImportArchiveOperation));
        }

        void OnOpenInterrupted()
        {
            UIManager.Instance.InvokeOperation(typeof(OpenProjectOperation));
        }

        void OnAboutToExit()
        {
            // Exit is refused by throwing ApplicationBusyException while a repository operation
            // runs. Both busy checks come before any sending, so nothing is offered while busy.
            if (RepositoryModel.Instance.Busy)
            {
                throw new Melmedex.Core.Commands.ApplicationBusyException(
                    Core.Locale.Message.Format("Repository operation in progress."));
            }
            
            // The same refusal applies while the file transfer adapter reports a cache transfer.
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                throw new Melmedex.Core.Commands.ApplicationBusyException(
                    Core.Locale.Message.Format("Repository cache transfer in progress."));
            }

            Melmedex.Core.Commands.IQueryContext queryContext = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
            // While the project is updating design points via RSM, exit goes ahead without
            // offering to send changes.
            if (queryContext.Project.Status.IsUpdatingDesignPointsViaRSM)
            {
                return;
            }

            this.SendChangesToRepository();
        }

        void OnReplaceRequested(IEvent e)
        {
            try
            {
                // The unboxing cast throws if the event carries no bool under this key. The empty
                // catch below turns that into the normal path, so only an explicit true skips
                // sending.
                bool reloadingMerged = (bool)e.GetData("ReloadingMergedProject");
                if (reloadingMerged)
                {
                    return; // No need to send project changes here.
                }
            }
            catch { };
           
            this.SendChangesToRepository();
        }

        void OnReplaced(IEvent e)
        {
            // No settings reload or pull is done when the replacement came from opening a
            // repository project.
            if (RepositoryModel.Instance.OpeningFromRepository)
            {
                return;
            }

            try
            {
                // As in OnReplaceRequested, a missing or non-bool value falls through to normal
                // handling.
                bool reloadingMerged = (bool)e.GetData("ReloadingMergedProject");
                if (reloadingMerged)
                {
                    return;
                }
            }
            catch { };
                        
            Melmedex.Core.Commands.IQueryContext queryContext = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
            string projectFilePath = queryContext.Project.FileManager.GetProjectFilePath();
            // A null or empty path means there is no settings file to look up and nothing to pull.
            if (string.IsNullOrEmpty(projectFilePath))
            {
                return;
            }

            // Settings are reset before the new project's file is read, so a project without a
            // settings file is left with no repository setting rather than the previous project's.
            RepositoryModel.Instance.ResetSettings();

            // The settings file name is derived from the project path. SetRepositorySetting is
            // called only when OpenXml reports that the file exists.
            string rwsPath = RepositorySetting.GetFileName(projectFilePath);
            RepositorySetting setting = RepositorySetting.OpenXml(rwsPath);
            if (setting.Exist)
            {
                RepositoryModel.Instance.SetRepositorySetting(setting);
            }

            // Settings are already loaded at this point, so batch runs still get the repository
            // setting but never prompt or pull.
            if (false == UIManager.IsRunningInteractively)
            {
                return; // don't try to get updates while running batch scripts, etc.
            }

            // Don't try to pull changes if the project is currently updating, 
            // since a Resume operation would reload the project and cause preferences to take effect again.
            // i.e. when the user clicks on the "Go Here" button to start updating the project, 
            // the project will get reloaded and the user will be prompted to get changes again.
            // The current workaround is to not get changes here since the user is updating the project and will probably want to send changes after anyway.
            if (Melmedex.ProjectSchematic.Queries.IsUpdateRunningQuery.InvokeAndWait())
            {
                return;
            }

            // doConnect is shared by the two blocks below. Example: if the project preference is
            // Ask and the user answers OK, doConnect becomes true; with the files preference also
            // Ask, the files prompt is skipped and both GetProjectChangesFromRepository and
            // GetFilesChangesFromEkm run after a single prompt.
            bool doConnect = false;
            
            // If previous load was from repository
            if (setting.Exist)
            {
                string rwsValue = RepositoryPreferenceSystem.GetOptionPreferenceValue(queryContext, RepositoryPreferenceSystem.CheckRepositoryForProjectUpdate); 
                if (rwsValue == RepositoryPreferenceSystem.Ask)
                {
                    if (RepositoryWarningDialog.PromptDialogInMainThread(RepositoryWarningDialog.WarningCategory.GetProject) == DialogResult.OK)
                    {
                        doConnect = true;
                    }
                }
                // A value other than Always, or an Ask answered with anything but OK, leaves
                // project changes unfetched.
                if (rwsValue == RepositoryPreferenceSystem.Always || doConnect)
                {
                    GuiUtility.GetProjectChangesFromRepository(Melmedex.Core.Commands.CurrentContext.AsCommandContext);
                }
            }

            // If previous load was from EKM
            if (RepositoryModel.HasImportedRepositoryFiles())
            {
                string ekmValue = RepositoryPreferenceSystem.GetOptionPreferenceValue(queryContext, RepositoryPreferenceSystem.CheckRepositoryForFilesUpdate);
                // The files prompt appears only when the project prompt has not already set
                // doConnect.
                if (ekmValue == RepositoryPreferenceSystem.Ask && !doConnect)
                {
                    if (RepositoryWarningDialog.PromptDialogInMainThread(RepositoryWarningDialog.WarningCategory.GetFiles) == DialogResult.OK)
                    {
                        doConnect = true;
                    }
                }
                if (ekmValue == RepositoryPreferenceSystem.Always || doConnect)
                {
                    // The second argument is false here, while GetChangesFromRepositoryOperation
                    // passes true for the same call.
                    GuiUtility.GetFilesChangesFromEkm(Melmedex.Core.Commands.CurrentContext.AsCommandContext, false);
                }
            }
        }

        void OnSaveAsRequested()
        {
            if (false == RepositoryModel.Instance.Setting.Exist)
            {
                return; // only for repository projects
            }

            // Non-interactive runs skip the question and let Save As continue.
            if (false == UIManager.IsRunningInteractively)
            {
                return;
            }

            DialogResult result = new MessageDialog(
                    MessageType.Question,
                    Core.Locale.Message.Format("Warning"),
                    Core.Locale.Message.Format("This is a repository connected project. If you save it as another project name, the newly saved project will lose the repository connection. Do you want to proceed?"),
                    MessageDialogButtons.YesNo).ShowDialog();

            // Only an explicit No cancels, by throwing ApplicationInterruptException out of
            // Receive. Any other dialog result lets Save As continue.
            if (DialogResult.No == result)
            {
                throw new Melmedex.Core.Commands.ApplicationInterruptException(Core.Locale.Message.Format("User canceled SaveAs operation."));
            }
        }

        void SendChangesToRepository()
        {
            if (false == UIManager.IsRunningInteractively)
            {
                return; // don't try to get updates while running batch scripts, etc.
            }

            if (false == SendChangesToRepositoryOperation.CanExecute())
            {
                return; // cannot connect to repository
            }

            string value = RepositoryPreferenceSystem.GetOptionPreferenceValue(
                Melmedex.Core.Commands.CurrentContext.AsCommandContext, RepositoryPreferenceSystem.SendProjectChangesToRepository);
            // An Ask answered with anything but OK stops here. Always, an accepted Ask, and any
            // value other than Never go on to invoke the send operation.
            if (value == RepositoryPreferenceSystem.Ask)
            {
                if (RepositoryWarningDialog.PromptDialogInMainThread(RepositoryWarningDialog.WarningCategory.SendProject) != DialogResult.OK)
                {
                    return;
                }
            }
            if (value == RepositoryPreferenceSystem.Never)
            {
                return;
            }

            UIManager.Instance.InvokeOperation(typeof(SendChangesToRepositoryOperation));
        }
    }
}
