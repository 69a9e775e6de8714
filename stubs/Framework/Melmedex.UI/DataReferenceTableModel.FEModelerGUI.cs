// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.UI
{
    public partial class DataReferenceTableModel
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

        private static readonly DataReferenceTableModel instance = new DataReferenceTableModel();
        private readonly List<DataReference> shownEntities = new List<DataReference>();

        /// <summary>The properties view's model of the host's window.</summary>
        public static DataReferenceTableModel Instance { get { return instance; } }

        public void RegisterDataReferencePropertyTranslator(DataContainerReference container, IDataReferencePropertyTranslator translator) { RegisterPropertyTranslator(container, translator); }

        public void UnregisterDataReferencePropertyTranslator(DataContainerReference container) { UnregisterPropertyTranslator(container); }

        /// <summary>The entities whose properties the view shows.</summary>
        public IList<DataReference> ShownEntities { get { return shownEntities.AsReadOnly(); } }

        public void AddProperties(DataReference entity)
        {
            if (entity != null && !shownEntities.Contains(entity)) shownEntities.Add(entity);
        }

        public bool HasProperties(DataReference entity) { return shownEntities.Contains(entity); }

        public void RemoveProperties(DataReference entity) { shownEntities.Remove(entity); }
    }
}
