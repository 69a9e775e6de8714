// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>True where the preference is set (MELMEDEX_PREF_&lt;Name&gt;) or has a default.</summary>
    [Query("DoesPreferenceExist", Namespace = "Preferences")]
    public partial class DoesPreferenceExistQuery : IQuery
    {
        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> Exists;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Exists, Environment.GetEnvironmentVariable("MELMEDEX_PREF_" + Name) != null
                || GetPreferenceValueQuery.Defaults.ContainsKey(Name) || GetPreferenceValueQuery.TypedDefaults.ContainsKey(Name)
                || GetPreferenceValueQuery.ListDefaults.ContainsKey(Name));
        }

        public static bool InvokeAndWait(IQueryContext context, string Name)
        {
            DoesPreferenceExistQuery query = new DoesPreferenceExistQuery { Name = Name, Exists = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.Exists.Get();
        }
    }
}
