// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>
    /// Changes the specs of some members of an entity type while a condition holds: the condition
    /// is asked about the object found for the entity, and the change is applied to each member's spec.
    /// </summary>
    public partial class ApplicabilityFilter
    {
        public ApplicabilityFilter(string entityType, Func<object, bool> condition,
            Func<ContainerKey, DataReference, IDictionary<string, object>, object> getObject,
            Action<DataSpec> change, List<string> members)
        {
            EntityType = entityType;
            Condition = condition;
            GetObject = getObject;
            Change = change;
            Members = members;
        }

        public string EntityType { get; private set; }
        public Func<object, bool> Condition { get; private set; }
        public Func<ContainerKey, DataReference, IDictionary<string, object>, object> GetObject { get; private set; }
        public Action<DataSpec> Change { get; private set; }
        public List<string> Members { get; private set; }
    }
}
