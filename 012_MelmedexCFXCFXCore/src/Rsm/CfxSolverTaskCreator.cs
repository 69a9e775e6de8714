using System;
using System.Collections.Generic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.CFXCore.Utils;
using Melmedex.Utilities;
using Melmedex.CFX.CFXCore.Rsm;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.CFX.CFXCore.Rsm
{
    internal class CfxSolverTaskCreator : SolverTaskCreator
    {
		private readonly CFXRunStartAssistant runStartAssistant;
		private readonly CFXSolutionSource solutionSource;

		internal CfxSolverTaskCreator(CFXSolutionSource solutionSource, CFXRunStartAssistant runStartAssistant)
		{
			if (runStartAssistant == null)
			{
				throw new ArgumentNullException("runStartAssistant");
			}
			if (solutionSource == null)
			{
				throw new ArgumentNullException("solutionSource");
			}
			this.runStartAssistant = runStartAssistant;
			this.solutionSource = solutionSource;
		}

	    public override string SolverTag
	    {
            // This is the fixed tag "Cfx" that identifies this solver to the base task creator.
            get { return "Cfx"; }
	    }

	    /// <summary>
		/// This needs to be formatted like the RSM plugins that are loaded by RSM which are of the form:
		/// solvername/cfx.bin
		/// </summary>
		public override IEnumerable<string> SecPluginNames
		{
			get
			{
				// Two plugin names are given, "cfx" and "ccl", while only "cfx" is used for
				// bootstrapping.
				return ListOperations.Create("cfx", "ccl");
			}
		}

		/// <summary>
		/// Gets the BootstrapPluginNames
		/// </summary>
		public override IEnumerable<string> SecBootstrapPluginNames
		{
			get
			{
				return ListOperations.Create("cfx");
			}
		}

		/// <summary>
		/// Gets whether the application is bootstrapped
		/// </summary>
		public override bool BootstrapApplication
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the BootstrapArguments
		/// </summary>
		public override bool BootstrapArguments
		{
			get
			{
				return false;
			}
		}

		/// <summary>
        /// Gets the default <see cref="SandboxMode"/> for this solver
		/// </summary>
        protected override SandboxMode DefaultSandboxMode
		{
			get
			{
                // By default the sandbox is used on driver runs; other modes come from the base
                // class.
                return SandboxMode.OnDriverRun;
			}
		}

		/// <summary>
		/// Gets whether this solver requires persisted task data
		/// </summary>
		protected override bool RequiresPersistedTaskData
		{
			get
			{
				// Because this is true, CreatePersistedTaskData is expected to be called, and
				// CreateStartTag casts its result.
				return true;
			}
		}

		/// <summary>
		/// Creates the sandbox information for the given sandbox mode
		/// </summary>
		/// <param name="sandboxMode"></param>
		/// <returns></returns>
		protected override SolverTaskSandboxInformation CreateSandboxInformation(SandboxMode sandboxMode)
		{
			return new SolverTaskSandboxInformation(sandboxMode, true, true);
		}

		protected override SolverTask CreateSolverTaskForBackground()
		{
			// The background, foreground and RSM tasks all receive solutionSource in both source
			// positions, with the same final flag.
			return new SolverBackgroundTask("SolverBackgroundTask", solutionSource, solutionSource, true);
		}	

		protected override SolverTask CreateSolverTaskForForeground()
		{
			return new SolverMultimodeForegroundTask("SolverForegroundTask", solutionSource, solutionSource, true);
		}

		protected override SolverTask CreateSolverTaskForRsm()
		{
			return new SolverRsmTask("SolverRsmTask", solutionSource, solutionSource, true);
		}

		/// <summary>
		/// Create the persisted task data
		/// </summary>
		/// <returns></returns>
		protected override PersistedTaskData CreatePersistedTaskData(SolverTask solverTask)
		{
			return new CFXPersistedRunData(solverTask, runStartAssistant);
		}

		protected override SolverTaskStartTag CreateStartTag(PersistedTaskData persistedTaskData, UpdateOptions updateOptions)
		{
			// The cast assumes persistedTaskData came from CreatePersistedTaskData above, and it
			// throws InvalidCastException for any other type.
			return new CFXSolverTaskStartTag(runStartAssistant, (CFXPersistedRunData)persistedTaskData, updateOptions);
		}
	}
}
