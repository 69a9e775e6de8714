// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CreateSystemFromTemplateCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference template, string name)
        {
            return InvokeAndWait((IFullContext)context, template, name);
        }
    }
}
