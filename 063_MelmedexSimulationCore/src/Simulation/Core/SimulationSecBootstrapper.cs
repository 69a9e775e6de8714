using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

using PS = Melmedex.ProjectSchematic.Data;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Simulation Simulation Execution Context bootstrapper.
    /// </summary>
    internal class SimulationSecBootstrapper : StandaloneSecBootstrapper
    {
        /// <summary>
        /// Both trailing flags are passed as true to the standalone base, and the magic key
        /// identifies this add-in to the execution context.
        /// </summary>
        internal SimulationSecBootstrapper(
           Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference,
           string workingDirectory)
           : base(containerReference, Melmedex.Simulation.Core.DataModel.StringConstants.SimulationStringConstants.szMagicKey, workingDirectory, true, true)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance should bootstrap the application
        /// name ("MAPDL" for example).
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance should bootstrap the application name ("MAPDL"
        /// for example); otherwise, <c>false</c>.
        /// </value>
        public override bool BootstrapApplication
        {
            // True makes the base resolve the solver application name itself.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should bootstrap the arguments.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance should bootstrap the arguments; otherwise, <c>false</c>.
        /// </value>
        public override bool BootstrapArguments
        {
            // False leaves the solver arguments to be supplied elsewhere instead of by the
            // bootstrap step.
            get { return false; }
        }

        /// <summary>
        /// Gets the solver tag.
        /// </summary>
        /// <value>
        /// The solver tag.
        /// </value>
        public override string SolverTag
        {
            // The tag is a fixed constant and does not depend on the container or working
            // directory.
            get { return "Melmedex"; }
        }

        /// <summary>
        /// Gets the sec bootstrap plugin names.
        /// </summary>
        /// <value>
        /// The sec bootstrap plugin names.
        /// </value>
        public override IEnumerable<string> SecBootstrapPluginNames
        {
            // Yields the single lowercase plugin name, which must match the name the execution
            // context registers.
            get
            {
                yield return "melmedex";
            }
        }

        /// <summary>
        /// Gets the sec plugin names.
        /// </summary>
        /// <value>
        /// The sec plugin names.
        /// </value>
        public override IEnumerable<string> SecPluginNames
        {
            // Uses the same plugin name as the bootstrap list, so both stages load one plugin.
            get
            {
                yield return "melmedex";
            }
        }

        protected override IComponentSettingsForRsmDpUpdateProvider CreateComponentSettingsForRsmDpUpdateProvider(PS.ComponentSettingsForRsmDpUpdateEntity componentSettingsForRsmDpUpdateEntity)
        {
            // The "as" cast yields null when the entity is not the extended type, so the provider
            // then receives null rather than an exception being thrown here.
            return new ExtendedComponentSettingsForRsmDpUpdateProvider(componentSettingsForRsmDpUpdateEntity as ExtendedComponentSettingsForRsmDpUpdateEntity);
        }
    }
}
