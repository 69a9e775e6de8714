namespace Melmedex.EngineeringData.DataProvider
{
	using System.Collections.Generic;
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// This is the base class for categories of categories and categories of data.
	/// The specialization occurs at the derived classes.
	/// </summary>
	/// <typeparam name="SUBITEM_TYPE">The derived class specialization of sub-item.</typeparam>
	public abstract class CategoryBase<SUBITEM_TYPE> : CategoryItemBase, ICategoryGeneric<SUBITEM_TYPE> where SUBITEM_TYPE : ICategoryItem
	{
		/// <summary>
		/// Using the ICategory interface is not type safe for the sub-item.
		/// Cache the sub-item in its own collection type so the interface methods
		/// can safely cast to the correct type.
		/// </summary>
		protected Dictionary<string, SUBITEM_TYPE> _cachedSubItems = new Dictionary<string, SUBITEM_TYPE>();

		/// <summary>
		/// The type of category: data or category of categories
		/// </summary>
		protected CategoryType _categoryType;

		/// <summary>
		/// Lock object to synchronize the sub item container
		/// </summary>
		protected readonly object _subItemCacheLock = new object();

		/// <summary>
		/// Collection of sub item relative ids
		/// </summary>
		protected List<string> _subItemRelativeIDColl;

		/// <summary>
		/// Constructor for a category of data or categories
		/// </summary>
		/// <param name="parent">Parent instance of ICategory</param>
		/// <param name="displayName">User visible name of the category</param>
		/// <param name="relativeID">Relative path name of the category within the provider</param>
		/// <param name="subItemRelativeIDColl">Set of relative paths names of sub items.
		/// If this is a CategoryOfData, the sub items are data items.
		/// If this is a CategoryOfCategories, the sub items are other CategoryOfData or CategoryOfCategories.
		/// </param>
		/// <param name="categoryType">What type of category. Used for type safety during subclassing</param>
		public CategoryBase(ICategory parent, string displayName, string relativeID, IEnumerable<string> subItemRelativeIDColl, CategoryType categoryType)
			: base(parent, displayName, relativeID)
		{
			this._categoryType = categoryType;
			// Copies the ids so that later changes to the caller's sequence do not change Count. A
			// null sequence throws here.
			this._subItemRelativeIDColl = new List<string>(subItemRelativeIDColl);
		}

		/// <summary>
		/// Generic get sub-item method
		/// </summary>
		/// <param name="name">The display name of the sub-item to retrieve</param>
		/// <param name="item">ICategoryItem of the difference type of category or data item that is being retrieved.</param>
		/// <returns>True if the item was found, false otherwise</returns>
		public bool GetItem(string name, out SUBITEM_TYPE item)
		{
			lock (this._classLock)
			{
				ICategoryItem subItem;
				var bItemFound = this.GetItem(name, out subItem);
				if (!bItemFound)
				{
					// The default for an interface type is null, so callers should check the
					// return value first.
					item = default(SUBITEM_TYPE);
					return false;
				}
				item = (SUBITEM_TYPE)subItem;
				return bItemFound;
			}
		}

		/// <summary>
		/// Count of subitems in this category
		/// </summary>
		public int Count
		{
			// Counts the relative ids given at construction, not items fetched from the provider.
			get { return this._subItemRelativeIDColl.Count; }
		}

		/// <summary>
		/// Retrieve a child item, either a Data Item or Category Of Data .
		/// </summary>
		/// <param name="name">The display name of the child to retrieve.</param>
		/// <param name="item">An ICategoryItem, IDataItem or ICategory instance of the object.</param>
		/// <returns>True if the item was successfully retrieved</returns>
		public bool GetItem(string name, out ICategoryItem item)
		{
			// Assigned before the lock because an out parameter must be set on every path.
			item = null;

			// Takes the same lock as the typed overload. Monitor locks are re-entrant, so calling
			// it from inside that lock cannot deadlock.
			lock (this._classLock)
			{
				var context = this.GetDataProviderContext();
				return context.GetCategoryItem(this, name, out item);
			}
		}

		/// <summary>
		/// Short name of the subitems in the category
		/// </summary>
		public List<string> ItemDisplayNameColl
		{
			// Returns the live list, so callers that change it also change Count.
			get { return this._subItemRelativeIDColl; }
		}

		/// <summary>
		/// Category type
		/// </summary>
		public CategoryType CategoryType
		{
			get { return this._categoryType; }
		}

		/// <summary>
		/// The relativeIDs of the category items
		/// </summary>
		public System.Collections.Generic.List<string> ItemRelativeIDColl
		{
			get { return this._subItemRelativeIDColl; }
		}
	}
}
