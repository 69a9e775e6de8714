/*
 * Extends the shared solver start tag with the CFX run-start assistant, passing the assistant's
 * cell directory, the persisted run data and the update options to the base class, and exposing
 * the assistant and its application run info.
 */
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.CFXCore.Utils;

namespace Melmedex.CFX.CFXCore.Rsm
{
	internal class CFXSolverTaskStartTag : SolverTaskStartTag
	{
		private readonly Foundation.Utils.ICUEAppRunInfo _cfxAppInfo;
		private readonly CFXRunStartAssistant runStartAssistant;

		/// <summary>
		/// Initializes a new instance of the CFXSolverTaskStartTag class
		/// </summary>
		internal CFXSolverTaskStartTag(CFXRunStartAssistant runStartAssistant, CFXPersistedRunData persistedRunData, UpdateOptions updateOptions) :
			base(runStartAssistant.CellDirectory, persistedRunData, updateOptions)
		{
			this.runStartAssistant = runStartAssistant;
			// The run info is read from the assistant once, here, so CFXAppInfo keeps returning
			// this value even if the assistant's AppRunInfo later changes.
			_cfxAppInfo = runStartAssistant.AppRunInfo;
		}

		/// <summary>
		/// Gets the applications cfx appinfo
		/// </summary>
		internal Foundation.Utils.ICUEAppRunInfo CFXAppInfo
		{
			get
			{
				return _cfxAppInfo;
			}
		}

		/// <summary>
		/// Gets the RunStartAssistant
		/// </summary>
		internal CFXRunStartAssistant RunStartAssistant
		{
			get
			{
				return this.runStartAssistant; 
			}
		}
	}
}
