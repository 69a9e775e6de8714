// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The value a property of this spec takes when it is set to the given one.</summary>
        public virtual object Validate(object value, IExecutionContext context)
        {
            return value;
        }

        /// <summary>The value as a journal writes it: text quoted, other values as they print.</summary>
        public virtual string ConvertToJournalString(object value, IExecutionContext context)
        {
            string text = value as string;
            return text != null ? "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
