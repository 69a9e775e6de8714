using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;

namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Used for handling project open and about to save events.
    /// </summary>
    internal class BatchEventObserver : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BatchEventObserver"/> class.
        /// </summary>
        internal BatchEventObserver()
        {
            EventManager.FrameworkInstance.Subscribe(this);
        }

        /// <summary>
        /// Indicates whether the specified event is eligible to execute.
        /// </summary>
        /// <param name="eventInfo">An event to be checked.</param>
        /// <returns>
        /// True if the specified event is eligible to execute;otherwise false.
        /// </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            if (eventInfo.Topic == "Project")
            {
                // Only these Project-topic events reach Receive; an event name added to Receive
                // must also be added here.
                return eventInfo.Name == "ProjectReplaced" ||
                       eventInfo.Name == "ProjectOpenRequested" ||
                       eventInfo.Name == "ProjectReplaceRequested" ||
                       eventInfo.Name == "ProjectSaved" ||
                       eventInfo.Name == "ProjectAboutToWriteAfterProjectDirectoryReady" ||
                       eventInfo.Name == "ProjectModificationNotSaved" ||
                       eventInfo.Name == "ProjectSaveToRepositoryFailed";
            }

            return false;
        }

        /// <summary>
        /// Receives the specified event.
        /// </summary>
        /// <param name="eventInfo">An event to process.</param>
        public void Receive(IEvent eventInfo)
        {
            switch (eventInfo.Name)
            {
                case "ProjectReplaced":
                    {
                        OnReplaced(eventInfo);                        
                        break;
                    }
                case "ProjectOpenRequested":
                case "ProjectReplaceRequested":
                    {
                        OnReplaceRequested(eventInfo);
                        break;
                    }
                
                case "ProjectSaved":
                    {
                        OnSaveAsCompleted(eventInfo);
                        break;
                    }
                case "ProjectModificationNotSaved":
                    {
                        OnModificationNotSaved();
                        break;
                    }
                case "ProjectSaveToRepositoryFailed":
                    {
                        OnSaveToRepositoryFailed();
                        break;
                    }
                case "ProjectAboutToWriteAfterProjectDirectoryReady":
                    {
                        ProjectUtility.HandleAboutToSave(eventInfo);
                        break;
                    }
                default:                    
                    break;
            }
        }

        #region Private Methods

        /// <summary>
        /// Handles project replace requested event.
        /// </summary>
        /// <param name="eventInfo">An event to process.</param>
        private void OnReplaceRequested(IEvent eventInfo)
        {
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                // Throwing here blocks opening or replacing a project while the cache transfer is
                // still running.
                throw new ApplicationBusyException(
                    Message.Format("Repository cache transfer in progress."));
            }
        }

        /// <summary>
        /// Handles project replaced event.
        /// </summary>
        /// <param name="eventInfo">An event to process.</param>
        private void OnReplaced(IEvent eventInfo)
        {
            // Set whether an EKM meta-data file should be generated before save
            IFullContext dsContext
                = eventInfo.GetData("CommandContext") as IFullContext;
            // The variable is set before the early return below, so projects opened from the
            // repository also get it.
            bool canGenerate = ProjectUtility.CanGenerateEkmMetaData(dsContext);
            ProjectUtility.SetEkmEnvironmentVariable(canGenerate);

            // exit here if project loaded from repository
            if (RepositoryModel.Instance.OpeningFromRepository)
            {
                return;
            }

            // Init Repository Instance for a normal project.
            string projectPath = dsContext.Project.FileManager.GetProjectFilePath();
            if (String.IsNullOrEmpty(projectPath))
            {
                return;
            }
            // Settings are reset before reading the file, so a project without a settings file
            // does not keep the previous project's repository link.
            RepositoryModel.Instance.ResetSettings();

            // Read and Init repository settings if this is a workbench project which is
            // generated from an EKM repository.
            string fileName = RepositorySetting.GetFileName(projectPath);
            RepositorySetting setting = RepositorySetting.OpenXml(fileName);
            if (setting.Exist)
            {
                RepositoryModel.Instance.SetRepositorySetting(setting);
            }
        }

        /// <summary>
        /// Handles save to repository failed event.
        /// </summary>
        private void OnSaveToRepositoryFailed()
        {
            // Clear download from repository flag to enable the installed file comparison after download.
            // If user saves downloaded project to local folder then reopens it, the setting file will be
            // read which will set the flag as true; if user downloads the project from repository again
            // without reseting the flag here, the installed file comparison will be bypassed.
            RepositoryModel.Instance.OnOperationFromRepository = false;
        }

        /// <summary>
        /// Handles projects saved event.
        /// </summary>
        /// <param name="e">An event to process.</param>
        private void OnSaveAsCompleted(IEvent e)
        {
            // Get the SaveAs flag from event parameters
            bool isSaveAs = (bool)e.GetData("IsSaveAs");
            // An ordinary save keeps the settings; only Save As clears them, so that the copy is
            // not tied to the original repository item.
            if (!isSaveAs)
            {
                return;
            }

            // Get the path of the newly saved project file.
            var ctx = CurrentContext.AsQueryContext;
            // Read after the save, so this is the new file path, not the source project's path.
            string newPath = ctx.Project.FileManager.GetProjectFilePath();

            // Remove repository settings of the newly saved project file.
            RepositorySetting.DeleteFile(newPath);

            // Re-init repository settings.
            RepositoryModel.Instance.ResetSettings();
        }

        /// <summary>
        /// Handles project not saved event.
        /// </summary>
        private void OnModificationNotSaved()
        {
            // Indicate reverting
            ProjectUtility.ProjectReverted = true;
        }
        #endregion
    }
}
