/*
 * Extension methods on IApplication that lazily create one shared strain state and one shared
 * restart state, then enable or disable filtering for an analysis on them. The api argument is
 * used only when a state is first created; later calls reuse the existing state. A Disable call
 * made first still creates the state, registering its listener, before it removes anything.
 */
namespace MechanicalTools
{
	public static class MechanicalApplicationExtension
	{
		/// <summary>
		/// Static, so one state of each kind is shared by every caller.
		/// </summary>
		internal static StrainCustomGuiState UiFiltering;        
		internal static RestartCustomGuiState restartUiFiltering;

		public static void EnableStrainDirtyFilter(this Melmedex.ACT.Interfaces.Common.IApplication application, Melmedex.ACT.Mechanical.MechanicalExtensionAPI api, Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			if (UiFiltering == null)
			{
				UiFiltering = new StrainCustomGuiState(api);
			}

			UiFiltering.EnableFilter(analysis);
		}
		 

		public static void DisableStrainDirtyFilter(this Melmedex.ACT.Interfaces.Common.IApplication application, Melmedex.ACT.Mechanical.MechanicalExtensionAPI api, Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			if (UiFiltering == null)
			{
				UiFiltering = new StrainCustomGuiState(api);
			}
			UiFiltering.DisableFilter(analysis);
		}
		 

		public static void EnableRestartDirtyFilter(this Melmedex.ACT.Interfaces.Common.IApplication application, Melmedex.ACT.Mechanical.MechanicalExtensionAPI api, Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			if (restartUiFiltering == null)
			{
				restartUiFiltering = new RestartCustomGuiState(api);
			}

			restartUiFiltering.EnableFilter(analysis);
		}
		 

		public static void DisableRestartDirtyFilter(this Melmedex.ACT.Interfaces.Common.IApplication application, Melmedex.ACT.Mechanical.MechanicalExtensionAPI api, Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			if (restartUiFiltering == null)
			{
				restartUiFiltering = new RestartCustomGuiState(api);
			}
			restartUiFiltering.DisableFilter(analysis);
		}
		 
	}
}
