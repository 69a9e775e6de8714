// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Utilities.Table;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.UI.Views;
using Melmedex.UI.Views.DataReferenceTableModel;
using Melmedex.UI.Workspaces;

namespace Melmedex.UI
{
    /// <summary>
    /// The properties view's table of the entities of the containers an add-in registered a
    /// translator for: one row per [Spec] property, shown and set through the translator where it
    /// takes the property.
    /// </summary>
    public partial class DataReferenceTableModel : TableModel
    {
        private static readonly Dictionary<DataContainerReference, IDataReferencePropertyTranslator> translators = new Dictionary<DataContainerReference, IDataReferencePropertyTranslator>();
        private static readonly Dictionary<Workspace, DataReferenceTableModel> instances = new Dictionary<Workspace, DataReferenceTableModel>();

        public static DataReferenceTableModel GetInstance(Workspace workspace)
        {
            DataReferenceTableModel model;
            if (!instances.TryGetValue(workspace, out model)) instances[workspace] = model = new DataReferenceTableModel();
            return model;
        }

        public static void RegisterPropertyTranslator(DataContainerReference container, IDataReferencePropertyTranslator translator) { translators[container] = translator; }

        public static void UnregisterPropertyTranslator(DataContainerReference container) { translators.Remove(container); }

        public static IDataReferencePropertyTranslator GetPropertyTranslator(DataContainerReference container)
        {
            IDataReferencePropertyTranslator translator;
            return translators.TryGetValue(container, out translator) ? translator : null;
        }

        private static List<KeyValuePair<DataReference, string>> Properties()
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            return translators.Keys.Where(c => c.IsAlive)
                .SelectMany(c => context.Project.GetAllDataReferences(c))
                .SelectMany(e => TypeSpec.GetSpecMembers(context.Project.GetDataObject(e).GetType()).Select(m => new KeyValuePair<DataReference, string>(e, m.Name)))
                .ToList();
        }

        public override List<Row> GetRows()
        {
            return Properties().Select((p, i) => new Row(p.Value, i)).ToList();
        }

        public override List<Column> GetColumns()
        {
            return new List<Column> { new Column("Property", 0), new Column("Value", 1) };
        }

        public override TableCellInfo GetCellData(Row row, Column column)
        {
            KeyValuePair<DataReference, string> property = Properties()[row.Index];
            if (column.Index == 0) return new TableCellInfo(property.Value, true);
            IQueryContext context = CurrentContext.AsQueryContext;
            object value = context.Project.GetProperty(property.Key, property.Value);
            PropertyRecord record = translators[property.Key.Container].GetPropertyRecord(context, property.Key, property.Value, value, row.Index);
            return record != null ? new TableCellInfo(string.Join(", ", record.Values), record.IsReadOnly) : new TableCellInfo(value);
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            KeyValuePair<DataReference, string> property = Properties()[row.Index];
            IFullContext context = CurrentContext.AsCommandContext;
            if (!translators[property.Key.Container].OnPropertyMemberSetValue(context, property.Key, property.Value, value))
            {
                MemberInfo member = TypeSpec.GetSpecMembers(context.Project.GetDataObject(property.Key).GetType()).First(m => m.Name == property.Value);
                System.Type type = member is PropertyInfo ? ((PropertyInfo)member).PropertyType : ((FieldInfo)member).FieldType;
                context.SetProperty(property.Key, property.Value, System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value));
            }
            NotifyObservers(ViewModelEvent.UPDATE);
            return true;
        }
    }
}
