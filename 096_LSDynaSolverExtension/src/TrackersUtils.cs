/*
 * Turns result tracker settings into LSDynaSolverExtension ID strings and maps solver unit codes
 * to unit-system names. It also writes error messages for trackers whose result extraction failed.
 * GetValueString chooses the ID from the chart type and reads Orientation only for BodyPosition
 * and InteractionDistanceBetweenCenterOfGravityPoints. IsNodalTracker and IsBodyInteractionTracker
 * classify a tracker, and ReportFailedTrackers uses both to decide which extra explanations follow
 * the generic failure message.
 */
using System.Collections.Generic;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Analysis;
using System.Linq;

namespace LSDynaSolverExtension
{
	/// <summary>
	/// Trackers Utilities
	/// </summary>
	internal static class TrackersUtils
	{
		/// <summary>
		/// Get Value String
		/// </summary>
		/// <param name="resultTracker"></param>
		/// <returns></returns>
		public static string GetValueString(MechanicalTools.IResulChartDataObject resultTracker)
		{
			// Stays empty for any chart type without a case below, and for an
			// orientation-dependent type whose Orientation matches none of the three axis strings.
			var ret = "";

			switch (resultTracker.ResultChartType)
			{
				case ResultChartTypeEnum.Displacement:
					ret = LSDynaSolverExtension.ID_XDisplacement;
					break;
				case ResultChartTypeEnum.Velocity:
					ret = LSDynaSolverExtension.ID_XVelocity;
					break;
				case ResultChartTypeEnum.Acceleration:
					ret = LSDynaSolverExtension.ID_XAcceleration;
					break;
				case ResultChartTypeEnum.TotalKineticEnergy:
					ret = LSDynaSolverExtension.ID_KineticEnergyString;
					break;
				case ResultChartTypeEnum.TotalInternalEnergy:
					ret = LSDynaSolverExtension.ID_InternalEnergyString;
					break;
				case ResultChartTypeEnum.RigidBodyMomentum:
					ret = LSDynaSolverExtension.ID_XMoment;
					break;
				case ResultChartTypeEnum.RigidBodyMomentumY:
					ret = LSDynaSolverExtension.ID_YMoment;
					break;
				case ResultChartTypeEnum.RigidBodyMomentumZ:
					ret = LSDynaSolverExtension.ID_ZMoment;
					break;
				case ResultChartTypeEnum.DisplacementY:
					ret = LSDynaSolverExtension.ID_YDisplacement;
					break;
				case ResultChartTypeEnum.DisplacementZ:
					ret = LSDynaSolverExtension.ID_ZDisplacement;
					break;
				case ResultChartTypeEnum.VelocityY:
					ret = LSDynaSolverExtension.ID_YVelocity;
					break;
				case ResultChartTypeEnum.VelocityZ:
					ret = LSDynaSolverExtension.ID_ZVelocity;
					break;
				case ResultChartTypeEnum.AccelerationY:
					ret = LSDynaSolverExtension.ID_YAcceleration;
					break;
				case ResultChartTypeEnum.AccelerationZ:
					ret = LSDynaSolverExtension.ID_ZAcceleration;
					break;
				case ResultChartTypeEnum.BodyPosition:
					// Orientation is compared as an exact, case-sensitive string, so "x axis"
					// leaves ret empty. At most one of the three independent ifs can match.
					if (resultTracker.Orientation == "X Axis")
						ret = LSDynaSolverExtension.ID_XPosition;
					if (resultTracker.Orientation == "Y Axis")
						ret = LSDynaSolverExtension.ID_YPosition;
					if (resultTracker.Orientation == "Z Axis")
						ret = LSDynaSolverExtension.ID_ZPosition;
					break;
				// These three interaction displacement types each map to a fixed axis ID whatever
				// their Orientation: InteractionDisplacement to X, RelativeToOrigin to Y and
				// RelativeToCoordinateSystem to Z.
				case ResultChartTypeEnum.InteractionDisplacement:
					ret = LSDynaSolverExtension.ID_XAxis;
					break;
				case ResultChartTypeEnum.InteractionDisplacementRelativeToOrigin:
					ret = LSDynaSolverExtension.ID_YAxis;
					break;
				case ResultChartTypeEnum.InteractionDisplacementRelativeToCoordinateSystem:
					ret = LSDynaSolverExtension.ID_ZAxis;
					break;
				// Unlike the three cases above, this type takes its axis from Orientation, using
				// the same exact-string rule as BodyPosition.
				case ResultChartTypeEnum.InteractionDistanceBetweenCenterOfGravityPoints:
					if (resultTracker.Orientation == "X Axis")
						ret = LSDynaSolverExtension.ID_XAxis;
					if (resultTracker.Orientation == "Y Axis")
						ret = LSDynaSolverExtension.ID_YAxis;
					if (resultTracker.Orientation == "Z Axis")
						ret = LSDynaSolverExtension.ID_ZAxis;
					break;
				// Stacked case labels share one result, so the velocity and force variants of each
				// axis return the same axis ID.
				case ResultChartTypeEnum.BodyInteractionVelocity:
				case ResultChartTypeEnum.BodyForce:
					ret = LSDynaSolverExtension.ID_XAxis;
					break;
				case ResultChartTypeEnum.BodyInteractionVelocity_Y:
				case ResultChartTypeEnum.BodyForce_Y:
					ret = LSDynaSolverExtension.ID_YAxis;
					break;
				case ResultChartTypeEnum.BodyInteractionVelocity_Z:
				case ResultChartTypeEnum.BodyForce_Z:
					ret = LSDynaSolverExtension.ID_ZAxis;
					break;
				// The rigid-body internal and kinetic energy types map to the eroded energy ID
				// strings.
				case ResultChartTypeEnum.RigidBodyInternalEnergy:
					ret = LSDynaSolverExtension.ID_ErodedInternalEnergyString;
					break;
				case ResultChartTypeEnum.RigidBodyKineticEnergy:
					ret = LSDynaSolverExtension.ID_ErodedKineticEnergyString;
					break;
				case ResultChartTypeEnum.RigidBodyVelocityX:
					ret = LSDynaSolverExtension.ID_XRigidBodyVelocity;
					break;
				case ResultChartTypeEnum.RigidBodyVelocityY:
					ret = LSDynaSolverExtension.ID_YRigidBodyVelocity;
					break;
				case ResultChartTypeEnum.RigidBodyVelocityZ:
					ret = LSDynaSolverExtension.ID_ZRigidBodyVelocity;
					break;
				case ResultChartTypeEnum.RigidBodyAddedMass:
					ret = LSDynaSolverExtension.ID_AddedMass;
					break;
				case ResultChartTypeEnum.HourglassEnergy:
					ret = LSDynaSolverExtension.ID_HourglassEnergyString;
					break;
				default:
					break;
			}

			return ret;
		}


