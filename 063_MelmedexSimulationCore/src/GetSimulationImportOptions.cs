using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Core.DataSpecs;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// Query to return the data reference to the simulation import options
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetSimulationImportOptions")]
	[Query(Exposure = ExposureLevel.Advanced, Namespace = "Mechanical")]
	public class GetSimulationImportOptions
	{
		#region Parameters
		/// <summary>
		/// Data Container for a Model component.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// The entity of interest.
		/// </summary>
		[Parameter]
		public string Name;

		/// <summary>
		/// The Data Entity containing settings for this component.
		/// </summary>
		[Parameter(IsReturnValue = true)]
		public Output<DataReference> DataEntity;
		#endregion

		public void Execute(IQueryContext context)
		{
			// The read lock spans both the lookup and the Set, so the reference is taken while no
			// writer can change the container.
			using (context.ContainerReadLock(Container))
			{
				// get the data reference
				var simulationImportOptionsCollection = context.Project.GetDataReferencesByType( Container, "SimulationImportOptions" );
				// Matching on Name is exact and case-sensitive; if several entities of this type
				// share the name, only the first one the collection yields is returned.
				DataReference simulationImportOptionsDataRef = simulationImportOptionsCollection.FirstOrDefault( dataReference => dataReference.Name == Name );

				// Fail rather than return an empty reference, so callers never receive a null
				// DataEntity.
				if ( simulationImportOptionsDataRef == null )
				{
					throw new ArgumentException( Locale.Message.Format( "{0} does does not contain the required entity type {1}.", Container.Name, "SimulationImportOptions" ) );
				}

				// Set only runs after a match is found.
				DataEntity.Set( simulationImportOptionsDataRef );
			}
		}
	}
}
