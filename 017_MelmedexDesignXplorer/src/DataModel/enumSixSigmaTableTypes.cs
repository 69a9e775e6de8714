/*
 * Two six-sigma table types numbered from 1, so zero matches neither.
 */
namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.Core.DataSpecs;
	using Melmedex.DesignXplorer.Interop;


	/// <summary>
	/// Spec gives two option labels, one for each member.
	/// </summary>
	[Melmedex.Core.DataSpecs.Spec(OptionLabels=new string[] {
			"Quantile-Percentile",
			"Percentile-Quantile"})]
	public enum enumSixSigmaTableTypes
	{
		ProbabilityTable = 1, /// <summary>ProbabilityTable</summary>
		InverseProbabilityTable = 2 /// <summary>InverseProbabilityTable</summary>
	}
}
