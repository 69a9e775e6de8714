/*
 * Answers whether meshing is in progress for a simulation-model container. Validation rejects any
 * container whose type string differs from the expected one. Execution resolves the container's
 * SimulationConnection entity to its connection object and writes that object's IsRunning result
 * to the output.
 */
namespace Melmedex.Meshing.Core.Commands
{
	using System;
	
	using Melmedex.Addins.Infrastructure.CommandUtilities;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Meshing.Core.DataModel;
	
	[Command]
	/// <summary>
	/// Determines if a meshing process is currently in progress
	/// </summary>
	[DataContainerMethodForJournaling( "Melmedex.Meshing.Core.Addin:SimulationModel", "IsRunning" )]
	public class IsMeshingRunning : CommandHelper
	{
		/// <summary>
		/// The system's container object
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Returns true if a meshing process is underway
		/// </summary>
		[Parameter( IsReturnValue = true )]
		public Output<bool> IsRunning;

		/// <inheritdoc />
		public override void ExecuteCommand( IFullContext context )
		{
			DataSourceHelper helper = new DataSourceHelper( context );
			// The connection entity is looked up by name on the container, and the add-in then
			// maps that reference to the live connection object whose state is queried.
			DataReference simulationConnectionRef = helper.GetEntity( Container, "SimulationConnection" );
			SimulationConnection simulationConnectionObject = Addin.GetSimulationConnectionObject( context, simulationConnectionRef );

			// Both branches store a value, so the output always receives the result of
			// IsRunning().
			if( simulationConnectionObject.IsRunning() )
			{
				IsRunning.SetIfNotNull( true );
				return;
			}
			IsRunning.SetIfNotNull( false );
		}

		/// <inheritdoc />
		public override void ValidateArguments( IFullContext context )
		{
			string actualType = context.Project.GetContainerType( Container );
			// Equals is an ordinal, case-sensitive comparison, so a type string that differs only
			// in case fails validation.
			if( !actualType.Equals( "Melmedex.Meshing.Core.Addin:SimulationModel" ) )
			{
				throw new InvalidOperationException( Melmedex.Core.Locale.Message.Format( "Invalid Parameter Argument: The container type does not match the expected type." ) );
			}
		}
	}
}
