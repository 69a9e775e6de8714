/*
 * Import options for the ACP path, placed in a simulation model, that add a transfer type choice
 * to the settings inherited from SimulationImportOptions.
 */
namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Addins.Infrastructure.Interfaces;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Simulation.Core.DataModel;
	using System;

	[DataEntity("ACPImportOptions", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", Exposure = ExposureLevel.Visible)]
	public class ACPImportOptions : SimulationImportOptions
	{
		/// <summary>
		/// This is a fixed setting that no project parameter can drive, and the UI shows it under
		/// the labels Shell and Solid.
		/// </summary>
		[Spec(IsParameterizable = false, Label = "Transfer Type", OptionLabels = new string[] { "Shell", "Solid" })]
		public TransferType TransferType;

		public ACPImportOptions(string name, DataObjectContainer container) : base(name, container)
		{
		}
	}
}
