namespace Melmedex.EngineeringData.DataProvider
{
	using System.Collections.Generic;
	using Melmedex.EngineeringData.DataProvider.Interfaces;

	/// <summary>
	/// Class structure is used to cache data items and little 
	/// bits of data about them so this data is readily available and easy to access.
	/// </summary>
	internal class DataProviderDataCache
	{
		/// <summary>
		/// Lock to coordinate cache access
		/// </summary>
		internal readonly object CacheLock = new object();

		/// <summary>
		/// Cache of data item formats
		/// </summary>
		internal Dictionary<string, string> DataItemFormatCache = new Dictionary<string, string>();

		/// <summary>
		/// Cache of data item versions
		/// </summary>
		internal Dictionary<string, System.Version> DataItemVersionCache = new Dictionary<string, System.Version>();

		/// <summary>
		/// Cache of data sources
		/// </summary>
		internal Dictionary<string, IDataSource> DataSourceCache = new Dictionary<string, IDataSource>();

		/// <summary>
		/// Clears all three caches under one lock so readers never see some caches cleared and
		/// others not.
		/// </summary>
		internal void ClearCaches()
		{
			lock (this.CacheLock)
			{
				this.DataSourceCache.Clear();
				this.DataItemFormatCache.Clear();
				this.DataItemVersionCache.Clear();
			}
		}
	}
}