		/// <summary>
		/// Maps a solver unit code to a unit-system name. Codes not listed, including null, keep
		/// the "SI" default, as "DS_SOLV_MKS" does. For example, "DS_SOLV_NMM" gives "MPA".
		/// </summary>
		internal static string GetWBSolutionInfoUnitSystem(string solverUnitSystem)
		{
			var ret = "SI";

			switch (solverUnitSystem)
			{
				case "DS_SOLV_BFT":
					ret = "BFT";
					break;
				case "DS_SOLV_BIN":
					ret = "BIN";
					break;
				case "DS_SOLV_CGS":
					ret = "CGS";
					break;
				case "DS_SOLV_MKS":
					ret = "SI";
					break;
				case "DS_SOLV_NMM":
					ret = "MPA";
					break;
				case "DS_SOLV_UMKS":
					ret = "uMKS";
					break;
			}

			return ret;
		}	

		/// <summary>
		/// Check whether result is node based tracker
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public static bool IsNodalTracker(IResulChartDataObject o)
		{
			// True for the X, Y and Z displacement, velocity and acceleration types, ten types in
			// all with BodyPosition. InteractionDistanceBetweenCenterOfGravityPoints is not
			// included.
			return
				o.ResultChartType == ResultChartTypeEnum.Displacement || o.ResultChartType == ResultChartTypeEnum.DisplacementY || o.ResultChartType == ResultChartTypeEnum.DisplacementZ ||
				o.ResultChartType == ResultChartTypeEnum.Velocity || o.ResultChartType == ResultChartTypeEnum.VelocityY || o.ResultChartType == ResultChartTypeEnum.VelocityZ ||
				o.ResultChartType == ResultChartTypeEnum.Acceleration || o.ResultChartType == ResultChartTypeEnum.AccelerationY || o.ResultChartType == ResultChartTypeEnum.AccelerationZ ||
				o.ResultChartType == ResultChartTypeEnum.BodyPosition;
		}

