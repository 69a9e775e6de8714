// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Preference
{
    /// <summary>Changes the options of dependent preferences when factor preferences change; registered with Factory&lt;IOptionUpdater&gt; under the preference system's name.</summary>
    public partial interface IOptionUpdater
    {
        IEnumerable<string> Factors { get; }
        IEnumerable<string> Dependents { get; }
        OptionUpdateResult Update(IEnumerable<string> triggeringFactors, Dictionary<string, object> factorValues, bool isInitializing);
    }

    /// <summary>The new options (names and labels) of dependent preferences.</summary>
    public partial class OptionUpdateResult
    {
        public static OptionUpdateResult Create() { return new OptionUpdateResult(); }

        public Dictionary<string, KeyValuePair<string[], string[]>> Options { get; } = new Dictionary<string, KeyValuePair<string[], string[]>>();

        public void Add(string preference, string[] options, string[] optionLabels)
        {
            Options[preference] = new KeyValuePair<string[], string[]>(options, optionLabels);
        }
    }
}
