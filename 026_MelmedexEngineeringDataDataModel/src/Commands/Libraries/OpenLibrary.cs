// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Opens a library: its materials are read from the data source (a provider's item: company, provider and
    /// unique ID, or a whole source string when no company is given) into a library container of the project, and
    /// the Engineering Data sources list it.</summary>
    [Command("OpenLibrary")]
    public class OpenLibrary : ICommand
    {
        [Parameter] public string DisplayName;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataContainerReference> Container;

        public void Execute(IFullContext context)
        {
            string source = SourceString(UniqueID, Company, Provider);
            LibraryRecord record = Addin.LibraryManager.AddNormalLibrary(source, DisplayName);
            if (record.Container == null)
                record.CreateContainer(context, DisplayName);
            // The sources list the new library (as the GUI's own adds of a library tell them).
            context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null));
            Output.SetIfNotNull(Container, record.Container.ContainerReference);
        }

        /// <summary>The data source string of a provider's item; the unique ID itself when no company is given. A file
        /// read from disk joins the disk provider's files the first time.</summary>
        internal static string SourceString(string uniqueID, string company, string provider)
        {
            if (string.IsNullOrEmpty(company))
                return uniqueID;
            string source = DataProviderManager.CreateSourceString(company, provider, uniqueID);
            DataProviderManager.DiskUtil.CheckAndAddToDiskProvider(source);
            return source;
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string displayName, string uniqueID, string company, string provider)
        {
            var command = new OpenLibrary
            {
                DisplayName = displayName, UniqueID = uniqueID, Company = company, Provider = provider,
                Container = new Output<DataContainerReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.Container.Get();
        }
    }

    /// <summary>Closes a library: its container leaves the project; the Engineering Data sources still list it.</summary>
    [Command("CloseLibrary")]
    public class CloseLibrary : ICommand
    {
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            LibraryRecord record = Addin.LibraryManager.GetRecord(Container);
            EDContainer container = Util.GetEDContainer(context, Container, true);
            foreach (MaterialDataObject material in container.GetDataObjectsByType<MaterialDataObject>())
            {
                material.PrepareForDeletion(container);
                container.DeleteDataObject(material);
            }
            context.Project.RemoveContainer(Container);
            if (record != null) record.Container = null;
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            context.InvokeAsync(new CloseLibrary { Container = container }).Wait();
        }
    }

    /// <summary>Reads every material of a data source into an Engineering Data container (each under a name the
    /// container does not hold yet), and gives their references.</summary>
    [Command("ReadMaterials")]
    public class ReadMaterials : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<List<DataReference>> Materials;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            Output.SetIfNotNull(Materials, Read(context, container, OpenLibrary.SourceString(UniqueID, Company, Provider)));
        }

        internal static List<DataReference> Read(IQueryContext context, EDContainer container, string source)
        {
            IMaterialColl materials = new MaterialCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, materials, null, false, null);
            var read = new List<DataReference>();
            foreach (IMaterial material in materials)
                read.Add(Add(container, material, source));
            return read;
        }

        internal static DataReference Add(EDContainer container, IMaterial material, string source)
        {
            if (string.IsNullOrEmpty(material.NameInSource)) material.NameInSource = material.DisplayName;
            material.Source = source;
            string name = material.DisplayName;
            for (int i = 2; CreateMaterial.FindByName(container, material.DisplayName) != null; i++)
                material.DisplayName = name + " " + i;
            container.Library.GetMaterials().Add(material);
            return new MaterialDataObject(material, container).GetDataReference();
        }

        public static List<DataReference> InvokeAndWait(IProtectedContext context, DataContainerReference container, string uniqueID, string company, string provider)
        {
            var command = new ReadMaterials
            {
                Container = container, UniqueID = uniqueID, Company = company, Provider = provider, Materials = new Output<List<DataReference>>()
            };
            context.InvokeAsync(command).Wait();
            return command.Materials.Get();
        }
    }

    /// <summary>Reads one material (by its name in the source) of a data source into a container; a material of that
    /// name the container holds is replaced (a refresh from the source).</summary>
    [Command("ReadMaterial")]
    public class ReadMaterial : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string NameInSource;
        [Parameter] public string UniqueID;
        [Parameter(IsOptional = true)] public string Company;
        [Parameter(IsOptional = true)] public string Provider;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Material;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            string source = OpenLibrary.SourceString(UniqueID, Company, Provider);
            IMaterialColl materials = new MaterialCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, materials, null, false, null);
            foreach (IMaterial material in materials)
            {
                string name = string.IsNullOrEmpty(material.NameInSource) ? material.DisplayName : material.NameInSource;
                if (name != NameInSource) continue;
                MaterialDataObject existing = CreateMaterial.FindByName(container, material.DisplayName);
                if (existing != null) DeleteMaterial.InvokeAndWait(context, existing.GetDataReference());
                Output.SetIfNotNull(Material, ReadMaterials.Add(container, material, source));
                return;
            }
            throw new System.ArgumentException("no material " + NameInSource + " in " + source, "NameInSource");
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference container, string nameInSource, string uniqueID,
            string company, string provider)
        {
            var command = new ReadMaterial
            {
                Container = container, NameInSource = nameInSource, UniqueID = uniqueID, Company = company, Provider = provider,
                Material = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.Material.Get();
        }
    }

    /// <summary>The materials of an Engineering Data container whose name holds the filter text (all for an empty one).</summary>
    [Query("GetMaterials")]
    public class GetMaterials : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsOptional = true)] public string Filter;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<List<DataReference>> Materials;

        public void Execute(IQueryContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            var found = new List<DataReference>();
            foreach (MaterialDataObject material in container.GetDataObjectsByType<MaterialDataObject>())
                if (string.IsNullOrEmpty(Filter) || material.AdaptedObject.DisplayName.IndexOf(Filter, System.StringComparison.CurrentCultureIgnoreCase) >= 0)
                    found.Add(material.GetDataReference());
            Output.SetIfNotNull(Materials, found);
        }

        public static List<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference container, string filter)
        {
            var query = new GetMaterials { Container = container, Filter = filter, Materials = new Output<List<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Materials.Get();
        }
    }
}
