// Missing from the first commit (the EngineeringData command assembly): the writing commands the GUI add-in (031)
// runs (Save Library, Export/Save Materials), written from its calls. A file is written by the writer that
// EngineeringData.config (beside this assembly) lists for the format, by assembly file and class name.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The formats Engineering Data writes, and the writing of materials in one.</summary>
    public static class PersistenceUtil
    {
        /// <summary>The writers EngineeringData.config lists under Persistence (the readers of the data provider manager
        /// only read); each writes materials and libraries.</summary>
        public static List<ReaderWriterDescription> GetInstalledWriters(EngineeringDataType dataType)
        {
            return WriterEntries().Select(node => new ReaderWriterDescription { Name = node.Attributes["format"].Value,
                Format = node.Attributes["format"].Value, Extension = node.Attributes["extension"].Value }).ToList();
        }

        private static IEnumerable<System.Xml.XmlNode> WriterEntries()
        {
            string configFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(PersistenceUtil).Assembly.Location), "EngineeringData.config");
            if (!System.IO.File.Exists(configFile))
                return Enumerable.Empty<System.Xml.XmlNode>();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument { XmlResolver = null };
            doc.Load(configFile);
            return doc.SelectNodes("/EngineeringData/Persistence/Writer[@enabled=\"true\"]").Cast<System.Xml.XmlNode>();
        }

        /// <summary>The file of a library's source: the item of a provider's source string ("company::provider::file"),
        /// or the source itself.</summary>
        internal static string FileOf(string source)
        {
            return DataProviderManager.IsValidDataSourcePath(source) ? DataProviderManager.GetUniqueIDFromDataSourceStr(source) : source;
        }

        /// <summary>Writes the materials to the file in the format (the first writer's where none is named);
        /// an existing file is replaced, or where <paramref name="replaceEntries"/> only its materials of the same name.</summary>
        internal static void Write(IEnumerable<IMaterial> materials, string file, string format, string unitSystem, bool replaceEntries)
        {
            IMaterialColl collection = new MaterialCollClass();
            foreach (IMaterial material in materials)
                collection.Add(material);
            Write(collection, file, format, unitSystem, replaceEntries);
        }

        internal static void Write(IMaterialColl materials, string file, string format, string unitSystem, bool replaceEntries)
        {
            Writer(format).Save(materials, file, replaceEntries, !replaceEntries, false, unitSystem);
        }

        /// <summary>The writer of the format (the first writer where none is named).</summary>
        internal static IReaderWriterItf Writer(string format)
        {
            List<System.Xml.XmlNode> writers = WriterEntries().ToList();
            System.Xml.XmlNode entry = writers.FirstOrDefault(node => node.Attributes["format"].Value == format) ?? writers.First();
            string assemblyFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(PersistenceUtil).Assembly.Location), entry.Attributes["assembly"].Value);
            return (IReaderWriterItf)System.Reflection.Assembly.LoadFrom(assemblyFile).CreateInstance(entry.Attributes["class"].Value);
        }
    }

    [Command("SaveLibrary")]
    public class SaveLibrary : ICommand
    {
        [Parameter] public DataContainerReference Container;
        /// <summary>Where to write the library; its own file where none is given.</summary>
        [Parameter(IsOptional = true)] public string FilePath;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            string file = string.IsNullOrEmpty(FilePath) ? PersistenceUtil.FileOf(container.Source) : FilePath;
            PersistenceUtil.Write(container.Library.GetMaterials(), file, container.Format, string.Empty, false);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            InvokeAndWait(context, container, null);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container, string filePath)
        {
            context.InvokeAsync(new SaveLibrary { Container = container, FilePath = filePath }).Wait();
        }
    }

    /// <summary>Creates a library in a new file (no materials yet) and opens it.</summary>
    [Command("CreateLibrary")]
    public class CreateLibrary : ICommand
    {
        [Parameter] public string DisplayName;
        [Parameter] public string FilePath;
        /// <summary>The file's format (the first material format where none is given).</summary>
        [Parameter(IsOptional = true)] public string Format;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataContainerReference> Container;

        public void Execute(IFullContext context)
        {
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(FilePath, true);
            string format = string.IsNullOrEmpty(Format) ? DataProviderManager.GetFormatInformation(EngineeringDataType.Material).First().FormatName : Format;
            PersistenceUtil.Write(Enumerable.Empty<IMaterial>(), FilePath, format, string.Empty, false);
            LibraryRecord record = Addin.LibraryManager.AddNormalLibrary(source, DisplayName);
            var container = new EDContainer(EDContainerInfo.LibraryContainerType) { Source = source, DisplayName = DisplayName, Format = format, Populated = true };
            context.Project.AddContainer(container, DisplayName, "Engineering Data library");
            record.Container = container;
            record.SourceFormat = format;
            Output.SetIfNotNull(Container, container.ContainerReference);
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string displayName, string filePath, string format)
        {
            var command = new CreateLibrary { DisplayName = displayName, FilePath = filePath, Format = format, Container = new Output<DataContainerReference>() };
            context.InvokeAsync(command).Wait();
            return command.Container.Get();
        }
    }

    [Command("WriteMaterials")]
    public class WriteMaterials : ICommand
    {
        [Parameter] public DataReferenceSet Materials;
        [Parameter] public string FilePath;
        /// <summary>The format the file chooser gave (the first material format where empty).</summary>
        [Parameter(IsOptional = true)] public string Format;
        [Parameter(IsOptional = true)] public string UnitSystemName;
        /// <summary>Whether materials of the same name in an existing file are replaced (the rest of it kept).</summary>
        [Parameter(IsOptional = true)] public bool OverwriteExistingMaterial = true;
        [Parameter(IsOptional = true)] public bool ThrowIfMaterialNotFound = true;

        public void Execute(IFullContext context)
        {
            List<IMaterial> materials = new List<IMaterial>();
            foreach (DataReference reference in Materials)
            {
                IMaterial material = context.Project.TryBind<IMaterial>(reference);
                if (material != null)
                    materials.Add(material);
                else if (ThrowIfMaterialNotFound)
                    throw new ArgumentException("No material " + reference + " in the project.");
            }
            PersistenceUtil.Write(materials, FilePath, Format, UnitSystemName, OverwriteExistingMaterial && System.IO.File.Exists(FilePath));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReferenceSet materials, string filePath, string format, string unitSystemName,
            bool isLibrarySave, bool overwriteExistingMaterial, bool throwIfMaterialNotFound, bool removeParameterizedProperties, bool onlyIfChanged)
        {
            context.InvokeAsync(new WriteMaterials
            {
                Materials = materials, FilePath = filePath, Format = format, UnitSystemName = unitSystemName,
                OverwriteExistingMaterial = overwriteExistingMaterial, ThrowIfMaterialNotFound = throwIfMaterialNotFound
            }).Wait();
        }
    }
}
