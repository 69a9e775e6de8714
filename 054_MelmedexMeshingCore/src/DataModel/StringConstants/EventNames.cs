namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
	/// <summary>
	/// Class containing supplied string constants that define the event names used for inter+application command invocation.
	/// </summary>
	public class EventNames
	{
		/// <summary>
		/// Constant to define FileSaveProjectSelected
		/// </summary>
		public const string FileSaveProjectSelected = "FileSaveProjectSelected";

		/// <summary>
		/// Constant to define Solve
		/// </summary>
		public const string Solve = "Solve";
	}
}
