// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The user's favourite materials and properties (items of libraries), the project defaults among them
    /// and the default solid and fluid material of new models.</summary>
    public class FavoriteManager
    {
        private readonly List<ItemRecord> items = new List<ItemRecord>();

        /// <summary>Taken while the items are read or changed from more than one thread.</summary>
        public static object ClassLock { get; } = new object();

        /// <summary>The container the favourite items are read into.</summary>
        public DataContainerReference ContainerReference { get; set; }

        public IEnumerable<ItemRecord> Materials
        {
            get { lock (ClassLock) return items.Where(i => i.ItemType == EngineeringDataType.Material).ToList(); }
        }

        /// <summary>The materials every new project gets (the project defaults).</summary>
        public IEnumerable<ItemRecord> DefaultMaterials
        {
            get { lock (ClassLock) return items.Where(i => i.ItemType == EngineeringDataType.Material && i.IsDefault).ToList(); }
        }

        /// <summary>Adds an item, or gives the one of that source, name and type it has.</summary>
        public ItemRecord AddItem(ItemRecord item)
        {
            lock (ClassLock)
            {
                ItemRecord existing = GetItem(item.Source, item.SourceFormat, item.Name, item.ItemType);
                if (existing != null) return existing;
                items.Add(item);
                return item;
            }
        }

        /// <summary>The item of that source (compared without case; any source when null), name and type.</summary>
        public ItemRecord GetItem(string source, string sourceFormat, string name, EngineeringDataType itemType)
        {
            lock (ClassLock)
                return items.FirstOrDefault(i => i.ItemType == itemType && i.Name == name
                    && (source == null || string.Equals(i.Source, source, StringComparison.OrdinalIgnoreCase))
                    && (sourceFormat == null || i.SourceFormat == null || i.SourceFormat == sourceFormat));
        }

        /// <summary>The item a project entity stands for.</summary>
        public ItemRecord GetItem(DataReference associatedItem)
        {
            lock (ClassLock)
                return items.FirstOrDefault(i => i.AssociatedItem != null && i.AssociatedItem.Equals(associatedItem));
        }

        public bool RemoveItem(string source, string name, EngineeringDataType itemType)
        {
            lock (ClassLock)
            {
                ItemRecord item = GetItem(source, null, name, itemType);
                return item != null && items.Remove(item);
            }
        }

        public ItemRecord GetDefaultSolidItem(EngineeringDataType itemType)
        {
            lock (ClassLock)
                return items.FirstOrDefault(i => i.ItemType == itemType && i.IsDefaultSolid);
        }

        public ItemRecord GetDefaultFluidItem(EngineeringDataType itemType)
        {
            lock (ClassLock)
                return items.FirstOrDefault(i => i.ItemType == itemType && i.IsDefaultFluid);
        }
    }
}
