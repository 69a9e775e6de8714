// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CreateSystemCommand
    {
        /// <summary>Creates a system of its own from the template and waits for it.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Template, string Name)
        {
            return InvokeAndWait(context, Template, Name, null, null, null, null, null, null, default(ComponentConnectionMode));
        }
    }
}
