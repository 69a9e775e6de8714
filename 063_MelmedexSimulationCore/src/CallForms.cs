using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core
{
    // The shorter forms some callers of the first commit use for these methods: each hands on to the full form with
    // what the caller leaves out (the system of the model's container, no downstream cells left, a batch start that
    // needs a licence, no contact tool file patterns).

    public partial class Addin
    {
        /// <summary>The add-in's name, which its container types start with.</summary>
        internal const string AddinName = "Melmedex.Simulation.Core.Addin";

        internal static string GetSimFileName(IFullContext context, DataReference modelRef)
        {
            return GetSimFileName(context, modelRef, ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container));
        }

        internal static string GetResourcesFileName(IFullContext context, DataReference modelRef, DataContainerReference modelContainer)
        {
            return GetResourcesFileName(context, modelRef, modelContainer, ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelContainer));
        }

        internal static bool CanShutdownBatchModeMechanicalEditor(IFullContext context, DataContainerReference container)
        {
            return CanShutdownBatchModeMechanicalEditor(context, container, new ReadOnlyCollection<DataContainerReference>(new DataContainerReference[0]));
        }
    }

    internal static partial class ExternalProcessHandlers
    {
        internal static void StartSimulationAndOpenDatabase(IFullContext context, DataContainerReference container, bool bIsBatchMode)
        {
            StartSimulationAndOpenDatabase(context, container, bIsBatchMode, true, bIsBatchMode, null, false);
        }
    }

    internal partial class BackupMoveHelper
    {
        public BackupMoveHelper(IFullContext context, DataContainerReference modelContainer, string contactToolDirectoryName)
            : this(context, modelContainer, contactToolDirectoryName, null, null)
        {
        }
    }
}
