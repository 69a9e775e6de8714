namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// The value must match the name in the DataEntity attribute on SolutionOptionsDataEntity.
    /// </summary>
    class StringConstants
	{
		// Data model node names

		public const string SolutionOptionsType = "SolutionOptionsDataEntity";
	}
}
