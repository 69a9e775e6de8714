/*
 * Pushes preference values from the project into a Mechanical session through its simulation
 * connection. The UpdatePreferences overloads resolve a SimulationConnection reference and a WB1
 * preference dictionary, and every path ends in UpdateGlobalPreferences. That method copies the
 * dictionary, overrides a few entries from project state, and sends it only while the connection
 * is running. UpdateGeometryImportPreferences instead reads properties of the upstream Geometry
 * entity and the first FEMModel, renames keys through WB2ToWB1, and sends them as geometry
 * preferences between clearing and publishing queued batch-mode exceptions. If the remote side
 * reports it is busy, a background thread retries the global update every 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Preference.Queries;
using Melmedex.UI.Toolkit;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core
{
    static class PreferenceHelper
    {
        /// <summary>
        /// Update preferences.
        /// </summary>
        /// <param name="context">context.</param>
        /// <param name="connectionRef">connectionRef.</param>
        /// <param name="WB1Preferences">WB1 Preferences.</param>
        internal static void UpdatePreferences(IFullContext context, DataReference connectionRef, Dictionary<string, object> WB1Preferences)
        {
            // The caller's dictionary is used as given; no stored preferences are read on this
            // path.
            UpdateGlobalPreferences(context, connectionRef, WB1Preferences);
        }

        /// <summary>
        /// Update Preferences.
        /// </summary>
        /// <param name="context">context.</param>
        /// <param name="connectionRef">connectionRef.</param>
        internal static void UpdatePreferences(IFullContext context, DataReference connectionRef)
        {
            // The WB1 dictionary is fetched from the add-in's preference handler on every call, so
            // the values sent are current ones.
            Dictionary<string, object> WB1Preferences = Addin.PreferenceHandler.GetWB1Preferences(context);
            UpdateGlobalPreferences(context, connectionRef, WB1Preferences);
        }

        /// <summary>
        /// Update Preferences.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="container">Container.</param>
        internal static void UpdatePreferences(IFullContext context, DataContainerReference container)
        {
            Dictionary<string, object> WB1Preferences = Addin.PreferenceHandler.GetWB1Preferences(context);

            // Resolution goes in two hops: the MechanicalModel entity of the given container, then
            // the SimulationConnection in that entity's container.
            var source = new DataSourceHelper(context);
            var modelRef = source.GetEntity(container, "MechanicalModel");
            var connectionRef = source.GetEntity(modelRef.Container, "SimulationConnection");
            // Delegates to the overload that takes a ready dictionary, so all three overloads
            // share one sending path.
            UpdatePreferences(context, connectionRef, WB1Preferences);
        }

        /// <summary>
        /// Update geometry import preferences.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="connectionRef">Connectionref.</param>
        internal static void UpdateGeometryImportPreferences(IFullContext context, DataReference connectionRef)
        {
            var WB2ToWB1 = Addin.PreferenceHandler.WB2ToWB1Preferences;
            var source = new DataSourceHelper(context);
            var geom = source.GetSourceEntity(connectionRef.Container, "Geometry");
            // Without an upstream Geometry entity nothing is sent, and the batch-mode exception
            // queue is neither cleared nor published.
            if (geom == null)
            {
                return;
            }
            ReadOnlyDictionary<string, object> geometryImportPreferences;
            // Properties are read under the geometry container's read lock, which is released
            // before any remote call.
            using (context.ContainerReadLock(geom.Container))
            {
                geometryImportPreferences = context.Project.GetProperties(geom);
            }
            var femmodels = ProjectSchematicHelper.GetDataReferencesByType(context, geom.Container, "FEMModel");
            ReadOnlyDictionary<string, object> meshingPreferences;
            // Defaults to an empty dictionary so the meshing loop below adds nothing when there is
            // no FEMModel.
            meshingPreferences = new ReadOnlyDictionary<string, object>(new Dictionary<string, object>());
            if (femmodels != null && !femmodels.IsEmpty())
            {
                // Only the first FEMModel found contributes meshing properties.
                var femmodel = femmodels.First();
                if (femmodel != null)
                {
                    using (context.ContainerReadLock(femmodel.Container))
                    {
                        meshingPreferences = context.Project.GetProperties(femmodel);
                    }
                }
            }
            GlobalPreferencesUpdateEventArgs geometryPrefUpdate = new GlobalPreferencesUpdateEventArgs();
            // Keys without an entry in WB2ToWB1 are dropped; kept ones are stored under their
            // mapped WB1 name.
            foreach (var p in geometryImportPreferences)
            {
                if (WB2ToWB1.ContainsKey(p.Key))
                {
                    geometryPrefUpdate.Preferences[WB2ToWB1[p.Key]] = p.Value;
                }
            }
            // Runs after the geometry loop, so if a geometry key and a meshing key map to the same
            // WB1 name, the meshing value overwrites the geometry value.
            foreach (var p in meshingPreferences)
            {
                if (WB2ToWB1.ContainsKey(p.Key))
                {
                    geometryPrefUpdate.Preferences[WB2ToWB1[p.Key]] = p.Value;
                }
            }
            var sysType = Queries.GetSystemType.InvokeAndWait(context, connectionRef.Container).TryFirst<DataReference>();
            var physicsType = sysType.GetProperty<string>(context, "PhysicsType");
            // For a Fluids system this entry is forced to false, but only when it was already
            // present; it is never added.
            if (geometryPrefUpdate.Preferences.ContainsKey("PID_PM_Enc_Sym_Processing") && physicsType.Equals("Fluids"))
            {
                geometryPrefUpdate.Preferences["PID_PM_Enc_Sym_Processing"] = false;
            }

            // Clearing first and publishing after the remote call means the exceptions reported
            // are those queued by this update.
            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
            var connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            // Unlike the global path, this call has no IsRunning check and no handling of
            // ApplicationBusyException.
            connectionObject.MechanicalApplicationApi.UpdateGeometryPreferences(geometryPrefUpdate);
            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
        }

        /// <summary>
        /// Update Global preferences.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="connectionRef">SimulationConnection data reference.</param>
        /// <param name="WB1Preferences">WB1Preferences.</param>
        private static void UpdateGlobalPreferences(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference connectionRef, Dictionary<string, object> WB1Preferences)
        {
            Melviren.Simulation.RemoteItf.GlobalPreferencesUpdateEventArgs globalPreferencesUpdateEventArgs = new Melviren.Simulation.RemoteItf.GlobalPreferencesUpdateEventArgs();
            foreach (var p in WB1Preferences)
            {
                globalPreferencesUpdateEventArgs.Preferences.Add(p.Key, p.Value);
            }

            // Applies the same Fluids override as the geometry path, this time to the global
            // preference set.
            var sysType = Queries.GetSystemType.InvokeAndWait(context, connectionRef.Container).TryFirst<DataReference>();
            var physicsType = sysType.GetProperty<string>(context, "PhysicsType");
            if (globalPreferencesUpdateEventArgs.Preferences.ContainsKey("PID_PM_Enc_Sym_Processing") && physicsType.Equals("Fluids"))
            {
                globalPreferencesUpdateEventArgs.Preferences["PID_PM_Enc_Sym_Processing"] = false;
            }
            // When the load-mapping processor limit preference is false, an existing
            // PID_NumberOfProcessors entry is replaced by 0.
            if (!(bool)GetPreferenceValueQuery.InvokeAndWait(context, "Mechanical_LimitNumberOfProcessorForLoadMapping"))
            {
                if (globalPreferencesUpdateEventArgs.Preferences.ContainsKey("PID_NumberOfProcessors"))
                {
                    globalPreferencesUpdateEventArgs.Preferences["PID_NumberOfProcessors"] = 0;
                }
            }
            // The WB1 value is replaced by the saveMeshFileInSeparateFile property of the
            // connection container's first SimulationMeshProperties entity; if there is none, the
            // WB1 value is kept.
            if (globalPreferencesUpdateEventArgs.Preferences.ContainsKey("PID_SeperateMeshFile"))
            {
                var content = ProjectSchematicHelper.GetDataReferencesByType(context, connectionRef.Container, "SimulationMeshProperties");
                var meshContent = content.TryFirst<DataReference>();
                if (meshContent != null)
                {
                    bool saveMeshInSeperateFile = meshContent.GetProperty<bool>(context, "saveMeshFileInSeparateFile");
                    globalPreferencesUpdateEventArgs.Preferences["PID_SeperateMeshFile"] = saveMeshInSeperateFile;
                }
            }

            var test = Addin.GetSimulationConnectionObject(context, connectionRef);
            // When the session is not running the prepared preferences are discarded without
            // retry.
            if(test.IsRunning())
            {
                try
                {
                    test.MechanicalApplicationApi.UpdateGlobalPreferences(globalPreferencesUpdateEventArgs);
                }
                catch (Melmedex.Core.Commands.ApplicationBusyException)
                {
                    // A pop-up will be created asking user to close the options and then the Options commands gets automatically executed
                    Dialog parent = null;
                    // The information box is shown on the calling thread before the retry thread
                    // starts, so the retry begins only after the user dismisses it.
                    MessageBox.Show(parent,
                        Melmedex.Core.Locale.Message.Format("The property will be applied once the Mechanical Options window will be closed."),
                        "User Preferences", MessageBoxType.Information, MessageBoxButtons.OK);
                    // The retry thread gets the same connection object and the same prepared
                    // arguments, so the overrides above are not recomputed.
                    System.Threading.Thread setprop = new System.Threading.Thread(new System.Threading.ThreadStart(() => { SetPropertyThread(test, globalPreferencesUpdateEventArgs); }));
                    setprop.Start();
                }
            }
        }

        /// <summary>
        /// Set Property
        /// </summary>
        /// <param name="connectionObject"></param>
        /// <param name="globalPreferencesUpdateEventArgs"></param>
        public static void SetPropertyThread(SimulationConnection connectionObject, GlobalPreferencesUpdateEventArgs globalPreferencesUpdateEventArgs)
        {
            // The outer catch swallows anything other than the busy exception, ending the thread
            // without reporting it.
            try
            {
                // Retries only while the session runs; if it stops first, the update is dropped. A
                // successful call breaks out at once.
                while(connectionObject.IsRunning())
                {
                    try
                    {
                        connectionObject.MechanicalApplicationApi.UpdateGlobalPreferences(globalPreferencesUpdateEventArgs);
                        break;
                    }
                    catch (Melmedex.Core.Commands.ApplicationBusyException)
                    {
                        // Waits 100 ms between attempts, with no limit on the number of attempts
                        // while the session stays running and busy.
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
