namespace Melmedex.EngineeringData.DataProvider
{
	using System.Collections.Generic;
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// A category of data is a category of leaf objects.  These objects
	/// are data items which contain values (data).  Categories of data
	/// cannot contain child categories.
	/// </summary>
	public class CategoryOfData : CategoryBase<IDataItem>
	{
		/// <summary>
		/// Constructor for a category of data 
		/// </summary>
		/// <param name="parent">Parent instance of ICategory</param>
		/// <param name="displayName">User visible name of the category</param>
		/// <param name="relativeID">Relative path name of the category within the provider</param>
		/// <param name="subItemNames">Set of relative paths names of sub items. The sub items are only other data items.
		/// </param>
		public CategoryOfData(CategoryOfCategories parent, string displayName, string relativeID, IEnumerable<string> subItemNames)
			: base(parent, displayName, relativeID, subItemNames, CategoryType.CategoryOfData)
		{
		}
	}
}
