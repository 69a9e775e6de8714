/*
 * Presents a project's resource tree in the IDE and lets the user create, import, export, delete,
 * duplicate and move its entries. The constructor registers five tools and builds the tree: the
 * project's resources folder as a root, a generated XML copy of the project tag as a second
 * top-level entry, and the code files and serialized IDE save data as children of that root. Each
 * tool pairs a method that builds a property form with a method that reads the form's "Name",
 * "Path", "Location" or "Type" values and acts on them. `SelectedNode` is state that the export
 * form, export action and location default all read.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Directory = System.IO.Directory;
using File = System.IO.File;

namespace Melmedex.ACT.AppBuilder.Editors
{
    /// <summary>
    /// Editor for a `ResourcesEntity`; each entry in the tree is a `ResourceEntity` that wraps a
    /// `MemoryFile` or `MemoryFolder`.
    /// </summary>
    [IDEEditor("Resources", Component = typeof(EditorResourcesPanel))]
    class ResourcesEditor : IDEEditor<ResourcesEntity>
    {
        /// <summary>
        /// The current tree selection, set from outside this class; null means nothing is selected,
        /// which makes `ExportFileProperties` return null and the location default to "".
        /// </summary>
        public ResourceEntity SelectedNode { get; set; }

        public ResourcesEditor(ResourcesEntity entity)
            : base(entity)
        {
            // Each tool gets an action, a form builder and a destroy callback; the folder-import
            // and export tools pass null as the callback.
            var tools = new List<IDEToolInfo>();
            tools.Add(new IDEToolInfo("Add New File", "images/ide/resourceEditor/newFile.png",
                                      CreateFile, CreateFileProperties, DestroyResource));
            tools.Add(new IDEToolInfo("Add New Folder", "images/ide/resourceEditor/newFolder.png",
                                      CreateFolder, CreateFolderProperties, DestroyResource));
            tools.Add(new IDEToolInfo("Import Existing File", "images/ide/resourceEditor/importFile.png",
                                      ImportFile, ImportFileProperties, DestroyResource));
            tools.Add(new IDEToolInfo("Import Existing Folder", "images/ide/resourceEditor/importFolder.png",
                                      ImportFolder, ImportFolderProperties, null));
            tools.Add(new IDEToolInfo("Export Selected File/Folder", "images/ide/resourceEditor/export.png",
                                      ExportFile, ExportFileProperties, null));

            var projectFile = IDEApp.CurrentProject;
            var folder = projectFile.ResourcesFolder;
            // Entries built here pass true as the third argument, while the create and import
            // tools below pass false.
            var rEntity = new ResourceEntity(this, folder, true);
            AddExistingEntity(rEntity);
            var metafile = XmlWriters.WriteXml(projectFile.Tag);
            // The project tag is written to XML and held in memory as "<project name>.xml"; it is
            // added at top level, not under the resources root.
            AddExistingEntity(new ResourceEntity(this, new MemoryFile(projectFile.Name + ".xml", metafile), true));
            var rootNode = rEntity.GetComponent<CNode>();
            // Each code file becomes an in-memory copy of its current code, added as a child of
            // the resources root.
            foreach (var filename in projectFile.CodeModifier.GetFileNames())
            {
                var cbkFile = projectFile.CodeModifier.GetFile(filename);
                var content = cbkFile.GetCode();
                var resourceEntity = new ResourceEntity(this, new MemoryFile(filename, content), true);
                rootNode.AddChild(resourceEntity);
            }
            var idesaveEntry = SerializationUtils.Serialize(projectFile.IDESave);
            // The IDE save state is serialized and shown under the root as ".appbuilder.save.xml".
            rootNode.AddChild(new ResourceEntity(this, new MemoryFile(".appbuilder.save.xml", idesaveEntry), true));
            Tools = tools;
            SelectedNode = null;
        }

        /// <summary>
        /// Walks up from the edited entity to the enclosing `ExtensionEntity` and returns its
        /// project's resources folder.
        /// </summary>
        MemoryFolder GetResourceFolder()
        {
            return (SourceEntity.GetParentOfType<ExtensionEntity>()).ProjectFile.ResourcesFolder;
        }

        /// <summary>
        /// With no selection there is nothing to export, so no form is built.
        /// </summary>
        IDEProperties ExportFileProperties()
        {
            if (SelectedNode == null)
                return null;

            var properties = new IDEProperties();
            var typeProperty = properties.Add<LightPropertySelect>(
                new LightPropertySelect("Type", new[] { "Folder", "Archive" }, "Folder"));
            // A file has only one export form, so the Type select is hidden; it keeps its default
            // "Folder", which sends files down the `SaveTo` branch of `ExportFile`.
            if (SelectedNode.IsFile)
                typeProperty.Visible = false;

            string folder = IDEApp.Preferences.LastExportResourceFolder;    
            var pathProperty = properties.Add<LightProperty>(new LightProperty("Path", "folderopen", folder, true));
            // Path is valid only if it names an existing directory.
            pathProperty.Validating += (_, args) =>
                {
                    args.IsValid = Directory.Exists((string)args.Value);
                };

            
            var nameProperty = properties.Add<LightPropertyText>(new LightPropertyText("Name", SelectedNode.Name));
            // Flags an error message when a file or directory already exists at Path combined with
            // Name.
            nameProperty.Validating += (sender, args) =>
                {
                    string combinedPath = Path.Combine((string)pathProperty.Value, (string)args.Value);
                    if (Directory.Exists(combinedPath) || File.Exists(combinedPath))
                    {
                        args.StateMessage.Message = "File already exist";
                        args.StateMessage.MessageType = StateMessageTypes.Error;
                    }
                };

            // Makes the extension agree with Type: with "Archive", "images" becomes "images.zip";
            // with "Folder", "images.zip" loses its last four characters and becomes "images".
            nameProperty.Validated += (sender, args) =>
            {
                bool zip = Path.GetExtension((string)sender.Value) == ".zip";
                string type = (string)typeProperty.Value;
                if (type == "Archive" && !zip)
                    sender.Value += ".zip";
                if (type == "Folder" && zip)
                {
                    string s = (string)sender.Value;
                    sender.Value = s.Substring(0, s.Count() - ".zip".Count());
                }
            };
            return properties;
        }

        /// <summary>
        /// Remembers the chosen path in preferences, then writes the selection to disk. It returns
        /// null because exporting adds nothing to the tree.
        /// </summary>
        IDEEntity ExportFile(IDEProperties properties)
        {
            string name = properties.GetValue<string>("Name"); ;
            string type = properties.GetValue<string>("Type");
            string path = properties.GetValue<string>("Path");
            IDEApp.Preferences.LastExportResourceFolder = path;

            string outputPath = "";
            // If Type is neither "Archive" nor "Folder", nothing is written and the notice reports
            // an empty path.
            if (type == "Archive")
            {
                var zip = new MemoryZip();
                if (SelectedNode.Folder != null)
                {
                    // A selected folder is cloned to become the archive root, and the clone's
                    // parent link is cleared.
                    zip.RootFolder = SelectedNode.Folder.Clone() as MemoryFolder;
                    zip.RootFolder.Parent = null;
                }
                else if (SelectedNode.File != null)
                {
                    // A selected file is cloned into a new root folder with an empty name, so it
                    // sits at the top of the archive.
                    zip.RootFolder = new MemoryFolder("");
                    zip.RootFolder.Add(SelectedNode.File.Clone());
                }     
                outputPath = Path.Combine(path, name);
                zip.Save(outputPath);
            }    
            else if (type == "Folder")
            {
                outputPath = Path.Combine(path, name);
                SelectedNode.MemoryEntity.SaveTo(outputPath);
            }
            IDEApp.Notify(TypeNotification.Info, String.Format("Export of '{0}' done", outputPath));
            return null;
        }

        /// <summary>
        /// Only entries whose `ReadOnly` is false can be deleted; the cast throws if the entity is
        /// not a `ResourceEntity`.
        /// </summary>
        public override bool CanDestroy(IDEEntity entity)
        {
            var resourceToRemove = (ResourceEntity)entity;
            return (resourceToRemove.ReadOnly == false);
        }

        /// <summary>
        /// Detaches the entry from its tree parent, then removes its file from the project's
        /// resources folder. A top-level entry has no parent, so it returns false and nothing is
        /// removed.
        /// </summary>
        public bool DestroyResource(IDEEntity entity)
        {
            var resourceToRemove = (ResourceEntity)entity;
            var parent = (ResourceEntity)resourceToRemove.GetComponent<CNode>().Parent;
            if (parent == null)
                return false;
            parent.Remove(resourceToRemove);
            GetResourceFolder().RemoveRecursive(resourceToRemove.File);
            return true;
        }

        /// <summary>
        /// Top-level entries have no tree parent and cannot be duplicated.
        /// </summary>
        public override bool CanDuplicate(IDEEntity entity)
        {
            if (entity.GetComponent<CNode>().Parent == null)
                return false;
            return true;
        }

        /// <summary>
        /// Runs the base duplication first, then clones the resource and reports the clone as an
        /// added entity.
        /// </summary>
        public override void Duplicate(IDEEntity entity)
        {
            base.Duplicate(entity);
            var pr = (ResourceEntity)entity;
            var prc = pr.Clone();
            OnExistingEntityAdded(prc);
        }

        /// <summary>
        /// Adds an empty "Name" field. The clash check is skipped when the value is already
        /// invalid; otherwise it resolves the parent from the form's current Location, so it
        /// follows later location changes.
        /// </summary>
        public LightProperty AddNameProperty(IDEProperties properties)
        {
            var nameProperty = properties.Add<LightPropertyText>(new LightPropertyText("Name", null));
            nameProperty.Validating += (s, a) =>
                {
                    if (a.IsValid == false)
                        return;
                    var parent = GetResourceEntityWithLocation(properties);
                    if (parent.HaveAChildrenWithName((string)a.Value))
                    {
                        a.StateMessage.AddMessage(StateMessageTypes.Error, "Name already use by an other resource.");
                    }
                };
            return nameProperty;
        }

        void AddLocationProperty(IDEProperties properties)
        {
            // Options are the resources folder followed by all its subfolders, each as a
            // '/'-separated full path; `Union` drops any repeated folder.
            var itemSource = (new[] { GetResourceFolder() }).Union(GetResourceFolder().GetAllFoldersRecursively()).Select(m => m.GetFullPath('/'));
            string location = "";
            // Defaults to the selected node's folder, or "" when there is no selection or the node
            // has no folder.
            if (SelectedNode != null && SelectedNode.MemoryEntity.GetFolder() != null)
                location = SelectedNode.MemoryEntity.GetFolder().GetFullPath('/');
            var locationProperty = new LightPropertySelect("Location", itemSource, location);
            properties.Add(locationProperty);
        }

        /// <summary>
        /// Maps a Location string back to an entity. With a root named "Resources",
        /// "Resources/img/icons" loses its first 9 characters to give "/img/icons", then its
        /// leading slash, and resolves `GetFolder("img/icons")`. An empty location, or one equal to
        /// the root name, gives the root. The folder's `Tag` is expected to hold its
        /// `ResourceEntity`.
        /// </summary>
        ResourceEntity GetResourceEntityWithLocation(IDEProperties properties)
        {
            var resource = GetResourceFolder();
            MemoryFolder folder;
            string location = properties.GetValue<string>("Location");
            if (String.IsNullOrEmpty(location))
                folder = resource;
            else
            {
                var resourceName = location.Substring(resource.Name.Length);
                if (String.IsNullOrEmpty(resourceName))
                    folder = resource;
                else
                    folder = resource.GetFolder(resourceName.Substring(1));
            }
            return (ResourceEntity)folder.Tag;
        }

        public ResourceEntity CreateFile(IDEProperties properties)
        {
            // A new file starts with empty content.
            var memoryFile = new MemoryFile(properties.GetValue<string>("Name"), new byte[] {});

            var resourceEntity = new ResourceEntity(this, memoryFile, false);
            var parent = GetResourceEntityWithLocation(properties);

            parent.AddChild(resourceEntity);
            return resourceEntity;
        }

        public IDEProperties CreateFileProperties()
        {
            var properties = new IDEProperties();
            var nameProperty = AddNameProperty(properties);
            nameProperty.Validating += ResourceEntity.FilenameIsValid;
            AddLocationProperty(properties);
            return properties;
        }

        /// <summary>
        /// Reads the whole source file into memory when the tool runs, so later changes on disk do
        /// not reach the resource.
        /// </summary>
        public ResourceEntity ImportFile(IDEProperties properties)
        {
            var filepath = properties.GetValue<string>("Path");
            var byteContent = File.ReadAllBytes(filepath);
            var name = properties.GetValue<string>("Name");
            var memoryFile = new MemoryFile(name, byteContent);

            var parent = GetResourceEntityWithLocation(properties);
            var resourceEntity = new ResourceEntity(this, memoryFile, false);
            parent.AddChild(resourceEntity);
            return resourceEntity;
        }

        public IDEProperties ImportFileProperties()
        {
            IDEProperties properties = new IDEProperties();
            var pathProperty = properties.Add(new LightProperty("Path", "fileopen", null, true));
            pathProperty.Validating += (sender, args) =>
                {
                    // Path is valid only if it names an existing file.
                    args.IsValid = File.Exists((string)args.Value);
                };
            var nameProp = AddNameProperty(properties);
            nameProp.Validating += ResourceEntity.FilenameIsValid;

            // Choosing a path fills Name with its last segment, e.g. "C:\\src\\logo.png" gives
            // "logo.png"; the user can still edit it afterwards.
            pathProperty.ValueChanged += (sender, args) =>
                {
                    nameProp.Value = Path.GetFileName((string)args.NewValue);
                };
            AddLocationProperty(properties);
            return properties;
        }


        /// <summary>
        /// Builds the folder from the chosen name and disk path and adds it under the resolved
        /// location. Unlike file import, its form does not attach `FilenameIsValid`.
        /// </summary>
        public ResourceEntity ImportFolder(IDEProperties properties)
        {
            var filepath = properties.GetValue<string>("Path");
            var name = properties.GetValue<string>("Name");
            var memoryFolder = new MemoryFolder(name, filepath);
            var parent = GetResourceEntityWithLocation(properties);
            return parent.AddChild(new ResourceEntity(this, memoryFolder, false));
        }

        public IDEProperties ImportFolderProperties()
        {
            IDEProperties properties = new IDEProperties();
            var pathProperty = properties.Add(new LightProperty("Path", "folderopen", null, true));
            pathProperty.Validating += (sender, args) =>
            {
                args.IsValid = Directory.Exists((string)args.Value);
            };

            var nameProp = AddNameProperty(properties);
            // The default name is the path's last segment; a path ending in a separator yields "".
            pathProperty.ValueChanged += (sender, args) =>
            {
                nameProp.Value = Path.GetFileName((string)args.NewValue);
            };
            AddLocationProperty(properties);
            return properties;
        }

        /// <summary>
        /// A folder form needs only a name and a location.
        /// </summary>
        public IDEProperties CreateFolderProperties()
        {
            var properties = new IDEProperties();
            AddNameProperty(properties);
            AddLocationProperty(properties);
            return properties;
        }

        /// <summary>
        /// Creates an empty in-memory folder under the resolved location and returns what
        /// `AddChild` returns.
        /// </summary>
        public ResourceEntity CreateFolder(IDEProperties properties)
        {
            string name = properties.GetValue<string>("Name");
            var memoryForlder = new MemoryFolder(name);
            var resourceEntity = new ResourceEntity(this, memoryForlder, false);

            var parent = GetResourceEntityWithLocation(properties);
            return parent.AddChild(resourceEntity);
        }

        /// <summary>
        /// Raised after a successful move, carrying the entity and its old and new parents.
        /// </summary>
        public event EventHandler<EntityMovedEventArgs> EntityMoved;

        /// <summary>
        /// Checks are made in order: no target, a target that is not a folder, a target inside the
        /// moved folder's own subtree, and a read-only entry each give a warning and false. Moving
        /// onto itself, or into its current parent, returns false with no warning.
        /// </summary>
        public bool MoveEntity(ResourceEntity entity, ResourceEntity newParent)
        {
            if (newParent == null)
            {
                IDEApp.Notify(TypeNotification.Warning, String.Format("Can’t move '{0}' to root.", entity.Name));
                return false;
            }
            else if (newParent.IsFolder == false)
            {
                IDEApp.Notify(TypeNotification.Warning, newParent.Name + " is not a folder.");
                return false;
            }
            else if (entity.Folder != null && entity.Folder.GetAllEntitiesRecursively().Contains(newParent.MemoryEntity))
            {
                IDEApp.Notify(TypeNotification.Warning, "You can't move into a folder in his own children.");
                return false;
            }
            else if (entity.ReadOnly == true)
            {
                IDEApp.Notify(TypeNotification.Warning, entity.Name + " is readonly so can't be moved.");
                return false;
            }
            else if (entity == newParent)
                return false;
            // The name is kept so that a rename made by `MoveTo` to avoid a clash in the new
            // folder can be reported afterwards.
            string ancienName = entity.Name;
            var node = entity.GetComponent<CNode>();
            var oldParent = node.Parent;

            // Moving into the current parent is a no-op, so no event is raised and no change is
            // recorded.
            if (oldParent == newParent)
                return false;

            entity.MoveTo(newParent);
            
            if (EntityMoved != null)
            {
                var event_args = new EntityMovedEventArgs();
                event_args.Entity = entity;
                event_args.NewParent = newParent;
                event_args.OldParent = oldParent;
                EntityMoved(this, event_args);
            }
            if (ancienName != entity.Name)
                IDEApp.Notify(TypeNotification.Warning, String.Format("Name changed from '{0}' to '{1}' to avoid doublon.", ancienName, entity.Name));
            // Marks the edited resources entity as changed once the move has been applied.
            SourceEntity.NotifyChange();
            return true;
        }
    }
}
