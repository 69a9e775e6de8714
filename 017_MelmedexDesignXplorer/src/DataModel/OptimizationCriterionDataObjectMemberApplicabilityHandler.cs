/*
 * Decides which members of an optimization criterion are shown by building a list of member names
 * from its bound parameter and its optimization method. Parameter facts are read under the add-in
 * lock. The method comes from reading the "Method" property of the metamodel behind the
 * criterion's container under a read lock, and is then bound to the method feature. Inputs that
 * are not discrete or level-based get objective members, other inputs get constraint members, and
 * outputs get both.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.API.Optimization;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Utilities;
using Melmedex.Core.Units;

namespace Melmedex.DesignXplorer.DataModel
{
    public static class OptimizationCriterionDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
			List<string> memberNameList = new List<string>();
			memberNameList.Add("Parameter");
			memberNameList.Add("DisplayText");

			//get parameter associated with data object
			IParameterItf parameter = data["Parameter"] as IParameterItf;
			bool isInput;
			bool isBasicParameter = false;
			bool isProperContinuous = false;
			enumAllowedContinuousValues allowedValues;
			DataReference objectiveCriterionRef, current, runtimeObjective;
			IOptimizationMethodFeature method;
			enumGoalType objectiveType;
			enumConstraintType constraintType;
			
			lock (Addin.Locker)
			{
				// Parameter queries run under the shared add-in lock, and their answers are copied
				// into locals so the rest of the method runs outside it.
				isInput = UnmanagedParameterHelper.IsInput(parameter);
				if (isInput)
				{
					isBasicParameter = !UnmanagedParameterHelper.IsDiscreteOrContinuousUsingLevels(parameter);
					isProperContinuous = UnmanagedParameterHelper.IsContinuous(parameter);
				}
			}

			if (isInput)
			{
				//add AllowedValues
				if (isProperContinuous && Features.Current.GetFeatureState("DesignXplorer.SnapToGrid").IsEnabled)
				{
					// AllowedValues appears only for a continuous input when the snap-to-grid
					// feature is enabled, and GridInterval only when snap to grid is the chosen
					// value.
					memberNameList.Add("AllowedValues");
					//if snap to grid choose, add GridInterval
					allowedValues = (enumAllowedContinuousValues)data["AllowedValues"];
					if (allowedValues == enumAllowedContinuousValues.SnapToGrid) memberNameList.Add("GridInterval");
				}
			}

			// add starting point
			objectiveCriterionRef = (DataReference)obj;
			current = Addin.GetMetaModelFromContainer(context, objectiveCriterionRef.Container);
			using (context.ContainerReadLock(current.Container))
				runtimeObjective = (DataReference)context.Project.GetProperty(current, "Method");
			
			method = context.Project.TryBind<IOptimizationMethodFeature>(runtimeObjective);
            // StartingValue is offered only for inputs, and only when the bound method supports a
            // starting point.
            if (isInput && method.HasStartingPoint())
            {
                memberNameList.Add("StartingValue");
            }

			//add sections related to objective is input is basic
			objectiveType = enumGoalType.Undefined;
			if (!isInput || isBasicParameter)
			{
				memberNameList.Add("ObjectiveType");

				objectiveType = (enumGoalType)data["ObjectiveType"];
				if (objectiveType == enumGoalType.TargetValue) memberNameList.Add("ObjectiveTargetValue");
			}
			
			// add sectiosn related to constraint is input is discrete
			constraintType = enumConstraintType.Undefined;
			if (!isInput || !isBasicParameter)
			{
				memberNameList.Add("ConstraintType");

				constraintType = (enumConstraintType)data["ConstraintType"];
				// GreaterThan, SmallerThan, BetweenOrBelow and Between each add
				// ConstraintFirstValue. Between alone also adds ConstraintSecondValue, so it
				// yields both bounds.
				switch (constraintType)
				{
					case enumConstraintType.GreaterThan:
					case enumConstraintType.SmallerThan:
					case enumConstraintType.BetweenOrBelow:
					case enumConstraintType.Between:
						memberNameList.Add("ConstraintFirstValue");
						break;
				}

				if (constraintType == enumConstraintType.Between)
					memberNameList.Add("ConstraintSecondValue");
			}

			// add importances if available (for methods only)
			if ((objectiveType != enumGoalType.Undefined) && (method.HasImportanceOnObjective()))
			{
				memberNameList.Add("ObjectiveImportance");
			}
			// Constraint importance and handling need both a constraint section with a defined
			// type and support from the method.
			if (constraintType != enumConstraintType.Undefined)
			{
				if (method.HasImportanceOnConstraint())
				{
					memberNameList.Add("ConstraintImportance");
				}
				if (method.HasConstraintHandling())
				{
					memberNameList.Add("ConstraintHandling");
				}
			}

			// Names come back in the order they were added.
			return memberNameList.ToArray();
		}
    }
}
