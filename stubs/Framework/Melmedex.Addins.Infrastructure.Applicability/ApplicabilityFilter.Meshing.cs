// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public partial class ApplicabilityFilter
    {
        /// <summary>A filter from named delegates; includeNested lets members name nested members ("A.B").</summary>
        public ApplicabilityFilter(string entityType, ChangeSpecCondition condition, ExtractConditionInput getObject,
            ApplyApplicabilityChangeToMember change, List<string> members, bool includeNested)
            : this(entityType, o => condition(o), (k, e, s) => getObject(k, e, s), s => change(s), members)
        {
        }
    }
}
