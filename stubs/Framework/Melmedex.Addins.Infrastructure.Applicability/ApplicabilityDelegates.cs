// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>Whether a filter's change applies to the object its extractor found.</summary>
    public delegate bool ChangeSpecCondition(object extractedData);

    /// <summary>Finds the object a filter's condition is asked about.</summary>
    public delegate object ExtractConditionInput(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState);

    /// <summary>Changes one member's spec.</summary>
    public delegate void ApplyApplicabilityChangeToMember(DataSpec spec);
}
