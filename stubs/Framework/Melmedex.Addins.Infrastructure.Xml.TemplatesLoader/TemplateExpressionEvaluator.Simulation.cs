// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Text.RegularExpressions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public static partial class TemplateExpressionEvaluator
    {
        /// <summary>The expression with each {Name} replaced by the system type's property of that name (empty where it has none).</summary>
        public static string ExpandExpressionString(string expression, SystemClass systemClass)
        {
            if (expression == null) return null;
            return Regex.Replace(expression, @"\{(\w+)\}", m => systemClass.Property(m.Groups[1].Value) ?? string.Empty);
        }
    }
}
