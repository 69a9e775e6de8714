using System;
using System.IO;

namespace Melmedex.ACT.Core.Utilities.Packaging
{
    /// <summary>
    /// Represent a memory entity.
    /// </summary>
    public abstract class MemoryEntity
    {
        /// <summary>
        /// Save the MemoryEntity to disk, with the <code>parentFolderPath</code>.
        /// </summary>
        /// <param name="parentFolderPath">where to save the memory entity</param>
        public abstract string SaveInFolder(string parentFolderPath);

        /// <summary>
        /// Save the MemoryEntity to the disk in the <code>path</code> specified.
        /// </summary>
        /// <param name="path">specific path to save the file</param>
        public abstract void SaveTo(string path);

        /// <summary>
        /// The parent of this MemoryEntity.
        /// </summary>
        public MemoryFolder Parent { get; set; }
        /// <summary>
        /// Name of the file (or folder).
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Use this pproperty to define some extra information that do not concern the MemoryFile
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Can be a folder or a file.
        /// </summary>
        /// <param name="name">Name to give the entity</param>
        protected MemoryEntity(string name)
        {
            // Parent is not set here. A new entity has no parent until one is assigned.
            Name = name;
        }

        /// <summary>
        /// Get the full path of this MemoryEntity.
        /// </summary>
        /// <param name="separator">Separator you want, will use <code>DirectorSeparatorChar</code> by default</param>
        /// <returns>Full path</returns>
        public string GetFullPath(char separator = '\0')
        {
            // A null limit makes the walk go up to the root, so the root's name starts the path.
            return GetRelativePath(null, separator);
        }

        /// <summary>
        /// Get the relative path to this MemoryEntity.
        /// </summary>
        /// <param name="parentLimit">If not null, put this ancestor has the root point of the relative path</param>
        /// <param name="separator">Separator you want, will use <code>DirectorSeparatorChar</code> by default</param>
        /// <returns>Relative path</returns>
        public string GetRelativePath(MemoryFolder parentLimit = null, char separator = '\0')
        {
            // '\0' stands for "no separator given" and is replaced by the platform directory
            // separator.
            if (separator == '\0')
            {
                separator = Path.DirectorySeparatorChar;
            }

            // An entity asked for its path relative to itself gives an empty string.
            if (this == parentLimit)
            {
                return "";
            }
            else
            {
                // The limit folder's own name is left out. With root "pkg", folder "a" and file
                // "f.txt", the limit pkg gives "a\f.txt" on Windows, and no limit gives
                // "pkg\a\f.txt".
                string path = Name;
                MemoryEntity curParent = Parent;

                while (curParent != parentLimit)
                {
                    if (curParent == null)
                    {
                        // Reached only after walking past the root without meeting parentLimit,
                        // meaning the limit is not an ancestor of this entity.
                        throw new ArgumentException("parent limit is wrong");
                    }
                    path = curParent.Name + separator + path;
                    curParent = curParent.Parent;

                }
                return path;
            }

        }

        /// <summary>
        /// Get the current Folder of this MemoryEntity.
        /// </summary>
        public abstract MemoryFolder GetFolder();

        /// <see cref="object.ToString"/>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Create a deep copy of this MemoryEntity.
        /// </summary>
        /// <returns>cloned MemoryEntity</returns>
        public abstract MemoryEntity Clone();
    }
}
