/*
 * Reports whether meshing uses a particular solver setting for a simulation-model container,
 * trying the cheapest source first. An imported mesh answers false at once, and a cached solver
 * setting is used when one exists. Otherwise the mechanical model's simulation is started so the
 * setting can be read from the live connection. Validation requires the same container type as the
 * running-state command.
 */
namespace Melmedex.Meshing.Core.Commands
{
	using System;
	
	using Melmedex.Addins.Infrastructure.CommandUtilities;
	using Melmedex.Addins.Infrastructure.Exceptions;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Meshing.Core.DataModel;
	
	[Command]
	/// <summary>
	/// Determine if the Meshing application is using CFD physics and Polyflow Solver settings
	/// </summary>
	[DataContainerMethodForJournaling( "Melmedex.Meshing.Core.Addin:SimulationModel", "IsPolyflowSolver" )]
	public class IsPolyflowSolver : CommandHelper
	{
		/// <summary>
		/// The system's container object
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Returns true if the Meshing application is using CFD physics and Polyflow Solver settings
		/// </summary>
		[Parameter( IsReturnValue = true )]
		public Output<bool> IsPloyflowSolverUsedInMeshing;

		/// <inheritdoc />
		public override void ExecuteCommand( IFullContext context )
		{
			// Imported meshes short-circuit to false before any connection lookup, so no
			// simulation is started for them.
			if( Addin.IsItAnImportedMesh( Container, context ) )
			{
				IsPloyflowSolverUsedInMeshing.SetIfNotNull( false );
				return;
			}

			DataSourceHelper helper = new DataSourceHelper( context );
			DataReference simulationConnectionRef = helper.GetEntity( Container, "SimulationConnection" );
			SimulationConnection simulationConnectionObject = Addin.GetSimulationConnectionObject( context, simulationConnectionRef );

			int MeshingSolver = 0;
			// Reading the cache avoids launching the external process. The output is true only
			// when the stored setting equals 4, so a cached 4 yields true and any other value
			// yields false.
			if( simulationConnectionObject.MeshingSolverSettingCacheExists() )
			{
				MeshingSolver = simulationConnectionObject.MeshingSolverSetting();

				IsPloyflowSolverUsedInMeshing.SetIfNotNull( MeshingSolver == 4 );
				return;
			}

			DataReference mechanicalModelContainer = helper.GetEntity( Container, "MechanicalModel" );
			// Without a MechanicalModel entity there is nothing to start, so the answer defaults
			// to false rather than an error.
			if( mechanicalModelContainer == null )
			{
				IsPloyflowSolverUsedInMeshing.SetIfNotNull( false );
				return;
			}

			// Starts and initializes the simulation for the mechanical model's container. This
			// must run before the setting is read, because the connection object fetched earlier
			// is reused and is checked for a meshing API afterwards.
			ExternalProcessHandlers.StartAndInitializeSimulation( context, mechanicalModelContainer.Container, true, true );

			// Check again validity of objects
			if( simulationConnectionObject.MeshingApplicationApi == null )
			{
				// Reached when startup left no meshing API on the connection, and reported as a
				// user-facing exception rather than as a false result.
				throw new AddinUserException( Melmedex.Core.Locale.Message.Format( "No connection to Meshing established!" ) );
			}

			// Applies the same comparison against 4 as the cached path, now reading from the live
			// connection.
			MeshingSolver = simulationConnectionObject.MeshingSolverSetting();

			IsPloyflowSolverUsedInMeshing.SetIfNotNull( MeshingSolver == 4 );

		}

		/// <inheritdoc />
		public override void ValidateArguments( IFullContext context )
		{
			string actualType = context.Project.GetContainerType( Container );
			if( !actualType.Equals( "Melmedex.Meshing.Core.Addin:SimulationModel" ) )
			{
				throw new InvalidOperationException( Melmedex.Core.Locale.Message.Format( "Invalid Parameter Argument: The container type does not match the expected type." ) );
			}
		}

	}
}
