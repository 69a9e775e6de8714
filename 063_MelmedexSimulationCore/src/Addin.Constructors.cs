/*
 * Prepares the add-in's process-wide shared state the first time the type is used, and records
 * each constructed add-in in a static slot. The static constructor loads the DLL configuration,
 * installs the trace handler and then builds fresh collections, locks and a solve-handler parser
 * in the shared helper.
 */
namespace Melmedex.Simulation.Core
{
    public partial class Addin : Melmedex.Core.Addins.PersistableAddinBase
    {
        internal Melmedex.Simulation.Core.WBDBMigrate _wbdbMigrateHandler;
        private Melmedex.Simulation.Core.Commands.EntityEventHandler _entEvtHandler;
        private Melmedex.Simulation.Core.Commands.SystamRenameEventObserver _systemRenameEventObserver;
        private Melmedex.Simulation.Core.Commands.SystemReplaceEventObserver _systemReplaceEventObserver;
        private Melmedex.Simulation.Core.Commands.SourcesChangedEventObserver _sourcesChangedEventObserver;
        private Melmedex.Simulation.Core.Commands.AboutToEventHandler _aboutToEvtHandler;
        private Melmedex.Simulation.Core.Commands.ProjectSavedEventHandler _projectSavedEvtHandler;
        private Melmedex.Simulation.Core.Commands.SessionExitingEventHandler _sessionExitingEvtHandler;

        /// <summary>
        /// Runs once before the type's first use, so the configuration and tracing are in place
        /// before the shared collections are created.
        /// </summary>
        static Addin()
        {
            DllConfiguration.Load();
            AddinTracing.SetTraceHandler();
            InitStatics();
        }

        static void InitStatics()
        {
            // Assigns new, empty instances, so calling this again discards anything already
            // stored.
            StaticHelper._modelProjectDirectories = new System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            StaticHelper._mechanicalEditorMessageQueueLock = new object();
            StaticHelper._mechanicalEditorMessageQueues = new System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference, System.Collections.Generic.Queue<MechanicalEditorMessageInfo>>();
            StaticHelper.ApplicationToAddinEventHandlers = new System.Collections.Generic.List<Core.Commands.SimulationEventHandlers>();
            StaticHelper.ProjectEverSaved = false;
            StaticHelper.SolveHandlersLock = new object();
            StaticHelper.SolveHandlers = new SolveHandlerParser();
            StaticHelper.MechanicalHideLock = new object();
        }

        public Addin()
        {
            // Each new instance overwrites the stored reference, so the most recently constructed
            // add-in is the one that is kept.
            Addin.StaticHelper._addinInstance = this;
        }
    }
}
