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
		ResponseSurface = 2, /// <summary>ResponseSurface</summary>
		// Other names the callers use: values predicted by a response surface or simulated.
		Input = ResponseSurface, Metamodel = ResponseSurface, OptPrediction = ResponseSurface, RomPrediction = ResponseSurface,
		OUTPUT_SOURCE_RESPONSE_SURFACE = ResponseSurface,
		// A (custom) candidate's values of an optimization over a response surface (GetCandidateValues, GetCustomCandidateValues).
		Verification = ResponseSurface, Retained = ResponseSurface,
		Sample = Simulation, OUTPUT_SOURCE_VERIFICATION = Simulation, DirectOptimization = Simulation,
		Design = Simulation, DesignExploration = Simulation, Primary = Simulation,
		ExactOImported = Simulation, OriginalOnly = Simulation,
		Preferred = Simulation, Configured = Preferred, ROP = ResponseSurface
	}
}
