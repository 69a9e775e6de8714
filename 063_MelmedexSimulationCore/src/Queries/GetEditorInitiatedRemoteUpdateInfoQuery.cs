/*
 * Lists the remote updates recorded in a data container, pairing each design point with each
 * remote task id stored for it. It takes the first RemoteUpdateInformationStorage reference in the
 * container, binds it through the project, and flattens its map into a read-only list.
 */
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
namespace Melmedex.Simulation.Core.Queries {
    [Query(Namespace = "Mechanical")]
    [global::Melmedex.Core.Commands.ExposeToAttribute(global::Melmedex.Core.DataSpecs.ExposureLevel.Service)]
    public class GetEditorInitiatedRemoteUpdateInfoQuery : IQuery {
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public DataContainerReference Container;
        [global::Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true)]
        public Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>> RemoteUpdates;
        public void Execute(IQueryContext context) {
            List<EditorInitiatedRemoteUpdateInfo> remoteUpdateInfoList = new List<EditorInitiatedRemoteUpdateInfo>();
            // An empty result is set before the early returns, so callers get an empty list rather
            // than an unset output when no storage exists or binding fails.
            RemoteUpdates.Set(remoteUpdateInfoList.AsReadOnly());
            
            // Proceed only if a remote update has been triggered
            DataReference remoteUpdateInformationStorageDataReference = ListOperations.TryFirst(context.GetDataReferencesByType(Container, "RemoteUpdateInformationStorage"));
            if (remoteUpdateInformationStorageDataReference == null) {
                return;
            }

            RemoteUpdateInformationStorage remoteUpdateInformationStorage = context.Project.TryBind<RemoteUpdateInformationStorage>(remoteUpdateInformationStorageDataReference);
            if (remoteUpdateInformationStorage == null) {
                return;
            }

            // Construct the EditorInitiatedRemoteUpdateInfo objects
            foreach (KeyValuePair<DataReference, List<string>> keyValuePair in remoteUpdateInformationStorage.RemoteUpdateInformationMap) {
                // Each task id becomes its own entry, so a design point with three ids yields
                // three entries and one with an empty list yields none.
                foreach (string remoteTaskId in keyValuePair.Value) {
                    EditorInitiatedRemoteUpdateInfo remoteUpdateInfo = new EditorInitiatedRemoteUpdateInfo() {
                        DesignPoint = keyValuePair.Key,
                        RemoteTaskId = remoteTaskId
                    };
                    remoteUpdateInfoList.Add(remoteUpdateInfo);
                }
            }

            // Replaces the early empty result with the filled list.
            RemoteUpdates.Set(remoteUpdateInfoList.AsReadOnly());
        }
    }
}
