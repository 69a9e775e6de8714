// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public partial class ApplicabilityFilter
    {
        /// <summary>The named-argument form 063's evaluators write (nested members, "A.B", allowed); order is unused.</summary>
        public ApplicabilityFilter(string memberName, ChangeSpecCondition applyChangeConditaion, ExtractConditionInput extractConditionInput,
            ApplyApplicabilityChangeToMember operationToPerform, List<string> affectingMemberNames, int order = 0)
            : this(memberName, applyChangeConditaion, extractConditionInput, operationToPerform, affectingMemberNames, true)
        {
        }

        /// <summary>The form with the affected members as an array.</summary>
        public ApplicabilityFilter(string entityType, ChangeSpecCondition condition, ExtractConditionInput getObject,
            ApplyApplicabilityChangeToMember change, string[] members, bool includeNested)
            : this(entityType, condition, getObject, change, new List<string>(members), includeNested)
        {
        }
    }
}
