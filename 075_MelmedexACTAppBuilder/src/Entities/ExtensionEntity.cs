/*
 * Represents one open project in the IDE, keeping its Extension tag in a CXmlTag component. The
 * full project file is opened lazily. The second constructor reads only the project's XML entry
 * from the package, and the first access to ProjectFile opens the file and replaces Tag with the
 * file's own tag. A properties component exposes an editable Name and a read-only Folder, and
 * renaming moves the project path and updates the preferences list. Change notifications set
 * IsModified, and Save writes to a temporary file, checks that it reloads, and only then replaces
 * the project file.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Utils;
using System;
using System.IO;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Project", "images/ide/extension.png")]
    public class ExtensionEntity : IDEEntity
    {
        public ProjectInfo ProjectInfo;

        #region Data

        private IDEProjectFile _projectFile;

        public IDEProjectFile ProjectFile
        {
            get
            {
                // Opening the package is deferred until it is actually needed. SetProjectFile also
                // swaps Tag to the loaded file's tag.
                if (_projectFile == null)
                {
                    SetProjectFile(new IDEProjectFile(ProjectInfo.Path));
                }
                return _projectFile;
            }
        }

        public Core.XmlDataModel.Extension Tag
        {
            get
            {
                // Returns null when no CXmlTag component has been added yet.
                CXmlTag cXmlTag = GetComponent<CXmlTag>();
                if (cXmlTag == null)
                    return null;
                return (Core.XmlDataModel.Extension)GetComponent<CXmlTag>().Tag;
            }
            set
            {
                // The first assignment adds the component, and later assignments replace the tag
                // inside the same component.
                CXmlTag cXmlTag = GetComponent<CXmlTag>();
                if (cXmlTag == null)
                {
                    AddComponent(new CXmlTag(value));
                }
                else
                {
                    cXmlTag.Tag = value;
                }
            }
        }

        public ExtensionCodeModifier CodeModifier
        {
            get { return ProjectFile.CodeModifier; }
        }

        public IDESave IDESave
        {
            get { return ProjectFile.IDESave; }
        }

        #endregion

        #region Constructors

        public ExtensionEntity(IIDEEditor parent, ProjectInfo projectInfo, IDEProjectFile projectFile) : base(parent)
        {
            ProjectInfo = projectInfo;
            SetProjectFile(projectFile);
            Name = projectFile.Name;

            AddComponent(new CProperties(GetProperties, ReadProperties));
            UpdateProjectImage();

            // Cleared last so the entity starts out unmodified, whatever the setup steps before it
            // did.
            IsModified = false;
        }

        public ExtensionEntity(IIDEEditor parent, ProjectInfo projectInfo) : base(parent)
        {
            ProjectInfo = projectInfo;
            _projectFile = null;
            Name = Path.GetFileNameWithoutExtension(ProjectInfo.Path);
            // Reads only the XML entry named after the file. Example: for a path ending in
            // Foo.actpj, Name is "Foo" and the entry read is "Foo.xml".
            MemoryFile memoryFile = PackagingUtils.ReadFile(ProjectInfo.Path, Name + ".xml");
            Tag = XmlReaders.ReadXml<Core.XmlDataModel.Extension>(PackagingUtils.GetStringFromBytes(memoryFile.Data));

            AddComponent(new CProperties(GetProperties, ReadProperties));
            UpdateProjectImage();

            IsModified = false;
        }

        #endregion

        #region Fonctions

        private void ReadProperties(IDEProperties properties)
        {
            string newName = properties.GetValue<string>("Name");
            // Renaming to the same name does nothing. The existence check and the preference
            // updates are skipped.
            if (newName == Name)
                return;

            IDEApp.Preferences.RemoveNoLongerExistingProjects(true);
            string folder = Path.GetDirectoryName(ProjectInfo.Path);
            // The renamed project stays in the same folder. Example: renaming to "Bar" targets
            // Bar.actpj beside the current file and throws if that file already exists.
            string filePath = Path.Combine(folder, newName + ".actpj");
            if (System.IO.File.Exists(filePath))
            {
                throw new Exception("There is already a project with this name.");
            }
            // ProjectFile is created if null (to avoid useless unzip), and tag is changed
            ProjectFile.SetName(newName, filePath);
            ProjectInfo.Path = filePath;
            // ProjectInfo is the preferences' own entry, so the new path is already in the list:
            // it is saved here, as a use of the project.
            IDEApp.Preferences.UseProject(ProjectInfo.Path);
            IDEApp.Preferences.RemoveNoLongerExistingProjects(false);
            Name = newName;
        }

        private IDEProperties GetProperties()
        {
            IDEProperties properties = new IDEProperties();
            properties.Add(new LightPropertyText("Name", Name, true));
            properties.Add(new LightPropertyText("Folder", Path.GetDirectoryName(ProjectInfo.Path), true) { ReadOnly = true });
            return properties;
        }

        private void UpdateProjectImage()
        {
            // Without an icon path the current Image is left unchanged.
            string imagePath = Tag.Icon;
            if (string.IsNullOrEmpty(imagePath))
                return;

            MemoryFile memoryFile = null;
            // Uses the loaded project's resources when available. Otherwise it reads the
            // "<Name>/<icon>" entry straight from the package. A missing file leaves Image
            // unchanged.
            if (_projectFile != null)
            {
                memoryFile = _projectFile.ResourcesFolder.GetFile(imagePath);
            }
            else
            {
                memoryFile = PackagingUtils.ReadFile(ProjectInfo.Path, Path.Combine(Name, imagePath));
            }
            if (memoryFile == null)
                return;

            Image = memoryFile.SaveInFolder(IDEUtils.GetTempFolder("icons"));
        }

        private void SetProjectFile(IDEProjectFile ideProjectFile)
        {
            _projectFile = ideProjectFile;
            Tag = _projectFile.Tag;
        }

        public bool IsModified
        {
            get; private set;
        }

        public void Save()
        {
            // The save goes to a temporary copy first, so a failed write or reload does not touch
            // the real project file.
            string folder = IDEUtils.GetTempFolder("extSave");
            string filePath = Path.Combine(folder, _projectFile.Name);
            _projectFile.Save(filePath);

            try
            {
                // Reloading the written file serves as a check. If it throws, the catch logs the
                // error, and IsModified stays true.
                new IDEProjectFile(filePath); // try to reload saved file
                // The target folder may not exist yet, for example after a rename to a new path.
                Directory.CreateDirectory(Path.GetDirectoryName(_projectFile.FilePath));
                System.IO.File.Delete(_projectFile.FilePath); // Delete => File
                System.IO.File.Move(filePath, _projectFile.FilePath);
                IsModified = false;
            }
            catch (Exception ex)
            {
                Log.WriteError("Error during save");
                Log.WriteError(ex.GetAllMessages().Join(Environment.NewLine));
            }
            finally
            {
                // Runs on both paths to remove the temporary copy. After a successful Move the
                // file is gone, and File.Delete does not throw for a missing file.
                System.IO.File.Delete(filePath);
            }
        }

        protected override void NotifyChange(IDEEntity entity)
        {
            base.NotifyChange(entity);
            // Any change reported through this entity marks the project as needing a save.
            IsModified = true;
        }

        public override bool IsValid(out string message)
        {
            bool isValid = base.IsValid(out message);
            if(isValid == false)
                return isValid;

            // The package path is only checked while the project file has not been opened.
            if(_projectFile == null && !System.IO.File.Exists(ProjectInfo.Path))
            {
                message = string.Format("File {0} no longer exist", ProjectInfo.Path);
                return false;
            }

            return true;
        }

        #endregion
    }
}
