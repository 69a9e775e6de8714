// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>Reads a user preference: the environment variable MELMEDEX_PREF_&lt;Name&gt;, else the preference's default (false for flags).</summary>
    [Query("GetPreferenceValue", Namespace = "Preferences")]
    public partial class GetPreferenceValueQuery : IQuery
    {
        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            string value = Environment.GetEnvironmentVariable("MELMEDEX_PREF_" + Name);
            object list;
            if (TryList(Name, value, out list)) { Output.SetIfNotNull(Value, list); return; }
            if (value == null) Defaults.TryGetValue(Name, out value);
            bool flag;
            object typed;
            if (value == null && TypedDefaults.TryGetValue(Name, out typed)) Output.SetIfNotNull(Value, typed);
            else Output.SetIfNotNull(Value, value == null ? (object)false : bool.TryParse(value, out flag) ? (object)flag : value);
        }

        public static object InvokeAndWait(IQueryContext context, string Name)
        {
            GetPreferenceValueQuery query = new GetPreferenceValueQuery { Name = Name, Value = new Output<object>() };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
