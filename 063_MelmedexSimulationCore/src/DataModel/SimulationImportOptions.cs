namespace Melmedex.Simulation.Core.DataModel
{
	using Melmedex.Addins.Infrastructure.Interfaces;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.DataObjects;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Units;
	using Melmedex.ParameterManager.Commands;
	using Melmedex.ParameterManager.Queries;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Import options for a simulation model: copies, renumbering, source and a rigid transform,
	/// with reset and parameter cleanup.
	/// </summary>
	[DataEntity("SimulationImportOptions", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", MemberApplicabilityHandler = typeof(SimulationImportOptionsEntityApplicabilityHandler), Exposure = ExposureLevel.Visible)]
	public class SimulationImportOptions : DataObject, IResettable
	{
		[Spec(IsParameterizable = false, Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Invisible, Label = "User Specified Tag")]
		public string UserSpecifiedTag;

		/// <summary>
		/// Min 0; 0 is both the default and the value Reset restores.
		/// </summary>
		[Spec(Default = 0, IsParameterizable = true, Min = 0, Label = "Number of Copies")]
		public int NumberOfCopies;

		[Spec(Default = true, IsParameterizable = false, Usage = SpecUsage.ReadOnly, Label = "Renumber Mesh Nodes and Elements Automatically")]
		public bool RenumberMeshElementsAutomatically;

		[Spec(Label = "Rigid Transform")]
		public RigidTransformOptionsForSimulation RigidTransform;

		[Spec(IsParameterizable = false, Usage = SpecUsage.ReadOnly, Label = "Source")]
		public DataReference Source;

		/// <summary>
		/// -1 is the default and the value both Reset methods restore.
		/// </summary>
		[Spec(IsParameterizable = false, Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Invisible, Default = -1)]
		public int LastAssemblyVersion;

		public SimulationImportOptions(string name, DataObjectContainer container) : base(name, container)
		{
		}

		/// <summary>
		/// Restores the spec defaults. Transform members are set through dotted paths such as
		/// "RigidTransform.OriginX", in m and radian. With no RigidTransform, only the top-level
		/// members change.
		/// </summary>
		public virtual void Reset()
		{
			this.SetProperty(nameof(NumberOfCopies), 0);
			this.SetProperty(nameof(LastAssemblyVersion), -1);
			this.SetProperty(nameof(RenumberMeshElementsAutomatically), true);

			if (this.RigidTransform != null)
			{
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.TransformOriginal), false);
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.OriginX), new Quantity(0, "m"));
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.OriginY), new Quantity(0, "m"));
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.OriginZ), new Quantity(0, "m"));
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaXY), new Quantity(0, "radian"));
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaYZ), new Quantity(0, "radian"));
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaZX), new Quantity(0, "radian"));
			}
		}

		/// <summary>
		/// Like Reset(), but skips each origin or angle member whose dotted path is in
		/// memberListToExclude. TransformOriginal and the top-level members are always reset. The
		/// list must be non-null whenever RigidTransform is set.
		/// </summary>
		public void Reset(List<string> memberListToExclude)
		{
			this.SetProperty(nameof(NumberOfCopies), 0);
			this.SetProperty(nameof(LastAssemblyVersion), -1);
			this.SetProperty(nameof(RenumberMeshElementsAutomatically), true);

			if (this.RigidTransform != null)
			{
				this.SetProperty(nameof(RigidTransform) + "." + nameof(RigidTransform.TransformOriginal), false);

				string originX = nameof(RigidTransform) + "." + nameof(RigidTransform.OriginX);
				if (!memberListToExclude.Contains(originX))
				{
					this.SetProperty(originX, new Quantity(0, "m"));
				}

				string originY = nameof(RigidTransform) + "." + nameof(RigidTransform.OriginY);
				if (!memberListToExclude.Contains(originY))
				{
					this.SetProperty(originY, new Quantity(0, "m"));
				}

				string originZ = nameof(RigidTransform) + "." + nameof(RigidTransform.OriginZ);
				if (!memberListToExclude.Contains(originZ))
				{
					this.SetProperty(originZ, new Quantity(0, "m"));
				}

				string thetaXY = nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaXY);
				if (!memberListToExclude.Contains(thetaXY))
				{
					this.SetProperty(thetaXY, new Quantity(0, "radian"));
				}

				string thetaYZ = nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaYZ);
				if (!memberListToExclude.Contains(thetaYZ))
				{
					this.SetProperty(thetaYZ, new Quantity(0, "radian"));
				}

				string thetaZX = nameof(RigidTransform) + "." + nameof(RigidTransform.ThetaZX);
				if (!memberListToExclude.Contains(thetaZX))
				{
					this.SetProperty(thetaZX, new Quantity(0, "radian"));
				}
			}
		}

		/// <summary>
		/// For each public field of RigidTransform that is parameterized, the first parameter is
		/// disassociated from the member and then deleted. RigidTransform must be non-null, or
		/// GetType throws NullReferenceException.
		/// </summary>
		public void DeleteParameters(IFullContext context)
		{
			foreach (FieldInfo field in this.RigidTransform.GetType().GetFields())
			{
				string memberName = nameof(RigidTransform) + "." + field.Name;

				var isParameterized = IsEntityPropertyParameterizedQuery.InvokeAndWait(context, this.GetDataReference(), memberName);
				if (isParameterized)
				{
					var parameterSet = GetParametersForEntityPropertyQuery.InvokeAndWait(context, this.GetDataReference(), memberName);
					// An empty or null set leaves the member unchanged; only parameterSet[0] is
					// handled.
					if (parameterSet != null && parameterSet.Any())
					{
						DisassociateParameterCommand.InvokeAndWait(context, parameterSet[0], this.GetDataReference(), memberName);
						DeleteParameterCommand.InvokeAndWait(context, parameterSet[0]);
					}
				}
			}
		}
	}
}
