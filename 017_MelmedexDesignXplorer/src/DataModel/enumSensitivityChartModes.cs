/*
 * Two sensitivity chart modes start at 1, so default zero matches neither.
 */
namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	public enum enumSensitivityChartModes
	{
		BarChart = 1, /// <summary>BarChart</summary>
		PieChart = 2 /// <summary>PieChart</summary>
	}
}
