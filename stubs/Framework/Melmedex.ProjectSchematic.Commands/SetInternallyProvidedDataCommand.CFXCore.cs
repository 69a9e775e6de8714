// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class SetInternallyProvidedDataCommand
    {
        /// <summary>Marks the data as provided by the container itself; the container is marked changed.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<string> Data)
        {
            InvokeAndWait(context, Container, Data, true);
        }
    }
}
