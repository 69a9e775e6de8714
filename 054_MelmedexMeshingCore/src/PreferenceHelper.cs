/*
 * Builds preference updates from project data and sends them to the meshing session behind a
 * simulation connection, starting the meshing editor first if the session is not running. Global
 * updates copy a given or freshly fetched WB1 preference map, force "PID_PM_Enc_Sym_Processing" to
 * false for "Fluids" physics, and take "PID_SeperateMeshFile" from the mesh properties. Geometry
 * import updates rename the upstream geometry entity's properties through WB2ToWB1Preferences and
 * apply the same fluids override. The UpdatePreferences overloads differ only in where the
 * connection and the map come from.
 */
namespace Melmedex.Meshing.Core
{
    using System.Collections.Generic;
    using Melviren.Meshing.RemoteItf;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Meshing.Core.Commands;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.Meshing.Core.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    internal static class PreferenceHelper
    {
        internal static void UpdatePreferences(IFullContext context, DataReference connectionRef, Dictionary<string, object> WB1Preferences)
        {
            UpdateGlobalPreferences(context, connectionRef, WB1Preferences);
        }

        internal static void UpdatePreferences(IFullContext context, DataReference connectionRef)
        {
            Dictionary<string, object> WB1Preferences = Addin.PreferenceHandler.GetWB1Preferences(context);
            UpdateGlobalPreferences(context, connectionRef, WB1Preferences);
        }

        /// <summary>
        /// Walks from the container's "MechanicalModel" entity to the "SimulationConnection" entity
        /// in that model's container; the model entity must exist.
        /// </summary>
        internal static void UpdatePreferences(IFullContext context, DataContainerReference container)
        {
            Dictionary<string, object> WB1Preferences = Addin.PreferenceHandler.GetWB1Preferences(context);
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference meshingDataReference = dataSourceHelper.GetEntity(container, "MechanicalModel");
            DataReference connectionRef = dataSourceHelper.GetEntity(meshingDataReference.Container, "SimulationConnection");
            UpdatePreferences(context, connectionRef, WB1Preferences);
        }

        internal static void UpdateGeometryImportPreferences(IFullContext context, DataReference connectionRef)
        {
            Dictionary<string, string> WB2ToWB1Preferences = Addin.PreferenceHandler.WB2ToWB1Preferences;

            DataSourceHelper DSHelper = new DataSourceHelper(context);
            DataReference geomRef = DSHelper.GetSourceEntity(connectionRef.Container, "Geometry");

            // With no upstream "Geometry" entity, nothing is sent and the editor is not started.
            if (geomRef == null)
            {
                return;
            }

            ReadOnlyDictionary<string, object> properties;
            // Properties are read while holding a read lock on the geometry container, and the
            // lock is released before they are processed.
            using (context.ContainerReadLock(geomRef.Container))
            {
                properties = context.Project.GetProperties(geomRef);
            }
            GlobalPreferencesUpdateEventArgs prefUpdateArgs = new GlobalPreferencesUpdateEventArgs();

            foreach (var items in properties)
            {
                // Only properties with a key in WB2ToWB1Preferences are passed on, stored under
                // the mapped key; all other properties are dropped.
                if (WB2ToWB1Preferences.ContainsKey(items.Key.ToString()))
                {
                    prefUpdateArgs.Preferences[WB2ToWB1Preferences[items.Key.ToString()]] = items.Value;
                }
            }

            DataReference geomSystemTypeRef = Queries.GetSystemType.InvokeAndWait(context, connectionRef.Container).TryFirst();
            string physicsType = DataModelHelper.GetProperty<string>(context, geomSystemTypeRef, "PhysicsType");

            // The fluids override changes the key only when it is already present and never adds
            // it.
            if (prefUpdateArgs.Preferences.ContainsKey("PID_PM_Enc_Sym_Processing"))
                if (physicsType.Equals("Fluids"))
                {
                    prefUpdateArgs.Preferences["PID_PM_Enc_Sym_Processing"] = false;
                }


            // Queued batch-mode exceptions are cleared before the editor start and the update
            // call, and published after them.
            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
            SimulationConnection simulation = Addin.GetSimulationConnectionObject(context, connectionRef);

            if (!simulation.IsRunning())
            {
                Commands.StartMeshingEditor.InvokeAndWait(context, connectionRef.Container, true, false);
            }

            simulation.MeshingApplicationApi.UpdateGeometryPreferences(prefUpdateArgs);

            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
        }

        private static void UpdateGlobalPreferences(IFullContext context, DataReference connectionRef, Dictionary<string, object> WB1Preferences)
        {
            GlobalPreferencesUpdateEventArgs prefUpdateArgs = new GlobalPreferencesUpdateEventArgs();

            // Copies the map into the event args, so the overrides below change only the args and
            // never the caller's dictionary.
            foreach (var items in WB1Preferences)
            {
                prefUpdateArgs.Preferences.Add(items.Key, items.Value);
            }

            DataReference geomSystemTypeRef = Queries.GetSystemType.InvokeAndWait(context, connectionRef.Container).TryFirst();

            string physicsType = DataModelHelper.GetProperty<string>(context, geomSystemTypeRef, "PhysicsType");

            if (prefUpdateArgs.Preferences.ContainsKey("PID_PM_Enc_Sym_Processing"))
                if (physicsType.Equals("Fluids"))
                {
                    prefUpdateArgs.Preferences["PID_PM_Enc_Sym_Processing"] = false;
                }

            // The incoming value is replaced only when a "MeshProperties" entity exists; otherwise
            // it is sent unchanged.
            if (prefUpdateArgs.Preferences.ContainsKey("PID_SeperateMeshFile"))
            {
                var mshProperties = ProjectSchematicHelper.GetDataReferencesByType(context, connectionRef.Container, "MeshProperties").TryFirst();

                if (mshProperties != null)
                {
                    var meshSeparateGroup = DataModelHelper.GetProperty<bool>(context, mshProperties, "saveMeshFileInSeparateFile");

                    prefUpdateArgs.Preferences["PID_SeperateMeshFile"] = meshSeparateGroup;
                }
            }

            // Unlike the geometry path, this one neither clears nor publishes the batch-mode
            // exception queue.
            SimulationConnection simulation = Addin.GetSimulationConnectionObject(context, connectionRef);
            if (!simulation.IsRunning())
            {

                Commands.StartMeshingEditor.InvokeAndWait(context, connectionRef.Container, true, false);
            }

            simulation.MeshingApplicationApi.UpdateGlobalPreferences(prefUpdateArgs);
        }
    }
}
