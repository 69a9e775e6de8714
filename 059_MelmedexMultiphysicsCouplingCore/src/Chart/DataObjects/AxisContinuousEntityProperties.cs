#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects
{
	using Melmedex.Core.DataModel;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public static class AxisContinuousEntityProperties
	{
		public const string QuantityName = "QuantityName";
		public const string Title = "Title";
		public const string Scale = "Scale";
		public const string AutomaticRange = "AutomaticRange";
		public const string RangeMinimum = "RangeMinimum";
		public const string RangeMaximum = "RangeMaximum";
	}
}
#pragma warning restore 1591
