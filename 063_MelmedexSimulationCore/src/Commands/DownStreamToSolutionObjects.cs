using System;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Internal class to hold the downstream container, connection and the solution output
    /// </summary>
    internal class DownStreamToSolutionObjects
    {
        /// <summary>
        /// The connection validity key.
        /// </summary>
        public Guid ConnectionKey
        {
            // Identifies which connection these objects belong to.
            get;
            set;
        }

        /// <summary>
        /// The downstream container reference
        /// </summary>
        public DataContainerReference DownstreamContainer
        {
            get;
            set;
        }

        /// <summary>
        /// The solution output
        /// </summary>
        public SimulationSolutionOutput SimulationSolutionOutput
        {
            // Both the general and the rigid-body outputs exist side by side; the shown code does
            // not require either one to be set.
            get;
            set;
        }

        /// <summary>
        /// The rbd solution output
        /// </summary>
        public RBDSimulationSolutionOutput RBDSimulationSolutionOutput
        {
            get;
            set;
        }

        /// <summary>
        /// The static options
        /// </summary>
        public StaticUpdateOptionsForCdbTransfer StaticOptionsForCdb
        {
            // The static, modal and rigid-body transfer options are separate properties; none is
            // filled in by this class itself.
            get;
            set;
        }

        /// <summary>
        /// The modal options
        /// </summary>
        public ModalUpdateOptionsForCdbTransfer ModalOptionsForCdb
        {
            get;
            set;
        }

        /// <summary>
        /// The rbd options
        /// </summary>
        public RBDUpdateOptionsForMechdbTransfer RBDOptionsForMechdb
        {
            get;
            set;
        }
    }
}
