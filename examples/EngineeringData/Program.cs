// Runs the EngineeringData library jobs the way the EngineeringData add-in calls them.
//   EngineeringDataExample matml <library.xml> <copy.xml>   reads a MatML library through the Disk provider, writes it out
//   EngineeringDataExample mixture <mixtures.xml>             reads a mixture file through the Disk provider
//   EngineeringDataExample autodyn <materials.xml>            reads an AUTODYN material file
//   EngineeringDataExample layers                             builds a laminate, saves it to storage and loads it back
//   EngineeringDataExample validate <library.xml>             validates each material of a library and prints what fails
//   EngineeringDataExample respond <terms>                    sets a Prony table's Number of Terms; a responder reshapes it
//   EngineeringDataExample chart <library.xml> [autodyn]      charts each property table of a library (an AUTODYN file with autodyn)
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using static Melmedex.EngineeringData.Commands.Addin.Graphing;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.LayeredSection;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Validation;
using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melmedex.Graphics.Data;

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
                case "validate":
                    int failed = 0;
                    DataObjectContainer container = StartEngineeringData();
                    foreach (IMaterial material in ReadLibrary(args[1]))
                    {
                        // The add-in wraps each material of its container; validation finds the
                        // material's tables through the wrappers' data references.
                        new MaterialDataObject(material, container);
                        // As the material state check does: the material's result, then each failing table's.
                        string message;
                        IFixValidation fix;
                        bool valid = ResultCache.GetValidation(material, out message, out fix);
                        Console.WriteLine(material.DisplayName + ": " + (valid ? "valid" : "invalid: " + message));
                        foreach (IMaterialProperty property in material.MaterialProperties)
                            foreach (IVariableTable table in property.MaterialPropertyDatas)
                                if (!ResultCache.GetValidation(table, material, out message, out fix))
                                    Console.WriteLine("  " + table.TypeName + ": " + message);
                        failed += valid ? 0 : 1;
                    }
                    return failed;
                case "respond":
                    IVariableTable prony = NewPronyTable(StartEngineeringData());
                    DataReference pronyReference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(prony);
                    IFullContext context = Session.Current.CommandManager.RootContext;
                    Console.WriteLine("Prony table: " + prony.RowsCount + " rows");
                    // As the GUI add-in does: the qualifier is set by its command, then the change is
                    // handed to the responders 028 loads from beside its assembly.
                    SetTabularDataQualifier.InvokeAndWait(context, pronyReference, null, null, null, null, "Number of Terms", args[1]);
                    DataResponseController.ExecutePropertyData(context, pronyReference, false);
                    IDataVariable index = prony.GetVariableByType("Index i");
                    for (uint row = 0; row < prony.RowsCount; row++)
                        Console.WriteLine("  Index i = " + index.GetDatum(row).Value);
                    return 0;
                case "chart":
                    return Chart(args[1], args.Length > 2 && args[2] == "autodyn");
                default:
                    Console.Error.WriteLine("usage: EngineeringDataExample matml|mixture|autodyn|layers|validate|respond|chart ...");
                    return 2;
            }
        }

        /// <summary>
        /// As the add-in's charts do: the Engineering Data add-in started (it registers the chart plug-ins and the
        /// curve-fit engine from EngineeringData.config), then each table's source keys and the chart of its first key.
        /// Prints each curve: its points, first and last. Returns the number of tables that failed.
        /// </summary>
        private static int Chart(string path, bool autodyn)
        {
            DataObjectContainer container = StartEngineeringData();
            IMaterialColl materials = new MaterialCollClass();
            if (autodyn)
                new AutoDynReaderClass().Load(path, materials, null, false, new MaterialClass());
            else
                materials = ReadLibrary(path);
            IFullContext context = Session.Current.CommandManager.RootContext;
            int failed = 0;
            foreach (IMaterial material in materials)
            {
                new MaterialDataObject(material, container);
                foreach (IMaterialProperty property in material.MaterialProperties)
                    foreach (IVariableTable table in property.MaterialPropertyDatas)
                    {
                        DataReference reference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(table);
                        try
                        {
                            SourceKey key = GraphingManager.Instance.GetSourceKeysForSourceData(context, reference, true).FirstOrDefault();
                            if (key == null)
                                continue;
                            CreateGraphCommand.DoCreateGraph(context, key);
                            DataReference chartReference = GraphingManager.Instance.GetRegistry(key).Chart;
                            if (chartReference == null)
                                continue;
                            ChartBase chart = context.Project.Bind<ChartBase>(chartReference);
                            Console.WriteLine(material.DisplayName + " / " + table.TypeName + ": " + chart.Title);
                            foreach (DataReference curveReference in chart.Variables)
                            {
                                VariableXY curve = context.Project.Bind<VariableXY>(curveReference);
                                IDataVariable x = context.Project.TryBind<IDataVariable>(curve.XVariable), y = context.Project.TryBind<IDataVariable>(curve.YVariable);
                                int count = Math.Min(x.DatumColl.Count, y.DatumColl.Count);
                                Console.WriteLine("  " + curve.DisplayText + ": " + count + " points" + (count == 0 ? "" : ", (" + x.GetDatum(0).Value + ", "
                                    + y.GetDatum(0).Value + ") .. (" + x.GetDatum((uint)count - 1).Value + ", " + y.GetDatum((uint)count - 1).Value + ")"));
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(material.DisplayName + " / " + table.TypeName + ": " + e.Message);
                            failed++;
                        }
                    }
            }
            return failed;
        }

        /// <summary>A session with the EngineeringData add-in loaded, and a container for its data objects.</summary>
        public static DataObjectContainer StartEngineeringData()
        {
            Session.Current = new Session();
            AddinManager.LoadAddinObject(new Melmedex.EngineeringData.DataModel.Addin());
            var container = new DataObjectContainer("EngineeringData");
            Session.Current.Project.AddContainer(container, "EngineeringData", "example");
            return container;
        }

        /// <summary>A material with a two-term Prony table at 20 C, wrapped in the container.</summary>
        private static IVariableTable NewPronyTable(DataObjectContainer container)
        {
            IMaterial rubber = new MaterialClass();
            rubber.DisplayName = "Rubber";
            IMaterialProperty property = rubber.MaterialProperties.AddNew();
            property.TypeName = "Prony";
            IVariableTable table = property.MaterialPropertyDatas.AddNew();
            table.TypeName = "Prony";
            IQualifier terms = table.QualifierColl.AddNew();
            terms.Name = "Number of Terms";
            terms.Qualification = "2";
            IDataVariable temperature = table.Variables.AddNew("Temperature", false, "Temperature");
            IDataVariable index = table.Variables.AddNew("Index i", false);
            IDataVariable moduli = table.Variables.AddNew("Relative Moduli", true);
            temperature.Unit = "C";
            index.Unit = moduli.Unit = "";
            table.SetPrimaryIndependent("Index i");
            table.AddRows(2);
            for (uint row = 0; row < 2; row++)
            {
                temperature.SetDatum(row, 20, "C");
                index.SetDatum(row, row + 1, "");
                moduli.SetDatum(row, 0.4, "");
            }
            new MaterialDataObject(rubber, container);
            return table;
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
