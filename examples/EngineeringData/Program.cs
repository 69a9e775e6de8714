// Runs the EngineeringData library jobs the way the EngineeringData add-in calls them.
//   EngineeringDataExample matml <library.xml> <copy.xml>   reads a MatML library through the Disk provider, writes it out
//   EngineeringDataExample mixture <mixtures.xml>             reads a mixture file through the Disk provider
//   EngineeringDataExample autodyn <materials.xml>            reads an AUTODYN material file
//   EngineeringDataExample layers                             builds a laminate, saves it to storage and loads it back
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.LayeredSection;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The add-in starts the manager once: it loads the reader plug-ins found beside it.
            DataProviderManager.Initialize("en-us", true);
            switch (args.Length > 0 ? args[0] : "")
            {
                case "matml":
                    IMaterialColl materials = ReadLibrary(args[1]);
                    foreach (IMaterial material in materials)
                        Console.WriteLine(material.DisplayName + ": " + material.MaterialProperties.Count + " properties");
                    new MatMLReaderWriterClass().Save(materials, args[2], false, true, false, null);
                    Console.WriteLine("written " + args[2]);
                    return 0;
                case "autodyn":
                    IMaterialColl read = new MaterialCollClass();
                    new AutoDynReaderClass().Load(args[1], read, null, false, new MaterialClass());
                    foreach (IMaterial material in read)
                        foreach (IMaterialProperty property in material.MaterialProperties)
                            Console.WriteLine(material.DisplayName + ": " + property.TypeName);
                    return 0;
                case "mixture":
                    IMixtureColl mixtures = new MixtureCollClass();
                    string mixtureSource = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(args[1], true);
                    DataProviderManager.GetDataSourceReader().Load(mixtureSource, mixtures, null, false, null);
                    foreach (IMixture mixture in mixtures)
                        Console.WriteLine(mixture.DisplayName + ": " + mixture.MaterialList.Count + " materials");
                    return 0;
                case "layers":
                    var manager = new LayeredSectionObjectsManager();
                    Fabric fabric = manager.AddFabric(Guid.NewGuid(), new DatumClass(0.25, "mm"));
                    FabricLayer ply0 = manager.AddLayer(fabric, new DatumClass(0, "degree"));
                    FabricLayer ply90 = manager.AddLayer(fabric, new DatumClass(90, "degree"));
                    manager.AddLaminate(new List<IStackupLayer> { ply0, ply90 }, Symmetry.Even, Layup.TopDown);
                    var storage = new Melviren.StructuredStorage.StgGroupCppImpl();
                    manager.Save(storage);
                    var loaded = new LayeredSectionObjectsManager();
                    loaded.Load(storage);
                    foreach (IStackupLayer layer in ((Laminate)loaded.GetRoot()).Layers)
                        Console.WriteLine("layer at " + layer.Angle.Value + " " + layer.Angle.Unit);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: EngineeringDataExample matml|mixture|autodyn|layers ...");
                    return 2;
            }
        }

        /// <summary>Reads a library file through the DataProviderManager and its Disk provider.</summary>
        public static IMaterialColl ReadLibrary(string path)
        {
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(path, true);
            IMaterialColl materials = new MaterialCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, materials, null, false, null);
            return materials;
        }
    }
}
