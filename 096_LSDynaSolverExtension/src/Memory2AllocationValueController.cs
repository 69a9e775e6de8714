/*
 * Decides the visibility of a memory value property. isvisible returns true only when the parent
 * property group is itself visible and its sibling Per Process Memory Allocation holds the manual
 * identifier. A hidden group or any other choice hides it.
 */
using System;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Core;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Automation.Mechanical;

namespace LSDynaSolverExtension
{
	public class Memory2AllocationValueController 
	{
		private readonly IMechanicalExtAPI _api;
		private readonly IUserSolver _solver;
		private readonly ISimProperty _property;

		public Memory2AllocationValueController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property) 
		{
			_api = api;
			_solver = solver;
			_property = property;
		}

		public bool isvisible(IUserObject entity, ISimProperty prop)
		{
			if (prop.ParentPropertyGroup.Visible && prop.ParentPropertyGroup.Properties.GetByName("Per Process Memory Allocation").ValueString == LSDynaSolverExtension.ID_Manual)
			{
				return true;
			}
			return false;
		}
	}
}
