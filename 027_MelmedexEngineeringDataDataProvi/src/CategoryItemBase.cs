namespace Melmedex.EngineeringData.DataProvider
{
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// Classes that implement this interface are defined by data
	/// provider instances. The data structure is:
	/// 
	/// Category of Categories
	/// -# 1 or many Categories of Categories
	/// -# 0 or more Category of Category or Category of Data
	/// 
	/// Category of Data:
	/// -# 1 or many Categories of Data
	/// -# 0 or more Data Items at end
	/// -# Categories order themselves.  Derived classes define the order
	/// </summary>
	public abstract class CategoryItemBase : ICategoryItem
	{
		/// <summary>
		/// Display name for the category item
		/// </summary>
		protected readonly string _displayName;

		/// <summary>
		/// Parent ICategory instance
		/// </summary>
		protected readonly ICategory _parent;

		/// <summary>
		/// Relative identifier for the category item
		/// </summary>
		protected readonly string _relativeID;

		/// <summary>
		/// A data provider's context provides the implementation details
		/// for storing and persisting data.
		/// </summary>
		private IDataProviderProxy _cachedProviderContext;

		/// <summary>
		/// Lock object to synchronize access to the class members
		/// </summary>
		protected readonly object _classLock = new object();

		/// <summary>
		/// Constructor for a generic category item
		/// </summary>
		/// <param name="parent">Parent instance of ICategory</param>
		/// <param name="displayName">User visible name of the category</param>
		/// <param name="relativeID">Relative path name of the category within the provider</param>
		public CategoryItemBase(ICategory parent, string displayName, string relativeID)
		{
			this._displayName = displayName;
			this._relativeID = relativeID;
			this._parent = parent;
		}

		/// <summary>
		/// Display name of the category
		/// </summary>
		public string DisplayName
		{
			get { return this._displayName; }
		}

		/// <summary>
		/// Parent category
		/// </summary>
		public ICategory Parent
		{
			get { return this._parent; }
		}

		/// <summary>
		/// Relative name of this category.  The relative path name plus the parent path names make a fully qualified path name.
		/// </summary>
		public string RelativeID
		{
			get { return this._relativeID; }
		}

		/// <summary>
		/// Obtain a proxy object that is used to coordinate access to a The data provider instance.
		/// </summary>
		/// <returns>
		/// A reference to the active data provider context.
		/// </returns>
		protected IDataProviderProxy GetDataProviderContext()
		{
			// The lock stops two threads from both seeing null and each resolving a context.
			lock (this._classLock)
			{
				if (this._cachedProviderContext == null)
				{
					// This result is cached and never refreshed afterwards. If the call returns
					// null, the lookup is repeated on the next call.
					this._cachedProviderContext = DataProviderManager.GetCategoryItemContext(this);
				}
				return this._cachedProviderContext;
			}
		}
	}
}
