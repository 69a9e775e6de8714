// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>The text a value of this spec shows: its invariant-culture form, empty for null.</summary>
        public virtual string ConvertToString(object value, IExecutionContext context)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The value a new object's property starts at: the default, or where a list or dictionary has none, a new empty one.</summary>
        public object NewValue()
        {
            if (Default != null || !ValueType.IsGenericType) return Default;
            Type kind = ValueType.GetGenericTypeDefinition();
            return kind == typeof(List<>) || kind == typeof(Dictionary<,>) ? Activator.CreateInstance(ValueType) : null;
        }
    }
}
