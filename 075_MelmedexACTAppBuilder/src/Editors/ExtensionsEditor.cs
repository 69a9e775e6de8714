/*
 * Lists the recently used projects from the IDE preferences as tiles and provides the toolbar
 * actions that create, open, import and delete projects. Each tool pairs a builder for its input
 * form with a creator that reads the filled form, registers an IDEProjectFile through
 * SourceEntity.IDEApp.AddProject and wraps it in an ExtensionEntity. All three tools share
 * DeleteExtension for removal. The preference values LastProjectFolder and LastExtensionFolder
 * seed the dialogs' default folders and are written back after each create, open or import. The
 * sort comparers order tiles by name, or by use dates with later dates first.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Path = System.IO.Path;
using Directory = System.IO.Directory;

namespace Melmedex.ACT.AppBuilder.Editors
{
    [IDEEditor("App Builder Projects")]
    class ExtensionsEditor : IDEEditor<IDERootEntity>
    {

        public ExtensionsEditor(IDERootEntity entity) : base(entity)
        {
            // Stale entries are pruned before listing, so tiles are added only for projects that
            // still exist, most recently used first.
            entity.IDEApp.Preferences.RemoveNoLongerExistingProjects(logWarning: true);
            foreach(var prj in entity.IDEApp.Preferences.RecentProjects.OrderByDescending(pi => pi.LastTimeUse))
                AddExistingEntity(new ExtensionEntity(this, prj));

            // Each entry wires a creator, the builder of its input form and a destroy callback.
            // All three use DeleteExtension as the destroy callback.
            Tools = new[]
            {
                new IDEToolInfo("New Project", null, NewExtensions, GetNewExtensionProps, DeleteExtension, false),
                new IDEToolInfo("Open Project", null, OpenExtension, GetOpenExtensionProps, DeleteExtension, true),
                new IDEToolInfo("Import Extension", null, ImportExtension, GetImportExtensionProps, DeleteExtension, true),
            };
            
            // The two date comparers negate DateTime.Compare, so later dates come first. The name
            // comparer ignores case.
            SortMethods.Add("Date Modified", CompareExtensionModificationDate);
            SortMethods.Add("Date Created", CompareExtensionCreationDate);
            SortMethods.Add("Name", CompareExtensionName);
        }
        
        /// <summary>
        /// Rejects a project name in three stages, stopping at the first failure: a path separator,
        /// a name the FileInfo constructor throws on, or an existing file in the chosen folder. For
        /// example, "a/b" fails the first check. "demo" fails the last check if demo.actpj already
        /// exists in the folder.
        /// </summary>
        public void ExtensionNameIsValid(LightProperty property, ValidatingEventArgs validEventArgs)
        {
            String name = (String) validEventArgs.Value;
            // Separators are checked explicitly because FileInfo accepts them as part of a
            // relative path and would not throw.
            if (name.Contains('/') || name.Contains('\\'))
            {
                validEventArgs.StateMessage.Message = Message.Format("Invalid filename");
                validEventArgs.IsValid = false;
                return;
            }
            try
            {
                // The instance is discarded. The constructor is used only for its exceptions, and
                // any exception marks the name invalid.
                new FileInfo(name);
            }
            catch (Exception)
            {
                validEventArgs.StateMessage.Message = Message.Format("Invalid filename");
                validEventArgs.IsValid = false;
                return;
            }

            // The folder comes from the sibling "folder" property in the same group, so the clash
            // check uses whatever folder is currently entered.
            var group = property.ParentPropertyGroup;
            String folder = ((LightPropertyGroup)group).GetValue<string>("folder");
            // Only an existing <name>.actpj counts as a clash. Other files with the same base name
            // do not block the name.
            if (System.IO.File.Exists(Path.Combine(folder, name + ".actpj")))
            {
                validEventArgs.StateMessage.Message = Message.Format("An extension with this name already exist");
                validEventArgs.IsValid = false;
            }
            
            
        }

        /// <summary>
        /// Builds the name and folder form. The folder defaults to the last project folder used.
        /// GetImportExtensionProps reuses this form and puts an extension picker in front of it.
        /// </summary>
        public IDEProperties GetNewExtensionProps()
        {
            IDEProperties properties = new IDEProperties();

            var nameProp = properties.Add(new LightPropertyText("name"));
            nameProp.Validating += ExtensionNameIsValid;
            nameProp.Caption = Message.Format("Name");

            var folderProp = properties.Add(new LightProperty("folder", "folderopen", null, true));
            folderProp.DefaultValue = SourceEntity.IDEApp.Preferences.LastProjectFolder;
            folderProp.Caption = Message.Format("Destination folder");
            folderProp.Validating += FolderIsValid;

            return properties;
        }

        /// <summary>
        /// Directory.Exists returns false for null, empty or missing paths, so all of these mark
        /// the folder invalid.
        /// </summary>
        private void FolderIsValid(LightProperty sender, ValidatingEventArgs args)
        {
            string path = (string) args.Value;
            if (!Directory.Exists(path))
            {
                args.StateMessage.Message = "Directory does not exist";
                args.IsValid = false;
            }
        }

        /// <summary>
        /// Remembers the chosen folder for the next form. It passes null as the third
        /// IDEProjectFile argument, where ImportExtension passes the extension path.
        /// </summary>
        public ExtensionEntity NewExtensions(IDEProperties properties)
        {
            String name = properties.GetValue<string>("name");
            String folder = properties.GetValue<string>("folder");
            SourceEntity.IDEApp.Preferences.LastProjectFolder = folder;

            IDEProjectFile projectFile = new IDEProjectFile(
                folder,
                name,
                null);
            ProjectInfo projectInfo = SourceEntity.IDEApp.AddProject(projectFile);
            ExtensionEntity extEntity = new ExtensionEntity(this, projectInfo, projectFile);
            // project file is not saved at this point so we save it to be able to find it later
            extEntity.Save();
            return extEntity;
        }

        /// <summary>
        /// The whole check is delegated to IDEProjectFile.FileIsValid.
        /// </summary>
        private void ACTPjFileIsValid(LightProperty property, ValidatingEventArgs validEventArgs)
        {
            var file = (String) validEventArgs.Value;
            if (!IDEProjectFile.FileIsValid(file))
            {
                validEventArgs.StateMessage.Message = Message.Format("Path is invalid");
                validEventArgs.IsValid = false;
            }
        }
        /// <summary>
        /// A single file picker filtered to .actpj files, opening in the last project folder.
        /// </summary>
        public IDEProperties GetOpenExtensionProps()
        {
            IDEProperties properties = new IDEProperties();

            var file = properties.Add(new LightProperty("file", "fileopen", null, true));
            file.Validating += ACTPjFileIsValid;
            file.Attributes.SetValue("defaultFolder", SourceEntity.IDEApp.Preferences.LastProjectFolder);
            file.Attributes.SetValue("filters", "actpj | *.actpj");
            file.Caption = "ACT project file (.actpj)";

            return properties;
        }
        /// <summary>
        /// Opens the project by path directly. Unlike the properties overload, it does not update
        /// LastProjectFolder.
        /// </summary>
        public ExtensionEntity OpenExtension(string actpjPath)
        {
            IDEProjectFile projectFile = new IDEProjectFile(actpjPath);
            ProjectInfo projectInfo = SourceEntity.IDEApp.AddProject(projectFile);
            return new ExtensionEntity(this, projectInfo, projectFile);
        }
        /// <summary>
        /// The file's directory is stored as LastProjectFolder before delegating, so the next open
        /// or new-project form starts there.
        /// </summary>
        public ExtensionEntity OpenExtension(IDEProperties properties)
        {
            String actpjPath = properties.GetValue<string>("file");

            SourceEntity.IDEApp.Preferences.LastProjectFolder = Path.GetDirectoryName(actpjPath);
            return OpenExtension(actpjPath);
        }

        /// <summary>
        /// Extends the new-project form. The extension picker is inserted at index 0 so it appears
        /// first. Its validator only checks that the file exists. Picking a valid file pre-fills
        /// the name: for example, choosing MyExt.xml sets name to "MyExt".
        /// </summary>
        public IDEProperties GetImportExtensionProps()
        {
            IDEProperties properties = GetNewExtensionProps();

            LightProperty prop = properties.Insert(0, new LightProperty("extension", "fileopen", null, true));
            prop.Caption = "Extension file (.xml)";
            prop.Attributes.SetValue("filters", "xml | *.xml");
            prop.Attributes.SetValue("defaultFolder", SourceEntity.IDEApp.Preferences.LastExtensionFolder);
            prop.Validating += (sender, args) => {
                String file = (string) args.Value;
                if (!System.IO.File.Exists(file))
                {
                    args.IsValid = false;
                    args.StateMessage.Message = "File does not exist";
                }
            };
            prop.ValueChanged += (sender, args) => {
                // The name is pre-filled only while the picked path is valid, so a bad path does
                // not overwrite the name already typed.
                if (!prop.IsValid)
                    return;
                
                String file = (string) args.NewValue;
                String extName = Path.GetFileNameWithoutExtension(file);

                properties.Get("name").Value = extName;
            };
            return properties;
        }
        /// <summary>
        /// Reads the name, folder and extension path from the import form and builds the project
        /// from the extension file. It records the extension's directory for the next import,
        /// notifies, then saves.
        /// </summary>
        public ExtensionEntity ImportExtension(IDEProperties properties)
        {
            String name = properties.GetValue<string>("name");
            String folder = properties.GetValue<string>("folder");
            String extPath = properties.GetValue<string>("extension");

            IDEProjectFile projectFile = new IDEProjectFile(folder, name, extPath);
            ProjectInfo projectInfo = SourceEntity.IDEApp.AddProject(projectFile);

            SourceEntity.IDEApp.Preferences.LastExtensionFolder = Path.GetDirectoryName(extPath);
            // The "Import Done" notification is raised before the project file is saved below.
            SourceEntity.IDEApp.Notify(TypeNotification.Info, "Import Done", true);

            // the extension meta info is stored inside the .actpj file, so we save now to add on the disk
            ExtensionEntity extEntity = new ExtensionEntity(this, projectInfo, projectFile);
            extEntity.Save(); 
            return extEntity;
        }
        /// <summary>
        /// Prunes the preferences around the delete. The first pass logs warnings for projects that
        /// were already missing. The second pass, run silently, drops the project just deleted. The
        /// entity must be an ExtensionEntity, otherwise the cast throws. The method returns true
        /// whenever no exception is thrown.
        /// </summary>
        public bool DeleteExtension(IDEEntity entity)
        {
            IDEApp.Preferences.RemoveNoLongerExistingProjects(logWarning: true);
            ((ExtensionEntity)entity).ProjectFile.Delete();
            IDEApp.Preferences.RemoveNoLongerExistingProjects(logWarning: false);
            IDEApp.Notify(TypeNotification.Info, "Delete Done", true);
            return true;
        }

        #region Sorting
        /// <summary>
        /// Ordinal comparison that ignores case, so "alpha" and "Alpha" compare equal.
        /// </summary>
        public static int CompareExtensionName(IDEEntity a, IDEEntity b)
        {
            return String.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// If A was used later than B, DateTime.Compare returns 1, and negating it gives -1, so A
        /// sorts first. Both arguments must be ExtensionEntity.
        /// </summary>
        public static int CompareExtensionModificationDate(IDEEntity a, IDEEntity b)
        {
            ExtensionEntity extA = (ExtensionEntity)a;
            ExtensionEntity extB = (ExtensionEntity)b;


            return -DateTime.Compare(extA.ProjectInfo.LastTimeUse, extB.ProjectInfo.LastTimeUse);
        }
        /// <summary>
        /// Same ordering as the modification comparer, but by FirstTimeUse.
        /// </summary>
        public static int CompareExtensionCreationDate(IDEEntity a, IDEEntity b)
        {
            ExtensionEntity extA = (ExtensionEntity)a;
            ExtensionEntity extB = (ExtensionEntity)b;
            return -DateTime.Compare(extA.ProjectInfo.FirstTimeUse, extB.ProjectInfo.FirstTimeUse);
        }
        #endregion
        
        /// <summary>
        /// Static HTML help for the projects home page.
        /// </summary>
        public override EditorHelpInfo GetHelpInfo()
        {
            return new EditorHelpInfo(){ 
                Title = "Home Page Help",
                Content = @"
<div class='title2' collapse='.overview'> Overview </div>
<ul class='overview'>
This Page displays recent ACT Projects that have been previously opened.
</ul>

<div class='title2' collapse='.workflow'> Workflow </div>

<ul class='workflow'>
    You can perform the following actions on the Home Page
    <ul>
        <li>Create a new ACT Project that is empty</li>
        <li><img align='right' src='images/ide/toolbar/import.png'/>Create a new ACT Project using an existing ACT Extension by clicking the 'Import extension' button in the toolbar at the top</li>
        <li>Open an existing ACT Project by clicking on the appropriate tile</li>
        <li><img align='right' src='images/ide/toolbar/open.png'/>Open an existing ACT Project, which does not appear as a tile, by clicking the 'Open project' button in the toolbar at the top</li>
    </ul>
</ul>
"
            };
        }
    }
}
