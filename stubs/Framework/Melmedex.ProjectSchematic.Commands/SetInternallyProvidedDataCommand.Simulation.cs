// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class SetInternallyProvidedDataCommand
    {
        /// <summary>The form with the data as an array.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string[] Data, bool SignalDirty)
        {
            InvokeAndWait(context, Container, new List<string>(Data), SignalDirty);
        }
    }
}
