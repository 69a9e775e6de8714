// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The session's system template of that name; one the repository lacks is not found.</summary>
    public static partial class GetTemplateQuery
    {
        public static SystemTemplateRecord InvokeAndWait(IQueryContext context, string name, string nameSpace)
        {
            SystemTemplateRecord record;
            if (!Melmedex.Core.Framework.Session.Current.TemplateRepository.SystemTemplates.TryGetValue(name, out record))
                throw new KeyNotFoundException("No system template is registered as '" + name + "'.");
            return record;
        }
    }
}
