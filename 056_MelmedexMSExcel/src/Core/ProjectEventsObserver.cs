/*
 * Keeps the Excel analysis containers and the shared ExcelConnection singleton in step with
 * project lifecycle events. Before an archive or save, each Excel file object in every Excel
 * analysis container is saved and then disconnected from Excel. Before a replace, recover, revert
 * or unarchive, files are disconnected from Excel and from setup events, and the connection is
 * disposed. After a replace, recover or unarchive, the connection gets a fresh callback context
 * and temporary directory, and files are hooked back onto setup events. When Excel is not
 * installed, an update request that touches an Excel analysis container is cancelled by an
 * exception.
 */
using System;
using System.Collections.ObjectModel;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;
using Melmedex.MSExcel.DataModel;

namespace Melmedex.MSExcel.Core
{
    /// <summary>
    /// Class that manages Excel's response to project events.
    /// </summary>
    internal sealed class ProjectEventsObserver : IEventObserver
    {
        /// <summary>
        /// Built once in the constructor and shared by the error event published after a restore
        /// and by the exceptions that cancel an update.
        /// </summary>
        private readonly string _excelIsNotInstalledMessage;
        /// <summary>
        /// Constructor that initializes a new instance of the ProjectEventsObserver class and subscribes to the Event Manager.
        /// </summary>
        public ProjectEventsObserver()
        {
            _excelIsNotInstalledMessage = Message.Format("Microsoft Office Excel application has not been detected as installed. Therefore, updating the Microsoft Excel system(s) is not possible.");
            // The observer starts receiving project topic events as soon as it is constructed;
            // Disconnect undoes this subscription.
            EventManager.FrameworkInstance.SubscribeTopic(this, Project.Topic);
        }

        /// <summary>
        /// Method that disconnects the observer from the event manager
        /// </summary>
        public void Disconnect()
        {
            EventManager.FrameworkInstance.Unsubscribe(this);
        }

        /// <summary>
        /// Receives Excel event information.
        /// </summary>
        /// <param name="eventInformation">Information about the Excel event.</param>
        public void Receive(IEvent eventInformation)
        {
            // The branches test mutually exclusive names, so each event runs at most one branch,
            // and names matching none are ignored.
            if (eventInformation.Name == Project.ProjectAboutToArchive ||
                eventInformation.Name == Project.ProjectAboutToSave)
                {
                    // Without an installed Excel there is nothing to save or disconnect, so the
                    // event passes silently.
                    if (Singleton<ExcelConnection>.Instance.Installed)
                    {
                    // The command context travels in the event data; if it is absent, handling
                    // stops after a trace line and no container is touched.
                    IFullContext context = (IFullContext)eventInformation.GetData(IEventConstants.CommandContextKey);
                    if (context == null)
                    {
                        TraceWriter.WriteLine("Can't disconnect Excel workbooks. Troubles are on their ways!");
                        return;
                    }

                    // Only containers of the Excel analysis type are visited; a project without
                    // any makes this loop a no-op.
                    foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container in context.Project.GetContainersByType(Constants.szMSExcelAnalysisContainerType))
                    {

                        // The read lock is released by the using block even if Save or
                        // DisconnectFromExcel throws partway through a container.
                        using (context.ContainerReadLock(container))
                        {
                            DataObjectContainer analysisContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Constants.szMagicKey);

                            foreach (MSExcelFileDataObject msExcelFile in analysisContainer.GetDataObjectsByType<MSExcelFileDataObject>())
                            {
                                // Saving comes first so each file's state is written before its
                                // link to Excel is dropped.
                                msExcelFile.Save();
                                msExcelFile.DisconnectFromExcel();
                            }
                        }
                    }
                }
            }
            else if (eventInformation.Name == Project.ProjectAboutToReplace ||
                eventInformation.Name == Project.ProjectAboutToRecover ||
                eventInformation.Name == Project.ProjectAboutToRevert ||
                eventInformation.Name == Project.ProjectAboutToUnarchive)
            {
                // Teardown, including disposal of the connection, only happens when Excel is
                // installed.
                if (Singleton<ExcelConnection>.Instance.Installed)
                {
                    IFullContext context = (IFullContext)eventInformation.GetData(IEventConstants.CommandContextKey);
                    if (context == null)
                    {
                        TraceWriter.WriteLine("context is null");
                        return;
                    }

                    foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container in context.Project.GetContainersByType(Constants.szMSExcelAnalysisContainerType))
                    {
                        using (context.ContainerReadLock(container))
                        {
                            DataObjectContainer analysisContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Constants.szMagicKey);

                            foreach (MSExcelFileDataObject msExcelFile in analysisContainer.GetDataObjectsByType<MSExcelFileDataObject>())
                            {
                                // All files are cut from Excel in their own pass before any setup
                                // event unhooking starts.
                                msExcelFile.DisconnectFromExcel();
                            }

                            // The call count is setups times files: 2 setups and 3 files give 6
                            // DisconnectFromSetupEvents calls.
                            foreach (MSExcelSetupDataObject msExcelSetup in analysisContainer.GetDataObjectsByType<MSExcelSetupDataObject>())
                            {
                                // Every file is unhooked once per setup object in the container.
                                // With no setup objects, files are not unhooked.
                                foreach (MSExcelFileDataObject msExcelFile in analysisContainer.GetDataObjectsByType<MSExcelFileDataObject>())
                                {
                                    msExcelFile.DisconnectFromSetupEvents(msExcelSetup);
                                }
                            }
                        }
                    }

