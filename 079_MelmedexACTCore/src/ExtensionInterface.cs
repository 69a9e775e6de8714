/*
 * Holds one extension's runtime state built from its interface data model: image directories,
 * named filter definitions, script callbacks, and the toolbars it created. The owner passes a
 * model to SetDataModel and then calls the readers. ReadDataModel fills images, callbacks and
 * filters. ReadUserInterfaceDataModel builds toolbars, buttons, dropdowns and separators through
 * the application's toolbar manager. It wires click handlers that either run a script callback or
 * create objects by definition name. Clear removes the created toolbars through the same manager
 * and empties the recorded lists.
 */
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.System;
using Filter = Melmedex.ACT.Core.XmlDataModel.Filter;
using Interface = Melmedex.ACT.Core.XmlDataModel.Interface;
using XmlDataModel = Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Main interface of the extension
    /// </summary>
    public class ExtensionInterface
    {
        /// <summary>
        /// Fallback icon name that GetIcon returns when an entry gives a null or empty icon.
        /// </summary>
        private const string DefaultIconName = "empty";

        private readonly Extension _extension;

        /// <summary>
        /// Set only by SetDataModel. While it is null, both ReadDataModel and
        /// ReadUserInterfaceDataModel return at once and touch no list.
        /// </summary>
        private Interface _dataModel;

        /// <summary>
        /// List of the image directories needed to display the extension image.
        /// </summary>
        public List<string> ImageDirectories { get; private set; }

        #region Filter

        /// <summary>
        /// Available filters for this extension.
        /// </summary>
        public Dictionary<string, FilterDefinition> Filters { get; private set; }
        #endregion Filter

        #region Toolbars

        /// <summary>
        /// List of the toolbars of this extension.
        /// </summary>
        public List<IApplicationToolbar> Toolbars { get; private set; }

        /// <summary>
        /// List of the factory entries of this extension.
        /// </summary>
        public List<ToolbarFactoryEntry> FactoryEntries { get; private set; } 
        #endregion

        /// <summary>
        /// Returns the name of the Context where this extension is valid.
        /// </summary>
        public string ContextName
        {
            // Read through the owning extension on every access, so it follows that extension's
            // current application context.
            get { return _extension.ApplicationContext.Name; }
        }

        #region Callbacks

        /// <summary>
        /// Each callback field is tagged with the data-model name it maps to. ReadDataModel hands
        /// this instance and each Callbacks element of the model to
        /// AttributeHelper.InitializeCallbacks.
        /// </summary>
        [DataModelCallbackMap("OnInit")]
        public OnInit OnInitCallback;

        [DataModelCallbackMap("OnTerminate")]
        public OnInit OnTerminateCallback;

        [DataModelCallbackMap("OnBeforeSolve")]
        public OnBeforeSolveAnalysis OnBeforeSolveCallback;

        [DataModelCallbackMap("OnAfterSolve")]
        public OnBeforeSolveAnalysis OnAfterSolveCallback;

        [DataModelCallbackMap("OnPostStarted")]
        public OnBeforeSolveAnalysis OnPostStartedCallback;

        [PublishedApplication("Mechanical")]
        [DataModelCallbackMap("OnPostFinished")]
        public OnBeforeSolveAnalysis OnPostFinishedCallback;

        /// <summary>
        /// Unlike the single-delegate fields, this one is a readonly list created with the object.
        /// The field itself is never replaced; only its contents can change.
        /// </summary>
        [DataModelCallbackMap("OnActiveObjectChange")]
        public readonly List<OnActiveObjectChanged> OnActiveObjectChangeCallbackList = new List<OnActiveObjectChanged>();

        [DataModelCallbackMap("IsAnalysisValid")]
        public IsAnalysisValid IsAnalysisValidCallback;

        [DataModelCallbackMap("OnLoad")]
        public OnLoadSave OnLoadCallback;

        [DataModelCallbackMap("OnSave")]
        public OnLoadSave OnSaveCallback;

        [DataModelCallbackMap("Save")]
        public SaveExt SaveCallback;

        [DataModelCallbackMap("Resume")]
        public ResumeExt ResumeCallback;

        [DataModelCallbackMap("OnDraw")]
        public OnDraw OnDrawCallback;

        [DataModelCallbackMap("OnDraw2D")]
        public OnDraw OnDraw2DCallback;

        [DataModelCallbackMap("OnBeforeGeometryUpdate")]
        public ActionCallback OnBeforeGeometryUpdateCallback;

        [DataModelCallbackMap("OnAfterGeometryUpdate")]
        public ActionCallback OnAfterGeometryUpdateCallback;

        [DataModelCallbackMap("OnAfterRemove")]
        public ActionCallback OnAfterRemoveCallback;

        [DataModelCallbackMap("OnReady")]
        public ActionCallback OnReadyCallback;

        [DataModelCallbackMap("OnUnitsChanged")]
        public ActionCallback OnUnitsChangedCallback;

        [DataModelCallbackMap("OnBodySuppressStateChange")]
        public OnBodySupressStateChange OnBodySuppressStateChangeCallback;

        [DataModelCallbackMap("GetPreCommands")]
        public GetAnalysisSolveCommands GetPreCommandsCallback;
        [DataModelCallbackMap("GetSolveCommands")]
        public GetAnalysisSolveCommands GetSolveCommandsCallback;
        [DataModelCallbackMap("GetSolveCommands")]
        public GetAnalysisSolveTimeDependentCommands GetSolveTimeDependentCommandsCallback;
        [DataModelCallbackMap("GetPostCommands")]
        public GetAnalysisSolveCommands GetPostCommandsCallback;
        [DataModelCallbackMap("OnMeshCleaned")]
        public ActionCallback OnMeshCleaned;
        [DataModelCallbackMap("OnMeshGenerated")]
        public ActionCallback OnMeshGenerated;

        #endregion Callbacks

        #region Methods

        /// <param name="extension">The Extension object.</param>
        /// <remarks>
        ///     This object is instantiated, and created, by the Extension object only when the extension is valid.
        /// </remarks>
        public ExtensionInterface(Extension extension)
        {
            // All collections start empty and non-null, so the readers can append and Clear can
            // iterate without null checks.
            _extension = extension;
            ImageDirectories = new List<string>();
            Filters = new Dictionary<string, FilterDefinition>();
            Toolbars = new List<IApplicationToolbar>();
            FactoryEntries = new List<ToolbarFactoryEntry>();
        }

        /// <summary>
        ///     Removes/Delete all the toolbars created for this extension.
        /// </summary>
        public void Clear()
        {
            // Clear needs the same manager that created the toolbars in order to remove them.
            var toolbarManager = _extension.ApplicationContext.ApplicationAPI.ToolbarManager;

            if (toolbarManager == null)
                return;

            // If the manager is null, the method returns before this point and the lists keep
            // their entries. A later Clear made while a manager is present can still remove those
            // toolbars.
            Toolbars.ForEach(toolbarManager.RemoveToolbar);
            Toolbars.Clear();
            FactoryEntries.Clear();
        }

        private EventHandler CreateOnClickButtonDelegate(OnClick onClick)
        {
            // Built once when the handler is created and shared by every click on that button.
            ObjectIdentifier onClickObjectIdentifier = new ObjectIdentifier(Interfaces.UserObject.ObjectTypeEnum.None);
            return (sender, e) =>
                {
                    // A click on an OnClick that reports itself invalid does nothing. Otherwise
                    // the active application object is looked up at click time. The callback gets
                    // that object's DataModelObject, or null when no object is returned.
                    if (!onClick.IsValid)
                        return;

                    var applicationObject = _extension.ApplicationContext.ApplicationAPI.GetActiveApplicationObject(_extension, onClickObjectIdentifier);
                    onClick.Invoke(applicationObject?.DataModelObject);
                };
        }

        private EventHandler CreateOnClickFactoryButtonDelegate(string objectName)
        {
            return (sender, e) =>
                {
                    // The query is deferred, so it runs again on every click against the current
                    // ObjectDefinitions. Each definition with a matching name creates one entity.
                    // For example, two definitions named "Load" give two entities, and no match
                    // gives none.
                    var objectDefinitions = from definition in _extension.SimulationDataManager.ObjectDefinitions
                                            where definition.Name == objectName
                                            select definition;
                    foreach (var definition in objectDefinitions)
                    {
                        _extension.ApplicationContext.CreateEntity(definition);
                    }
                };
        }

        /// <summary>
        /// Sets the new DataModel for this extension.
        /// </summary>
        /// <param name="dataModel"></param>
        public void SetDataModel(Interface dataModel)
        {
            // Only stores the reference; nothing is read until ReadDataModel or
            // ReadUserInterfaceDataModel is called.
            _dataModel = dataModel;
        }

        /// <summary>
        /// Reads the DataModel and sets the callbacks.
        /// </summary>
        public void ReadDataModel()
        {
            if (_dataModel == null)
                return;

            // A null image directory from the extension is skipped rather than added.
            var imageDirectory = _extension.ReadImageDataModel(_dataModel.Images);

            if (imageDirectory != null)
                ImageDirectories.Add(imageDirectory);

            // Store all callback functions of the ExtAPI in a dictionary
            foreach (XmlDataModel.Callbacks callback in _dataModel.Callbacks)
                AttributeHelper.InitializeCallbacks(this, false, callback, _extension.ScriptScope, _extension.ApplicationContext.ApplicationAPI);

            // Filters are keyed by name, so a second filter with the same name makes
            // Dictionary.Add throw. Reading the same model twice throws the same way, and it adds
            // its image directory a second time.
            foreach (Filter filter in _dataModel.Filters)
            {
                var name = filter.Name;
                string file = null;
                string fileContent = null;

                if (!string.IsNullOrEmpty(filter.Src))
                {
                    if (filter.Src.Contains("[ext.Folder]"))
                    {
                        Log.WriteWarning(Message.Format("Obsolete use of '[ext.Folder]', the default path is the extension folder."), LogMessageVisibility.Debug);
                    }

                    // For example, with InstallDir "/ext", the Src "[ext.Folder]/f.xml" becomes
                    // "/ext/f.xml". If that path is absolute, the combine below leaves it
                    // unchanged.
                    file = filter.Src.Replace("[ext.Folder]", _extension.InstallDir);

                    // A relative Src such as "filters/f.xml" is resolved against InstallDir,
                    // giving "/ext/filters/f.xml".
                    if (!FileSystem.IsAbsolutePath(file))
                    {
                        file = Path.Combine(_extension.InstallDir, file);
                    }
                }

                // The file is taken only when Src is given; the inline content is always taken.
                fileContent = filter.Content;

                FilterDefinition filterDefinition = new FilterDefinition
                {
                    FilterName = name,
                    FilterFile = file,
                    FilterContent = fileContent
                };

                Filters.Add(filter.Name, filterDefinition);
            }
        }

        /// <summary>
        /// Returns the entry's icon unchanged unless it is null or empty, in which case it returns
        /// DefaultIconName.
        /// </summary>
        private string GetIcon(XmlDataModel.Entry entry)
        {
            var icon = entry.Icon;
            if (string.IsNullOrEmpty(icon))
            {
                icon = DefaultIconName;
            }

            return icon;
        }

        internal struct Entry
        {
            public string Name;
            public string Caption;
            public string Icon;
            public OnClick OnClick;
        }

        /// <summary>
        /// Builds one nested toolbar item under parentEntry, recursing for dropdown children. An
        /// Entry with no children becomes a button, and an Entry with children becomes a dropdown.
        /// Any other EntryBase becomes a separator. When creation returns null, an error is logged
        /// and that item and its children are skipped.
        /// </summary>
        private void ReadEntryDataModel(EntryBase dataModel, IApplicationEntry parentEntry)
        {
            var entry = dataModel as XmlDataModel.Entry;
            if (entry != null)
            {
                Entry ePerson;
                ePerson.Name = entry.Name;
                ePerson.Caption = entry.Caption;
                ePerson.Icon = GetIcon(entry);

                if (!entry.Entries.Any())
                {
                    // Leaf entry: a button whose click behaviour comes only from the OnClick and
                    // UserObject attributes handled below.
                    var applicationEntry = parentEntry.CreateEntry(EntryTypeEnum.Button, ePerson.Name, ePerson.Caption, ePerson.Icon);
                    if (applicationEntry == null)
                    {
                        Log.WriteError(Message.Format("Can not create entry '{0}' in toolbar '{1}'.", ePerson.Name, parentEntry.Name));
                        return;
                    }

                    // dummy records whether any click action was attached. An entry may carry both
                    // attributes; each adds its own handler, so one click runs the script callback
                    // and then creates the objects.
                    bool dummy = false;
                    if (entry.OnClick != null)
                    {
                        // The OnClick is set up against the extension's script scope and engine
                        // operations, using the entry's OnClick value, before the handler captures
                        // it.
                        var onClick = new OnClick(_extension.ApplicationContext.ApplicationAPI);
                        onClick.Initialize(_extension.ScriptScope, entry.OnClick, _extension.ScriptEngine.Operations);
                        applicationEntry.Clicked += CreateOnClickButtonDelegate(onClick);
                        dummy = true;
                    }

                    if (!string.IsNullOrEmpty(entry.UserObject))
                    {
                        var userObjectName = entry.UserObject;
                        // The button is recorded with its object name in FactoryEntries, which
                        // Clear empties.
                        FactoryEntries.Add(new ToolbarFactoryEntry(applicationEntry, userObjectName));
                        applicationEntry.Clicked += CreateOnClickFactoryButtonDelegate(userObjectName);
                        dummy = true;
                    }

                    // A button with neither attribute is still created, but a warning is logged
                    // because clicking it does nothing.
                    if (!dummy)
                    {
                        var warningMessage = Message.Format("The entry '{0}' in toolbar '{1}' does not have any callback and/or userobject attribute.", ePerson.Name, parentEntry.Name);
                        Log.WriteWarning(warningMessage);
                    }
                }
                else
                {
                    // Children are read recursively with the dropdown as their parent, so
                    // dropdowns can nest to any depth.
                    var dropdown = parentEntry.CreateEntry(EntryTypeEnum.Dropdown, ePerson.Name, ePerson.Caption, ePerson.Icon);                                     
                    if (dropdown == null)
                    {
                        Log.WriteError(Message.Format("Can not create entry '{0}' in toolbar '{1}'.", ePerson.Name, parentEntry.Name));
                        return;
                    }
                    foreach (var childEntry in entry.Entries)
                    {
                        ReadEntryDataModel(childEntry, dropdown);
                    }
                }
            }
            else
            {
                // Any EntryBase that is not an Entry creates a separator, which has no name,
                // caption or icon.
                var applicationEntry = parentEntry.CreateEntry(EntryTypeEnum.Separator, null, null, null);
                if (applicationEntry == null)
                {
                    Log.WriteError(Message.Format("Can not create separator in toolbar '{0}'.", parentEntry.Name));
                }
            }
        }

        /// <summary>
        /// Reads the UserInterface from the DataModel and creates the toolbars.
        /// </summary>
        public void ReadUserInterfaceDataModel()
        {
            if (_dataModel == null)
                return;

            // Without a toolbar manager, no toolbars are built and Toolbars stays as it was.
            var toolbarManager = _extension.ApplicationContext.ApplicationAPI.ToolbarManager;

            if (toolbarManager == null)
                return;

            foreach (var toolbarDataModel in _dataModel.Toolbars)
            {
                string name = toolbarDataModel.Name;
                string caption = toolbarDataModel.Caption;
                // Each toolbar is recorded so that Clear can later remove it through the manager.
                var toolbar = toolbarManager.CreateToolbar(name, caption, _extension);
                Toolbars.Add(toolbar);

                foreach (var entryDataModel in toolbarDataModel.Entries)
                {
                    var entry = entryDataModel as XmlDataModel.Entry;

                    if (entry != null)
                    {
                        Entry ePerson;

                        ePerson.Name = entry.Name;
                        ePerson.Caption = entry.Caption;
                        ePerson.Icon = GetIcon(entry);

                        // Top-level entries follow the same rules as ReadEntryDataModel but use
                        // the toolbar's own create methods. The caption is passed again as the
                        // last argument.
                        if (!entry.Entries.Any())
                        {
                            var applicationEntry = toolbar.CreateButton(ePerson.Name, ePerson.Caption, ePerson.Icon, ePerson.Caption);

                            bool dummy = false;
                            if (entry.OnClick != null)
                            {
                                var onClick = new OnClick(_extension.ApplicationContext.ApplicationAPI);
                                onClick.Initialize(_extension.ScriptScope, entry.OnClick, _extension.ScriptEngine.Operations);
                                applicationEntry.Clicked += CreateOnClickButtonDelegate(onClick);
                                dummy = true;
                            }

                            if (!string.IsNullOrEmpty(entry.UserObject))
                            {
                                var userObjectName = entry.UserObject;
                                FactoryEntries.Add(new ToolbarFactoryEntry(applicationEntry, userObjectName));
                                applicationEntry.Clicked += CreateOnClickFactoryButtonDelegate(userObjectName);
                                dummy = true;
                            }

                            if (!dummy)
                            {
                                // At this level, the warning names the toolbar by the name given
                                // in the data model.
                                var warningMessage = Message.Format("The entry '{0}' in toolbar '{1}' does not have any callback and/or userobject attribute.", ePerson.Name, name);
                                Log.WriteWarning(warningMessage);
                            }
                        }
                        else
                        {
                            // Only the dropdown's children go through ReadEntryDataModel, with the
                            // dropdown as their parent entry.
                            var dropdown = toolbar.CreateDropdown(ePerson.Name, ePerson.Caption, ePerson.Icon, ePerson.Caption);
                            foreach (var childEntry in entry.Entries)
                            {
                                ReadEntryDataModel(childEntry, dropdown);
                            }
                        }
                    }
                    else
                    {
                        // Any top-level EntryBase that is not an Entry becomes a separator.
                        toolbar.CreateSeparator();
                    }
                }
            }
        }

        #endregion Methods
    }
}
