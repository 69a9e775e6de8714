// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>Reads a user preference: the environment variable MELMEDEX_PREF_&lt;Name&gt; (in the type of the preference's typed default), else the preference's default (false for flags).</summary>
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
            bool flag;
            object typed;
            // A set value in its preference's type, as the typed default is given (an option's as the array of it).
            if (value != null && TypedDefaults.TryGetValue(Name, out typed) && !(typed is string)) { Output.SetIfNotNull(Value, typed is string[] ? new[] { value }
                : (typed is Melmedex.Utilities.Color ? new RgbColorSpec() : SpecFactory.CreateDataSpec(typed.GetType())).ConvertToImplementationType(value, context)); return; }
            if (value == null) Defaults.TryGetValue(Name, out value);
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
