/*
 * Stores the solve settings of a simulation solution: an update option, a solve process setting,
 * and a solve manager and queue derived from them. Setting UpdateOption clears the process setting
 * and then either fills manager and queue from the default solve handler or empties them. Setting
 * SolveProcessSetting is accepted only for three option values and derives manager and queue
 * again. UpdateOption therefore has to be set before SolveProcessSetting, because the latter is
 * ignored when the option does not match. Reset writes the fields directly and so skips the
 * setters' side effects.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using static Melmedex.Simulation.Core.Addin;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("SimulationSolutionSettings", Exposure = ExposureLevel.Basic, Usage = SpecUsage.Private, ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSolution", JournalVariableName = "solutionSettings", MemberApplicabilityHandler = typeof(SimulationSolutionSettingsEntityApplicabilityHandler))]
    public class SimulationSolutionSettingsEntity : DataObject, IResettable
    {
        private string _updateOption;
        private string _solveProcessSetting;
        private string _queue;
        private string _solveManager;

        public SimulationSolutionSettingsEntity(string name, DataObjectContainer container) : base(name, container)
        {
        }

        #region Specs

        [Spec(Default = null, Usage = SpecUsage.Private, IsDesignPointInvariant = true)]
        public string UpdateOption
        {
            get
            {
                return _updateOption;
            }
            set
            {
                // The field is assigned first so that the SolveProcessSetting setter called below
                // already sees the new option.
                _updateOption = value;
                if (value == "Use application default")
                {
                    // Because the option is already the default, this setter also looks up the
                    // default handler, so that lookup runs twice.
                    SolveProcessSetting = string.Empty;
                    SetQueueAndSolveManger(Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName);
                }
                else
                {
                    SolveProcessSetting = string.Empty;
                    // For any other option, manager and queue end up empty even if the process
                    // setting assignment above derived values for them.
                    SolveManager = string.Empty;
                    Queue = string.Empty;
                }
            }
        }
        [Spec(Default = null, Usage = SpecUsage.Private, IsDesignPointInvariant = true)]
        public string SolveProcessSetting
        {
            get { return _solveProcessSetting; }
            // Values are dropped silently for other options. For example, with UpdateOption
            // "Submit to Portal", setting "X" stores "X" and fills SolveManager and Queue from
            // handler "X". With the default option, the default handler is used whatever the value
            // is.
            set
            {
                if (UpdateOption == "Use application default")
                {
                    _solveProcessSetting = value;
                    SetQueueAndSolveManger(Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName);
                }
                else if (UpdateOption == "Submit to Remote Solve Manager" || UpdateOption == "Submit to Portal")
                {
                    _solveProcessSetting = value;
                    SetQueueAndSolveManger(value);
                }
            }
        }

        /// <summary>
        /// Not persisted and privately accessed: it is rebuilt through the UpdateOption and
        /// SolveProcessSetting setters instead of being saved.
        /// </summary>
        [Spec(Default = null, Access = SpecAccess.Private, IsPersistent = false, Usage = SpecUsage.Private, IsDesignPointInvariant = true)]
        public string SolveManager
        {
            get { return _solveManager; }
            set { _solveManager = value; }
        }

        [Spec(Default = null, Access = SpecAccess.Private, IsPersistent = false, Usage = SpecUsage.Private, IsDesignPointInvariant = true)]
        public string Queue
        {
            get { return _queue; }
            set { _queue = value; }
        }

        /// <summary>
        /// The shared SolveHandlersLock is held so that the manager and queue are read from the
        /// shared handler list as one consistent pair.
        /// </summary>
        public void SetQueueAndSolveManger(string solveHandler)
        {
            lock (Addin.StaticHelper.SolveHandlersLock)
            {
                SolveManager = Addin.StaticHelper.SolveHandlers.GetSolveManager(solveHandler);
                Queue = Addin.StaticHelper.SolveHandlers.GetQueue(solveHandler);
            }
        }
        #endregion
        #region Lifecycle methods
        /// <summary>
        /// Unlike setting UpdateOption to the same value, this leaves SolveManager and Queue empty,
        /// because no handler lookup happens.
        /// </summary>
        public void Reset()
        {
            _updateOption = "Use application default";
            _solveProcessSetting = string.Empty;
            _solveManager = string.Empty;
            _queue = string.Empty;
        }
        #endregion
    }
}
