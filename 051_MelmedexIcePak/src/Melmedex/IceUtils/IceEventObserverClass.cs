/*
 * Connects Icepak setup containers to project lifecycle events. The filter admits seven event
 * names, and the observer acts on each of them by name. After a save, each setup container's
 * backup file list, built from its Icepak project file in the system working directory, is passed
 * to the file manager under the container's unique system directory name. Before a revert, replace
 * or archive, Utilities.ApplicationBusyException is called and then each setup container is
 * exited, with an ARCHIVE message sent first when archiving. Before a save or recover only that
 * call is made, and before a system is deleted it is made once, for the first setup container in
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.IcePak.DataModel;

namespace Melmedex.IceUtils
{
    public class IceEventObserverClass:IEventObserver
    {
        public void Receive(IEvent eventInfo)
        {
            IProtectedContext context;
            // The context is taken from the event's CommandContext data with as, so a missing or
            // differently typed entry leaves it null, and any branch that reads context.Project
            // then throws.
            context = eventInfo.GetData("CommandContext") as IProtectedContext;

            if (eventInfo.Name == "ProjectSaved")
            {
                 FileManager fileManager = context.Project.FileManager;
                 
                 // This cycle has to be done for all addins that want to backup files and get the list
                 //
                 foreach (var container in context.Project.GetContainersByType(Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType))
                 {
                 
                    // For each container, the unique directory name keys the backup, and the
                    // Icepak project file path is the system working directory joined with the
                    // fixed project name.
                    string iceCellName = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                    string containerPath = Utilities.GetSystemWorkingDirectory(context, container, Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName);
                    string icepak_file = System.IO.Path.Combine(containerPath, Melmedex.IcePak.Core.Addin.IcepakProjectName);
                    
                    List<string> fileNames = Utilities.GetBackupAddinFileNames(context, icepak_file, container);
                    fileManager.BackupAddinFiles(iceCellName, Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName, fileNames);
                }
            
            
            }
            
            else if (eventInfo.Name == "ProjectAboutToRevert" ||
                     eventInfo.Name == "ProjectAboutToReplace" ||
                     eventInfo.Name == "ProjectAboutToArchive")
            {
                Melmedex.IcePak.Core.Utilities.ApplicationBusyException(context);
                foreach (var container in context.Project.GetContainersByType(Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType))
                {
                    // Only archiving reads the setup object, under a read lock, and sends it an
                    // ARCHIVE message with an empty payload before the exit. The explicit cast
                    // throws if the context does not also implement IFullContext.
                    if (eventInfo.Name == "ProjectAboutToArchive")
                    {
                        var icepakContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);
                        Melmedex.IcePak.DataModel.SetupDataObject setup = null;
                        using (context.ContainerReadLock(container))
                        {
                            setup = icepakContainer.GetDataObject<Melmedex.IcePak.DataModel.SetupDataObject>("SetupDataObject");
                        }

                        IceLauncher.SendMessage((IFullContext)context, setup.GetDataReference(), "ARCHIVE", "");

                    }

                    //Closing all the windows from the previous project because otherwise we would end up actually working
                    //on a file that isnt saved into the system anymore
                    Melmedex.IcePak.Commands.ExitCommand.InvokeAndWait(context, container);

                }
            }
            else if (eventInfo.Name == "ProjectAboutToSave" ||
                     eventInfo.Name == "ProjectAboutToRecover")
            {
                Melmedex.IcePak.Core.Utilities.ApplicationBusyException(context);
            }
            else if (eventInfo.Name == "SystemAboutToDelete")
            {
                // The loop stops at the first setup container, so the call is made at most once
                // per event even when several setup containers are deleted. The type is compared
                // as a literal string here rather than through SetupContainerType.
                ReadOnlyCollection<DataContainerReference> containers = (ReadOnlyCollection<DataContainerReference>)eventInfo.GetData("DataContainers");

                foreach (DataContainerReference container in containers)
                {
                    if (container.Type == "Melmedex.IcePak.Core.Addin:SetupContainer")
                    {
                        Melmedex.IcePak.Core.Utilities.ApplicationBusyException(context, container);
                        break;
                    }
                }
            }
        }
    }

    public class IceEventFilterClass : IEventFilter
    {
        /// <summary>
        /// Any other event name returns false, so the observer never receives it. Each name listed
        /// here has a matching branch in Receive.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            //This is where we specify the events which we are interested in. The return option specifies
            //whether the observer object (IceEventObserverClass) should be invoked or not for a specific event. 

            if (eventInfo.Name == "ProjectSaved" ||
                eventInfo.Name == "ProjectAboutToSave" ||
                eventInfo.Name == "ProjectAboutToRevert" ||
                eventInfo.Name == "ProjectAboutToRecover" ||
                eventInfo.Name == "ProjectAboutToReplace" ||
                eventInfo.Name == "ProjectAboutToArchive" ||
                eventInfo.Name == "SystemAboutToDelete")
            {
                return true;
            }
            return false;
        }
    }
}
