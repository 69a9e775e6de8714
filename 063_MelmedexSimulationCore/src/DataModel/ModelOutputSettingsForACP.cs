/*
 * Holds the length unit used when mesh output is written for ACP, and exposes the unit system
 * derived from that unit. When LengthUnit changes, HandlePropertyChanges finds the generated mesh
 * in the same container and marks its ANSYSHDF5Model transfer data out of date. That way, output
 * made with the old unit is treated as stale. The base handler then runs as usual. A separate
 * handler, named in the attribute, decides which members apply.
 */
namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Addins.Infrastructure.Interfaces;
	using Melmedex.Addins.Infrastructure.StaticHelpers;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Units;
	using Melmedex.Simulation.Core.Commands;
	using Melmedex.Utilities.Collections;
	using System.Collections.Generic;

	[DataEntity("ModelOutputSettingsForACP", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", Exposure = ExposureLevel.Visible, MemberApplicabilityHandler = typeof(SimulationGeneratedMeshOutputSettingsApplicabilityHandler), JournalVariableName = "modelOutputSettingsForACP")]
	public class ModelOutputSettingsForACP : DataObject, IResettable
	{
		/// <summary>
		/// The default is an empty string, shown as CAD Length Units. Each other option is paired
		/// one to one with the label at the same position.
		/// </summary>
		[Spec(Label = "Length Unit", IsParameterizable = false, Group = "Mesh Output Options for ACP", Options = new string[] { "", "m", "cm", "ft", "in", "mm", "um" },
				OptionLabels = new string[] { "CAD Length Units", "m", "cm", "ft", "in", "mm", "um" }, Default = "")]
		public string LengthUnit;

		/// <summary>
		/// This is computed from LengthUnit on every read and is never persisted, so it always
		/// follows the chosen unit.
		/// </summary>
		[Spec(Label = "Unit System", IsPersistent = false, Exposure = ExposureLevel.Invisible, Access = SpecAccess.ScopedReadOnly, IsParameterizable = false, Group = "Mesh Output Options for ACP")]
		public string UnitSystem => Addin.GetUnitSystemForLengthUnit(this.LengthUnit);

		public ModelOutputSettingsForACP(string name, DataObjectContainer container) : base(name, container)
		{
		}

		/// <summary>
		/// Reset does nothing, so resetting leaves LengthUnit unchanged.
		/// </summary>
		public void Reset()
		{
		}

		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			if (propertyChanges.ContainsKey(nameof(this.LengthUnit)))
			{
				GeneratedMeshDataObject generatedMesh;
				// The read lock on this object's container is suspended only for the lookup. The
				// using block restores the lock before the mesh is examined.
				using (((IReadLockContainer)CurrentContext.AsWriteContext).SuspendContainerLock(this.Container.ContainerReference))
				{
					generatedMesh = DataTransferHelper.FindGeneratedMeshDataObject(CurrentContext.AsQueryContext, this.Container.ContainerReference);
				}

				// With no generated mesh, no map or no such entry, nothing is marked.
				if (generatedMesh != null && generatedMesh.transferDataMap != null)
				{
					TransferData transferData = null;
					generatedMesh.transferDataMap.TryGetValue("ANSYSHDF5Model", out transferData);
					if (transferData != null)
					{
						// Only this single entry is passed on, so the other entries in the mesh's
						// map keep their state.
						Dictionary<string, TransferData> transferDataMap = new Dictionary<string, TransferData> { { "ANSYSHDF5Model", transferData } };
						StateHelper.MarkTransferDataOutOfDate(transferDataMap);
					}
				}
			}

			// The base handler runs after any marking, and it runs for every change set, whatever
			// properties changed.
			base.HandlePropertyChanges(propertyChanges);
		}

		/// <summary>
		/// Looks up the project unit system and reads its name. It then asks for that system's unit
		/// for the given quantity type and returns it.
		/// </summary>
		private static string GetProjectUnit(string quantityType)
		{
			var unitSystemRef = Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext);
			var unitSystemName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, unitSystemRef, "UnitSystemName");
			var lengthUnit = Units.Queries.GetQuantityUnitForUnitSystemQuery.InvokeAndWait(CurrentContext.AsQueryContext, unitSystemName, quantityType);

			return lengthUnit;
		}
	}
}
