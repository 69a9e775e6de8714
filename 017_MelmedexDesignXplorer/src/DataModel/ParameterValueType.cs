namespace Melmedex.DesignXplorer.DataModel
{
	using Melmedex.DesignXplorer.Interop;


	/// <summary>
	/// ActualValue is zero, so a value of this type left unset is treated as ActualValue rather
	/// than a variation.
	/// </summary>
	public enum ParameterValueType
	{
		ActualValue = 0, /// <summary>ActualValue</summary>
		VariationToReference = 1, /// <summary>VariationToReference</summary>
		Actual = ActualValue, // the name some callers use
		Reference = ActualValue
	}
}
