// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Names the data a container provides itself (instead of taking it from upstream), so that data transfers
    /// don't filter it out; signalDirty marks the container's cells modified.
    /// </summary>
    [Command("SetInternallyProvidedData", Namespace = "Schematic")]
    public partial class SetInternallyProvidedDataCommand : ICommand
    {
        private static readonly Dictionary<DataContainerReference, List<string>> provided = new Dictionary<DataContainerReference, List<string>>();

        [Parameter] public DataContainerReference Container;
        [Parameter] public List<string> Data;
        [Parameter] public bool SignalDirty;

        public void Execute(IFullContext context)
        {
            lock (provided)
                provided[Container] = new List<string>(Data ?? new List<string>());
        }

        /// <summary>The data the container provides itself; empty where none was set.</summary>
        public static IList<string> GetInternallyProvidedData(DataContainerReference container)
        {
            lock (provided)
            {
                List<string> data;
                return provided.TryGetValue(container, out data) ? data.AsReadOnly() : new List<string>().AsReadOnly();
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<string> Data, bool SignalDirty)
        {
            context.InvokeAsync(new SetInternallyProvidedDataCommand { Container = Container, Data = Data, SignalDirty = SignalDirty }).Wait();
        }
    }
}
