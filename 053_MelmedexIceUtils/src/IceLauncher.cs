/*
 * Keeps a static table of live connectors keyed by connection Guid and is the entry point the rest
 * of the project uses. LaunchProduct creates or reuses a connector and saves its Guid as the
 * "ConnectionGuid" property on the setup data reference. Later calls that have only the setup
 * reference find the connector through GetLiveConnector, which also ignores connectors whose
 * process is not running. SendMessage chooses for each command whether to wait for the
 * application's reply. Entries leave the table on Close, on an explicit "Close" command or when
 * the process exits.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.Core.Events;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.ServiceProviders;
using System;


namespace Melmedex.IceUtils
{
    /// <summary>
    /// Runs an Icepak process
    /// </summary>
    public static class IceLauncher
    {
        #region Instance Variables

        /// <summary>
        /// Static table from guid to connector. The exit handler removes entries from a process event
        /// thread, so the table is a concurrent one.
        /// </summary>
        static ConcurrentDictionary<Guid, IceConnector> _connections = new ConcurrentDictionary<Guid, IceConnector>();

        #endregion

        #region Static Methods

        /// <summary>
        /// The geometry file and DP flag are assigned on every call, before Run, so launching again
        /// onto a live process sends a fresh refresh. The process is registered with ProcessMonitor
        /// only when Run succeeds.
        /// </summary>
        public static bool LaunchProduct(IFullContext context, ContainerInfo containerInfo, Guid connectionGuid,
                                         DataReference setupDataRef, DataReference resultDataRef, String systemId, String geometryFile, bool runningDP, bool guiMode, bool connectToServer)
        {
            IceConnector connector = GetConnection(connectionGuid);

            if (connector == null)
            {
                connector = new IceGUIConnector(connectionGuid, setupDataRef, resultDataRef, context);
                // The key is connector.Guid. When connectionGuid is Guid.Empty, this is a newly
                // generated Guid, and the property write below stores that new Guid.
                _connections.TryAdd(connector.Guid, connector);

                // Save the connector's GUID on the target component so we can retrieve it later.
                using (context.ContainerWriteLock(setupDataRef.Container))
                {
                    context.Project.SetProperty(setupDataRef, "ConnectionGuid", connector.Guid);
                }
            }
            connector.GeometryFile = geometryFile;
            connector.IsRunningDP = runningDP;
	        bool bLaunched = connector.Run(containerInfo.ProcessStartInfo, connectToServer);
            if (bLaunched)
            {
                Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(connector.RunningProcess);
            }
	        return bLaunched;
        }

        public static bool IsIcepakRunning(Guid connectionGuid)
        {
            IceConnector connector = GetConnection(connectionGuid);
            if (connector == null)
                return false;
            if (connector.ProcessStarted && !connector.HasExited())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the Guid is not in the table.
        /// </summary>
        public static IceConnector GetConnection(Guid connectionGuid)
        {
            IceConnector iceConnector;
            _connections.TryGetValue(connectionGuid, out iceConnector);
            return iceConnector;
        }

        /// <summary>
        /// Commands go only to a connector with a running process. Save, Archive and both refresh
        /// commands wait for a reply. UpdateProjectItem and Cancel do nothing, and Close shuts the
        /// process and removes the entry. SOLVE waits only when it carries an argument or when it
        /// comes from one specific parent event manager. Every other command is sent without
        /// waiting.
        /// </summary>
        public static void SendMessage(IFullContext context, DataReference setupDataRef, String command, String message)
        {
            IceConnector connector = GetLiveConnector(context, setupDataRef);
            if (connector == null)
                return;

            // String.Compare with true ignores case, so "save" and "SAVE" also take this waiting
            // branch, while Archive must match exactly.
            if (String.Compare(command, "Save", true) == 0)
            {
                connector.SendMessage(command, message, true);
            }
            else if (command == "Archive")
            {
                connector.SendMessage(command, message, true);
            }
            else if (command == "UpdateProjectItem")
            {
            }
            else if (String.Compare(command, "Close", true) == 0)
            {
                connector.Close();
                _connections.TryRemove(connector.Guid, out _);
            }
            else if (command == "Cancel")
            {
            }
            else if (command == "STOP_ICEPAK")
            {
                connector.SendMessage(command, message, false);
            }
            else if (command == "REFRESH_INPUT_PARAMETRIC")
            {
                connector.SendMessage(command, message, true);
            }
            else if (command == "REFRESH_INPUT")
            {
                connector.SendMessage(command, message, true);
            }
            else if (command == "PARAMETRIC_UPDATE_DONE")
            {
                connector.SendMessage(command, message, false);
            }
            else if (String.Compare(command, "SOLVE", true) == 0)
            {
                if (!String.IsNullOrEmpty(message) || context.ParentContext.EventManager.Name == "Prireza.FeedbackIterator.ContainerUpdate")
                {
                    connector.SendMessage(command, message, true);
                }
                else
                {
                    connector.SendMessage(command, message, false);
                }
            }
            else
            {
                connector.SendMessage(command, message, false);
            }
        }

        public static void SetApplicationTitle(IFullContext context, DataReference setupDataRef,
        string systemCoordinate, string systemName, string editorName)
        {
            IceConnector connector = GetLiveConnector(context, setupDataRef);
            if (connector != null)
            {
                connector.SetApplicationTitle(systemCoordinate, systemName, editorName);    
            }
        }

        /// <summary>
        /// Runs on the process's exit event. If a solve was in progress, it is reported as
        /// cancelled so that cells become UpdateRequired. The loop stops right after Remove: one
        /// connector runs the process.
        /// </summary>
        public static void IceProcess_Exited(Object sender, EventArgs e)
        {
            try
            {
                // Runs on the thread that raises the Exited event. The connector is found by
                // comparing process Ids.
                Process proc = (Process)sender;
                foreach (IceConnector _connector in _connections.Values)
                {
                    if (_connector.RunningProcess.Id == proc.Id)
                    {
                        IceState state = GetState(_connector.Guid);

                        // A SOLVE still in progress is recorded as SOLVE_CANCEL, which also
                        // publishes the completion event.
                        if (state.Command == "SOLVE")
                            _connector.SetState("SOLVE_CANCEL", "", State.UpdateRequired, State.UpdateRequired);
                        _connector.DisconnectEvent();
                        _connections.TryRemove(_connector.Guid, out _);
                        Console.WriteLine("IcePak Addin: IcePak Process Exited and connection is terminated successfully");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Icepak Addin: Exception {0}" + ex.Message);
            }

        }

        /// <summary>
        /// Unlike the "Close" command, this leaves the table entry in place; the exit handler
        /// removes it when the process ends.
        /// </summary>
        public static void Exit(IFullContext context, DataReference setupDataRef)
        {
            IceConnector connector = GetLiveConnector(context, setupDataRef);
            if (connector == null)
                return;
            connector.Close();
        }

        public static void Close()
        {
            // The icepak.HasExited may delete the corresponding connector. We have to go out of scope to avoid "out of sync exception" .
            List<Guid> connectors = new List<Guid>();
            foreach (Guid k in _connections.Keys)
            {
                connectors.Add(k);
            }

            foreach (Guid k in connectors)
            {
                IceConnector _connector = null;
                // An entry may already have been removed by the exit handler, so it is looked up
                // again instead of using the key snapshot directly.
                bool foundProc = _connections.TryGetValue(k, out _connector);
                if (foundProc)
                    _connector.Close();
            }
            _connections.Clear();
        }

        /// <summary>
        /// Reads the stored Guid under a container read lock. Returns null when no connector has
        /// that Guid, or when the process was never started or has exited.
        /// </summary>
        private static IceConnector GetLiveConnector(IFullContext context, DataReference setupDataRef)
        {
            Guid connectionGuid;
            using (context.ContainerReadLock(setupDataRef.Container))
            {
                connectionGuid = (Guid)context.Project.GetProperty(setupDataRef, "ConnectionGuid");
            }

            IceConnector connector = GetConnection(connectionGuid);
            if (connector == null)
            {
                return null;
            }

            if (connector.ProcessStarted && !connector.HasExited())
            {
                return connector;
            }

            return null;
        }

        /// <summary>
        /// Returns null for an unknown Guid. Callers such as the exit handler use only Guids that
        /// are already in the table.
        /// </summary>
        public static IceState GetState(Guid guid)
        {
            IceConnector _connector = GetConnection(guid);
            if (_connector == null)
                return null;
            return _connector.CurrentState;
        }

        /// <summary>
        /// Updates only the recorded state. An unknown Guid is ignored.
        /// </summary>
        public static void SetState(Guid guid, String msg, String arg, State setupCellState, State solutionCellState)
        {
            IceConnector _connector = GetConnection(guid);
            if (_connector == null)
                return;
            _connector.ResetState(msg, arg, setupCellState, solutionCellState);
        }

        public static bool GetRefreshInputState(Guid guid)
        {
            IceConnector _connector = GetConnection(guid);
            if (_connector == null)
                return false;
            return _connector.GetRefreshInputState();
        }

        /// <summary>
        /// Sends ICEPAK_BUSY and blocks until the monitor thread signals, then reads the flag that
        /// the reply set. An unknown Guid reports the application as not busy.
        /// </summary>
        public static bool IsIcepakBusy(Guid guid)
        {
            IceConnector _connector = GetConnection(guid);
            if (_connector == null)
                return false;
            _connector.SendMessage("ICEPAK_BUSY", "", true);
            return _connector.IcepakBusy;
        }
        #endregion
    }
}
