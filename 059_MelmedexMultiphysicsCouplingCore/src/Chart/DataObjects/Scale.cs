/*
 * Axis scaling modes with fixed integer values: linear, base-10 logarithmic and natural
 * logarithmic.
 */
#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects
{
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	public enum Scale
	{
		Linear = 0,
		CommonLog = 1,
		NaturalLog = 2,
	}
}
#pragma warning restore 1591
