// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The public fields and properties of a registered file entity, by name.</summary>
    public static partial class GetFileEntityPropertiesQuery
    {
        public static Dictionary<string, object> InvokeAndWait(IQueryContext context, DataReference File)
        {
            object file = context.Project.Bind<object>(File);
            var properties = new Dictionary<string, object>();
            foreach (var field in file.GetType().GetFields())
                properties[field.Name] = field.GetValue(file);
            foreach (var property in file.GetType().GetProperties())
                if (property.GetIndexParameters().Length == 0) properties[property.Name] = property.GetValue(file);
            return properties;
        }
    }
}
