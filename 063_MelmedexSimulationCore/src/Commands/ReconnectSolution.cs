using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ParameterManager.Queries;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Core;


using Addin = Melmedex.Simulation.Core.Addin;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Reconnect an already solved solution, if connected solution server supports it
	/// </summary>
	[Command("ReconnectSolution", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
	public class ReconnectSolution : CommandHelper
	{
		/// <summary>
		/// Solution entity
		/// </summary>
		[Parameter]
		public DataReference Entity;

		/// <summary>
		/// Is it reconnect call for coupling solution
		/// </summary>
		public bool WithCoupling;
		
		/// <summary>
		/// Identifier of coupling service
		/// </summary>
		public string CouplingServiceIdentifier = string.Empty;

		/// <summary>
		/// Coupling service host
		/// </summary>
		public string CouplingServiceHost = string.Empty;
		
		/// <summary>
		/// Port of coupling service
		/// </summary>
		public int CouplingServicePort = 0;

		/// <summary>
		/// Coupling licensing host
		/// </summary>
		public string CouplingLicensingHost = string.Empty;

		/// <summary>
		/// Coupling licensing ID
		/// </summary>
		public string CouplingLicensingId = string.Empty;

		/// <summary>
		/// Coupling licensing port
		/// </summary>
		public int CouplingLicensingPort = 0;

		#region ICommand Methods

		#region Public Methods

		/// <summary>
		/// Callback for command interpreter. Call into actual code.
		/// </summary>
		/// <param name="context">The context</param>
		public override void ExecuteCommand(IFullContext context)
		{
			DataContainerReference simulationModelContainer;
			DataReference simulationModelEntity;
			SimulationConnection simulationConnection;
			string jobId = "";
			// This try has a finally but no catch. If any lookup below throws, the tracking record
			// is still deleted and the exception then propagates. So the finishing step below only
			// runs when every lookup succeeded.
			try
			{
				// Need to do this to make sure we are able to convert from unit system to unit system
				GetActiveDesignPointQuery.InvokeAndWait(context);

				simulationModelContainer = Entity.Container;
				DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
				simulationModelEntity = dataSourceHelper.GetEntity(simulationModelContainer, "MechanicalModel");
				DataReference simulationConnectionEntity = dataSourceHelper.GetEntity(simulationModelEntity.Container, "SimulationConnection");
				simulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionEntity);
				jobId = DataModelHelper.GetProperty<string>(context, this.Entity, "JobId");
			}
			finally
			{
				// The tracking record is removed whether or not the lookups succeeded. The
				// reconnect consumes it either way.
				if (this.Entity != null)
				{
					DataObjectContainer magicalContainer = (DataObjectContainer)context.Project.GetContainerObject(this.Entity.Container, SimulationStringConstants.szMagicKey);

					SolutionRSMTask task = context.Project.TryBind<SolutionRSMTask>(this.Entity);
					// The deletion is done under the container's write lock. The lookups just
					// above it are not locked.
					using (context.ContainerWriteLock(this.Entity.Container))
						magicalContainer.DeleteDataObject(task);
				}
			}

			// The static FinishSolutionLock makes solution finishing run one at a time for every
			// caller that takes this lock.
			lock (Addin.StaticHelper.FinishSolutionLock)
			{
				try
				{
					// An empty collection is passed. Coupling values are forwarded as set on this
					// command; their defaults are empty strings and port 0.
					UpdateSolution.FinishSolutionAndCleanUpSec(
						context, simulationModelContainer, simulationModelEntity.Container, simulationConnection,
						jobId, new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>()),
						WithCoupling, false,
						this.CouplingServiceIdentifier, this.CouplingServiceHost, this.CouplingServicePort,
						this.CouplingLicensingId, this.CouplingLicensingHost, this.CouplingLicensingPort);
				}
				catch (AddinUserException e)
				{
					// Both handlers log, save and close the editor, then use a bare throw. That
					// keeps the original exception and stack trace for the caller.
					Console.WriteLine(e.ToString());
					this.SaveDSDBAndCloseEditorIfPossible(context);
					throw;
				}
				catch (Exception e)
				{
					Console.WriteLine(e.ToString());
					this.SaveDSDBAndCloseEditorIfPossible(context);
					throw;
				}
			}
		}
		
		private void SaveDSDBAndCloseEditorIfPossible(IFullContext context)
		{
			DataContainerReference simulationModelContainer = this.Entity.Container;
			// Saving and closing only happens when the editor is in terminable batch mode.
			// Otherwise a failure leaves the editor open.
			if (Addin.IsMechanicalEditorInTerminableBatchMode(context, simulationModelContainer))
			{
				DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
				// With raiseExceptionIfNotFound set to false, a missing source container does not
				// throw here. Any null result is passed on as is.
				DataContainerReference dsContainer = dataSourceHelper.GetSourceContainer(
					simulationModelContainer, "Melmedex.Simulation.Core.Addin:SimulationModel");

				ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, dsContainer);
			}
		}


		/// <summary>
		/// Callback for command interpreter. Validates input arguments.
		/// </summary>
		/// <param name="context">The context</param>
		public override void ValidateArguments(IFullContext context)
		{			
		}


		#endregion // Public Methods
		#endregion // ICommand Methods
	}
}
