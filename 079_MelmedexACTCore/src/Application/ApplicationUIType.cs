namespace Melmedex.ACT.Core.Application
{
	public enum ApplicationUIType
	{
		WinMFC,
		LinuxMainWin,
		Qt,
		/// <summary>
		/// Unknown is last, not zero, so an unassigned value reads as WinMFC.
		/// </summary>
		Unknown,
		// The project (workbench) window of the workbench add-in (088).
		WinForm
	}
}
