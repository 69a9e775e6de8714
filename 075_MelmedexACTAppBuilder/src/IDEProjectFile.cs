/*
 * Represents one App Builder project, stored on disk as a single package file with the ".actpj"
 * extension. In memory the project is split into the extension XML tag tree (Tag), the script code
 * (CodeModifier), the other resource files (ResourcesFolder) and the editor state (IDESave). A
 * project can be created empty, imported from an extension XML plus the folder beside it, or
 * opened from an existing package; the last two unpack a MemoryZip through the private Load.
 * GeneratePackage reverses this: it puts the extension XML at the package root and the save file
 * and scripts under a folder named after the project. Every path inside the package is built from
 * Name, so Name must stay consistent with the layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.AppBuilder.Utils;
using Microsoft.Scripting;
using Guid = Melmedex.ACT.Core.XmlDataModel.Guid;

namespace Melmedex.ACT.AppBuilder
{
    public class IDEProjectFile
    {
        /// <summary>
        /// Version string passed to every MemoryZip this class creates and saves.
        /// </summary>
        private const string _currentVersion = "1.0";
        private const string _firstVersion = "1.0";

        /// <summary>
        /// Stored inside the project-named folder of the package, next to the scripts.
        /// </summary>
        public const string SaveFilename = ".appbuilder.save.xml";

        #region public properties

        public const string FileExtension = ".actpj";

        public string Folder { get; private set; }

        public string Name { get; private set; }

        public string FilePath { get; private set; }

        public IDESave IDESave { get; private set; }

        public Core.XmlDataModel.Extension Tag { get; private set; }

        public ExtensionCodeModifier CodeModifier { get; private set; }

        /// <summary>
        /// Holds every packaged file that is not the save file, the extension XML or a successfully
        /// parsed script; rooted at a folder named after the project.
        /// </summary>
        public MemoryFolder ResourcesFolder { get; set; }

        #endregion

        #region init

        /// <summary>
        /// Opens an existing package: for example "C:\p\Foo.actpj" gives Folder "C:\p" and Name
        /// "Foo". Throws FileNotFoundException when the file is absent.
        /// </summary>
        public IDEProjectFile(string filepath)
        {
            FilePath = filepath;
            Folder = Path.GetDirectoryName(filepath);
            Name = Path.GetFileName(filepath);
            if (Name.EndsWith(FileExtension))
            {
                // The suffix check is case-sensitive, so "Foo.ACTPJ" keeps its suffix in Name.
                Name = Name.Remove(Name.Count() - FileExtension.Count());
            }
            // Created before Load, because Load fills it.
            ResourcesFolder = new MemoryFolder(Name);
            if (System.IO.File.Exists(filepath))
            {
                Load();
            }
            else
            {
                throw new FileNotFoundException();
            }

        }

        /// <summary>
        /// Builds the project in memory only; nothing is written until Save. With an XML path the
        /// content comes from Import; otherwise a fresh tag, an empty save state and an empty code
        /// modifier are created.
        /// </summary>
        public IDEProjectFile(string folder, string name, string extensionXmlPath = null)
        {
            FilePath = Path.Combine(folder, name + FileExtension);
            Folder = folder;
            Name = name;
            ResourcesFolder = new MemoryFolder(Name);
            if (!string.IsNullOrEmpty(extensionXmlPath))
            {
                Import(extensionXmlPath);
            }
            else
            {
                IDESave = new IDESave();
                Tag = IDEManagerUtils.CreateNewExtensionTag(Name);
                AddMandatoryTags(Tag);
                CodeModifier = new ExtensionCodeModifier();
            }
        }

        /// <summary>
        /// Adds a Guid child with a new random value and an ImageDirectory entry with Directory
        /// ".", each only when missing. New, imported and loaded projects all pass through here.
        /// </summary>
        private void AddMandatoryTags(Core.XmlDataModel.Extension tag)
        {
            if (tag.Guid == null)
            {
                var guid = TagsInfos.CreateTagOfType<Guid>();
                guid.Content = System.Guid.NewGuid().ToString();
                guid.AddToTagAsChildren(tag);
            }

            if (tag.ImageDirectory == null || tag.ImageDirectory.All(i => i.Directory != "."))
            {
                var imageDirectory = TagsInfos.CreateTagOfType<ImageDirectory>();
                imageDirectory.Directory = ".";
                imageDirectory.AddToTagAsChildren(tag);
            }
        }

        /// <summary>
        /// Tries the requested path under each extension image directory and each non-empty
        /// interface Images directory, and returns the first file found in ResourcesFolder, or null
        /// if none matches. If the path has no extension and no exact name matches, the first file
        /// whose name starts with the requested name is used, so "run" can resolve to "run.png".
        /// </summary>
        public MemoryFile GetImage(string path)
        {
            var imageDirectoriesPath = Tag.ImageDirectory.Select(i => i.Directory);
            var interfacesImagesDirectories = Tag.Interfaces.Where(i => !string.IsNullOrEmpty(i.Images)).Select(i => i.Images);
            // Union removes duplicates, so a directory listed in both sources is searched once.
            var allImages = imageDirectoriesPath.Union(interfacesImagesDirectories);

            bool pathWithExt = !string.IsNullOrEmpty(Path.GetExtension(path));
            string pathDirectoryImage = Path.GetDirectoryName(path);
            string pathFilename = Path.GetFileName(path);

            foreach (var imageDirectory in allImages)
            {
                // For example, image directory "images" and path "icons/run.png" search folder
                // "images/icons" for "run.png".
                var imageDirPath = Path.Combine(imageDirectory, pathDirectoryImage);

                var dir = ResourcesFolder.GetFolder(imageDirPath);
                if (dir == null)
                {
                    continue;
                }
                var file = dir.GetFile(pathFilename);
                if (file == null && !pathWithExt)
                {
                    file = dir.GetFiles().FirstOrDefault(f => f.Name.StartsWith(pathFilename));
                }
                if (file != null)
                {
                    return file;
                }
            }

            return null;
        }
        #endregion

        #region generate

        public void Export(string destinationFolder)
        {
            var memoryZip = GeneratePackage();
            memoryZip.RootFolder.SaveInFolder(destinationFolder);
        }

        /// <summary>
        /// Packs an extension XML and the folder beside it, named after the XML without its
        /// extension, into an in-memory package, then loads that package like a saved project. For
        /// "D:\ext\Foo.xml", the XML is stored as Name + ".xml" and each file under "D:\ext\Foo" is
        /// stored under Name with its relative path kept.
        /// </summary>
        public void Import(string extensionXmlPath)
        {
            string extensionFolder = Path.GetDirectoryName(extensionXmlPath);

            var memoryZip = new MemoryZip(_currentVersion);
            // XML file
            memoryZip.RootFolder.Add(new MemoryFile(Name + ".xml", System.IO.File.ReadAllBytes(extensionXmlPath)));
            // Others
            // For each file, we use the relative path in the 'resource' zone
            string folderXmlRootPath = Path.GetFileNameWithoutExtension(extensionXmlPath);
            // This folder must exist, because Directory.GetDirectories throws otherwise.
            string folderRootPath = Path.Combine(extensionFolder, folderXmlRootPath);
            // First we create the MemoryFolder tree and add it to the MemoryZip
            var dirdir = new Stack<string>();
            // Walks the tree depth-first with an explicit stack instead of recursion.
            dirdir.Push(folderRootPath);
            while (dirdir.Any())
            {
                string currentDir = dirdir.Pop();
                foreach (var directory in Directory.GetDirectories(currentDir))
                {
                    dirdir.Push(directory);
                }

                foreach (var file in Directory.GetFiles(currentDir))
                {
                    // For "D:\ext\Foo\sub\a.png" this strips "D:\ext\Foo" and leaves "\sub\a.png";
                    // a project named Bar then gets "Bar\sub\a.png".
                    var pathInZip = file.Substring(extensionFolder.Length + 1 + folderXmlRootPath.Length);
                    pathInZip = Name + pathInZip;
                    var data = System.IO.File.ReadAllBytes(file);
                    memoryZip.RootFolder.CreateAllPathToFile(pathInZip, data);
                }
            }

            Load(memoryZip);
        }

        /// <summary>
        /// Removes only the package file on disk; the in-memory project is left as it is.
        /// </summary>
        public void Delete()
        {
            if (!string.IsNullOrEmpty(FilePath) && System.IO.File.Exists(FilePath))
            {
                System.IO.File.Delete(FilePath);
            }
        }

        /// <summary>
        /// Used by both Save and Export. Cleanup first removes journals of functions that no longer
        /// exist, so this mutates IDESave. Package layout: "&lt;Name&gt;/.appbuilder.save.xml",
        /// "&lt;Name&gt;.xml" at the root, scripts at "&lt;Name&gt;/&lt;script path&gt;", and
        /// resources at their full ResourcesFolder paths.
        /// </summary>
        public MemoryZip GeneratePackage()
        {
            // Regenerate xml file tree
            var memoryFolder = new MemoryFolder("");

            IDESave.Cleanup(CodeModifier);
            string saveString = SerializationUtils.Serialize(IDESave);
            byte[] saveBytes = PackagingUtils.GetBytesFromString(saveString);
            memoryFolder.CreateAllPathToFile(Path.Combine(Name, SaveFilename), saveBytes);

            string extensionTagString = IDEManagerUtils.CheckAndGenerateXml(Tag);
            var extensionTagBytes = PackagingUtils.GetBytesFromString(extensionTagString);

            memoryFolder.Add(new MemoryFile(Name + ".xml", extensionTagBytes));

            // Script
            foreach (var fileKvp in CodeModifier.GetFiles())
            {
                var path = fileKvp.Key;

                string code = fileKvp.Value.GetCode();
                byte[] codeToBytes = PackagingUtils.GetBytesFromString(code);

                memoryFolder.CreateAllPathToFile(Path.Combine(Name, path), codeToBytes);
            }

            // Others
            // For each file, we use the relative path in the 'resource' zone
            foreach (var file in ResourcesFolder.GetAllFilesRecursively())
            {
                var pathInElt = file.GetFullPath();
                memoryFolder.CreateAllPathToFile(pathInElt, file.Data);
            }

            // Zip memory Folder
            var memoryZip = new MemoryZip(_currentVersion) {RootFolder = memoryFolder};
            return memoryZip;
        }

        /// <summary>
        /// Writing to another path saves a copy without changing FilePath.
        /// </summary>
        public MemoryZip Save(string filepath = null)
        {
            if (filepath == null)
            {
                filepath = FilePath;
            }
            var memoryZip = GeneratePackage();
            memoryZip.Save(filepath, _currentVersion);
            return memoryZip;
        }

        /// <summary>
        /// Rebuilds every in-memory part from a package, expecting "&lt;Name&gt;.xml" at the root
        /// and a "&lt;Name&gt;" folder. A script that fails Python parsing is logged and never
        /// marked as loaded, so the final pass copies it into ResourcesFolder instead.
        /// </summary>
        private void Load(MemoryZip memoryZip)
        {
            // Collects the files already consumed so that only the rest become resources.
            var fileLoaded = new List<MemoryFile>();

            var saveFile = memoryZip.RootFolder.GetFile( Path.Combine(Name, SaveFilename));
            if (saveFile != null)
            {
                var saveFileData = saveFile.Data;
                this.IDESave = SerializationUtils.Deserialize<IDESave>(PackagingUtils.GetStringFromBytes(saveFileData));
                fileLoaded.Add(saveFile);
            }
            // Also covers a save file that deserializes to null. When no save file is present, an
            // IDESave left from an earlier load is kept.
            if (this.IDESave == null)
            {
                IDESave = new IDESave();
            }
            
            var extensionFile = memoryZip.RootFolder.GetFile(Name + ".xml");
            var extensionFileData = extensionFile.Data;
            string extensionXmlString = PackagingUtils.GetStringFromBytes(extensionFileData);
            Tag = XmlReaders.ReadXml<Core.XmlDataModel.Extension>(extensionXmlString);
            fileLoaded.Add(extensionFile);

            // The name taken from the file path wins over the name stored in the XML.
            if (Tag.Name != Name)
            {
                Tag.Name = Name;
            }

            AddMandatoryTags(Tag);

            var folder = memoryZip.RootFolder.GetFolder(Name);

            CodeModifier = new ExtensionCodeModifier();
            foreach (var scriptTag in Tag.Scripts)
            {
                var codefile = folder.GetFile(scriptTag.Filename);
                var code = PackagingUtils.GetStringFromBytes(codefile.Data);
                try
                {
                    CodeModifier.AddFile(scriptTag.Filename, code);
                    fileLoaded.Add(codefile);
                }
                catch (SyntaxErrorException e)
                {
                    Log.WriteError(string.Format("Python parsing of the file '{0}' fail. " +
                                            "Try to fix that in the resource editor. <br/>Error line {1}:<br/>{2}"
                                            , scriptTag.Filename, e.Line, e.Message));
                }
            }

            foreach (var file in folder.GetAllFilesRecursively())
            {
                // Skip the files already loaded (save file, extension xml and scripts).
                if (!fileLoaded.Contains(file))
                {
                    // The path is made relative to the project folder, because ResourcesFolder is
                    // itself rooted at a folder named after the project.
                    var pathRelative = file.GetRelativePath(folder);
                    ResourcesFolder.CreateAllPathToFile(pathRelative, file.Data);
                }
            }
        }

        /// <summary>
        /// Reads the package at FilePath into a fresh MemoryZip, then rebuilds all parts from it.
        /// </summary>
        public void Load()
        {
            var memoryZip = new MemoryZip(_currentVersion);
            memoryZip.Load(FilePath, true);
            Load(memoryZip);
        }
        #endregion

        #region Static

        /// <summary>
        /// The extension comparison is exact and case-sensitive, so "a.ACTPJ" is rejected.
        /// </summary>
        public static bool FileIsValid(string filepath)
        {
            return System.IO.File.Exists(filepath) && Path.GetExtension(filepath) == FileExtension;
        }

        /// <summary>
        /// Refuses to overwrite an existing file at newPath, then deletes the old package before
        /// writing the new one. Tag, Name and the ResourcesFolder name are changed together so the
        /// generated package paths agree.
        /// </summary>
        public void SetName(string newName, string newPath)
        {
            if (System.IO.File.Exists(newPath))
            {
                throw new Exception("Path already used");
            }

            if (!string.IsNullOrEmpty(FilePath) && System.IO.File.Exists(FilePath))
            {
                System.IO.File.Delete(FilePath);
            }

            Tag.Name = newName;
            Name = newName;
            ResourcesFolder.Name = newName;
            FilePath = newPath;
            Save();
        }

        #endregion
    }
}
