/*
 * Listens to the Mechanical applet's processing-state events and, for the environment its
 * ITrackerUpdater parent owns, writes parent-supplied time and value series into the result charts
 * (trackers) of the first solution information tool. When a solve, geometry relink or unknown
 * process starts, it refreshes charts, records which charts are still unsolved and remembers the
 * kind of process. A later up-to-date event refreshes again using that record: at start for any
 * kind, at finish for relink or unknown. Both handlers share _trackersToSolve and _processingTask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MechanicalTools
{
	public class TrackerManager
	{
		private readonly Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto _tree;
		private Melmedex.ACT.Mechanical.DSEventAttacher _processingStateStartedAttach;
		private Melmedex.ACT.Mechanical.DSEventAttacher _processingStateFinishedAttach;
		/// <summary>
		/// Chart IDs found unsolved at process start. UpdateTrackers also refreshes these even if
		/// their state has since changed.
		/// </summary>
		private List<uint> _trackersToSolve = new List<uint>();

		private Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _main;
		private ITrackerUpdater _parent;
		/// <summary>
		/// Kind of process in progress. The finished handler reads it, and UpdateTrackers resets it
		/// when it runs to its end.
		/// </summary>
		private TrackerProcessingTask _processingTask;
		public TrackerManager(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main, ITrackerUpdater parent)
		{
			_main = main;
			_parent = parent;

			// The direct casts throw if the data model or its internal object isn't of the
			// expected type. Without a ds object no events are attached and the manager never
			// updates charts.
			var ds = ((Dictionary<string, object>)((Melmedex.ACT.Mechanical.MechanicalDataModel)_main.DataModel).InternalObject)["ds"] as Melmedex.Common.Interop.DSWBApplet.IDSAppObject;

			_tree = ((Dictionary<string, object>)((Melmedex.ACT.Mechanical.MechanicalDataModel)_main.DataModel).InternalObject)["tree"] as Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto;

			if (ds != null)
			{
				Initialize(ds);
			}
		}
		/// <summary>
		/// Unrecognised or null names fall back to NMM. For example, "MKS" maps to SI and "UMKS"
		/// maps to BMM.
		/// </summary>
		internal static Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType GetWBWBUnitSystemType(string solverUnitSystem)
		{
			Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_NMM;
			switch (solverUnitSystem)
			{
				case "BFT":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_FT;
					break;
				case "BIN":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_IN;
					break;
				case "CGS":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_CGS;
					break;
				case "MKS":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_SI;
					break;
				case "NMM":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_NMM;
					break;
				case "UMKS":
					type = Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType.UNIT_SYSTEM_BMM;
					break;
			}
			return type;
		}

		private void DsOnProcessingStateStarted(object sender, object args)
		{

			if (!(args is Melmedex.Common.Interop.DSWBApplet.IMelvirenProcessingStateEventArgs e))
			{
				return;
			}
			// Only PROCESS events raised by an answer set are handled; other senders and event
			// types are ignored.
			if (e.Type == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateType.DSProcessingStatePROCESS && sender is Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto answerSetAuto)
			{
				if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveCommandUpToDate)
				{
					// An up-to-date process refreshes immediately and then clears the recorded
					// IDs.
					UpdateTrackers(sender);
					_trackersToSolve.Clear();
				}
				else if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveRelinkingGeometry)
				{
					// The task is set before UpdateTrackers, which resets it to None only if it
					// reaches its end. If it returns early (another environment, no tools, or
					// non-mechanical answers), the task stays set for the finished handler. The
					// unsolved IDs are captured after this refresh.
					_processingTask = TrackerProcessingTask.ReLinkingGeometry;
					UpdateTrackers(sender);
					_trackersToSolve = GetTrackersToSolve(sender as Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto);

				}
				else if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveUnknown)
				{
					_processingTask = TrackerProcessingTask.Unknown;
					UpdateTrackers(sender);
					_trackersToSolve = GetTrackersToSolve(sender as Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto);
				}
				else if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveMELMEDEXSolve)
				{
					// Solve sets the task too, but the finished handler acts only on relink and
					// unknown.
					_processingTask = TrackerProcessingTask.Solve;
					UpdateTrackers(sender);
					_trackersToSolve = GetTrackersToSolve(sender as Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto);
				}
			}
		}

		/// <summary>
		/// Works only for an answer set whose parent environment has the parent's EnvID and whose
		/// answer type is mechanical. The first solution information tool supplies the charts, and
		/// these collections are indexed from 1.
		/// </summary>
		private void UpdateTrackers(object sender)
		{
			if (sender is Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto answerSetAuto)
			{
				var mechInfo = answerSetAuto.Parent as Melmedex.Common.Interop.DSObjectsAuto.IDSEnvironmentAuto;
				if (mechInfo == null)
				{
					return;
				}
				GetActiveObjectsIds();
				var sit = (Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto)answerSetAuto.SolutionInfoTools;
				if (sit == null || sit.Count == 0)
				{
					return;
				}
				Melmedex.Common.Interop.DSObjectsAuto.IDSSolutionInfoToolAuto infoTools = (Melmedex.Common.Interop.DSObjectsAuto.IDSSolutionInfoToolAuto)sit[1];
				Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject stEng = (Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject)_tree.StateEngineObject;
				if (mechInfo.ID != _parent.EnvID)
				{
					return;
				}
				var melviren = GetAnswerType(stEng, sender as Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto);
				if (melviren != Melmedex.Common.Interop.DSObjectTypes.DSFindAnswersType.DSFindMechanicalAnswers)
				{
					return;
				}

				string solveUnitSystem = _parent.GetSolveUnitSystem();
				Melmedex.Common.Interop.WBUnitTypes.WBUnitSystemType uType = GetWBWBUnitSystemType(solveUnitSystem);
				if (infoTools.ResultCharts is Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto schart)
				{
					for (var i = 1; i <= schart.Count; i++)
					{
						 
						if (schart[i] is Melmedex.Common.Interop.DSObjectsAuto.IDSResultChartAuto resultchart && resultchart.Suppressed == false)
						{
							var state = stEng.get_SolutionState((uint)resultchart.ID);
							// && binds tighter than ||. A chart qualifies if its state is
							// OS_NOT_SOLVED_N_TO_DATE, or if it is in _trackersToSolve while the
							// tool's state isn't OS_FAILED.
							if (state == Melmedex.Common.Interop.DSObjectTypes.eObjectState.OS_NOT_SOLVED_N_TO_DATE ||
								_trackersToSolve.Contains((uint)resultchart.ID) && infoTools.State != Melmedex.Common.Interop.DSObjectTypes.eObjectState.OS_FAILED)
							{
								var chartObj =
									new Melmedex.OBRITEC.Mechanical.ResultChartWrapper((_main as Melmedex.ACT.Mechanical.MechanicalExtensionAPI), resultchart);
								if (_parent != null)
								{
									var chartValues = _parent.GetChartValues(chartObj);
									var timeValues = _parent.GetTimeValues(chartObj);

									if (chartValues != null && timeValues != null)
									{
										// Both series must be non-empty and of equal length. With
										// 3 times and 3 values the points are written; with 3
										// times and 2 values the tracker is marked failed and its
										// results flag is cleared.
										if (chartValues.Any() && timeValues.Any() && chartValues.Count == timeValues.Count)
										{
											var resultSize = timeValues.Count;

											var icc = schart[i] as Melmedex.Common.Interop.DSObjects.IDSResultChart;

											var iui = schart[i] as Melmedex.Common.Interop.DSObjects.IDSUnited;
											iui?.setSystem(uType);
											var arrX = timeValues.ToArray();
											var arrY = chartValues.ToArray();
											// Each buffer takes 8 bytes per double, so 3 points
											// use 24 bytes per axis. The arrays are copied into
											// unmanaged memory for the native addResults call.
											var xPtr = Marshal.AllocCoTaskMem(sizeof(double) * arrX.Length);
											var yPtr = Marshal.AllocCoTaskMem(sizeof(double) * arrY.Length);
											Marshal.Copy(arrX, 0, xPtr, arrX.Length);
											Marshal.Copy(arrY, 0, yPtr, arrY.Length);

											// Results are written only when the chart also casts
											// to MyIDSResultChart. Otherwise nothing is written
											// and no failure is recorded.
											var iccx = icc as MyIDSResultChart;

											if (iccx != null)
											{
												iccx.addResults(resultSize, xPtr, yPtr, IntPtr.Zero);
												icc.setHasResults(1);
												resultchart.UseCNDFileForContactTracker = false;
											}
										}
										else
										{
											_parent.AddFailedTracker(chartObj);

											if (schart[i] is Melmedex.Common.Interop.DSObjects.IDSResultChart iccs)
											{
												iccs.setHasResults(0);
											}
										}
									}
									else
									{
										_parent.AddFailedTracker(chartObj);

										if (schart[i] is Melmedex.Common.Interop.DSObjects.IDSResultChart iccs)
										{
											iccs.setHasResults(0);
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached whenever no early return fires, including when the sender isn't an answer
			// set.
			_processingTask = TrackerProcessingTask.None;
		}
		private List<uint> GetActiveObjectsIds()
		{
			// Enumerates the tree's active object IDs through Helper.AsEnumerable and converts
			// each one to uint.
			Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto coll = (Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto)_tree.ActiveObjectIDs;
			List<object> objectslist = Helper.AsEnumerable(coll).ToList();
			List<uint> ids = objectslist.Select(Convert.ToUInt32).ToList();
			return ids;
		}

		/// <summary>
		/// A null answer set or an empty tool collection yields an empty list. Unlike
		/// UpdateTrackers, it records only unsuppressed charts whose state is
		/// OS_NOT_SOLVED_N_TO_DATE, and only while the first tool isn't OS_FAILED.
		/// </summary>
		private List<uint> GetTrackersToSolve(Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto answerSet)
		{
			List<uint> ids = new List<uint>();

			if (answerSet == null)
			{
				return ids;
			}

			var coll = (Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto)answerSet.SolutionInfoTools;
			var dSTreeRootAuto = _tree;
			Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject stEng =
				(Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject)dSTreeRootAuto.StateEngineObject;

			if (coll == null || coll.Count == 0)
			{
				return ids;
			}

			Melmedex.Common.Interop.DSObjectsAuto.IDSSolutionInfoToolAuto infoTools =
				(Melmedex.Common.Interop.DSObjectsAuto.IDSSolutionInfoToolAuto)coll[1];
			if (infoTools.ResultCharts is Melmedex.Common.Interop.DSObjectsAuto.IDSCollectionAuto schart)
			{
				for (var i = 1; i <= schart.Count; i++)
				{
					if (schart[i] is Melmedex.Common.Interop.DSObjectsAuto.IDSResultChartAuto resultChart && resultChart.Suppressed == false)
					{
						Melmedex.Common.Interop.DSObjectTypes.eObjectState state = stEng.get_SolutionState((uint)resultChart.ID);
						if (state == Melmedex.Common.Interop.DSObjectTypes.eObjectState.OS_NOT_SOLVED_N_TO_DATE &&
							infoTools.State != Melmedex.Common.Interop.DSObjectTypes.eObjectState.OS_FAILED)
						{
							ids.Add((uint)resultChart.ID);
						}
					}
				}
			}

			return ids;
		}

		private void DsOnProcessingStateFinished(object sender, object args)
		{
			if (!(args is Melmedex.Common.Interop.DSWBApplet.IMelvirenProcessingStateEventArgs e))
			{
				return;
			}
			if (e.Type == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateType.DSProcessingStatePROCESS && sender is Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto)
			{
				// Only relink and unknown processes refresh on finish, and only when the finish
				// reports an up-to-date solve; the task is then cleared.
				if (_processingTask == TrackerProcessingTask.ReLinkingGeometry)
				{
					if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveCommandUpToDate)
					{
						UpdateTrackers(sender);
						_processingTask = TrackerProcessingTask.None;
					}
				}
				else if (_processingTask == TrackerProcessingTask.Unknown)
				{
					if (e.SubType == Melmedex.Common.Interop.DSWBApplet.DSProcessingStateSubType.DSProcessingStateSolveCommandUpToDate)
					{
						UpdateTrackers(sender);
						_processingTask = TrackerProcessingTask.None;
					}
				}
			}
		}

		private void Initialize(object dsAppletObj)
		{

			// The attachers are kept in fields, so the subscriptions stay referenced as long as
			// the manager is.
			var ds = (Melmedex.Common.Interop.DSWBApplet.IDSAppObject)dsAppletObj;
			// ReSharper disable once UseObjectOrCollectionInitializer
			_processingStateStartedAttach = new Melmedex.ACT.Mechanical.DSEventAttacher(ds.OnProcessingStateStarted);
			_processingStateStartedAttach.Attach(DsOnProcessingStateStarted);

			// ReSharper disable once UseObjectOrCollectionInitializer
			_processingStateFinishedAttach = new Melmedex.ACT.Mechanical.DSEventAttacher(ds.OnProcessingStateFinished);
			_processingStateFinishedAttach.Attach(DsOnProcessingStateFinished);
		}

		/// <summary>
		/// Asks the state engine how answers are found for this answer set, keyed by its ID as
		/// uint.
		/// </summary>
		private Melmedex.Common.Interop.DSObjectTypes.DSFindAnswersType GetAnswerType(Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject stateEngine, Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto answerSet)
		{
			var melviren = stateEngine.get_FindAnswersType((uint)answerSet.ID);
			return melviren;
		}


		/// <summary>
		/// True only when the analysis's answer set is found as dynamics answers. A non-Mechanical
		/// analysis, a missing tree or a null answer set gives false.
		/// </summary>
		public static bool IsFullOrPostSolve(
			Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI main,
			Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			if (analysis is Melmedex.ACT.Automation.Mechanical.Analysis mechanicalAnalysis)
			{
				Melmedex.Common.Interop.DSObjectsAuto.IDSEnvironmentAuto environInfo = mechanicalAnalysis.InternalObject;
				var answerSetAuto = environInfo.AnswerSet as Melmedex.Common.Interop.DSObjectsAuto.IDSAnswerSetAuto;
				Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto dSTreeRootAuto = ((Dictionary<string, object>)((Melmedex.ACT.Mechanical.MechanicalDataModel)main.DataModel).InternalObject)["tree"] as Melmedex.Common.Interop.DSObjectsAuto.IDSTreeRootAuto;
				if (dSTreeRootAuto != null)
				{
					Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject stEng =
						(Melmedex.Common.Interop.DSObjectsAuto.IStateEngineObject)
						dSTreeRootAuto.StateEngineObject;

					if (answerSetAuto != null)
					{
						Melmedex.Common.Interop.DSObjectTypes.DSFindAnswersType val = stEng.get_FindAnswersType((uint)answerSetAuto.ID);
						return val == Melmedex.Common.Interop.DSObjectTypes.DSFindAnswersType.DSFindDynamicsAnswers;
					}
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Environment ID that enables filtering. Listeners and DisableFilter match entries on EnvId
	/// alone.
	/// </summary>
	class FilterInfo
	{
		private int _envId;
		public int EnvId
		{
			get => _envId;
			set => _envId = value;
		}

		public FilterInfo(int id)
		{
			_envId = id;
		}
	}
}
