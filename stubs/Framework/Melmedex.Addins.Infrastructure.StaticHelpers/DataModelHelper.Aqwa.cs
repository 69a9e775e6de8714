// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class DataModelHelper
    {
        /// <summary>A value saved with the object, or the default where it was not saved.</summary>
        public static T ResumeProperty<T>(IDictionary<string, object> dataPairs, string name, T defaultValue)
        {
            object value;
            return dataPairs.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
        }
    }
}
