/*
 * Supplies the option lists and visibility rules for the drop-down properties of Eulerian and ALE
 * settings. Each SelectPropertyControllerBase subclass overrides getOptions to return a fixed list
 * of LSDynaSolverExtension ids in display order, and builds a new list on every call. Two of them
 * add isvisible, which shows the property only when a related property holds given ids.
 * EulerianPointsController instead gives its base class two ids joined by "|" through
 * getisvisibleon.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using System.Collections.Generic;

namespace LSDynaSolverExtension
{
	public class EulerDomainChoiceController : SelectPropertyControllerBase
	{
		public EulerDomainChoiceController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		/// <summary>
		/// Offers the multi-material domain as the only choice.
		/// </summary>
		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_MultiMaterial
			};
			return options;
		}
	}

	public class EulerianReferenceTypeChoiceController : SelectPropertyControllerBase
	{
		public EulerianReferenceTypeChoiceController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		/// <summary>
		/// Six reference system types; the last, switching in time between types, is the one entry
		/// that EulerianReferenceTypeChoiceController2 leaves out.
		/// </summary>
		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_Eulerian,
				LSDynaSolverExtension.ID_Lagrangian,
				LSDynaSolverExtension.ID_Normal_ALE_mesh_smoothing,
				LSDynaSolverExtension.ID_Motion_following_Mass_weighted_average_velocity_in_Mesh,
				LSDynaSolverExtension.ID_Motion_defined_by_three_user_defined_nodes,
				LSDynaSolverExtension.ID_Switching_in_time_between_different_reference_system_types
			};
			return options;
		}

		/// <summary>
		/// Visible only when the parent property group's value is the multi-material id or the
		/// single-material-and-void id; any other value, including an empty one, hides it.
		/// </summary>
		public bool isvisible(IUserObject entity, ISimProperty property)
		{
			if (property.ParentPropertyGroup.ValueString == LSDynaSolverExtension.ID_MultiMaterial ||
				property.ParentPropertyGroup.ValueString == LSDynaSolverExtension.ID_SingleMaterialAndVoid)
			{
				return true;
			}
			return false;
		}
	}

	public class EulerianReferenceTypeChoiceController2 : SelectPropertyControllerBase
	{
		public EulerianReferenceTypeChoiceController2(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		/// <summary>
		/// Same list as EulerianReferenceTypeChoiceController but without the time-switching type,
		/// so five entries.
		/// </summary>
		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_Eulerian,
				LSDynaSolverExtension.ID_Lagrangian,
				LSDynaSolverExtension.ID_Normal_ALE_mesh_smoothing,
				LSDynaSolverExtension.ID_Motion_following_Mass_weighted_average_velocity_in_Mesh,
				LSDynaSolverExtension.ID_Motion_defined_by_three_user_defined_nodes
			};
			return options;
		}
	}

	public class EulerianFluidStructureMehodController : SelectPropertyControllerBase
	{
		public EulerianFluidStructureMehodController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		/// <summary>
		/// The last entry, penalty coupling, is the value that
		/// EulerianFluidStructureOptionController.isvisible looks for.
		/// </summary>
		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_Constrained_Acceleration,
				LSDynaSolverExtension.ID_Constrained_Acceleration_and_Velocity,
				LSDynaSolverExtension.ID_Constrained_Acceleration_and_Velocity_in_Normal_Direction_only,
				LSDynaSolverExtension.ID_Penalty_Coupling_allowing_erosion_in_the_Lagrangian_entities
			};
			return options;
		}
	}

	public class EulerianPointsController : VisibleOnPropertyControllerBase
	{
		public EulerianPointsController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		public override string getisvisibleon()
		{
			// For example, ids "X" and "Y" give "X|Y": the node-defined motion type and the
			// time-switching type.
			return LSDynaSolverExtension.ID_Motion_defined_by_three_user_defined_nodes + "|" + LSDynaSolverExtension.ID_Switching_in_time_between_different_reference_system_types;
		}
	}

	public class EulerianFluidStructureDirectionController : SelectPropertyControllerBase
	{
		public EulerianFluidStructureDirectionController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		/// <summary>
		/// Three coupling directions: normal with compression and tension, normal with compression
		/// only, and all directions.
		/// </summary>
		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_Normal_direction__compression_and_tension,
				LSDynaSolverExtension.ID_Normal_direction__compression_only,
				LSDynaSolverExtension.ID_All_Directions
			};
			return options;
		}
	}

	public class EulerianFluidStructureOptionController : SelectPropertyControllerBase
	{
		public EulerianFluidStructureOptionController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty property) : base(api, entity, property) { }

		public override IEnumerable<string> getOptions()
		{
			List<string> options = new List<string> {
				LSDynaSolverExtension.ID_Coupling_with_all_Eulerian_Materials,
				LSDynaSolverExtension.ID_Coupling_with_Single_Eulerian_Material
			};
			return options;
		}

		/// <summary>
		/// Reads the sibling property "Fluid Structure coupling method" from the same group; this
		/// property is shown only when that sibling holds the penalty coupling id.
		/// </summary>
		public bool isvisible(IUserObject entity, ISimProperty property)
		{
			if (property.ParentPropertyGroup.Properties.GetByName("Fluid Structure coupling method").ValueString == LSDynaSolverExtension.ID_Penalty_Coupling_allowing_erosion_in_the_Lagrangian_entities)
			{
				return true;
			}
			return false;
		}
	}
}
