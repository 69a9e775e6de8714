// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The registered component template of that name; null where none is.</summary>
    public static partial class GetComponentTemplateByNameQuery
    {
        public static DataReference InvokeAndWait(string name)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, name);
        }

        public static DataReference InvokeAndWait(IQueryContext context, string name)
        {
            ComponentTemplateRecord record;
            if (!Melmedex.Core.Framework.Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(name, out record))
                return null;
            return ComponentTemplateEntity.For(Schematic.StaticContainer(context.Project), record).GetDataReference();
        }
    }
}
