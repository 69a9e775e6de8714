// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A component template as the schematic's data (a "CellTemplate", as 013 finds it): its name and its output types ("OutputTypes": one row a type).</summary>
    [DataEntity("CellTemplate")]
    public partial class ComponentTemplateEntity : DataObject
    {
        public ComponentTemplateEntity(ComponentTemplateRecord record, DataObjectContainer container) : base(record.Name, container)
        {
            List<IList<string>> rows = (record.OutputTypes ?? new string[0]).Select(t => (IList<string>)new List<string> { t }).ToList();
            OutputTypes = new ReadOnlyDictionary<string, object>(new Dictionary<string, object> { { "OutputTypes", rows } });
            ValidationCodes = record.ValidationCodes;
            RequiredInputTypes = (record.RequiredInputTypes ?? new RequiredInput[0][]).Select(set => set.Select(i => new Dictionary<string, object> { { "Type", i.Type }, { "MaxNumberOfInputs", i.Count } }).ToList()).ToList();
        }

        [Spec]
        public ReadOnlyDictionary<string, object> OutputTypes;

        /// <summary>The template's entity in the schematic; the first use creates it.</summary>
        public static ComponentTemplateEntity For(DataObjectContainer schematic, ComponentTemplateRecord record)
        {
            return schematic.GetDataObjectsByType<ComponentTemplateEntity>().FirstOrDefault(t => t.Name == record.Name) ?? new ComponentTemplateEntity(record, schematic);
        }
    }
}
