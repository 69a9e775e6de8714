using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.Core.Core;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary>
	/// Defines the configuration for a scenario. This contains the Coupling Objects and their settings, as well as the Coupling Engine settings.
	/// </summary>
	[DataEntity("CouplingSetupProvider", Exposure = ExposureLevel.Invisible, Usage = SpecUsage.DesignPoint)]
	public sealed class CouplingSetupProvider : DataTransferProvider
	{
		/// <summary>
		/// The SCI file writer
		/// </summary>
		public SCIWriter SCIFileWriter { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public CouplingSetupProvider(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CouplingSetupProvider(string name, DataObjectContainer container)
			: base(name, container)
		{
			// Only the container constructor creates a writer. An instance built by name alone has
			// a null SCIFileWriter until one is assigned.
			this.SCIFileWriter = new SCIWriter(this.Container);
		}
	}
}
