// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Queries
{
    /// <summary>The names of the defined unit systems; the user-made ones in the output.</summary>
    public static partial class GetUnitSystemsNamesQuery
    {
        public static ReadOnlyCollection<string> InvokeAndWait(IQueryContext context, Output<ReadOnlyCollection<string>> otherUnitSystemNames)
        {
            var user = new System.Collections.Generic.List<string>();
            var other = new System.Collections.Generic.List<string>();
            Melmedex.Units.Core.UnitSystemsManager.GetUnitSystemNames(ref user, ref other);
            if (otherUnitSystemNames != null)
                otherUnitSystemNames.Set(user.AsReadOnly());
            return UnitsManager.GetUnitSystemNames();
        }
    }
}
