// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Preference
{
    /// <summary>When a preference applies: a condition on the values of other preferences.</summary>
    public partial class VisibilityContext
    {
        private VisibilityContext(Context condition) { Condition = condition; }

        public Context Condition { get; private set; }

        public static VisibilityContext DefineApplicability(Context condition)
        {
            return new VisibilityContext(condition);
        }

        /// <summary>The context written as an array: a leading entry (unused), a preference's name, then the values under which the preference applies.</summary>
        public static VisibilityContext FromPairs(string[] context)
        {
            if (context == null || context.Length < 3) return null;
            return new VisibilityContext(context.Skip(2).Select(value => Context.ByValue(context[1], value)).Aggregate(Context.Or));
        }

        public bool Applies(IDictionary<string, object> values) { return Condition.Holds(values); }

        public override string ToString() { return Condition.ToString(); }
    }

    /// <summary>A condition on preference values.</summary>
    public partial class Context
    {
        private readonly System.Func<IDictionary<string, object>, bool> _holds;
        private readonly string _text;

        private Context(System.Func<IDictionary<string, object>, bool> holds, string text) { _holds = holds; _text = text; }

        public static Context ByBoolean(string name, bool value) { return ByValue(name, value.ToString()); }

        public static Context ByValue(string name, string value)
        {
            return new Context(v => v.ContainsKey(name) && string.Equals(System.Convert.ToString(v[name]), value, System.StringComparison.OrdinalIgnoreCase),
                name + "=" + value);
        }

        public static Context And(Context a, Context b) { return new Context(v => a.Holds(v) && b.Holds(v), a + " and " + b); }

        public static Context Or(Context a, Context b) { return new Context(v => a.Holds(v) || b.Holds(v), a + " or " + b); }

        public bool Holds(IDictionary<string, object> values) { return _holds(values); }

        public override string ToString() { return _text; }
    }
}
