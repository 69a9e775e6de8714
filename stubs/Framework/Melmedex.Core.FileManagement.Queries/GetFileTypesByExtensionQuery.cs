// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Core.Framework;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered file types whose extensions hold the extension (".ext"), with their icon.</summary>
    public static partial class GetFileTypesByExtensionQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, string extension)
        {
            DataReferenceSet types = new DataReferenceSet();
            string bare = (extension ?? "").TrimStart('.');
            foreach (FileTypeTemplate template in Session.Current.FileTypeRepository.Templates.Values.Where(t => bare.Length > 0 && t.Extensions != null
                && t.Extensions.Any(e => string.Equals(e.TrimStart('*', '.'), bare, StringComparison.OrdinalIgnoreCase))))
            {
                DataReference type = GetFileTypeQuery.InvokeAndWait(context, template.Name);
                ((FileTypeEntity)context.Project.GetDataObject(type)).Icon = template.Icon;
                types.Add(type);
            }
            return types;
        }
    }
}
