/*
 * Runs an LS-DYNA restart solve. oninit sets up filtering, initial conditions, a 2D warning and a
 * tracker manager. isanalysisvalid checks that the analysis is linked and that its loads, boundary
 * conditions and results fit the chosen restart type. onbeforesolve builds a RestartWBLSDynaModel
 * and writes the restart input file. onsolve runs a RestartSolverEngine on that model. The
 * restartmodel field is assigned only in onbeforesolve and is read by onsolve and
 * SetSimpleRestartEndTime, so onbeforesolve must run first. Filtering reads the restart type from
 * the solver attribute, while validation reads it from the "Restart Type" property.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserObject;
using MechanicalTools;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core.UserObject;
using System.Linq;

namespace LSDynaSolverExtension
{
	public class RestartSolverController : SolverController
	{
		/// <summary>
		/// Solver attribute key that RestartSetupFiltering reads to pick between full and non-full
		/// restart filtering. It is exposed through RestartTypeAttribute.
		/// </summary>
		internal static string _restartTypeattributeName = "restarttype";

		/// <summary>
		/// Solver attribute key under which SetSimpleRestartEndTime stores the previous run's end
		/// time.
		/// </summary>
		private const string _endtime = "endtime";

		/// <summary>
		/// Created in oninit from a TrackerUpDater bound to the same solver and API.
		/// </summary>
		private TrackerManager _restarttrackermanager;

		public static string RestartTypeAttribute
		{
			get
			{
				return _restartTypeattributeName;
			}
		}

		public RestartSolverController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, Melmedex.ACT.Interfaces.UserObject.IUserSolver solver)
		  : base(api, solver)
		{
		}

		public override void oninit(IUserObject entity)
		{
			IUserSolver solver = entity as IUserSolver;
			RestartSetupFiltering("MainFilter", solver, _api);
			SetupInitialCondition(solver, _api );
			Write2DAnalysisWarningIfNeeded(_api);

			_restarttrackermanager = new TrackerManager(_api, new TrackerUpDater(_api, solver));
		}

		/// <summary>
		/// Returns 1 when IsRestartSolutionValid finds the restart valid and 0 when it does not. A
		/// solver that is not an IMechanicalUserSolver returns 0.
		/// </summary>
		public override int isanalysisvalid(IUserSolver solver, bool firstCheck)
		{
			try
			{
				var mechSolver = solver as IMechanicalUserSolver;
				if ( mechSolver != null )
				{
					var analysis = mechSolver.Analysis;
					return IsRestartSolutionValid(firstCheck, _api, analysis);
				}
			}
			catch (Exception)
			{
				// Any exception thrown during the check returns 1, the same value a passing check
				// returns.
				return 1;
			}
			return 0;
		}


		public override void onbeforesolve(IUserSolver s)
		{
			var solver = s as IMechanicalUserSolver;
			if (solver != null)
			{
				var analysis = solver.Analysis;
				// Post objects are cleared and CleanBeforeSolve runs before the new model is
				// built, so the model is created after that cleanup.
				ClearAnalysisPostObjects(analysis);

				CleanBeforeSolve();
				var access = new SimulationDataAccess(_api, analysis);
				restartmodel = new RestartWBLSDynaModel( analysis, s, access );
				// Only an EzRestart resets the end time to the previous run's end time. This
				// happens before the input file is written.
				if( restartmodel.RestartType == WBLSDynaModel.RestartTypeEnum.EzRestart )
				{
					SetSimpleRestartEndTime(s);
				}
				this.directory = restartmodel.SolverFilesDirectory;
				restartmodel.WriteRestartInputFile();
			}
		}


		/// <summary>
		/// Depends on restartmodel from onbeforesolve. Runs the engine in the analysis working
		/// directory and returns its SolutionStatus, or false for a non-mechanical solver.
		/// </summary>
		public override bool onsolve(IUserSolver s, Func<int, string, bool> progressFunction)
		{
			var solver = s as IMechanicalUserSolver;
			if (solver != null)
			{
				var analysis = solver.Analysis;
				scratchdirectory = analysis.WorkingDir;
				var restartSolver = new RestartSolverEngine(analysis, restartmodel, progressFunction);
				restartSolver.ScratchDirectory = scratchdirectory;

				restartSolver.Run();
				return restartSolver.SolutionStatus;
			}
			return false;
		}

		private RestartWBLSDynaModel restartmodel;

		/// <summary>
		/// Applies to every analysis whose solver name, with any "@" suffix removed, is
		/// "RestartLSDYNA". Non-full restarts toggle the restart dirty filter off and then on. A
		/// full restart toggles the main filter and the strain dirty filter instead. The restart
		/// type comes from the one solver passed in and defaults to ID_Simple_Restart when the
		/// attribute is missing. Nothing happens if the application is not a
		/// MechanicalApplicationWithFilter.
		/// </summary>
		private static void RestartSetupFiltering(string mainfilter, IUserSolver solver, IMechanicalExtAPI api)
		{
			var analysisList = api.DataModel.AnalysisList;
			foreach (var analysis in analysisList)
			{
				var mechApp = api.Application as MechanicalApplicationWithFilter;
				var userSolver = solver as UserSolver;
				var resarttype = LSDynaSolverExtension.ID_Simple_Restart;
				if (userSolver != null)
				{
					var attr = userSolver.GetAttributeValue(_restartTypeattributeName);
					if (attr != null)
					{
						resarttype = attr.ToString();
					}
				}
				if (mechApp != null)
				{
					var solvername = analysis.SolverName;
					// For example, "RestartLSDYNA@2" becomes "RestartLSDYNA", while a name with no
					// "@" is kept as it is.
					if (solvername.Contains("@"))
					{
						solvername = solvername.Split('@')[0];
					}
					if (solvername == "RestartLSDYNA")
					{
						// Each filter is disabled before it is enabled again, so the filter is
						// reapplied even if it was already on.
						if (resarttype != LSDynaSolverExtension.ID_FullRestart)
						{
							MechanicalApplicationExtension.DisableRestartDirtyFilter(mechApp, api as MechanicalExtensionAPI, analysis);
							MechanicalApplicationExtension.EnableRestartDirtyFilter(mechApp, api as MechanicalExtensionAPI, analysis);
						}
						else
						{
							mechApp.DisableFilter(mainfilter, analysis);
							MechanicalApplicationExtension.DisableStrainDirtyFilter(mechApp, api as MechanicalExtensionAPI, analysis);
							mechApp.EnableFilter(mainfilter, analysis);
							MechanicalApplicationExtension.EnableStrainDirtyFilter(mechApp, api as MechanicalExtensionAPI, analysis);
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns the boolean result of RestartIsValid into the 1 or 0 that isanalysisvalid returns.
		/// </summary>
		private static int IsRestartSolutionValid(bool firstCheck, IMechanicalExtAPI main, IAnalysis analysis)
		{
			var dataAccess = new SimulationDataAccess(main, analysis);
			if (RestartIsValid(dataAccess, analysis, main))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Checks run in order: a linked analysis is required first, then the rules for the restart
		/// type, then the shared IsValid. The first failure writes its message and returns false.
		/// If there is no "Restart Type" property, the type checks are skipped.
		/// </summary>
		private static bool RestartIsValid(SimulationDataAccess access, IAnalysis analysis, IMechanicalExtAPI main)
		{
			var linkedAnalysis = access.GetLinkedAnalysis();
			if (linkedAnalysis == null)
			{
				var message = "This analysis needs to be linked to a previous analysis. Please link them through the project page and refresh";
				WriteMechanicalErrorMessage(message, main);
				return false;
			}
			var restarttype = analysis.Solver.Properties.GetByName("Restart Type");

			if (restarttype != null)
			{
				if (restarttype.ValueString == LSDynaSolverExtension.ID_Simple_Restart)
				{
					// A simple restart rejects any unsuppressed user load except the named post
					// objects. For example, unsuppressed loads "Nodout" and "Pressure" leave
					// "Pressure" in the list, which fails the check.
					var loads = analysis.UserObjects.ToList().FindAll(o => o is IUserLoad && !((o) as IUserLoad).Suppressed);

					var postobjects = new List<string>(){"Global Data",
									"Bndout",
									"SpcForc",
									"RcForc",
									"Nodout",
									"Matsum",
									"SwForc"};
					loads.RemoveAll(o => postobjects.Contains(o.Name));
					if (loads.Any())
					{
						var message = LSDynaSolverExtension.ID_LoadOrBoundaryInASimpleRestart;

						WriteMechanicalErrorMessage(message, main);
						return false;
					}

					var boundaryConditions = access.BoundaryConditions;
					// A simple restart also fails if any boundary condition is unsuppressed.
					var bcs = boundaryConditions.ToList().FindAll(o => !(o).Suppressed);
					if (bcs.Any())
					{
						var message = LSDynaSolverExtension.ID_LoadOrBoundaryInASimpleRestart;

						WriteMechanicalErrorMessage(message, main);
						return false;
					}
				}
				else if (restarttype.ValueString == LSDynaSolverExtension.ID_SmallRestart)
				{
					// Every load must list ID_SmallRestart in its restart_type attribute. A load
					// without that attribute gets an empty list and fails. The first failing load
					// ends the check.
					IEnumerable<IUserLoad> loads = analysis.LoadObjects;
					foreach (var load in loads)
					{
						var supportedrestart = GetSupportedRestartList(load);
						if (!supportedrestart.Contains(LSDynaSolverExtension.ID_SmallRestart))
						{
							var message = LSDynaSolverExtension.ID_SmallRestartInvalidBoundaryCondition + " : " + load.Name;
							WriteMechanicalErrorMessage(message, main);
							return false;
						}
					}
					var boundaryConditions = access.BoundaryConditions;
					var bcs = boundaryConditions.ToList().FindAll(o => !(o).Suppressed);
					if (bcs.Any())
					{
						// Unlike the load loop, this writes one message for each unsuppressed
						// boundary condition before returning false.
						foreach (var bc in bcs)
						{
							var message = LSDynaSolverExtension.ID_InvalidLoadOrBoundaryInASmallRestart + " : " + bc.Name;
							WriteMechanicalErrorMessage(message, main);
						}
						return false;
					}
				}
				else if (restarttype.ValueString == LSDynaSolverExtension.ID_FullRestart)
				{
					// A full restart requires ID_FullRestart in the restart_type of every load and
					// then of every result object.
					IEnumerable<IUserLoad> loads = analysis.LoadObjects;
					foreach (var load in loads)
					{
						var supportedrestart = GetSupportedRestartList(load);
						if (!supportedrestart.Contains(LSDynaSolverExtension.ID_FullRestart))
						{
							var message = LSDynaSolverExtension.ID_FullRestartInvalidBoundaryCondition + " : " + load.Name;
							WriteMechanicalErrorMessage(message, main);
							return false;
						}
					}
					IEnumerable<IUserResult> userResults = analysis.ResultObjects;
					foreach (var result in userResults)
					{
						var supportedrestart = GetSupportedRestartList(result);
						if (!supportedrestart.Contains(LSDynaSolverExtension.ID_FullRestart))
						{
							var message = LSDynaSolverExtension.ID_FullRestartInvalidResult + " : " + result.Name;
							WriteMechanicalErrorMessage(message, main);
							return false;
						}
					}
				}
			}
			// Reached by every restart type that passes its checks, and also when the "Restart
			// Type" property is absent.
			return IsValid(access, analysis, main);
		}

		/// <summary>
		/// Splits the restart_type attribute on '|' and returns an empty list when the attribute is
		/// absent. For example, "A|B" gives ["A", "B"]. Entries are not trimmed, so "A | B" gives
		/// "A " and " B", and neither would match "A" or "B".
		/// </summary>
		private static List<string> GetSupportedRestartList( IUserLoad load )
		{
			var supported = new List<string>();
			if (load.Attributes.Contains("restart_type"))
			{
				var restarts = load.Attributes.GetStringValue("restart_type");
				if (restarts.Contains('|'))
				{
					supported.AddRange(restarts.Split('|'));
				}
				else
				{
					supported.Add(restarts);
				}
			}
			return supported;
		}

		/// <summary>
		/// Does the same parsing as the load overload, for result objects.
		/// </summary>
		private static List<string> GetSupportedRestartList(IUserResult load)
		{
			var supported = new List<string>();
			if (load.Attributes.Contains("restart_type"))
			{
				var restarts = load.Attributes.GetStringValue("restart_type");
				if (restarts.Contains('|'))
				{
					supported.AddRange(restarts.Split('|'));
				}
				else
				{
					supported.Add(restarts);
				}
			}
			return supported;
		}
		

		//Restarts are written with an endtime that is end of restart time, not length.  We need to set the 
		//the endtime to the previous endtime.
		private void SetSimpleRestartEndTime(IUserSolver s)
		{
			// Expects the "Restart Type" property to be a group that contains "Step Controls". If
			// either lookup fails, nothing is changed. Called only from onbeforesolve after the
			// mechanical solver cast has succeeded, so the cast below is non-null on that path.
			var prop = s.Properties.GetByName("Restart Type") as ISimProperty;
			var group = prop as ISimPropertyGroup;
			if( group != null)
			{
				var stepcontrols = group.Properties.GetByName("Step Controls") as ISimPropertyGroup;
				if (stepcontrols != null)
				{
					var prevendtime = restartmodel.PreviousEndTime;
					var access = new SimulationDataAccess(_api, (s as IMechanicalUserSolver).Analysis);
					// Sets the analysis end time to restartmodel.PreviousEndTime and stores the
					// same value in the solver's "endtime" attribute.
					access.SetEndTime((prevendtime));

					var userSolver = s as UserSolver;
					if (userSolver != null)
					{
						userSolver.SetAttributeValue(_endtime, prevendtime);
					}
				}
			}
		}
	}
}
