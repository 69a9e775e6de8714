/*
 * A hidden, read-only data entity that holds one geometry attach type value. The two constructors
 * let it be created with or without an owning container.
 */
namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;

	[DataEntity("SimulationModelGeometryAttachType", Exposure = ExposureLevel.Invisible, Usage = SpecUsage.ReadOnly)]
	public class GeometryAttachTypeDataObject : DataObject
	{
		[Spec(Exposure = ExposureLevel.Invisible, Usage = SpecUsage.ReadOnly)]
		public GeometryAttachType AttachType;

		public GeometryAttachTypeDataObject(string name) : base(name)
		{
		}

		public GeometryAttachTypeDataObject(string name, DataObjectContainer container) : base(name, container)
		{
		}
	}
}
