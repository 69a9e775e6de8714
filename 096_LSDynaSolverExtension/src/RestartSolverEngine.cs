using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;

namespace LSDynaSolverExtension
{
	///<summary>
	/// Restart Solver Engine to solve restart analysis
	/// </summary>
	public class RestartSolverEngine : SolverEngine
	{
		private string _restartinputFileName;
		private RestartWBLSDynaModel _restartmodel;
		private string _d3dumpFile = "d3dump01";

		/// <summary>
		/// Restart Solver Engine
		/// </summary>
		/// <param name="analysis"></param>
		/// <param name="model"></param>
		public RestartSolverEngine(IAnalysis analysis, WBLSDynaModel model) : base(analysis, model)
		{
			// The as-cast leaves _restartmodel null when the model is a plain WBLSDynaModel;
			// InitRestart then keeps the default dump file name and no input file name.
			_restartmodel = model as RestartWBLSDynaModel;
			InitRestart(analysis, model);
		}

		/// <summary>
		/// Restart Solver Engine
		/// </summary>
		/// <param name="analysis"></param>
		/// <param name="model"></param>
		/// <param name="progressFunc"></param>
		public RestartSolverEngine(IAnalysis analysis, WBLSDynaModel model, Func<int, string, bool> progressFunc) : base(analysis, model, progressFunc)
		{
			_restartmodel = model as RestartWBLSDynaModel;
			InitRestart(analysis, model);
		}

		private void InitRestart(IAnalysis analysis, WBLSDynaModel model)
		{
			// Registration runs before BuildCommandLineArgs so the restart argument functions are
			// in the dictionary when the conditions are matched.
			AppendRestartFunctionsToCommandFuncs();

			// collect command line conditions
			List<Tuple<string, string>> conditions = GetSolutionConditions(_restartmodel);

			if (_restartmodel != null)
			{
				_restartinputFileName = _restartmodel.RestartInputFileName;
				_d3dumpFile = _restartmodel.DumpFile;
			}

			if (analysis != null)
			{
				IUserSolver solver = analysis.Solver;
				if (solver != null)
				{
					// Get restart type
					ISimProperty restartType = solver.Properties.GetByName("Restart Type");
					if (restartType != null)
					{
						// Only a matching restart type adds a Restart_Type condition; an
						// unrecognised value still rebuilds the arguments, but none of the restart
						// functions keyed on Restart_Type will match.
						if (restartType.ValueString == LSDynaSolverExtension.ID_Simple_Restart)
						{
							conditions.Add(Tuple.Create("Restart_Type", "Simple"));
						}
						else if (restartType.ValueString == LSDynaSolverExtension.ID_SmallRestart)
						{
							conditions.Add(Tuple.Create("Restart_Type", "Small"));
						}
						else if (restartType.ValueString == LSDynaSolverExtension.ID_FullRestart)
						{
							conditions.Add(Tuple.Create("Restart_Type", "Full"));
						}

						// Rebuilding here replaces whatever the base constructor put in _cmdargs;
						// without a "Restart Type" property the base arguments are kept.
						_cmdargs = BuildCommandLineArgs(conditions);
					}
				}
			}
		}

		/// <summary>
		/// Append restart functions to the command line function dictionary
		/// </summary>
		private void AppendRestartFunctionsToCommandFuncs()
		{
			// When the base dictionary has no Arguments entry, nothing is registered and no R=, I=
			// or n= flags are ever produced.
			if (dict.ContainsKey(Arguments))
			{
				// Simple and Small restarts always get the dump file; Full gets it only for SMP,
				// since MPP Full uses the n= argument registered below instead.
				dict[Arguments].Add(new CommandLineFunc(AppendDumpFileArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Simple") }));
				dict[Arguments].Add(new CommandLineFunc(AppendDumpFileArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Small") }));
				dict[Arguments].Add(new CommandLineFunc(AppendDumpFileArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Full"), Tuple.Create("DistributedSolution", "SMP") }));
				// Small and Full restarts also pass the restart input file; Simple does not.
				dict[Arguments].Add(new CommandLineFunc(AppendRestartInputFileArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Small") }));
				dict[Arguments].Add(new CommandLineFunc(AppendRestartInputFileArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Full") }));
				dict[Arguments].Add(new CommandLineFunc(AppendMPPFullRestartArguments, new List<Tuple<string, string>>() { Tuple.Create("Restart", "Yes"), Tuple.Create("Restart_Type", "Full"), Tuple.Create("DistributedSolution", "MPP") }));
			}
		}

		/// <summary>
		/// Used internally to determine whether we should generate restart arguments
		/// </summary>
		/// <returns></returns>
		protected override Tuple<string, string> GetRestartCondition()
		{
			// This pair must match the first condition of every function registered above, so all
			// of them stay tied to the restart case.
			return Tuple.Create("Restart", "Yes");
		}

		/// <summary>
		/// Generate argument to indicate restart dump (e.g. dXXXX/d3dump01)
		/// </summary>
		/// <param name="arguments"></param>
		private string AppendDumpFileArguments(string arguments)
		{
			// With the default name this appends " R=d3dump01" to the existing arguments.
			return arguments + " R=" + _d3dumpFile;
		}

		/// <summary>
		/// Generate argument to indicate restart input file (e.g. file.k)
		/// </summary>
		/// <param name="arguments"></param>
		private string AppendRestartInputFileArguments(string arguments)
		{
			return arguments + " I=" + _restartinputFileName;
		}

		/// <summary>
		/// Generate argument for FULL RESTART MPP
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns></returns>
		private string AppendMPPFullRestartArguments(string arguments)
		{
			// Reads _restartmodel without a check, so this only works when the model passed in was
			// a RestartWBLSDynaModel.
			return arguments + " n=" + _restartmodel.D3Full;
		}

	}

}
