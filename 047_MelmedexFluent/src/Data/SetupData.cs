using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ServiceProviders;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Cortex;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.Fluent.Data
{
    /// <summary>
    /// The data of a Fluent setup cell. It is the application the solver drives: the communicator
    /// hands it the solver's journal lines, files, events, commands and errors.
    /// </summary>
    [DataEntity(EntityName)]
    public class SetupData : SourceDataObject, ICortexDrivenApp
    {
        public const string EntityName = "SetupData";

        private readonly AutoResetEvent _messageHandled = new AutoResetEvent(false);

        public SetupData(DataObjectContainer container) : base(EntityName, container)
        {
            sourceDataTypes[SourceTypeConstants.FluentMeshType] = false;
            UpstreamConnectionObjects = new List<UpstreamObject>();
            InputRefsToBeRemoved = new List<UpstreamObject>();
            JournalCommands = new List<string>();
            Files = new List<DataReference>();
            Events = new List<Dictionary<string, string>>();
            Errors = new List<string>();
        }

        /// <summary>Set while a design point update of the cell runs through the remote solve manager.</summary>
        public static bool IsDPRSMUpdateInProgress;

        /// <summary>The case file imported into the cell; null until one is.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string CaseFile { get; set; }

        /// <summary>The data file imported with the case (case and data); null where the case came alone.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string DataFile { get; set; }

        /// <summary>The Scheme file the solver loads when it starts; empty when none is registered.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public string SchemeFile { get; set; }

        /// <summary>Whether the solver reports the warnings of reading the case.</summary>
        public bool WarningsDuringReadCase { get; set; }

        /// <summary>The data of the solution cell that solves this setup; null where there is none.</summary>
        public SolutionData GetSolutionObject(IQueryContext context)
        {
            DataContainerReference solution = Melmedex.Fluent.Commands.Utilities.GetSolutionContainer(context, Container.ContainerReference);
            return solution == null ? null : Melmedex.Fluent.Commands.Utilities.GetFluentSolutionObject(solution, context);
        }

        /// <summary>Whether the solver of the cell runs.</summary>
        public bool IsEditorOpen(IQueryContext context)
        {
            return Communicator != null && Communicator.IsEditorAlive;
        }

        /// <summary>The solver's working directory.</summary>
        public string GetWorkingDirectory(IQueryContext context)
        {
            return Melmedex.Fluent.Commands.Utilities.GetFluentDirectory(context, Container.ContainerReference);
        }

        /// <summary>The data of the meshing (TGrid) cell that feeds this setup; null where none does.</summary>
        public TGridData GetTGridDataObject(IQueryContext context)
        {
            foreach (UpstreamObject upstream in UpstreamConnectionObjects)
            {
                if (upstream.UpstreamObjectReference == null) continue;
                TGridData tgrid = Melmedex.Fluent.Commands.Utilities.GetFluentTGridObject(upstream.UpstreamObjectReference.Container, context);
                if (tgrid != null) return tgrid;
            }
            return null;
        }

        /// <summary>The communicator of the running solver; null while none runs.</summary>
        public CortexCommunicator Communicator { get; private set; }

        /// <summary>The solver's commands, recorded for the session's journal.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public List<string> JournalCommands { get; private set; }

        /// <summary>The files the solver registered with the project.</summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.Internal)]
        public List<DataReference> Files { get; private set; }

        public List<Dictionary<string, string>> Events { get; private set; }

        public List<string> Errors { get; private set; }

        /// <summary>Waits until the communicator has handed on a message of the solver (file, event, command).</summary>
        public bool WaitForMessage(int milliseconds)
        {
            return _messageHandled.WaitOne(milliseconds);
        }

        public void RegisterProcess(int processId)
        {
            Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(Process.GetProcessById(processId));
        }

        public void AddJournalCommand(string cmd, IProtectedContext context)
        {
            lock (JournalCommands) JournalCommands.Add(cmd);
        }

        /// <summary>Runs the framework command the solver asks for, with the message's other entries as its arguments.</summary>
        public void HandleCommandMessage(IFullContext context, string command, Dictionary<string, string> info)
        {
            ArgumentDictionary arguments = new ArgumentDictionary();
            foreach (KeyValuePair<string, string> entry in info)
                if (entry.Key != "Root" && entry.Key != "message" && entry.Key != "Mode") arguments[entry.Key] = entry.Value;
            context.InvokeAsync(command, arguments).Wait();
        }

        public void HandleEditorCommandMessage(IFullContext context, string command, string currentMode, Dictionary<string, string> info)
        {
            HandleCommandMessage(context, command, info);
        }

        /// <summary>Registers the file the solver wrote (its "path") and keeps it with this cell.</summary>
        public void HandleFileOperation(Dictionary<string, string> fileEventInfo, IFullContext context)
        {
            DataReference file = RegisterAndAssociateFile(context, fileEventInfo["path"], null);
            lock (Files) Files.Add(file);
        }

        public void RegisterFilesByType(string fileType, List<string> fileList, IFullContext context)
        {
            DataReference type = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, fileType);
            foreach (string path in fileList)
            {
                DataReference file = RegisterAndAssociateFile(context, path, type);
                lock (Files) Files.Add(file);
            }
        }

        public void HandleEvent(Dictionary<string, string> eventInfo, IFullContext context)
        {
            lock (Events) Events.Add(eventInfo);
        }

        public void SetCommunicator(CortexCommunicator communicator)
        {
            Communicator = communicator;
        }

        public void RaiseError(string errMessage, IFullContext context)
        {
            lock (Errors) Errors.Add(errMessage);
            CommonUtilities.PublishStandardError("Fluent", errMessage, "");
        }

        public void UnlockWaitingApplication(IFullContext context)
        {
            _messageHandled.Set();
        }

        public void OnExitSession(IFullContext context)
        {
            Communicator = null;
        }

        /// <summary>Reconnects the cell to the data of the cells upstream of it.</summary>
        public override void Reload(IFullContext context)
        {
            RefreshCell(context, true);
        }

        /// <summary>Gives up the files the solver registered.</summary>
        public override void Clear(IFullContext context)
        {
            List<DataReference> files;
            lock (Files)
            {
                files = new List<DataReference>(Files);
                Files.Clear();
            }
            foreach (DataReference file in files) UnregisterAndDisassociateFile(context, file, false, true);
        }

        /// <summary>Ends the solver, then gives up its files.</summary>
        public override void Reset(IFullContext context)
        {
            if (Communicator != null) Communicator.Exit();
            Clear(context);
        }

        public override void RefreshCell(IFullContext context, bool forceUpdate)
        {
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, Container.ContainerReference);
            List<UpstreamObject> connections = UpdateUpstreamConnection(context, sources);
            ReleaseUpstreamDataConnection(context, connections);
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                UpstreamConnectionObjects = connections;
            }
            RemoveBrokenUpstreamObjectRefs(context);
        }
    }
}