		/// <summary>
		/// Check whether result is interaction tracker
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public static bool IsBodyInteractionTracker(IResulChartDataObject o)
		{
			// Both conditions must hold. The type must be one of the three interaction
			// displacement types and the selection must be BodyBodyCalculation, so the same type
			// under any other selection returns false.
			var ret = o.ResultChartType == ResultChartTypeEnum.InteractionDisplacement || o.ResultChartType == ResultChartTypeEnum.InteractionDisplacementRelativeToOrigin ||
					  o.ResultChartType == ResultChartTypeEnum.InteractionDisplacementRelativeToCoordinateSystem;
			return ret && (o.ChartSelection == ChartSelectionTypeEnum.BodyBodyCalculation);
		}

		/// <summary>
		/// Report failed trackers
		/// </summary>
		/// <param name="failedTrackersToReport"></param>
		/// <param name="analysis"></param>
		public static void ReportFailedTrackers(List<IResulChartDataObject> failedTrackersToReport, IAnalysis analysis)
		{
			// Any() throws ArgumentNullException on a null list. An empty list writes no messages.
			if (failedTrackersToReport.Any())
			{
				foreach (var failedResultObject in failedTrackersToReport)
				{
					// Every failed tracker first gets this generic message with its Name appended.
					// The checks below then add specific explanations.
					string errorMessage = LSDynaSolverExtension.ID_Extraction_of_results_has_failed_for + failedResultObject.Name;
					WBLSDynaModel.WriteMechanicalErrorMessage(errorMessage, analysis);

					if (IsNodalTracker(failedResultObject))
					{
						string baseErrorMessage = LSDynaSolverExtension.ID_InvalidNodoutNodeNotInTracker;
						WBLSDynaModel.WriteMechanicalErrorMessage(baseErrorMessage, analysis);

						// A nodal tracker placed at a user input point gets this message as well
						// as the nodal one.
						if (failedResultObject.ChartSelection == ChartSelectionTypeEnum.UserInputPoint)
						{
							string tempErrormessage = LSDynaSolverExtension.IDUnspportedTrackerWithUserDefinedLocation;
							WBLSDynaModel.WriteMechanicalErrorMessage(tempErrormessage, analysis);
						}
					}
					// No type counts as both nodal and interaction, so nodal trackers also reach
					// the else branch. A nodal tracker at a user input point therefore receives
					// both user-defined-location messages.
					if (IsBodyInteractionTracker(failedResultObject))
					{
						string baseErrorMessage = LSDynaSolverExtension.ID_InvalidRcforcBodyNotInTracker;
						WBLSDynaModel.WriteMechanicalErrorMessage(baseErrorMessage, analysis);
					}
					else
					{

						if (failedResultObject.ChartSelection == ChartSelectionTypeEnum.RemotePointCalculation)
						{
							string tempErrormessage = LSDynaSolverExtension.ID_UnsupportedTrackerWithRemotePointLocation;
							WBLSDynaModel.WriteMechanicalErrorMessage(tempErrormessage, analysis);

						}

						// GlobalMax and GlobalMin are separate ifs on one ChartSelection value, so
						// at most one of them adds a message.
						if (failedResultObject.ChartSelection == ChartSelectionTypeEnum.GlobalMax)
						{
							string tempErrormessage = LSDynaSolverExtension.ID_UnsupportedTrackerWithGlobalMaximum;
							WBLSDynaModel.WriteMechanicalErrorMessage(tempErrormessage, analysis);
						}
						if (failedResultObject.ChartSelection == ChartSelectionTypeEnum.GlobalMin)
						{
							string tempErrormessage = LSDynaSolverExtension.ID_UnsupportedTrackerWithGlobalMinimum;
							WBLSDynaModel.WriteMechanicalErrorMessage(tempErrormessage, analysis);
						}
						if (failedResultObject.ChartSelection == ChartSelectionTypeEnum.UserInputPoint)
						{
							string tempErrormessage = LSDynaSolverExtension.IDUnspportedBodyTrackerWithUserDefinedLocation;
							WBLSDynaModel.WriteMechanicalErrorMessage(tempErrormessage, analysis);
						}
					}
				}
			}
		}
	}
}
