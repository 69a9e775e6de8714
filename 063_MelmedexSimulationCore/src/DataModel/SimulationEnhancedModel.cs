/*
 * A hidden data transfer provider entity for the enhanced mechanical model. Both persistence
 * overrides only forward to DataTransferProvider, so saving adds no extra data pairs and loading
 * reads none beyond what the base class handles.
 */
namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Addins.Infrastructure.DataTransfer;
	using Melmedex.Utilities.Collections;
	using System.Collections.Generic;

	[DataEntity("EnhancedMechanicalModel", Exposure = ExposureLevel.Invisible)]
	public class SimulationEnhancedModel : DataTransferProvider
	{
		public SimulationEnhancedModel(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
		{
		}

		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.AugmentPersistedData(dataPairs, context);
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);
		}
	}
}
