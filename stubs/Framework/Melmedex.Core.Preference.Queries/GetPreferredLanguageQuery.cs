// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>The language the user chose for the product ("PreferredLanguage" preference; English when unset).</summary>
    public static partial class GetPreferredLanguageQuery
    {
        public static string InvokeAndWait(IQueryContext context)
        {
            object value = DoesPreferenceExistQuery.InvokeAndWait(context, "PreferredLanguage") ? GetPreferenceValueQuery.InvokeAndWait(context, "PreferredLanguage") : null;
            return value as string ?? "English";
        }
    }
}
