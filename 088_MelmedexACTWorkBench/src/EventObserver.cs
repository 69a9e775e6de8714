/*
 * Handles project lifecycle events for the add-in by reading and changing its shared state: the
 * queued project load events, the ReloadingMergedProject flag and the ExtensionsToLoad list. A
 * replace request clears the queue, then either marks a merged-project reload or cleans up. An
 * open request reads the saved project file for the add-in's stored record, migrates an old global
 * directory, restores the loaded extensions and initializes the project. ProjectReplaced2
 * initializes and syncs unless a merged reload was flagged, then republishes the queued load
 * events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.WorkBench
{
    internal class EventObserver : IEventObserver
    {
        #region Fields

        /// <summary>
        /// The add-in whose fields and methods every event branch works on; set once in the
        /// constructor.
        /// </summary>
        private readonly Addin _addin;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="addin"></param>
        public EventObserver(Addin addin)
        {
            this._addin = addin;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Receive call back
        /// </summary>
        /// <param name="eventInfo"></param>
        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Name == "ProjectReplaceRequested")
            {
                // Load events queued for the previous project are dropped so ProjectReplaced2 does
                // not republish them for the new one.
                _addin._projectLoadEvents.Clear();

                // The `as bool?` cast gives null when the data is missing or not a bool, and
                // GetValueOrDefault turns that into false, so cleanup runs.
                bool? reloading = eventInfo.GetData("ReloadingMergedProject") as bool?;
                if (reloading.GetValueOrDefault())
                    _addin.ReloadingMergedProject = true;
                else
                {
                    IFullContext context = (IFullContext) eventInfo.GetData("CommandContext");
                    _addin.CleanUp(context);
                }

                return;
            }

            if (eventInfo.Name == "ProjectOpenRequested")
            {
                IFullContext ctx = (IFullContext) eventInfo.GetData("CommandContext");
                string projectFilePath = ctx.Project.FileManager.GetProjectFilePath();
                XmlStorageReader reader = XmlStorageReader.CreateFromXmlFile(projectFilePath);
                // When the saved file has no Addins section, this yields null and nothing is
                // restored or initialized here.
                IStorageObjectReader addins = reader.RootStorageObject.ReadSubObject("Addins");
                if (addins != null)
                {
                    // If several records share this sub-name, only the first is used.
                    var addin = addins.Objects.Where(o => o.SubName == "Melmedex.ACT.WorkBench.Addin").FirstOrDefault();
                    
                    //if its null look for the OBRITEC name
                    if(addin==null)
                        addin = addins.Objects.Where(o => o.SubName == "Melmedex.OBRITEC.Core.Addin").FirstOrDefault();

                    if (addin != null)
                    {
                        // A record saved as version 3.0, for example, gets the
                        // AdvancedAddinPackage directory renamed to ACT, while 3.1 or later skips
                        // the move.
                        if (addin.Version < new Version(3, 1))
                        {
                            string defaultName = FileManager.GetGlobalDesignPointDirectoryName();
                            string oldDirPath = ctx.Project.FileManager.GetGlobalAddinDirectoryPath(defaultName, "AdvancedAddinPackage", false);
                            string newDirPath = ctx.Project.FileManager.GetGlobalAddinDirectoryPath(defaultName, "ACT", false);
                            DirectoryInfo oldDir = new DirectoryInfo(oldDirPath);
                            if (oldDir.Exists)
                            {
                                try
                                {
                                    oldDir.MoveTo(newDirPath);
                                }
                                catch
                                {
                                    //ignore in case there is another project opened that already moved the old directory
                                }
                            }
                        }
                        
                        var extensionsLoaded = new List<IDefinitionIdentifier>();

                        // Each stored string becomes one identifier, in the order the record lists
                        // them.
                        foreach (var id in addin.ReadStringCollection("ExtensionsLoaded").ToList())
                        {
                            Melmedex.ACT.Core.DefinitionIdentifier extensionIdentifier = new Melmedex.ACT.Core.DefinitionIdentifier();

                            // A record older than 2.1 stores plain names, while 2.1 and later
                            // store serialized identifiers.
                            if (addin.Version < new Version(2, 1))
                                extensionIdentifier.InitializeFromName(id);
                            else
                                extensionIdentifier.Deserialize(id);

                            extensionsLoaded.Add(extensionIdentifier);

                        }

                         // Clearing first makes the list hold only this project's extensions
                         // rather than adding them to earlier ones.
                         _addin.ExtensionsToLoad.Clear();
                        _addin.ExtensionsToLoad.AddRange(extensionsLoaded);

                         // Initializes through the current write context instead of the event's
                         // CommandContext.
                         _addin.InitNewProject(Melmedex.Core.Commands.CurrentContext.AsWriteContext);
                    }
                }
            }

            if (eventInfo.Name == "ProjectReplaced2")
            {
                // Init Elements
                IFullContext context = (IFullContext) eventInfo.GetData("CommandContext");
                // During a flagged merged-project reload, initialization and sync are skipped, and
                // the flag is then reset so the next replace behaves normally.
                if (!_addin.ReloadingMergedProject)
                {
                    _addin.InitNewProject(context);
                    _addin.SyncProjectLoad();
                }

                _addin.ReloadingMergedProject = false;
                // Queued events are published in list order, each awaited before the next, and the
                // queue is emptied afterwards.
                foreach (StandardEvent e in _addin._projectLoadEvents)
                {
                    context.EventManager.PublishAndWait(e);
                }
                _addin._projectLoadEvents.Clear();
            }
        }

        #endregion
    }
}
