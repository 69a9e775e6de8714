namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	/// <summary>
	/// UserEdited is zero, so an output source that is never assigned reads as UserEdited.
	/// </summary>
	public enum OutputSource
	{
		UserEdited = 0, /// <summary>UserEdited</summary>
		Simulation = 1, /// <summary>Simulation</summary>
		ResponseSurface = 2 /// <summary>ResponseSurface</summary>
	}
}
