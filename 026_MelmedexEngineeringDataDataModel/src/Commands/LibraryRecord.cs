// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>A library the Engineering Data sources know: its file (data source), its container in the project and
    /// how it may be edited.</summary>
    public class LibraryRecord
    {
        public EDContainer Container { get; set; }
        public string DataSourceAsString { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string SourceFormat { get; set; }
        public bool Dirty { get; set; }
        public bool IsUserRecord { get; set; }
        public bool IsSourceReadOnly { get; set; }
        public bool IsCADLibrary { get; set; }
        public bool AllowSaveAs { get; set; }
        public bool IsContainerPopulated { get { return Container != null; } }

        /// <summary>The container whose materials a CAD library came with.</summary>
        public DataContainerReference AssociatedContainer { get; set; }

        /// <summary>The project's file a CAD library was read from.</summary>
        public DataReference FileReference { get; set; }

        /// <summary>Opens the library in a container of the project, its materials read from its source (under its own
        /// name where none is given).</summary>
        public EDContainer CreateContainer(IQueryContext context, string displayName)
        {
            var container = new EDContainer(EDContainerInfo.LibraryContainerType)
            {
                Source = DataSourceAsString, DisplayName = displayName ?? DisplayName,
                Format = DataProviderManager.GetFormat(DataSourceAsString, EngineeringDataType.Material)
            };
            context.Project.AddContainer(container, container.DisplayName, "Engineering Data library");
            ReadMaterials.Read(context, container, DataSourceAsString);
            container.Populated = true;
            Container = container;
            SourceFormat = container.Format;
            return container;
        }
    }

    /// <summary>A favourite item (a material or property of a library), and the project item it stands for.</summary>
    public class ItemRecord
    {
        public string Source { get; set; }
        public string SourceFormat { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public EngineeringDataType ItemType { get; set; }
        public bool IsUserItem { get; set; }
        public bool IsDefault { get; set; }
        public bool IsDefaultSolid { get; set; }
        public bool IsDefaultFluid { get; set; }
        public DataReference AssociatedItem { get; set; }
    }
}
