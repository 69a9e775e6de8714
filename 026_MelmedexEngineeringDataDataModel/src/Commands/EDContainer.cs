// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Units.DataModel;
using Melmedex.Units.Queries;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>An Engineering Data container: the data objects of its materials and the library that holds them.</summary>
    public partial class EDContainer : DataObjectContainer
    {
        public EDContainer(string type) : base(type)
        {
            Library = new Melmedex.EngineeringData.Library();
        }

        public ILibrary Library { get; private set; }

        /// <summary>The project keeps the container's materials as MatML (the writer's ProjectSave) and the names of their data
        /// objects (and of their properties, property data and variables) in the order <see cref="Walk"/> visits them.</summary>
        public override void Save(IStorageObjectWriter projectStorage, PersistenceContext context)
        {
            base.Save(projectStorage, context);
            IMaterialColl materials = new MaterialCollClass();
            foreach (MaterialDataObject data in GetDataObjectsByType<MaterialDataObject>()) materials.Add(data.AdaptedObject);
            string file = Path.GetTempFileName();
            IReaderWriterItf writer = PersistenceUtil.Writer(null);
            // In the project's unit system, as 031's export writes the cell: with none, a variable without data keeps no unit.
            var unitSystem = context.Project.Bind<UnitSystemEntity>(GetProjectUnitSystemQuery.InvokeAndWait(context.CommandContext));
            writer.GetType().GetMethod("ProjectSave").Invoke(writer, new object[] { materials, file, unitSystem == null ? string.Empty : unitSystem.UnitSystemName });
            projectStorage.WriteStringCollection("MatML", new[] { File.ReadAllText(file) });
            File.Delete(file);
            projectStorage.WriteStringCollection("DataObjects", Walk(materials).Select(core => ReferenceOf(core.Key)).Select(r => r == null ? "" : r.Type + "/" + r.Name));
        }

        /// <summary>The data objects, opened without their core objects, take back those the saved MatML reads into (Reassign...),
        /// with their parents; the materials are the library's again.</summary>
        public override void Load(IStorageObjectReader projectStorage, PersistenceContext context)
        {
            base.Load(projectStorage, context);
            var saved = projectStorage.TryReadStringCollection("MatML");
            if (!saved.Success) return;
            IMaterialColl materials = new MaterialCollClass();
            PersistenceUtil.Writer(null).LoadXml(saved.ResultObject[0], materials, null, null, null);
            IList<string> names = projectStorage.ReadStringCollection("DataObjects");
            var restored = new Dictionary<object, DataObject>();
            ILookup<string, DataObject> byName = GetAllDataObjects().ToLookup(o => o.EntityType + "/" + o.Name);
            int i = 0;
            foreach (KeyValuePair<object, object> core in Walk(materials))
            {
                string name = i < names.Count ? names[i++] : "";
                DataObject data = byName[name].FirstOrDefault();
                if (data == null) continue;
                if (data is MaterialDataObject) ((MaterialDataObject)data).ReassignMaterial((IMaterial)core.Key);
                else if (data is MaterialPropertyDataObject) ((MaterialPropertyDataObject)data).ReassignProperty((IMaterialProperty)core.Key);
                else if (data is VariableTableDataObject) ((VariableTableDataObject)data).ReassignVariableTable((IVariableTable)core.Key);
                else if (data is VariableDataObject) ((VariableDataObject)data).ReassignVariable((IDataVariable)core.Key);
                if (core.Value != null && restored.ContainsKey(core.Value)) DataModel.Addin.AddParentRelation(data.GetDataReference(), restored[core.Value].GetDataReference());
                restored[core.Key] = data;
            }
            foreach (IMaterial material in materials) Library.GetMaterials().Add(material);
        }

        /// <summary>Each material, its properties, their data and the data's variables, each with its parent (none for a material),
        /// each level in the order of its names: the MatML read back gives them in another order than they were made in (a
        /// table's Temperature, first when typed, comes last).</summary>
        private static IEnumerable<KeyValuePair<object, object>> Walk(IMaterialColl materials)
        {
            foreach (IMaterial material in ByName<IMaterial>(materials, m => m.DisplayName))
            {
                yield return new KeyValuePair<object, object>(material, null);
                foreach (IMaterialProperty property in ByName<IMaterialProperty>(material.MaterialProperties, p => p.Name))
                {
                    // The MatML holds a property only through its data: one without data is not read back, so not named either.
                    if (property.MaterialPropertyDatas.Count == 0) continue;
                    yield return new KeyValuePair<object, object>(property, material);
                    foreach (IVariableTable data in ByName<IVariableTable>(property.MaterialPropertyDatas, d => d.Name))
                    {
                        yield return new KeyValuePair<object, object>(data, property);
                        foreach (IDataVariable variable in ByName<IDataVariable>(data.AllVariables, v => v.Name)) yield return new KeyValuePair<object, object>(variable, data);
                    }
                }
            }
        }

        private static IEnumerable<T> ByName<T>(ICollectionCpp items, Func<T, string> name)
        {
            var list = new List<T>();
            foreach (T item in items) list.Add(item);
            return list.OrderBy(name, StringComparer.Ordinal);
        }

        private static DataReference ReferenceOf(object core)
        {
            if (core is IMaterial) return DataModel.Addin.GetMaterialDataReference((IMaterial)core);
            if (core is IMaterialProperty) return DataModel.Addin.GetPropertyDataReference((IMaterialProperty)core);
            return core is IVariableTable ? DataModel.Addin.GetPropertyDataDataReference((IVariableTable)core) : DataModel.Addin.GetVariableDataReference((IDataVariable)core);
        }
    }
}
