// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    /// <summary>The value of a host preference; the host's own settings are the defaults, null for an unknown name.</summary>
    [Query("GetPreferenceValue", Namespace = "Preference")]
    public partial class GetPreferenceValueQuery : IQuery
    {
        /// <summary>The host's preferences by name.</summary>
        public static readonly Dictionary<string, object> Preferences = new Dictionary<string, object>
        {
            { "ShowBetaOptions", false }
        };

        [Parameter]
        public string Name;

        [Parameter]
        public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            object value;
            Preferences.TryGetValue(Name, out value);
            Value.Set(value);
        }

        public static object InvokeAndWait(IQueryContext context, string name)
        {
            var value = new Output<object>();
            context.InvokeAsync(new GetPreferenceValueQuery { Name = name, Value = value }).Wait();
            return value.Get();
        }
    }
}
