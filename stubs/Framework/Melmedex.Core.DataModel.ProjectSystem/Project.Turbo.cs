// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>A value converted to the type of the member it is written to, as the host does (a double into a float, text into a number).</summary>
        private static object SpecValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
