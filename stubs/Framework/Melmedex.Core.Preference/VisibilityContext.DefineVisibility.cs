// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Preference
{
    public partial class VisibilityContext
    {
        /// <summary>A preference shown where the condition holds.</summary>
        public static VisibilityContext DefineVisibility(Context condition)
        {
            return new VisibilityContext(condition);
        }
    }

    public partial class Context
    {
        /// <summary>A condition that always holds (true) or never (false).</summary>
        public static Context Always(bool value)
        {
            return new Context(v => value, value ? "always" : "never");
        }
    }
}
