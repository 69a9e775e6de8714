// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ApplicabilityFunctions
    {
        /// <summary>Lets the system (the update of a pending task) write the member: it is no longer read-only.</summary>
        public static void MakeMemberSystemWritable(DataSpec member)
        {
            if (member != null) member.Access = SpecAccess.ReadWrite;
        }
    }
}
