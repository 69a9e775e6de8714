using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Core.Core;

using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.Utilities;



namespace Melmedex.MultiphysicsCoupling.Core
{
	/// <summary>
	/// Internal utility functions for SC extension.
	/// </summary>
	static class InternalUtilities
	{
		/// <summary>The restart step that means "the last restart point the run wrote".</summary>
		internal enum RestartStepOption
		{
			LastAutomatic = 0
		}

		/// <summary>
		/// Check if the value specified in the environment variable MELMEDEX_SC_PCENGINE determines whether
		/// new physics coupling engine should be used.
		/// </summary>
		internal static bool RunNewPhysicsCouplingEngine()
		{
			string environmentVariableValue = Environment.GetEnvironmentVariable("MELMEDEX_SC_PCENGINE");
			// Only the exact value "1" turns the engine on. Values such as "true" or " 1" leave it
			// off.
			if (environmentVariableValue != null && environmentVariableValue == "1")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get restart point
		/// </summary>
		/// <param name="analysisSettings">Analysis settings entity</param>
		/// <returns>Tuple with restart point step number and result file name. 
		/// In case of undefined restart step result file name is empty string.</returns>
		internal static Tuple<int, string> GetRestartStep(AnalysisSettingsEntity analysisSettings)
		{
			// If the initialization is neither of the two handled options, or no restart points
			// exist, the step is -1 and the file is empty.
			int restartStep = -1;
			string restartStepFile = string.Empty;
			if (analysisSettings.Initialization == InitializationType.ProgramControlled)
			{
				if (analysisSettings.RestartStepFile.Keys.Count > 0)
				{
					// The last key is taken in dictionary enumeration order, which is not
					// necessarily the largest step number.
					List<int> steps = new List<int>(analysisSettings.RestartStepFile.Keys);
					restartStepFile = analysisSettings.RestartStepFile[steps[steps.Count - 1]];
					restartStep = steps[steps.Count - 1];
				}
			}
			else if (analysisSettings.Initialization == InitializationType.RestartStepTime)
			{
				// If the chosen step has no file, TryGetValue sets the name to null, not empty,
				// while the step number is still returned.
				analysisSettings.RestartStepFile.TryGetValue(analysisSettings.RestartStep, out restartStepFile);
				restartStep = analysisSettings.RestartStep;
			}

			Tuple<int, string> result = Tuple.Create<int, string>(restartStep, restartStepFile);
			return result;
		}

		/// <summary>
		/// (Re)populates the list of available restart points.
		/// </summary>
		internal static void PopulateRestartPoints(
			IFullContext context,
			FilesHandler fileHandler,
			DataContainerReference containerRef, 
			bool tryToRemoveLast)
		{
			DataObjectContainer container = context.Project.GetContainerObject(containerRef,
				SCConstants.MagicKey) as DataObjectContainer;
			if (container == null || fileHandler == null)
			{
				return;
			}

			AnalysisSettingsEntity analysisSettings = 
				ListOperations.TryFirst(container.GetDataObjectsByType<AnalysisSettingsEntity>());
			if (analysisSettings == null)
			{
				return;
			}

			using (context.ContainerWriteLock(containerRef))
			{
				// Reset to Program Controlled so old restart points get cleared.
				analysisSettings.Initialization = InitializationType.ProgramControlled;
				analysisSettings.RestartStepTime.Clear();
				analysisSettings.RestartStepFile.Clear();

				// Get all result files (.res files) except SC results files disguised as .res files
				foreach (string resultFile in fileHandler.GetAllResultFiles())
				{
					// Files ending in ".scr_" are skipped whatever their letter case.
					if (!resultFile.ToLowerInvariant().EndsWith(".scr_".ToLowerInvariant(),
						StringComparison.InvariantCulture))
					{
						using (SCResultFile sCResult = new SCResultFile())
						{
							sCResult.OpenResultFile(resultFile);
							int resultStep = sCResult.GetResultStep();
							double resultTime = 0.0;
							// Result time is read only for transient analyses. Every other type
							// records 0 s.
							if (analysisSettings.AnalysisType == CoupledAnalysisType.Transient)
							{
								resultTime = sCResult.GetResultTime();
							}

							// If restarts are not supported, no restart points are recorded and
							// solution updates are turned off.
							if (Utilities.RestartsSupported(container))
							{
								// When two files report the same step, the file enumerated last
								// wins for both the time and the file name.
								if (!analysisSettings.RestartStepTime.ContainsKey(resultStep))
								{
									analysisSettings.RestartStepTime.Add(resultStep, new Quantity(resultTime, "s"));
								}
								else
								{
									analysisSettings.RestartStepTime[resultStep] = 
										new Quantity(resultTime, "s");
								}

								if (!analysisSettings.RestartStepFile.ContainsKey(resultStep))
								{
									analysisSettings.RestartStepFile.Add(resultStep, Path.GetFileName(resultFile));
								}
								else
								{
									analysisSettings.RestartStepFile[resultStep] = Path.GetFileName(resultFile);
								}
							}
							else
							{
								analysisSettings.DisableSolutionUpdate = true;
							}

							sCResult.CloseResultFile();
						}
					}
				}

				/* On some projects NS is not using the "ignoreFilesDeletion" on Folder Explorer. 
				* In this case, some deleted files might reflect on the Restart Points.
				* This code attempts to eliminate the (hopefully) removed last restart points.*/
				if (tryToRemoveLast)
				{
					if (analysisSettings.RestartStepTime.Count > 0)
					{
						List<int> steps = new List<int>(analysisSettings.RestartStepTime.Keys); 
						steps.Sort();
						int maximumKey = steps[steps.Count - 1];
						// The Initialization check can only fail if something set RestartStepTime
						// while the list was being rebuilt. After the reset above, the largest
						// step is always removed.
						if ((analysisSettings.Initialization != InitializationType.RestartStepTime) ||
							(analysisSettings.RestartStep != maximumKey))
						{
							analysisSettings.RestartStepTime.Remove(maximumKey);
							analysisSettings.RestartStepFile.Remove(maximumKey);
						}
					}
				}


				// The restart time and step default to the highest remaining step. When no points
				// remain, they become null and 0.
				if (analysisSettings.RestartStepTime.Count > 0)
				{
					List<int> steps = new List<int>(analysisSettings.RestartStepTime.Keys);
					steps.Sort();
					int maximumKey = steps[steps.Count - 1];
					analysisSettings.RestartTime = analysisSettings.RestartStepTime[maximumKey];
					analysisSettings.RestartStep = maximumKey;
				}
				else
				{
					analysisSettings.RestartTime = null;
					analysisSettings.RestartStep = 0;
				}
			}
		}
	}
}
