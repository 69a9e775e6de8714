namespace Melmedex.ACT.Core.SimData
{
	/// <summary>
	/// This enum defines the available sampling algorithms.
	/// </summary>
	public enum ContextSamplingEnum
	{
		/// <summary>
		/// Given explicitly as 0, so Correlation is 1.
		/// </summary>
		DOE = 0,
		Correlation
	}
}
