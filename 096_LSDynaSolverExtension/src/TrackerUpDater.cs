/*
 * Supplies chart data for result trackers by reading ASCII solver output in the analysis working
 * directory. GetTrackerType maps each chart's result type to one reader: Matsum, BndOut, RcForc,
 * SpcForc or Nodout. GetTimeValues and GetChartValues create a fresh reader, load it with the
 * directory and processing type, and read either times or values. Unknown chart types and
 * non-mechanical solvers give empty lists. It also reports the solve unit system, the analysis id
 * and failed trackers for the same analysis.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using MechanicalTools;
using System.IO;

namespace LSDynaSolverExtension
{
    public sealed class TrackerUpDater : ITrackerUpdater
    {
        public TrackerUpDater(IMechanicalExtAPI api, IUserSolver solver)
        {
            _api = api;
            _solver = solver;
        }

        /// <summary>
        /// A new reader is created and loaded on every call, and nothing is cached between calls.
        /// </summary>
        public List<double> GetTimeValues(IResulChartDataObject o)
        {
            TrackerType trackerType = GetTrackerType(o);
            if (trackerType == TrackerType.MatSumTracker)
            {
                return GetTimeValuesFromAscii(new Matsum());
            }
            else if (trackerType == TrackerType.BndoutTracker)
            {
                return GetTimeValuesFromAscii(new BndOut());
            }
            else if (trackerType == TrackerType.RcForcTracker)
            {
                return GetTimeValuesFromAscii(new RcForc());
            }
            else if (trackerType == TrackerType.SpcForcTracker)
            {
                return GetTimeValuesFromAscii(new SpcForc());
            }
            else if (trackerType == TrackerType.NodoutTracker)
            {
                return GetTimeValuesFromAscii(new Nodout());
            }
            else
            {
                return new List<double>();
            }
        }

        /// <summary>
        /// Reads "Processing Type" from the "Memory Management" group. Falls back to
        /// ID_ProgramControlled when the group is absent.
        /// </summary>
        internal string DistributedSolution
        {
            get
            {
                var typeProp = _solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if ( typeProp != null )
                {
                    var parallelmode = typeProp.Properties.GetByName("Processing Type");
                    return parallelmode.ValueString;
                }
                return LSDynaSolverExtension.ID_ProgramControlled;
            }
        }

        /// <summary>
        /// Unlike GetChartValuesFromAscii, this does not catch IOException from Load, so such an
        /// exception reaches the caller.
        /// </summary>
        private List<double> GetTimeValuesFromAscii(IAscii ascii)
        {
            var mechSolver = _solver as IMechanicalUserSolver;
            if (mechSolver != null)
            {
                var directory = mechSolver.Analysis.WorkingDir;
                ascii.Load(directory, DistributedSolution, mechSolver);
                var result = ascii.GetTimeValues();
                return result;
            }

            return new List<double>();
        }


        public List<double> GetChartValues(IResulChartDataObject o)
        {
            TrackerType trackerType = GetTrackerType(o);
            if (trackerType == TrackerType.MatSumTracker)
            {
                return GetChartValuesFromAscii(new Matsum(), o);
            }
            else if (trackerType == TrackerType.BndoutTracker)
            {
                return GetChartValuesFromAscii(new BndOut(), o);
            }
            else if (trackerType == TrackerType.RcForcTracker)
            {
                return GetChartValuesFromAscii(new RcForc(), o);
            }
            else if (trackerType == TrackerType.SpcForcTracker)
            {
                return GetChartValuesFromAscii(new SpcForc(), o);
            }
            else if (trackerType == TrackerType.NodoutTracker)
            {
                return GetChartValuesFromAscii(new Nodout(), o);
            }
            else
            {
                return new List<double>();
            }
        }

        /// <summary>
        /// Returns an empty list when loading or reading throws an IOException, and also when the
        /// reader is not an AsciiBase.
        /// </summary>
        private List<double> GetChartValuesFromAscii(IAscii ascii, IResulChartDataObject tracker)
        {
            var mechSolver = _solver as IMechanicalUserSolver;
            if (mechSolver != null)
            {
                var directory =  mechSolver.Analysis.WorkingDir;
                try
                {
                    ascii.Load(directory, DistributedSolution, mechSolver);
                    // The value string is taken from the tracker and passed to the reader together
                    // with the API and the analysis.
                    var valueString = TrackersUtils.GetValueString(tracker);
                    var instance = ascii as AsciiBase; 
                    if (instance != null)
                    {
                        var result = instance.GetChartValues(tracker, valueString, _api, mechSolver.Analysis );
                        return result;
                    }
                }
                catch (IOException)
                {
                    
                }
            }

            return new List<double>();
        }

        /// <summary>
        /// Some comparisons go through int casts, so enum members are matched by numeric value.
        /// Note that the nodal value charts are routed to the Nodout reader here.
        /// </summary>
        private static TrackerType GetTrackerType(IResulChartDataObject o)
        {
            // The first group that matches wins. Hourglass_Energy is routed to SpcForc, separately
            // from MatSumHourglassEnergy in this group.
            if (o.ResultChartType == ResultChartTypeEnum.MatSumKineticEnergy || o.ResultChartType == ResultChartTypeEnum.MatSumHourglassEnergy ||
                o.ResultChartType == ResultChartTypeEnum.MatSumInternalEnergy || o.ResultChartType == ResultChartTypeEnum.MatSumTotalEnergy ||
                o.ResultChartType == ResultChartTypeEnum.MatSumMass || o.ResultChartType == ResultChartTypeEnum.MatSumSpecificIntenalEnergy)
            {
                return TrackerType.MatSumTracker;
            }
            if ((int)o.ResultChartType == (int)ResultChartTypeEnum.RigidBodyForce_X ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.RigidBodyForce_Y ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.RigidBodyForce_Z)
            {
                return TrackerType.RcForcTracker;
            }
            if ((int)o.ResultChartType == (int)ResultChartTypeEnum.SlideInterfaceEnergy_C2C ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.SlideInterfaceEnergy_S2C ||
                 (int)o.ResultChartType == (int)ResultChartTypeEnum.SlideInterfaceEnergy_Total)
            {
                return TrackerType.BndoutTracker;
            }
            if ((int)o.ResultChartType == (int)ResultChartTypeEnum.Reaction_Force_Constraint_X ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.Reaction_Force_Constraint_Y ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.Reaction_Force_Constraint_Z ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.Hourglass_Energy)
            {
                return TrackerType.SpcForcTracker;
            }
            if (o.ResultChartType == ResultChartTypeEnum.Velocity_1 || o.ResultChartType == ResultChartTypeEnum.Velocity_2 ||
                o.ResultChartType == ResultChartTypeEnum.Velocity_3 || o.ResultChartType == ResultChartTypeEnum.Acceleration_1 ||
                o.ResultChartType == ResultChartTypeEnum.Acceleration_2 || o.ResultChartType == ResultChartTypeEnum.Acceleration_3 ||
                o.ResultChartType == ResultChartTypeEnum.AccumAccel_1 || o.ResultChartType == ResultChartTypeEnum.AccumAccel_2 ||
                o.ResultChartType == ResultChartTypeEnum.AccumAccel_3 || (int)o.ResultChartType == (int)ResultChartTypeEnum.VelocityMagnitude ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultX ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultY ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultZ ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultRX ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultRY ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultRZ ||
                (int)o.ResultChartType == (int)ResultChartTypeEnum.NodalValueResultRXTransient)
            {
                return TrackerType.NodoutTracker;
            }
            // For an unknown type, both GetTimeValues and GetChartValues return an empty list.
            return TrackerType.UnknownTracker;
        }

        /// <summary>
        /// Reads the units from the solver files in the working directory and converts them to a
        /// unit-system string. Returns "DS_SOLV_NMM" when the solver is not mechanical.
        /// </summary>
        public string GetSolveUnitSystem()
        {
            var mechSolver = _solver as IMechanicalUserSolver;
            if (mechSolver != null)
            {
                var directory = mechSolver.Analysis.WorkingDir;
                var units =  AsciiExtensionClass.GetSolverUnits(directory);
                return TrackersUtils.GetWBSolutionInfoUnitSystem(units);
            }

            return "DS_SOLV_NMM";
        }

        /// <summary>
        /// Static form for callers that have a solver files directory but no instance.
        /// </summary>
        public static string GetSolveUnitSystem(string solverFilesDirectory)
        {
            var units = AsciiExtensionClass.GetSolverUnits(solverFilesDirectory);
            return TrackersUtils.GetWBSolutionInfoUnitSystem(units);
        }

        /// <summary>
        /// Wraps the single chart in a list so it can be reported against the solver's analysis.
        /// </summary>
        public void AddFailedTracker(IResulChartDataObject chart)
        {
            var mechSolver = _solver as IMechanicalUserSolver;
            if (mechSolver != null)
            {
                var analysis = mechSolver.Analysis;
                TrackersUtils.ReportFailedTrackers(new List<IResulChartDataObject> { chart }, analysis);
               
            }
        }

        /// <summary>
        /// The analysis Id cast to uint, or 0 when the solver is not mechanical.
        /// </summary>
        public uint EnvID
        {
            get
            {
                var mechSolver = _solver as IMechanicalUserSolver;
                if (mechSolver != null)
                {
                    var analysis = mechSolver.Analysis;
                    return (uint)analysis.Id;
                }
                return 0;
            }
        }

        /// <summary>
        /// Used only when passed to AsciiBase.GetChartValues.
        /// </summary>
        private IMechanicalExtAPI _api;
        private readonly IUserSolver _solver;

		/// <summary>
		/// UnknownTracker is the fallback for any chart type that GetTrackerType does not list.
		/// </summary>
		enum TrackerType
		{
			MatSumTracker,
			BndoutTracker,
			RcForcTracker,
			SpcForcTracker,
			NodoutTracker,
			UnknownTracker
		};
	}
}
