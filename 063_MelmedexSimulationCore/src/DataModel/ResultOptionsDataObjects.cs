// Missing from the first commit: the Results cell's options objects that ExternalModelOutputProviderHelper creates
// (their type names are the names it looks them up by), written from their callers.
namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Addins.Infrastructure.Interfaces;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;

	/// <summary>
	/// Import options of a result used as an external model: copies, renumbering, source, length unit and rigid transform.
	/// </summary>
	[DataEntity("SimulationImportOptionsForResult", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationResults", Exposure = ExposureLevel.Visible)]
	public class SimulationImportOptionsForResult : DataObject, IResettable
	{
		[Spec(Default = 0, IsParameterizable = true, Min = 0, Label = "Number of Copies")]
		public int NumberOfCopies;

		[Spec(Default = true, IsParameterizable = false, Usage = SpecUsage.ReadOnly, Label = "Renumber Mesh Nodes and Elements Automatically")]
		public bool RenumberMeshElementsAutomatically;

		[Spec(Label = "Rigid Transform")]
		public RigidTransformOptionsForSimulation RigidTransform;

		[Spec(IsParameterizable = false, Usage = SpecUsage.ReadOnly, Label = "Source")]
		public DataReference Source;

		[Spec(Default = "m", IsParameterizable = false, Label = "Length Unit")]
		public string LengthUnit;

		/// <summary>The object's id (its name in the container).</summary>
		public string id { get { return Name; } }

		public SimulationImportOptionsForResult(string name, DataObjectContainer container) : base(name, container)
		{
			// The rigid transform starts at its specs' defaults (no offset, no rotation).
			RigidTransform = new RigidTransformOptionsForSimulation();
			RigidTransform.Reset();
		}

		public virtual void Reset()
		{
			this.SetProperty(nameof(NumberOfCopies), 0);
			this.SetProperty(nameof(RenumberMeshElementsAutomatically), true);
		}
	}

	/// <summary>The scale factor and time at which a static result is written as a .cdb mesh.</summary>
	[DataEntity("StaticOptionsForCdb", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationResults", Exposure = ExposureLevel.Visible)]
	public class StaticOptionsForCdb : DataObject
	{
		[Spec(Label = "Scale Factor", Default = 1.0, IsParameterizable = false)]
		public double ScaleFactor;

		[Spec(Label = "Time", Default = 0.0, Min = 0.0, IsParameterizable = false)]
		public double Time;

		public StaticOptionsForCdb(string name, DataObjectContainer container) : base(name, container)
		{
		}
	}

	/// <summary>The scale factor and mode with which a modal result is written as a .cdb mesh.</summary>
	[DataEntity("ModalOptionsForCdb", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationResults", Exposure = ExposureLevel.Visible)]
	public class ModalOptionsForCdb : DataObject
	{
		[Spec(Label = "Scale Factor", Default = 1.0, IsParameterizable = false)]
		public double ScaleFactor;

		[Spec(Label = "Mode", Default = 1, Min = 1, IsParameterizable = false)]
		public int Mode;

		public ModalOptionsForCdb(string name, DataObjectContainer container) : base(name, container)
		{
		}
	}

	/// <summary>The zipped STL of a result handed to other systems (see SimulationResultsStlZipEntityReader).</summary>
	[DataEntity("SimulationResultsStlZip", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationResults", Exposure = ExposureLevel.Internal)]
	public class SimulationResultsStlZip : DataObject
	{
		[Spec(Default = 0)]
		public int VersionNumber;

		[Spec]
		public DataReference TransferFile;

		public SimulationResultsStlZip(string name, DataObjectContainer container) : base(name, container)
		{
		}
	}
}
