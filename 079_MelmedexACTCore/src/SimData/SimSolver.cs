/*
 * Binds a solver entity to extension callbacks. Each public hook forwards to its callback with the
 * user-facing solver wrapper and returns a fixed default when the extension supplies none. OnSolve
 * also gathers step values and reader lines from further callbacks and writes them to a results
 * text file whose name it keeps in ResultsFileName. Serialization adds a solver version number to
 * the base entity data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Runtime.Serialization;
using Melmedex.Utilities;
using System.Globalization;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;

namespace Melmedex.ACT.Core.SimData
{
	[Serializable]
	[DataModelSimEntityMap("Solver")]
	[TargetObject(Melmedex.ACT.Interfaces.UserObject.ObjectTypeEnum.Solver, Melmedex.ACT.Interfaces.UserObject.ObjectLocationEnum.System, IsDefault = true)]
	public class SimSolver : SimEntity, Melmedex.ACT.Interop.IAAPSolver
	{
		// ========================================
		// Solver callbacks
		[DataModelCallbackMap("OnSolve")]
		protected OnSolve OnSolveCallback;

		[DataModelCallbackMap("OnCheckResults")]
		protected OnCheckResults OnCheckResultsCallback;

		[DataModelCallbackMap("OnBeforeSolve")]
		protected OnBeforeSolve OnBeforeSolveCallback;
		
		[DataModelCallbackMap("OnWriteInputFile")]
		protected OnWriteInputFile OnWriteInputFileCallback;

		[DataModelCallbackMap("IsAnalysisValid")]
		protected IsSolverAnalysisValid IsAnalysisValidCallback;

		[DataModelCallbackMap("GetSteps")]
		protected GetSteps GetStepsCallback;

		[DataModelCallbackMap("GetFiles")]
		protected GetFiles GetFilesCallback;

		[DataModelCallbackMap("GetReader")]
		protected GetReader GetReaderCallback;

		/// <summary>
		/// Step values written one per line to the results file; the list is rebuilt on every
		/// OnSolve call that has a solve callback.
		/// </summary>
		private List<double> _stepsList;

		/// <summary>
		/// Stored in serialization data as SolverVersion, while _versionResultFile is the number on
		/// the VERSION line of the results file.
		/// </summary>
		private const int _versionObj = 1;
		private const int _versionResultFile = 2;

		// ----------------------------------------
		[DataModelAttributeMap("Analysis")]
		public string Analysis { get; internal set; }

		// ----------------------------------------
		[DataModelAttributeMap("Physics")]
		public string Physics { get; internal set; }

		// ----------------------------------------
		[DataModelAttributeMap("Toolbox")]
		public string ToolBox { get; internal set; }

		// ----------------------------------------
		public Interfaces.UserObject.IUserSolver UserEntity
		{
			get
			{
				return (Interfaces.UserObject.IUserSolver)base.UserEntity;
			}
		}

		// ========================================
		public SimSolver(SimDataManager manager)
			: base(manager)
		{
		}

		// ----------------------------------------
		public SimSolver(SimDataManager manager, int id)
			: base(manager, id)
		{
		}

		// ----------------------------------------
		// This is to create IUser object at the first _userEntity requests
		protected override Interfaces.UserObject.IUserObject CreateUserEntity()
		{
			return new Melmedex.ACT.Core.UserObject.UserSolver(this);
		}

		// ----------------------------------------
		public string AnalysisType
		{
			get
			{
				// Read from the solver definition rather than from the Analysis attribute above;
				// the cast throws if _definition is another definition type.
				return ((SimDataSolverDefinition)_definition).Analysis;
			}
		}

		// ----------------------------------------
		public string PhysicsType
		{
			get
			{
				return ((SimDataSolverDefinition)_definition).Physics;
			}
		}

		// ----------------------------------------
		public string GetFiles()
		{
			if (GetFilesCallback == null)
				return String.Empty;

			IEnumerable<string> result = GetFilesCallback.Invoke(UserEntity);
			// The returned names are joined with semicolons, so "a" and "b" give "a;b".
			return result.Join(";");
		}
		// ----------------------------------------
		public bool OnSolve()
		{
			// Without a solve callback, the solve counts as successful and no results file is
			// written.
			if (OnSolveCallback == null)
				return true;

			bool result = false;
			try
			{
				// do the action
				var progressHelper = this.Extension.ExtensionAPI.CreateProgressHelper();
				result = OnSolveCallback.Invoke(UserEntity, progressHelper.SetProgress);
				
				// A single step of 1.0 is the default. GetSteps replaces it only after a
				// successful solve, so a failed solve still writes a file with that one step.
				_stepsList = new List<double>() { 1.0 };
				if(GetStepsCallback != null)
				{
					if (result == true)
					{
						var steps = GetStepsCallback.Invoke(UserEntity);
						_stepsList.Clear();
						_stepsList.AddRange(steps);
					}
				}

				IEnumerable<string> reader = null;
				if (GetReaderCallback != null)
				{
					if (result == true)
					{
						reader = GetReaderCallback.Invoke(UserEntity);
						// An empty reader sequence is treated like none, so the header lines are
						// skipped. Otherwise the first item names the reader and each further item
						// becomes a READERINFO line.
						if ((reader != null) && (reader.Any() == false))
							reader = null;
					}
				}

				// If the user solver has no name set, the relative name file.actres is used and
				// also stored for later reads.
				string resultsFile = (UserEntity as UserSolver).ResultsFileName;
				if (resultsFile != null)
					ResultsFileName = resultsFile;
				else
					ResultsFileName = "file.actres";

				// write the result file
				using(StreamWriter strmWriter = new StreamWriter(ResultsFileName, false))
				{
					// Example: reader items "R" and "x" with steps 0.5 and 2 produce the lines
					// VERSION 2, EXTENSION followed by the serialized identifier, READER R,
					// READERINFO x, 0.5 and 2. Invariant culture keeps the decimal point
					// regardless of locale.
					if (reader != null)
					{
						strmWriter.WriteLine($"VERSION {_versionResultFile}");
						strmWriter.WriteLine($"EXTENSION {this.Extension.Identifier.Serialize()}");
						strmWriter.WriteLine($"READER {reader.First()}");

						foreach (string line in reader.Skip(1))
							strmWriter.WriteLine($"READERINFO {line}");
					}
					
					foreach (var step in _stepsList)
						strmWriter.WriteLine($"{step.ToString(CultureInfo.InvariantCulture)}");
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged, not rethrown. The returned value is whatever the solve
				// callback gave before the failure, or false if the callback itself threw.
				Log.WriteError(ex, LogMessageVisibility.Always);
			}

			return result;
		}
		// ----------------------------------------
		public void OnBeforeSolve()
		{
			if (OnBeforeSolveCallback != null)
				OnBeforeSolveCallback.Invoke(UserEntity);
		}
		// ----------------------------------------
		public bool OnWriteInputFile(string filename)
		{
			// Blank or whitespace names reach the callback as null.
			if (String.IsNullOrWhiteSpace(filename))
				filename = null;

			if (OnWriteInputFileCallback != null)
				return OnWriteInputFileCallback.Invoke(UserEntity, filename);
			else
				return true;
		}
		// ----------------------------------------
		public bool OnCheckResults()
		{
			if (OnCheckResultsCallback != null)
				return OnCheckResultsCallback.Invoke(UserEntity);
			else
				return true;
		}
		// ----------------------------------------
		public int IsAnalysisValid(bool firstCheck)
		{
			if (IsAnalysisValidCallback != null)
				return IsAnalysisValidCallback.Invoke(UserEntity, firstCheck);
			else
				return -1;
		}

		// ========================================
		protected SimSolver(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			int solverVersion = info.GetInt32("SolverVersion");
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The deserializing constructor above reads this same SolverVersion key, so the two
			// must stay in step.
			info.AddValue("SolverVersion", _versionObj);
		}

		public string ResultsFileName { get; set; }
	}
}
