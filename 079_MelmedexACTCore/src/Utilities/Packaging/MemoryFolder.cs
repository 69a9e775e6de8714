using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.ACT.Core.Utilities.Packaging
{
    /// <summary>
    /// Represents a virtual file system folder with child folders and <see cref="MemoryFile"/>s.
    /// </summary>
    public class MemoryFolder : MemoryEntity
    {
        /// <summary>
        /// Children keep insertion order, and duplicate names are allowed; lookups by name return
        /// the first match only.
        /// </summary>
        private readonly List<MemoryEntity> _children = new List<MemoryEntity>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFolder"/> class.
        /// </summary>
        /// <param name="name">The name of the folder.</param>
        public MemoryFolder(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFolder"/> class, that is populated with the files and
        /// subfolders of the physical file system folder referenced to by <paramref name="path"/>.
        /// </summary>
        /// <param name="name">The name of the folder.</param>
        /// <param name="path">The path to the physical file system folder.</param>
        public MemoryFolder(string name, string path)
            : base(name)
        {
            // Files are added before subfolders, so on a loaded folder GetChildren lists every
            // file ahead of any folder.
            foreach (string file in Directory.GetFiles(path))
            {
                string fileName = Path.GetFileName(file);
                byte[] fileData = File.ReadAllBytes(file);
                Add(new MemoryFile(fileName, fileData));
            }

            // Get subfolders recursively
            foreach (string directory in Directory.GetDirectories(path))
            {
                string directoryName = Path.GetFileName(directory);
                // Each subfolder recurses through this constructor, so a deep physical tree is
                // read entirely into memory and uses one call frame per level.
                Add(new MemoryFolder(directoryName, directory));
            }
        }

        /// <summary>
        /// Children are pushed in list order, so they pop in reverse: the last child added is
        /// yielded first.
        /// </summary>
        private void AddToStack(Stack<MemoryEntity> entities)
        {
            foreach (MemoryEntity child in _children)
            {
                entities.Push(child);
            }
        }

        /// <summary>
        /// Gets an enumerable containing all the entities that are children of this folder or of its children.
        /// </summary>
        public IEnumerable<MemoryEntity> GetAllEntitiesRecursively()
        {
            // Use a stack to avoid any stack overflow due to recursion
            var entities = new Stack<MemoryEntity>();
            AddToStack(entities);

            // The walk is depth-first, pre-order, and lazy: a folder is yielded before its
            // contents, and changing the tree while enumerating can change what is visited.
            while (entities.Any())
            {
                MemoryEntity item = entities.Pop();
                yield return item;

                // Only folders expand further; this folder itself is never yielded, so an empty
                // folder yields nothing.
                if (item is MemoryFolder)
                    ((MemoryFolder)item).AddToStack(entities);
            }
        }

        /// <summary>
        /// Gets an enumerable containing all the files that are children of this folder or of its children.
        /// </summary>
        /// <returns>An enumerable containing all the <see cref="MemoryFile"/>s.</returns>
        public IEnumerable<MemoryFile> GetAllFilesRecursively()
        {
            return this.GetAllEntitiesRecursively().OfType<MemoryFile>();
        }

        /// <summary>
        /// Gets an enumerable containing all the folders that are children of this folder or of its children.
        /// </summary>
        /// <returns>An enumerable containing all the <see cref="MemoryFolder"/>s.</returns>
        public IEnumerable<MemoryFolder> GetAllFoldersRecursively()
        {
            return this.GetAllEntitiesRecursively().OfType<MemoryFolder>();
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <returns>The children <see cref="MemoryFolder"/> and <see cref="MemoryFile"/>s.</returns>
        public IEnumerable<MemoryEntity> GetChildren()
        {
            return _children;
        }

        /// <summary>
        /// Both '\' and '/' count as separators, so "a/b\c" gives ["a","b","c"]. Empty parts are
        /// kept, so "a//b" gives ["a","","b"] and a leading separator gives an empty first part.
        /// </summary>
        private string[] DividePath(string path)
        {
            var parts = new List<string>();
            var dirtyParts = path.Split('\\');

            foreach (var dirtyPart in dirtyParts)
            {
                // Get rid of potential '/' in the part
                parts.AddRange(dirtyPart.Split('/'));
            }
            return parts.ToArray();
        }

        /// <summary>
        /// Creates the all folders contained in a path and adds a file at the end.
        /// </summary>
        /// <param name="path">The path of the file to create.</param>
        /// <param name="data">The data of the file.</param>
        public void CreateAllPathToFile(string path, byte[] data)
        {
            string[] parts = DividePath(path);
            // Split always returns at least one part, so this length check never succeeds; an
            // empty path gives a single empty name.
            if (parts.Length == 0)
                return;
            // With one part left the file is always added as new, even when a child of that name
            // already exists, so repeated calls create duplicates.
            if (parts.Length == 1)
            {
                Add(new MemoryFile(parts[0], data));
                return;
            }
            
            string folderName = parts[0];

            // An existing folder is reused only when a folder has this name; a file with the same
            // name does not block a new folder.
            var folder = _children.OfType<MemoryFolder>().FirstOrDefault(mi => mi.Name == folderName);
            if (folder == null)
            {
                folder = new MemoryFolder(folderName);
                Add(folder);
            }
            // This skips the name plus exactly one separator character, so "a/b/c.txt" continues
            // with "b/c.txt".
            folder.CreateAllPathToFile(path.Substring(folderName.Length + 1), data);
        }

        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void Add(MemoryEntity entity)
        {
            // Parent is set, but the entity is not removed from any earlier parent; adding it
            // somewhere else leaves it listed in both folders.
            entity.Parent = this;
            _children.Add(entity);
        }

        /// <summary>
        /// Removes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// true if the entity was successfully removed from the folder; false if the entity
        /// is not found.
        /// </returns>
        public bool Remove(MemoryEntity entity)
        {
            // Parent is left unchanged on the removed entity.
            return _children.Remove(entity);
        }

        /// <summary>Removes the specified entity.
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <returns>
        /// true if the entity was succesfully removed from the folder; false if the entity
        /// is not found anywhere in the folders hierarchy (under this folder).
        /// </returns>
        public bool RemoveRecursive(MemoryEntity entity)
        {
            if (Remove(entity))
                return true;
            // The || short-circuits, so after the first successful removal no further subfolders
            // are searched.
            return _children.OfType<MemoryFolder>().Aggregate(false, (current, folder) => current || folder.RemoveRecursive(entity));
        }
        
        /// <summary>
        /// Gets the entity at the provided path from this folder. If it is not found, return null.
        /// </summary>
        /// <param name="path">The path to look for.</param>
        public MemoryEntity Get(string path)
        {
            // Only names that match exactly are found, since == is case-sensitive.
            string[] parts = this.DividePath(path);
            if (parts.Length == 0)
            {
                return null;
            }

            string currentEntityName = parts[0];
            if (parts.Length == 1)
            {
                // We try to find an entity with this name
                if (currentEntityName == ".")
                {
                    // Current folder
                    return this;
                }
                // At the root Parent is null, so ".." returns null there.
                if (currentEntityName == "..")
                {
                    // Parent folder
                    return this.Parent;
                }
                // Both files and folders match here, and the first child with this name wins.
                return _children.FirstOrDefault(me => me.Name == currentEntityName);
            }

            string folderName = parts[0];

            // We check for currnt folder '.' and parent folder '..' cases.
            MemoryFolder folder = null;
            // "." and ".." also work in the middle of a path, so "sub/../x" resolves to x in this
            // folder.
            if (folderName == ".")
            {
                // Current
                folder = this;
            }
            else if (folderName == "..")
            {
                // Parent
                folder = this.Parent;
            }
            else
            {
                // Only folders are considered for an inner segment, so a file whose name matches a
                // middle segment makes the lookup return null.
                folder = _children.OfType<MemoryFolder>().FirstOrDefault(mi => mi.Name == folderName);
            }

            if (folder == null)
            {
                return null;
            }

            // Recursive to deeper path in tree
            return folder.Get(path.Substring(folderName.Length + 1));
        }

        /// <summary>
        /// Gets the file at the provided path from this folder. If it is not found, return null.
        /// </summary>
        /// <param name="path">The path to look for.</param>
        public MemoryFile GetFile(string path)
        {
            return Get(path) as MemoryFile;
        }

        /// <summary>
        /// Gets the folder at the provided path from this folder. If it is not found, return null.
        /// </summary>
        /// <param name="path">The path to look for.</param>
        public MemoryFolder GetFolder(string path)
        {
            return Get(path) as MemoryFolder;
        }

        /// <summary>
        /// Gets an enumerable of all the direct children files of this folder.
        /// </summary>
        public IEnumerable<MemoryFile> GetFiles()
        {
            return _children.OfType<MemoryFile>();
        }
        
        /// <summary>
        /// Save this entity to a file system, given with its parent folder path.
        /// </summary>
        /// <param name="parentFolderPath">Path of the parent folder.</param>
        /// <returns>Path of the saved folder.</returns>
        public override string SaveInFolder(string parentFolderPath)
        {
            // Create the directory first, so that even an empty folder exists in the saved output.
            string newFolderPath = Path.Combine(parentFolderPath, Name);
            Directory.CreateDirectory(newFolderPath);

            // And then, fill its content.
            foreach (MemoryEntity entity in _children)
            {
                entity.SaveInFolder(newFolderPath);
            }

            return newFolderPath;
        }

        /// <summary>
        /// Save this entity contents directly to a path.
        /// </summary>
        /// <param name="path">Path to save the entity to.</param>
        public override void SaveTo(string path)
        {
            // Unlike SaveInFolder, no folder named after this one is added: children go straight
            // under path.
            foreach (MemoryEntity entity in _children)
            {
                entity.SaveInFolder(path);
            }
        }

        /// <summary>
        /// Gets the root folder.
        /// </summary>
        /// <returns>The root folder of this entity.</returns>
        public override MemoryFolder GetFolder()
        {
            // This returns the folder itself, not the top of the tree.
            return this;
        }

        /// <summary>
        /// Clones this entity.
        /// </summary>
        /// <returns>An identical clone of this entity.</returns>
        public override MemoryEntity Clone()
        {
            // Children are cloned recursively, and the clone has no parent until it is added
            // somewhere.
            var res = new MemoryFolder(this.Name);
            foreach (MemoryEntity child in _children)
            {
                res.Add(child.Clone());
            }
            return res;
        }
    }
}
