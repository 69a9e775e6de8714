/*
 * Wraps one in-memory file or folder as an entity in the IDE tree. For folders it builds the child
 * entities recursively, and it keeps the tree node and the in-memory folder in step when resources
 * are added, removed, moved or cloned. Each wrapper stores itself in the memory entity's Tag.
 * Unless it is read-only, it also gets a properties form whose Name field is checked against
 * sibling names, ignoring case. Additions and renames go through GetUniqName, which appends " (n)"
 * to a clashing name. Children sort folders first, then by name ignoring case.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Interfaces.Common;
using System;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Resource", "")]
    internal class ResourceEntity : IDEEntity
    {
        public MemoryEntity MemoryEntity { get; private set; }
        public CNode Node { get; private set; }
        public MemoryFolder Folder { get { return (this.MemoryEntity as MemoryFolder); } }
        public MemoryFile File { get { return (this.MemoryEntity as MemoryFile); } }

        public bool IsFolder { get { return this.Folder != null; } }
        public bool IsFile { get { return this.File != null; } }
        public bool ReadOnly { get; private set; }

        public ResourceEntity(IIDEEditor parent, MemoryEntity entity, bool readOnly = false): base(parent)
        {
            this.MemoryEntity = entity;
            // Links the memory entity back to its wrapper, so code holding only the memory entity
            // can reach this object.
            this.MemoryEntity.Tag = this;
            this.Name = this.MemoryEntity.Name;
            this.ReadOnly = readOnly;
            // A read-only entity gets no CProperties component, so its name cannot be edited
            // through the property form.
            if(!readOnly)
                this.AddComponent(new CProperties(this.GetProperties, this.ReadProperties));

            this.Node = this.AddComponent(new CNode(this.CompareResource));
            if (this.Folder != null)
            {
                this.Image = "images/ide/properties/folderopen.png";
                // Recursion wraps the whole subtree at construction time, and each child is built
                // with readOnly false.
                foreach (var child in this.Folder.GetChildren())
                    this.Node.AddChild(new ResourceEntity(parent, child, readOnly:false));
            }
            else
            {
                // Preview image
                string resourceType = Melmedex.ACT.Core.Utilities.MimeType.GetMimeType(System.IO.Path.GetExtension(this.Name));
                // For image types, the file is written to a temp "resources" folder and the path
                // that SaveInFolder returns becomes the tree image, giving a preview; every other
                // file gets the generic file icon.
                if (resourceType.StartsWith("image"))
                {
                    var tmpDir = IDEUtils.GetTempFolder("resources");
                    this.Image = this.MemoryEntity.SaveInFolder(tmpDir);
                }
                else
                    this.Image = "images/ide/properties/fileopen.png";
            }
        }

        /// <summary>
        /// Orders folders before files and otherwise by name ignoring case. For example, folder "b"
        /// against file "a.png" gives -1, and "A.txt" against "a.txt" gives 0.
        /// </summary>
        int CompareResource(IDEEntity x, IDEEntity y)
        {
            // Both casts throw if the node holds a sibling that is not a ResourceEntity.
            var rx = (ResourceEntity)x;
            var ry = (ResourceEntity)y;
            if (rx.IsFolder && ry.IsFile)
                return -1;
            if (rx.IsFile && ry.IsFolder)
                return +1;

            return string.Compare(rx.Name, ry.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Attached only to files: "readme" gets an error, while "readme.txt" passes. It does
        /// nothing once an earlier validator has already failed the value.
        /// </summary>
        public static void FilenameIsValid(LightProperty sender, ValidatingEventArgs args)
        {
            if (!args.IsValid)
                return;

            var name = (string)args.Value;
            var extension = System.IO.Path.GetExtension(name);
            if (string.IsNullOrEmpty(extension))
                args.StateMessage.AddMessage(StateMessageTypes.Error, "Extension is missing.");
        }


        public void NameIsValid(LightProperty sender, ValidatingEventArgs args)
        {
            if (!args.IsValid)
                return;

            var name = (string)args.Value;
            // An unchanged name, or one changed only in letter case, must not be reported as a
            // clash with itself.
            if (string.Compare(name, this.Name, StringComparison.OrdinalIgnoreCase) == 0)
                return;

            // A root entity has no parent, so at the root no sibling clash is checked.
            var parent = (ResourceEntity)this.GetComponent<CNode>().Parent;
            if (parent != null && parent.HaveAChildrenWithName(name))
                args.StateMessage.AddMessage(StateMessageTypes.Error, "Name already use by an other resource.");
        }

        IDEProperties GetProperties()
        {
            IDEProperties properties = new IDEProperties();
            var nameProp = properties.Add(new LightPropertyText("Name", this.MemoryEntity.Name, mandatory: true));
            nameProp.Validating += this.NameIsValid;
            if (this.File != null)
                nameProp.Validating += FilenameIsValid;

            return properties;
        }

        /// <summary>
        /// Counting starts at 0. With children "logo.png" and "logo (0).png", the input "logo.png"
        /// becomes "logo (1).png". A name with no clash is returned unchanged.
        /// </summary>
        public string GetUniqName(string name)
        {
            var nameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(name);
            var ext = System.IO.Path.GetExtension(name);
            int i = 0;
            while (this.HaveAChildrenWithName(name))
            {
                name = nameWithoutExtension + " (" + i + ")" + ext;
                i++;
            }
            return name;
        }

        /// <summary>
        /// A case-only rename is kept as typed. Any other rename goes through the parent's
        /// GetUniqName, so it may still gain a suffix.
        /// </summary>
        void ReadProperties(IDEProperties properties)
        {
            var name = properties.GetValue<string>("Name");
            var parent = (ResourceEntity)this.GetComponent<CNode>().Parent;
            if (parent != null && string.Compare(name, this.Name, StringComparison.OrdinalIgnoreCase) != 0)
                name = parent.GetUniqName(name);

            this.MemoryEntity.Name = name;
            // Name is read back from the memory entity, so the tree shows whatever the setter
            // stored.
            this.Name = this.MemoryEntity.Name;
        }

        /// <summary>
        /// Matches against every child node's Name, ignoring case.
        /// </summary>
        public bool HaveAChildrenWithName(string name)
        {
            return this.GetComponent<CNode>().Children.Any(e => string.Compare(e.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// The resource is renamed before it is attached, so its node name and memory name both
        /// hold the unique name. Only a folder accepts children.
        /// </summary>
        public ResourceEntity AddChild(ResourceEntity resource)
        {
            if (this.Folder == null)
                throw new InvalidOperationException("not a folder");

            // Uniqueness is checked before the child is added, so the child cannot clash with
            // itself.
            resource.Name = this.GetUniqName(resource.Name);
            resource.MemoryEntity.Name = resource.Name;
            this.GetComponent<CNode>().AddChild(resource);
            this.Folder.Add(resource.MemoryEntity);
            return resource;
        }


        public void Remove(ResourceEntity child)
        {
            this.GetComponent<CNode>().Remove(child);
            this.Folder.RemoveRecursive(child.MemoryEntity);
        }

        /// <summary>
        /// Detaches the entity, then re-adds it under the new parent, so a name clash there adds a
        /// suffix; for example, "a.png" becomes "a (0).png". An entity without a parent throws.
        /// </summary>
        public void MoveTo(ResourceEntity newParent)
        {
            var parent = this.GetComponent<CNode>().Parent as ResourceEntity;
            if (parent == null)
                throw new InvalidOperationException("Invalid parent");

            parent.Remove(this);
            newParent.AddChild(this);
        }

        /// <summary>
        /// The clone wraps a copy of the memory entity, is editable, and joins the same parent.
        /// Because the original is a sibling, "logo.png" becomes "logo (0).png".
        /// </summary>
        public ResourceEntity Clone()
        {
            var clone = new ResourceEntity(this.ParentEditor, this.MemoryEntity.Clone());
            clone.Name = this.Name;
            var parent = (ResourceEntity)this.GetComponent<CNode>().Parent;
            parent.AddChild(clone);
            return clone;
        }
    }
}
