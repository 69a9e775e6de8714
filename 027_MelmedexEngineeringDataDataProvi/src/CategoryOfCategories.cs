namespace Melmedex.EngineeringData.DataProvider
{
	using System.Collections.Generic;
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// Category of categories is a category object which means it
	/// cannot contain data items. It contains either more 
	/// CategoryOfCategories objects or CategoryOfData objects or a mix of both.
	/// </summary>
	public class CategoryOfCategories : CategoryBase<ICategory>
	{
		/// <summary>
		/// Constructor for a category of data or categories
		/// </summary>
		/// <param name="parent">Parent instance of ICategory</param>
		/// <param name="displayName">User visible name of the category</param>
		/// <param name="relativeID">Relative path name of the category within the provider</param>
		/// <param name="subItemNames">Set of relative paths names of sub items.
		/// If this is a CategoryOfCategories, the sub items are other CategoryOfData or CategoryOfCategories.
		/// </param>
		public CategoryOfCategories(CategoryOfCategories parent, string displayName, string relativeID, IEnumerable<string> subItemNames)
			: base(parent, displayName, relativeID, subItemNames, CategoryType.CategoryOfCategories)
		{
		}
	}
}
