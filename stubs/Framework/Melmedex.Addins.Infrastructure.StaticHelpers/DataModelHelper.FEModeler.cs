// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class DataModelHelper
    {
        /// <summary>The value as T; a list is read as a list of a base type of its items (List&lt;Derived&gt; as List&lt;Base&gt;).</summary>
        private static T As<T>(object value)
        {
            if (value == null || value is T || !typeof(T).IsGenericType || typeof(T).GetGenericTypeDefinition() != typeof(List<>) || !(value is IEnumerable))
                return (T)value;
            var items = ((IEnumerable)value).Cast<object>();
            var list = (IList)System.Activator.CreateInstance(typeof(T));
            foreach (object item in items) list.Add(item);
            return (T)list;
        }
    }
}
