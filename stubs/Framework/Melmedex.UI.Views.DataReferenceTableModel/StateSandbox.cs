// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    /// <summary>The entity values the properties view shows while they are being edited, before they are stored.</summary>
    public class StateSandbox
    {
        public Dictionary<DataReference, Dictionary<string, object>> Values { get; } = new Dictionary<DataReference, Dictionary<string, object>>();

        private readonly Dictionary<DataReference, DataEntitySpec> specs = new Dictionary<DataReference, DataEntitySpec>();

        /// <summary>The spec the entity is shown with while it is edited.</summary>
        public DataEntitySpec GetEntitySpec(DataReference entity)
        {
            DataEntitySpec spec;
            if (!specs.TryGetValue(entity, out spec)) specs[entity] = spec = new DataEntitySpec(entity.Type);
            return spec;
        }
    }

    /// <summary>A property translator that reads the values being edited from the sandbox.</summary>
    public interface IDataReferencePropertyTranslatorStateSandboxExtension
    {
        PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, StateSandbox sandbox, int position);
    }
}
