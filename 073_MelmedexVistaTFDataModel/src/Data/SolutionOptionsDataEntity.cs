using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.VistaTF.DataModel.Data
{
	/// <summary>
	/// The data entity defining options for a solution.
	/// </summary>
	[DataEntity("SolutionOptionsDataEntity", ContainerTypes="Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution", Exposure=ExposureLevel.UserInterface)]
	public class SolutionOptionsDataEntity : DataObject
	{
		/// <summary>
		/// The type string and container are passed unchanged to the DataObject base.
		/// </summary>
		public SolutionOptionsDataEntity(string type, DataObjectContainer dref) :base(type, dref)
		{
		    // Matches the spec default of an empty string, so a new entity never holds a null
		    // prefix.
		    ExpressionPrefix = string.Empty;
		}

		/// <summary>
		/// The prefix used for output expressions.
		/// </summary>
		[Spec(IsPersistent = true,
			 Exposure = ExposureLevel.UserInterface,
			 Label = "Expression Prefix",
			 Usage = SpecUsage.Optional,
			 Default = "",
			 Group = "Output Properties")]
		public string ExpressionPrefix;
	}
}
