namespace Melmedex.EngineeringData.DataProvider
{
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// Base class for data items. The data item knows how to create the interface set that decouples
	/// data item users from the particular implementation in a data provider.
	/// </summary>
	public abstract class DataItemBase : CategoryItemBase, IDataItem
	{
		/// <summary>
		/// This is an arbitrary object that is supplied by a data provider to provide a
		/// unique identifier for an instance of dataobject to determine changes.
		/// </summary>
		protected object _lastUpdateToken;

		/// <summary>
		/// This is a lengthy description of the node that can be used as help text.
		/// </summary>
		protected readonly string _description;

		/// <summary>
		/// This is a unique identifier for the node.
		/// </summary>
		protected readonly string _uniqueID;

		/// <summary>
		/// Constructor for data item
		/// </summary>
		/// <param name="parent">Parent instance of ICategory</param>
		/// <param name="displayName">User visible name of the data item</param>
		/// <param name="relativeID">Relative path name of the data item within the provider</param>
		/// <param name="uniqueID">Unique identifier for the data item</param>
		/// <param name="description">Lengthy description of the data item</param>
		public DataItemBase(ICategory parent, string displayName, string relativeID, string uniqueID, string description)
			: base(parent, displayName, relativeID)
		{
			// Stays null until a value or token is read through the provider.
			this._lastUpdateToken = null;
			this._uniqueID = uniqueID;
			this._description = description;
		}

		/// <summary>
		/// Return the current update token for this data item
		/// </summary>
		public object LastUpdateToken
		{
			get
			{
				// Obtain the context and perform the query
				var dataProviderContext = this.GetDataProviderContext();

				// Cleared first so a provider that leaves the out value unset does not leave an
				// older token behind.
				this._lastUpdateToken = null;

				dataProviderContext.GetLastUpdateToken(this, out this._lastUpdateToken);

				return this._lastUpdateToken;
			}
		}

		/// <summary>
		/// Extract the value of the data item into a string
		/// </summary>
		/// <param name="value">Output string containing the
		/// serialized value of the data item</param>
		/// <returns>True if the value was asked for successfully</returns>
		public bool GetValue(out string value)
		{
			var dataProviderContext = this.GetDataProviderContext();
			// Casts the context to IDataProvider. This throws if the context does not implement
			// it.
			return ((IDataProvider)dataProviderContext).GetDataItemValue((IDataItem)this, out value, out this._lastUpdateToken);
		}

		/// <summary>
		/// Unique identifier
		/// </summary>
		public string UniqueID
		{
			get { return this._uniqueID; }
		}

		/// <summary>
		/// Text description
		/// </summary>
		public string Description
		{
			get { return this._description; }
		}

		/// <summary>
		/// Create a data source for the current data item instance 
		/// </summary>
		/// <returns>Newly allocated data source</returns>
		public IDataSource CreateDataSource()
		{
			return new DataSource(this.GetDataProviderContext(), this);
		}

		/// <summary>
		/// Check if the data item has changed
		/// </summary>
		/// <param name="updateToken">Opaque value supplied by the data item</param>
		/// <returns>True if the data item has changed, false otherwise</returns>
		public bool HasChanged(object updateToken)
		{
			// Get a handle to our data provider
			var dataProviderContext = this.GetDataProviderContext();

			var bResults = false;
			// bResults is true when the tokens match. The result is inverted so that matching
			// tokens mean "not changed".
			if (!dataProviderContext.CompareUpdateTokens(updateToken, this.LastUpdateToken, out bResults))
				throw new DataProviderException("Failed to compare update tokens for data provider : " + dataProviderContext.ProviderType);

			return !bResults;
		}
	}
}
