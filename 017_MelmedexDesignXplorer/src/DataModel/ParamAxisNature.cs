/*
 * Three internal parameter-axis kinds; Continuous, being 0, is the enum's default value.
 */
namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	internal enum ParamAxisNature
	{
		Continuous = 0, /// <summary>Continuous</summary>
		ManufacturableValues = 1, /// <summary>ManufacturableValues</summary>
		Discrete = 2 /// <summary>Discrete</summary>
	}
}