                    /// Make sure the disconnection from Excel is done before disposal, otherwise it will crash!
                    Singleton<ExcelConnection>.Instance.Dispose();
                }
            }
            else if (eventInformation.Name == Project.ProjectReplaced ||
                eventInformation.Name == Project.ProjectRecovered ||
                eventInformation.Name == Project.ProjectUnarchived)
            {
                // Unlike the other branches, the context is checked before the Installed test,
                // because the reconnect loop below runs whether or not Excel is installed.
                IFullContext context = (IFullContext)eventInformation.GetData(IEventConstants.CommandContextKey);
                if (context == null)
                {
                    TraceWriter.WriteLine("context is null");
                    return;
                }

                if (Singleton<ExcelConnection>.Instance.Installed)
                {
                    // The connection is re-pointed at the restored project's callback context and
                    // temporary directory, which the earlier branch's disposal left unset.
                    Singleton<ExcelConnection>.Instance.SetCallbackContext(context.CreateCallbackContext());
                    Singleton<ExcelConnection>.Instance.SetTemporaryDirectoryPath(context.Project.FileManager.GetProjectTemporaryDirectoryPath());
                }
                // Records whether the project holds at least one Excel analysis container, so a
                // missing Excel can be reported.
                bool excelAnalysisFound = false;

                foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container in context.Project.GetContainersByType(Constants.szMSExcelAnalysisContainerType))
                {
                    // A write lock is taken here, where the disconnect branches used read locks,
                    // while setup events are hooked up.
                    using (context.ContainerWriteLock(container))
                    {
                        DataObjectContainer analysisContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Constants.szMagicKey);
                        foreach (MSExcelSetupDataObject msExcelSetup in analysisContainer.GetDataObjectsByType<MSExcelSetupDataObject>())
                        {
                            foreach (MSExcelFileDataObject msExcelFile in analysisContainer.GetDataObjectsByType<MSExcelFileDataObject>())
                            {
                                // Mirrors the teardown nesting: every file is connected to every
                                // setup object, and a container without setup objects connects
                                // nothing.
                                msExcelFile.ConnectToSetupEvents(msExcelSetup);
                            }
                        }
                    }
                    // Set per container visited, even one with no setup or file objects.
                    excelAnalysisFound = true;
                }
                // The problem is reported as an error event rather than thrown, so this handler
                // returns normally after a restore without Excel.
                if (excelAnalysisFound && !Singleton<ExcelConnection>.Instance.Installed)
                {
                    context.EventManager.PublishAndWait(
                        new StandardMessageEvent(
                            MessageType.Error,
                            "ExcelNotInstalled",
                            eventInformation.Name,
                            _excelIsNotInstalledMessage,
                            null));
                }
            }
            else if (eventInformation.Name == Project.ProjectSaved)
            {
                if (Singleton<ExcelConnection>.Instance.Installed)
                {
                    IFullContext context = (IFullContext)eventInformation.GetData(IEventConstants.CommandContextKey);
                    if (context == null)
                    {
                        TraceWriter.WriteLine("context is null");
                        return;
                    }

                    // Only the temporary directory path is refreshed after a save; the callback
                    // context stays as previously set.
                    Singleton<ExcelConnection>.Instance.SetTemporaryDirectoryPath(context.Project.FileManager.GetProjectTemporaryDirectoryPath());

                }
            }
            else if (eventInformation.Name == Project.UpdateRequested)
            {
                //if Excel is not installed, cancel the update
                //when any Excel analysis system is to be updated
                if (!Singleton<ExcelConnection>.Instance.Installed)
                {
                    IFullContext context = (IFullContext)eventInformation.GetData(IEventConstants.CommandContextKey);
                    // This entry narrows the update to the listed containers; when it is null, the
                    // whole project counts as being updated.
                    ReadOnlyCollection<DataContainerReference> updateContainers = (ReadOnlyCollection<DataContainerReference>)eventInformation.GetData("OnlyUpdateContainers");

                    // With a list, any Excel analysis container in it cancels the update; with no
                    // list, one Excel analysis container anywhere in the project does, e.g. a
                    // project with one such container and two others is cancelled.
                    if (updateContainers != null)
                    {
                        foreach (DataContainerReference container in updateContainers)
                        {
                            if (context.Project.GetContainerType(container) == Constants.szMSExcelAnalysisContainerType)
                            {
                                // Throwing from the handler is how the update request is
                                // cancelled, carrying the not-installed message.
                                throw new ApplicationException(_excelIsNotInstalledMessage);
                            }
                        }
                    }
                    else if(context.Project.GetContainersByType(Constants.szMSExcelAnalysisContainerType).Count > 0)
                    {
                        throw new ApplicationException(_excelIsNotInstalledMessage);
                    }
                }
            }
        }
    }
}
