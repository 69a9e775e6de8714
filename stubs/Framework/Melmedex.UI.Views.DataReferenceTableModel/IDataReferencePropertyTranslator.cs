// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    /// <summary>Lets an add-in show and set some properties of its entities its own way in the properties view.</summary>
    public interface IDataReferencePropertyTranslator
    {
        /// <summary>The row of the property; null for the default row.</summary>
        PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string memberName, object memberValue, int position);

        /// <summary>True to show the property (the default decides where false).</summary>
        bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue);

        /// <summary>True where the translator stored the value itself.</summary>
        bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue);
    }

    /// <summary>A row of the properties view: the property, its option spec and its shown values.</summary>
    public partial class PropertyRecord
    {
        public PropertyRecord(DataReference entity, Melmedex.Core.DataSpecs.OptionSpec spec, string memberName, string[] values, bool isReadOnly, int position)
        {
            Entity = entity;
            Spec = spec;
            MemberName = memberName;
            Values = values;
            IsReadOnly = isReadOnly;
            Position = position;
        }

        public DataReference Entity { get; private set; }
        public Melmedex.Core.DataSpecs.OptionSpec Spec { get; private set; }
        public string MemberName { get; private set; }
        public string[] Values { get; private set; }
        public bool IsReadOnly { get; private set; }
        public int Position { get; private set; }
    }
}
