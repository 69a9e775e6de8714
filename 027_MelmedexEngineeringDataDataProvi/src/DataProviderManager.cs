using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Core;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// DataProviderManager manages all the IDataProviders in the system. It also manages all the
    /// IReaderWriterItf readers. It also serves as a proxy to data providers and translates
    /// IDataItem into IDataSource objects.
    /// </summary>
	public static class DataProviderManager
	{
        ////////////////////////////////////////////////////////////////////
        //////////////////////////VARIABLES/////////////////////////////////
        ////////////////////////////////////////////////////////////////////
        
        #region Variables       

        /// <summary>
        /// This is just a lock object that manages static method concurrency.
        /// It is used by most static methods.
        /// </summary>
		static private readonly object _classLock = new object();

        /// <summary>
        /// UniqueIDs are relative paths in string form. This string stores the separator.
        /// For example in the relative path : categoryID1:categoryID2:pkeyID1
        /// the separator is ":"
        /// </summary>
        public const char CATEGORY_ITEM_PATH_SEP = ':';
        
        /// <summary>
        /// DataSource strings are strings that you can use to create a datasource object. They are stored
        /// in the format : [company] + CHAR_SEP + [providerName] + CHAR_SEP + [UniqueID]. 
        /// </summary>
        public const string DATA_SOURCE_STR_REP_SEP = "::";

        /// <summary>
        /// This dictionary allows mapping from an ICategoryItem to the context in which the Category 
        /// creator created it (The DataProviderProxy). This can be used to get the context to which an 
        /// icategory item belongs. 
        /// </summary>
		static private Dictionary<ICategoryItem, IDataProviderProxy> _fullIDToContext = new Dictionary<ICategoryItem, IDataProviderProxy>();        
        
        /// <summary>
        /// In some cases when formats contain language sensitive data (certain reports for example) engineering data need 
        /// to return the data structures in a language specific manner. This property stores the current language used by 
        /// engineering data. 
        /// </summary>
        static private string _language = "en-us";

        /// <summary>
        /// Some functions of data provider act differently depending on whether the system has been initialized. This
        /// value stores the current initialization state. 
        /// </summary>
        static private bool _initialized = false;
        #endregion

        ////////////////////////////////////////////////////////////////////
        //////////////////////////PROPERTIES////////////////////////////////
        ////////////////////////////////////////////////////////////////////

        #region Properties

        /// <summary>
        /// Returns true if the manager has already been initialized.
        /// </summary>
        static public bool Initialized 
        { 
            get

            {
                bool gotLock = false;
                bool ret;

                try
                {
                    // Monitor.Enter with gotLock ensures Exit runs only if the lock was actually
                    // taken, even if an exception interrupts the Enter call itself. The same
                    // pattern is used throughout this class.
                    System.Threading.Monitor.Enter(_classLock, ref gotLock);

                    ret = _initialized;
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(_classLock);
                    }
                }

                return ret; 
            } 
        }

        /// <summary>
        /// Returns a collection of all the providers that have been activated. These are the providers that
        /// are ready to provide data-related services.
        /// </summary>
        static public IEnumerable<IDataProviderProxy> ActiveDataProviderColl { get { return DataProviderLoader.ActiveDataProviderColl; } }

        /// <summary>
        /// A DataProvider assembly may export several providers. This property is the collection of all the
        /// loaded providers.
        /// </summary>
        static public IEnumerable<string> LoadedDataProviderColl { get { return DataProviderLoader.LoadedDataProviderColl; } }

        /// <summary>
        /// Reader assembly may export several readers, each reader may support one to many formats. This
        /// property is the collection of names of all the formats supported by all the loaded readers.
        /// </summary>
        static public IEnumerable<string> SupportedFormatNameColl { get { return ReaderLoader.SupportedFormatNameColl; } }

        /// <summary>
        /// Collection of all possible IDataSource file types. This is the same as SupportedFormatNameColl but prepends a "*" before the format name.
        /// </summary>
        static public IEnumerable<string> SupportedFileTypeNameColl { get { return ReaderLoader.SupportedFileTypeNameColl; } }

        /// <summary>
        /// Returns collection of all the supported formats. Exported by the loaded readers using FormatInformation
        /// classes.
        /// </summary>
        static public IEnumerable<FormatInformation> SupportedFormatColl { get { return ReaderLoader.SupportedFormatColl; } }
        
        /// <summary>
        /// A reader assembly may export several concrete types that implement IReaderWriterItf. This is 
        /// the collection of all those concrete IReaderWriterItf types.
        /// </summary>
        static public IEnumerable<Type> LoadedReaderTypeColl { get { return ReaderLoader.LoadedReaderTypeColl; } }

        /// <summary>
        /// Returns the number of number unique concrete readers that have been loaded.
        /// </summary>
		static public int LoadedReaderCount { get { return ReaderLoader.LoadedReaderCount; } }
		
        /// <summary>
        /// Returns the number of different formats supported by all the currently loaded readers.
        /// </summary>
		static public int SupportedFormatCount { get { return ReaderLoader.SupportedFormatCount; } }

        /// <summary>
        /// Returns the language currently used by the manager.
        /// </summary>
        static internal string Language { get { return _language; } }

        #endregion

        ////////////////////////////////////////////////////////////////////
        ///////////////////////////STATICMETHODS////////////////////////////
        ////////////////////////////////////////////////////////////////////

        #region StaticMethods
        #region INITIALIZATION METHODS       

        /// <summary>
        /// Prepares the DataProviderManager for use. This includes specifying the language the manager supports and
        /// also instructing the manager to auto import all DataProviders, ReaderWriters, and Migration objects 
        /// exported from assemblies in the EngineeringData module's bin directory.
        /// </summary>
        /// <param name="language">The language that this DataProviderManager instance and all its subsystems should be localized to.</param>
        /// <param name="autoImportFromEDABin">Specifies that this init call will also import all otherwise un-imported assemblies in the EngineeringData Bin directory.</param>
        static public void Initialize(string language, bool autoImportFromEDABin)
        {
            // The language is overwritten even when the manager is already initialized, although
            // in that case the Initialize call below then returns without reloading anything.
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);
                _language = language;

                Initialize(autoImportFromEDABin, false);
            }
            finally
            {
                if (gotLock) { System.Threading.Monitor.Exit(DataProviderManager._classLock); }
            }
        }


		/// <summary>
		/// This method will take a given assembly and look for all DataProviders in it. Once they are found they will be
		/// instantiated and added to the DataProviderManager. It will the provide username and password attempt to
		/// activate the data provider. 
		/// </summary>
		/// <param name="assemblyName">Short assembly name is preferred. For example "Foo.bar"</param>
		/// <param name="username">Account Username required by the DataProvider</param>
		/// <param name="password">Account Password required by the DataProvider</param>
		/// <returns>Returns a list of DataProviderID objects that represent all the data providers the assembly
		/// supports. NULL on failure.</returns>
		static public List<DataProviderID> LoadProvidersFromAssembly(string assemblyName, string username, string password)
		{
			// The result of each activation is not checked, so the returned list may include
			// providers that failed to activate.
			List<DataProviderID> ret = LoadProvidersFromAssembly(assemblyName);

			// A null list means loading failed, and no activation is attempted.
			if (ret == null) { return ret; }

			foreach (DataProviderID id in ret)
			{
				ActivateDataProvider(id, username, password);
			}

			return ret;
		}

        /// <summary>
        /// This method will take a given assembly and look for all DataProviders in it. Once they are found they will be
        /// instantiated and added to the DataProviderManager
        /// </summary>
        /// <param name="assemblyName">Short assembly name is preferred. For example "Foo.bar"</param>
        /// <returns>Returns a list of DataProviderID objects that represent all the data providers the assembly
        /// supports. NULL on failure.</returns>
        static public List<DataProviderID> LoadProvidersFromAssembly(string assemblyName)
        {
            return DataProviderLoader.LoadProvidersFromAssembly(assemblyName, false);
        }

    	/// <summary>
		/// This method will take a given assembly and look for all Readers in it. Once they are found they will be
		/// instantiated and added to the DataProviderManager.
		/// </summary>
		/// <param name="assemblyName">Short assembly name is preferred. For example "Foo.bar"</param>
		static public void LoadReadersFromAssembly(string assemblyName)
        {
            LoadReadersFromAssembly(assemblyName, false);
        }

		/// <summary>
		/// This method will take a given assembly and look for all Readers in it. Once they are found they 
		/// will be instantiated and added to the DataProviderManager.
		/// </summary>
		/// <param name="assemblyName">Short assembly name is preferred. For example "Foo.bar"</param>
		/// <param name="skipAlreadyExists">When true, the reader list for this assembly will be ignored if it already exists.</param>
		static public void LoadReadersFromAssembly(string assemblyName, bool skipAlreadyExists)
		{
            ReaderLoader.LoadReadersFromAssembly(assemblyName, skipAlreadyExists, false);
		}
        #endregion

        #region SLOT METHODS

        static public bool GetImportSlotState(DPMImportGuiSlot slot, out bool visible, out bool enabled, out string text, out string image)
        {
            return DataProviderLoader.GetImportSlotState(slot, out visible, out enabled, out text, out image); 
        }

        /// <summary>
        /// A Slot is called by the GUI after it has called one of the Query import slot states based on the 
        /// generic user context of DataProviderRegularUserProtected. It is assumed that the GUI will not invoke this
        /// slot if query actions for that slot returned no states. 
        /// 
        /// The return value will be a link to an actual library in the form of a IDataSource.
        /// 
        /// Example usage:
        /// IDataSource src = DataProviderManager.InvokeImportSlot(DPMGuiSlot.Undefined);
        /// </summary>
        /// <param name="slot">The incoming import slot.</param>
        /// <returns>A data source object that represents the imported data source.</returns>
        static public IDataSource InvokeImportSlot(DPMImportGuiSlot slot)
        {
            DataProviderContainer container;
            string itemID;

            // Results are checked in this order: container, then item ID, then the success flag. A
            // missing container or item ID is reported even when ret is true.
            bool ret = DataProviderLoader.InvokeImportSlot(slot, out container, out itemID);

            if (container == null)
            {
                throw new DataProviderException("An unknown error occured while calling import for slot : " + slot.ToString());
            }

            if (String.IsNullOrEmpty(itemID))
            {
                throw new DataProviderException("ImportEngineeringData callback had invalid data.  The DataProvider did not specify a data item to import. Slot = " + slot + " DataProvider Type = " + container.MetaData.DataProviderType.ToString());
            }

            if (!ret)
            {
                throw new DataProviderException("ImportEngineeringData callback failed.");
            }

            // The returned data source is built through the cached lookup, so the provider named
            // by the container must be active or this throws.
            return CreateDataSource(container.Proxy.Company, container.Proxy.ProviderName, itemID);
        }
        #endregion
		
        /// <summary>
        /// Clears the DataProviderManager, allowing it to be used for another application if
        /// necessary.
        /// Could be included for use in unit tests, if you want to be able to use the
        /// DataProviderManager for several tests within a larger test set.
        /// </summary>
        static public void ResetManager()
		{
			bool gotLock = false;
			try
			{
				System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                // Only the loader's cache is cleared here. Loaded providers, readers and the
                // initialized flag are left in place, unlike Clear.
                DataProviderLoader.ClearCache();
            }
			finally 
			{
				if (gotLock) { System.Threading.Monitor.Exit(DataProviderManager._classLock); }
			}
		}

        #region SOURCESTRING METHODS
        /// <summary>
        /// This is the entire system entry point for all queries that reference Source Strings. Source Strings 
        /// contain a company, provider name, and unique ID. This method will verify that the source referenced 
        /// by the strings exists within an active IDataProviderProxy. 
        /// </summary>
        /// <param name="dSourceStr">DataSource String to check</param>
		static public void CheckDataSourceExists(string dSourceStr)
		{
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }
            if (!DataSourceExists(dSourceStr)) { throw new DataSourceNotFoundException("Data Source does not exist : " + dSourceStr); }
		}

		/// <summary>
        /// This is the entire system entry point for all queries that reference Source Strings. Source Strings 
        /// contain a company, provider name, and unique ID. This method will verify that the source referenced 
        /// by the strings exists within an active IDataProviderProxy. 
		/// </summary>
		/// <param name="dSourceStr">DataSource String to check</param>
		/// <returns>True if dSourceStr exists. False if dSourceStr doesnt exist or if the source string is invalid.</returns>
		static public bool DataSourceExists(string dSourceStr)
		{
            IDataSource src = null;

            try
            {
                // CreateDataSource throws for inactive providers and missing items. Every such
                // failure maps to false here.
                src = CreateDataSource(dSourceStr);
            }
            catch (Exception)
            {
                //IGNORE EXCEPTIONS AND RETURN FALSE
                return false;
            }
            
            // A null result means the string was null, empty or malformed.
            if (src == null) { return false; }

            return src.DataProviderProxy.DataItemExists(src.DataItem.UniqueID);
		}

        /// <summary>
        /// This version of DataSourceExists checks directly against the DataSource Object. 
        /// </summary>
        /// <param name="src">Data Source to check</param>
		/// <returns>True if src exists. False if src doesnt exist.</returns>
		static public bool DataSourceExists(IDataSource src)
        {
            // An inactive provider counts as "does not exist" without asking the provider. A null
            // src throws NullReferenceException rather than returning false.
            if (!IsDataProviderActive(src.DataProviderProxy.Company, src.DataProviderProxy.ProviderName))
            {
                return false;
            }
            bool ret;
			try 
			{
				ret = src.DataProviderProxy.DataItemExists(src.DataItem.UniqueID);
			}
			catch (Exception) 
			{
				//IGNORE EXCEPTIONS
				return false;
			}
			return ret;
        }

        /// <summary>
        /// Similar to DataSourceExists(IDataSource) except it checks directly against an IDataItem object.
        /// </summary>
        /// <param name="dataItem">IDataItem that represents an actual piece of data in a data provider.</param>
		/// <returns>True if dataItem exists. False if dataItem doesnt exist.</returns>
		static public bool DataSourceExists(IDataItem dataItem)
		{
			if (dataItem == null) { return false; }

            // The item is turned into a data source first, so the active-provider check in the
            // overload above also applies here.
            IDataSource src = dataItem.CreateDataSource();
            return DataSourceExists(src);
		}

        /// <summary>
		/// This method is checks if 'DataSrc' points to a valid disk provider or any other file provider.
		/// </summary>
		/// <param name="dSourceStr">provider location</param>
		/// <returns>False if the location 'DataSrc' points to a read/write-accessible file</returns>
		static public bool DataSourceIsReadOnly(string dSourceStr)
		{
			// Unlike DataSourceExists, this propagates exceptions from CreateDataSource for an
			// inactive provider or a missing item.
			IDataSource src = CreateDataSource(dSourceStr);

			// A null or malformed string yields false, which reads as writable.
			if (src == null) { return false; }

            // Any provider other than the DiskProvider is reported read-only. Only disk files are
            // asked for their actual file state.
            if (src.DataProviderProxy.ProviderType != typeof(DiskProvider)) { return true; }

            return DataProviderLoader.DiskProvider.IsFileReadOnly(src.DataItem);
        }

        /// <summary>
        /// This method returns a DataProvider that matches "companyName" and "providerName" but
        /// only if it's active.    
        /// </summary>
        /// <param name="companyName">Storage company name key.</param>
        /// <param name="providerName">Storage provider name key</param>
        /// <returns>An active IDataProviderProxy that matches company + provider name or NULL if none can be found.</returns>
        static public IDataProviderProxy GetActiveDataProvider(string companyName, string providerName)
        {
            return DataProviderLoader.GetActiveDataProvider(companyName, providerName);
        }

        /// <summary>
        /// This method returns a DataProvider that matches the ID if it's active.
        /// </summary>
        /// <param name="dataProviderID">Company and ProviderName that are used as search keys.</param>
        /// <returns>An active IDataProviderProxy that matches companyName and providerName or NULL if none can be found.</returns>
        static public IDataProviderProxy GetActiveDataProvider(DataProviderID dataProviderID)
        {
            return GetActiveDataProvider(dataProviderID.Company, dataProviderID.ProviderName);
        }

        #endregion

        #region PROVIDER MANAGEMENT METHODS

        /// <summary>
        /// Verifies that a DataProvider with matching companyName and providerName is loaded
        /// </summary>
        /// <param name="companyName">Value to compare with DataProvider.CompanyName</param>
        /// <param name="providerName">Value to compare with DataProvider.ProviderName</param>
        /// <returns>True if found</returns>
        static public bool IsDataProviderLoaded(string companyName, string providerName)
        {
            return DataProviderLoader.IsDataProviderLoaded(companyName, providerName);
        }

        /// <summary>
        /// Verifies that a DataProvider with matching companyName and providerName is 
        /// "Active". 
        /// </summary>
        /// <param name="companyName">Value to compare with DataProvider.CompanyName</param>
        /// <param name="providerName">Value to compare with DataProvider.ProviderName</param>
        /// <returns>True if found</returns>
        static public bool IsDataProviderActive(string companyName, string providerName)
        {
            return DataProviderLoader.IsDataProviderActive(companyName, providerName);
        }

        /// <summary>
        /// Verifies that a DataProvider with matching ID is loaded
        /// </summary>
        /// <param name="dataProviderID">Value to search for.</param>
        /// <returns>True if found</returns>
        static public bool IsDataProviderLoaded(DataProviderID dataProviderID)
        {
            return IsDataProviderLoaded(dataProviderID.Company, dataProviderID.ProviderName);
        }

        /// <summary>
        /// Verifies that a DataProvider with matching ID is "Active".
        /// </summary>
        /// <param name="dataProviderID">Value to search for.</param>
        /// <returns>True if found</returns>
        static public bool IsDataProviderActive(DataProviderID dataProviderID)
        {
            return IsDataProviderActive(dataProviderID.Company, dataProviderID.ProviderName);
        }

        /// <summary>
        /// This function will mark a particular DataProvider as "Active". In order for a DataProvider 
        /// to service any other requests it must first be activated.
        /// </summary>
        /// <param name="dataProviderID">Search value of activate</param>
        /// <param name="userName">Username of the context being used to perform the activation.</param>
        /// <param name="password">Password of the context being used to perform the activation.</param>
        /// <returns>True if found, False if not found, throws an exception if the username or password is denied.</returns>
        static public bool ActivateDataProvider(DataProviderID dataProviderID, string userName, string password)
        {
            return ActivateDataProvider(dataProviderID.Company, dataProviderID.ProviderName, userName, password);
        }

        /// <summary>
        /// This function will mark a particular DataProvider as "Active". In order for a DataProvider 
        /// to service any other requests it must first be activated. After activating the DataProvider,
        /// the final activation result (As a DataProviderProxy) will be placed in the activatedProvider variable.
        /// </summary>
        /// <param name="dataProviderID">Search value of the provider to activate</param>
        /// <param name="userName">Username of the context being used to perform the activation.</param>
        /// <param name="password">Password of the context being used to perform the activation.</param>
        /// <param name="activatedProvider">Returns the DataProvider instance that was passed to activated after successful activation.</param>
        /// <returns>True on succes, False and activatedProvider null on failure.</returns>
        static public bool ActivateDataProvider(DataProviderID dataProviderID, string userName, string password, out IDataProviderProxy activatedProvider)
        {
            return ActivateDataProvider(dataProviderID.Company, dataProviderID.ProviderName, userName, password, out activatedProvider);
        }

        /// <summary>
        /// Same as ActivateDataProviderUsingContext but uses a company name and provider name instead.
        /// </summary>
        /// <param name="companyName">Search value to match in the data provider map.</param>
        /// <param name="providerName">Search value to match in the data provider map.</param>
        /// <param name="userName">Username of the context being used to perform the activation.</param>
        /// <param name="password">Password of the context being used to perform the activation.</param>
        /// <returns>True if a matching DataProvider was found. False otherwise.</returns>
        static public bool ActivateDataProvider(string companyName, string providerName, string userName, string password)
        {
            IDataProviderProxy temp;
            return ActivateDataProvider(companyName, providerName, userName, password, out temp);
        }
        
        /// <summary>
        /// Same as ActivateDataProviderUsingContext but uses a company name, provider name, userName and password instead.
        /// The IDataProvider that was activated will be placed in 'activatedProvider' if the return value is true. 'activatedProvider'
        /// will be NULL on failure
        /// </summary>
        /// <param name="companyName">Search value to match in the data provider map.</param>
        /// <param name="providerName">Search value to match in the data provider map.</param>
        /// <param name="userName">Username of the context being used to perform the activation.</param>
        /// <param name="password">Password of the context being used to perform the activation.</param>
        /// <param name="activatedProvider">Returns the DataProvider instance that was passed to activated after successful activation.</param>
        /// <returns>True on succes, False and activatedProvider null on failure.</returns>
        static public bool ActivateDataProvider(string companyName, string providerName, string userName, string password, out IDataProviderProxy activatedProvider)
        {
            return DataProviderLoader.ActivateDataProvider(companyName, providerName, userName, password, out activatedProvider);
        }
        #endregion

        /// <summary>
        /// Removes all references to IReaderWriterItf objects, DataProviderProxy, IDataSource and
        /// IDataItems. Following a call to clear, the DataProviderManager will be in the same state it was 
        /// when it was first called, i.e. the equivalent of a new call to the constructor.
        /// </summary>
        static public void Clear()
        {
			bool gotLock = false;
			try
			{
				System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                DataProviderLoader.Clear();

				ReaderLoader.Clear();

				MigrationLoader.Clear();

				// The category mapping is emptied and the initialized flag is reset, so the next
				// Initialize call runs the full load again.
				_fullIDToContext.Clear();
                _initialized = false;
            }
			finally 
			{

				if (gotLock) { System.Threading.Monitor.Exit(DataProviderManager._classLock); }
			}
	    }

        /// <summary>
        /// Clears the context cache. 
        /// </summary>
        static public void ClearContextCache()
		{
			bool gotLock = false;
			try
			{
				System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                _fullIDToContext.Clear();
			}
			finally 
			{
				if (gotLock) { System.Threading.Monitor.Exit(DataProviderManager._classLock); }
			}
		}
        
        #region SOURCE STRING METHODS

        /// <summary>
        /// Creates a simple string representation of a data provider ID coming from an 
        /// IDataProviderProxy. This string is different than CreateSourceString for data sources
        /// because it only represents a company name and provider and not a unique ID as well.
        /// This is used with the Resource Archive Database.
        /// </summary>
        /// <param name="context">Data provider to get company and name from.</param>
        /// <returns>A string representation of this context's company and provider name.</returns>
        static public string CreateProviderID(IDataProviderProxy context)
        {
            // Unlike a source string, this holds only company and provider name, joined once by
            // "::".
            return context.Company + DataProviderManager.DATA_SOURCE_STR_REP_SEP + context.ProviderName;
        }

        static public string CreateProviderIDFromSourceString(string dSourceStr)
        {
            // For example, "A::B::x" gives "A::B", the same shape CreateProviderID produces from a
            // proxy.
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }
            return GetCompanyFromSourceString(dSourceStr) + DATA_SOURCE_STR_REP_SEP + GetProviderNameFromSourceString(dSourceStr);
        }

        static public bool IsValidDataSourcePath(string path)
        {
            // A path is valid when its first "::" starts after index 0, so the company part is not
            // empty, and a later, separate "::" also exists. For example, "A::B::x" gives IndexOf
            // 1 and LastIndexOf 4, so it is valid. "A::x" gives 1 and 1, so it is rejected. A null
            // path throws NullReferenceException here rather than returning false.
            return (path.IndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP) > 0) && (path.LastIndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP) != path.IndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP));
        }

        /// <summary>
        /// Creates a simple string from DataSource representing the company name, provider name,
        /// and unique ID. 
        /// </summary>
        /// <param name="dSource">Datasource to get company, provider and unique id from</param>
        /// <returns>A string representation of the mentioned data.</returns>
		static public string CreateSourceString(IDataSource dSource)
		{
            // The string is built from the proxy's company and provider name plus the item's
            // unique ID. For example, "A", "B" and "x" give "A::B::x".
            string dSourceStr = dSource.DataProviderProxy.Company +
                DataProviderManager.DATA_SOURCE_STR_REP_SEP +
                dSource.DataProviderProxy.ProviderName +
                DataProviderManager.DATA_SOURCE_STR_REP_SEP +
                dSource.DataItem.UniqueID;

            DataProviderDataCache cache = GetDPDataCache(dSource);

            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(cache.CacheLock, ref gotLock);

                // As a side effect the source is remembered in the provider's cache, as a clone,
                // so a later CreateDataSource on this string can be answered without calling the
                // provider. An existing entry is never replaced.
                if (!cache.DataSourceCache.ContainsKey(dSource.DataItem.UniqueID))
                {
                    cache.DataSourceCache.Add(dSource.DataItem.UniqueID, dSource.Clone());
                }
            }
            finally
            {
                if (gotLock)
                {
                    System.Threading.Monitor.Exit(cache.CacheLock);
                }
            }

            return dSourceStr;
        }

		/// <summary>
        /// Creates a simple string from using a company name, provider name, and unique ID.
		/// </summary>
		/// <param name="company">Company name</param>
		/// <param name="providerName">Provider name</param>
		/// <param name="uniqueID">This unique id doesnt have to be a valid unique id.</param>
		/// <returns>A string representation of company, providerName and uniqueID</returns>
		static public string CreateSourceString(string company, string providerName, string uniqueID)
		{
            lock (_classLock)
            {
                // The provider must be active even though the string is only being composed, so
                // this throws for an inactive provider.
                if (!IsDataProviderActive(company, providerName))
                {
                    throw new DataProviderNotActiveException("No active data provider by Company : " + company + ", ProviderName : " + providerName);
                }

                // Company and provider are compared case-insensitively against the disk constants.
                // For the DiskProvider, uniqueID is treated as a file path and converted through
                // the DiskProvider, instead of being appended as-is.
                if (string.Compare(company, DataProviderManager.DiskUtil.DISK_COMPANY, true) == 0 && string.Compare(providerName, DataProviderManager.DiskUtil.DISK_PROVIDER_NAME, true) == 0)
                {
                    return DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(uniqueID);
                }
                else
                {
                    return company + DataProviderManager.DATA_SOURCE_STR_REP_SEP + providerName + DataProviderManager.DATA_SOURCE_STR_REP_SEP + uniqueID;
                }
            }
            
            
		}

		/// <summary>
		/// Makes an IDataSource object from a company, provider name, and unique ID.
		/// </summary>
		/// <param name="company">Company name</param>
		/// <param name="providerName">Provider name</param>
		/// <param name="uniqueID">This unique id doesnt have to be a valid unique id.</param>
		/// <returns>An IDataSource object representing that company, providerName, and uniqueID.</returns>
		static public IDataSource CreateDataSource(string company, string providerName, string uniqueID)
		{
            // All three parts are required. Empty strings are rejected the same way as null, both
            // with ArgumentNullException.
            if (String.IsNullOrEmpty(company) || String.IsNullOrEmpty(providerName) || String.IsNullOrEmpty(uniqueID))
            {
                throw new ArgumentNullException("No arguments may be null or empty");
            }

            DataProviderDataCache cache = GetDPDataCache(company, providerName);

            // Lock order here is _classLock first, then cache.CacheLock, and it is repeated at
            // every nested acquisition in this method. On a cache hit a clone is returned, so
            // callers never receive the cached instance itself.
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                bool gotSecondLock = false;
                try
                {
                    System.Threading.Monitor.Enter(cache.CacheLock, ref gotSecondLock);

                    if (cache.DataSourceCache.ContainsKey(uniqueID))
                    {
                        return cache.DataSourceCache[uniqueID].Clone();
                    }
                }
                finally
                {
                    if (gotSecondLock)
                    {
                        System.Threading.Monitor.Exit(cache.CacheLock);
                    }
                }
            }
            finally
            {
                if (gotLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }

            // Both locks are released before this point, so the call to the provider's GetDataItem
            // below runs without holding _classLock or the cache lock.
            bool gotThirdLock = false;
            IDataProviderProxy context;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotThirdLock);

                if (!IsDataProviderActive(company, providerName))
                {
                    throw new DataProviderNotActiveException("There is no active DataProviderProxy for IDataProvider : Company = " + company + "ProviderName = " + providerName);
                }

                context = GetActiveDataProvider(company, providerName);
            }
            finally
            {
                if (gotThirdLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }


            IDataItem item;
            // Failure to resolve is reported by throwing, not by returning null. Callers that need
            // a yes/no answer go through DataSourceExists, which catches this.
            bool ret = context.GetDataItem(uniqueID, out item);

            if (!ret || item == null)
            {
                throw new DataSourceNotFoundException("Could not get the IDataItem for, Company : " + company + " , Provider : " + providerName + " , UniqueID : " + uniqueID);
            }

            IDataSource src = item.CreateDataSource();

            bool gotFourthLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotFourthLock);

                bool gotFinalLock = false;
                try
                {
                    System.Threading.Monitor.Enter(cache.CacheLock, ref gotFinalLock);

                    // Another thread may have cached this ID while the locks were released, so the
                    // first stored entry is kept and Add is never reached for a duplicate key.
                    if (!cache.DataSourceCache.ContainsKey(uniqueID))
                    {
                        cache.DataSourceCache.Add(uniqueID, src.Clone());
                    }
                }
                finally
                {
                    if (gotFinalLock)
                    {
                        System.Threading.Monitor.Exit(cache.CacheLock);
                    }
                }
            }
            finally
            {
                if (gotFourthLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }

            return src;
		}

		/// <summary>
        /// Makes an IDataSource object from the companyr name, provider name, and unique
        /// ID stored in the source string.
		/// </summary>
        /// <param name="dSourceStr">Datasource string to parse</param>
		/// <returns>An IDataSource object matching the incoming source string.</returns>
		static public IDataSource CreateDataSource(string dSourceStr)
        {
            // Null, empty or malformed strings give null instead of an exception. The
            // three-argument overload below still throws if the provider is inactive or the item
            // is missing.
            if (String.IsNullOrEmpty(dSourceStr)) { return null; }

            if (!IsValidDataSourcePath(dSourceStr)) { return null; }

            string company = GetCompanyFromSourceString(dSourceStr);
            string provider = GetProviderNameFromSourceString(dSourceStr);
            string uniqueID = GetUniqueIDFromDataSourceStr(dSourceStr);

            return CreateDataSource(company, provider, uniqueID);

		}

        /// <summary>
        /// Take a DataSource string representation and pulls out the company the DataSource
        /// belongs to.
        /// </summary>
        /// <param name="dSourceStr">Datasource string to parse</param>
        /// <returns>A string representing the company of this datasource.</returns>
        static public string GetCompanyFromSourceString(string dSourceStr)
        {
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }

            // The company is everything before the first "::". Validation above guarantees total >
            // 0.
            int total = dSourceStr.IndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP);
            return dSourceStr.Substring(0, total);
        }

        /// <summary>
        /// Take a DataSource string representation and pulls out the provider name representing
        /// the DataProvider the DataSource belongs to.
        /// </summary>
        /// <param name="dSourceStr">Datasource string to parse</param>
        /// <returns>A string representing the DataProvider that actually stores the resource repreented by this datasource</returns>
        static public string GetProviderNameFromSourceString(string dSourceStr)
        {
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }

            // Skip past the first separator, then cut at the next one. For example, "A::B::x"
            // gives parse2 = "B::x" and provider "B".
            int total = dSourceStr.IndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP);
            string parse2 = dSourceStr.Substring(total + DataProviderManager.DATA_SOURCE_STR_REP_SEP.Length);
            total = parse2.IndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP);
            return parse2.Substring(0, total);

        }


        /// <summary>
        /// Take a DataSource string representation and pulls out the UniqueID the
        /// DataSource represents.
        /// </summary>
        /// <param name="dSourceStr">Datasource string to parse</param>
        /// <returns>A relative path that represents the un-rooted resource path to the resource that this datasource represents.</returns>
        static public string GetUniqueIDFromDataSourceStr(string dSourceStr)
        {
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }
          
            // The unique ID is everything after the last "::", while the provider name is read
            // from between the first and second "::". For example, "A::B::c::d" yields company
            // "A", provider "B" and unique ID "d".
            int total = dSourceStr.LastIndexOf(DataProviderManager.DATA_SOURCE_STR_REP_SEP);
            return dSourceStr.Substring(total + DataProviderManager.DATA_SOURCE_STR_REP_SEP.Length);
        }

        #endregion

        #region REAER SPECIFIC METHODS
        /// <summary>
        /// Creates a proxy object that can be used to access all reader by their IReaderWriterItf
        /// interface.
        /// </summary>
        /// <returns>New IReaderWriterItf instance</returns>
        static public IReaderWriterItf GetDataSourceReader() { return new DataProviderReader(); }

        /// <summary>
        /// Returns the INTERNAL (file) format of a datasource if the format can be determined. "". 
        /// </summary>
        /// <param name="dSourceStr">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <returns>The format of the data in this datasource.</returns>
        static public string GetFormat(string dSourceStr, EngineeringDataType engineeringDataType)
        { 
            string format;
            Version version;
            GetFormatAndVersion(dSourceStr, engineeringDataType, out format, out version);
            return format;
        }
        
        /// <summary>
        /// Returns the INTERNAL (file) format of a datasource if the format can be determined. "". 
        /// </summary>
        /// <param name="dSource">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <returns>The format of the data in this datasource.</returns>
		static public string GetFormat(IDataSource dSource, EngineeringDataType engineeringDataType)
        {
            string format;
            Version version;
            GetFormatAndVersion(dSource, engineeringDataType, out format, out version);
            return format;

        }

        /// <summary>
        /// Returns the version of a datasource.
        /// </summary>
        /// <param name="dSourceStr">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <returns>The version of this datasource.</returns>
        static public Version GetVersion(string dSourceStr, EngineeringDataType engineeringDataType)
        {
            string format;
            Version version;
            GetFormatAndVersion(dSourceStr, engineeringDataType, out format, out version);
            return version;
        }

        /// <summary>
        /// Returns the version of a datasource.
        /// </summary>
        /// <param name="dSource">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <returns>The version of this datasource.</returns>
		static public Version GetVersion(IDataSource dSource, EngineeringDataType engineeringDataType)
        {
            string format;
            Version version;
            GetFormatAndVersion(dSource, engineeringDataType, out format, out version);
            return version;
        }

        /// <summary>
        /// Returns the INTERNAL (file) format and version of a datasource. If the format can't be resolved returns format = "" and version = null.
        /// </summary>
        /// <param name="dSourceStr">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <param name="format">Output format</param>
        /// <param name="version">Ouput version</param>
        static public void GetFormatAndVersion(string dSourceStr, EngineeringDataType engineeringDataType, out string format, out Version version)
        {
            if (!IsValidDataSourcePath(dSourceStr)) { throw new InvalidDataSourceException("Invalid Data Source String : " + dSourceStr); }
            
            // Validation runs first so that a malformed string throws InvalidDataSourceException
            // instead of reaching the overload below with a null source.
            GetFormatAndVersion(CreateDataSource(dSourceStr), engineeringDataType, out format, out version);
        }
        
        /// <summary>
        /// Returns the INTERNAL (file) format and version of a datasource. If the format can't be resolved returns format = "" and version = null.
        /// </summary>
        /// <param name="dSource">Datasource to analyze</param>
        /// <param name="engineeringDataType">Engineering Data Type to analyze</param>
        /// <param name="format">Output format</param>
        /// <param name="version">Ouput version</param>
        static public void GetFormatAndVersion(IDataSource dSource, EngineeringDataType engineeringDataType, out string format, out Version version)
        {
            // These defaults are the result when rawData holds only spaces, because
            // ResolveFormatAndVersion returns early without setting anything else.
            format = String.Empty;
            version = null;

            DataProviderDataCache cache = GetDPDataCache(dSource);

            bool gotClassLock = false;
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotClassLock);
                System.Threading.Monitor.Enter(cache.CacheLock, ref gotLock);

                // Results are cached per UniqueID only, not per engineeringDataType. Once an ID is
                // resolved, later calls return the stored pair whatever type is passed. Format and
                // version are always added together, so a hit in the format cache guarantees the
                // version cache has the key.
                if (cache.DataItemFormatCache.ContainsKey(dSource.DataItem.UniqueID))
                {
                    format = cache.DataItemFormatCache[dSource.DataItem.UniqueID];
                    version = cache.DataItemVersionCache[dSource.DataItem.UniqueID];
                    return;
                }

                string rawData;

                // Reading the value and resolving the format run while this provider's cache lock
                // is held. Any exception leaves both caches untouched, so failures are never
                // cached.
                bool ret = dSource.DataItem.GetValue(out rawData);

                if (!ret)
                {
                    throw new DataProviderException("Failed to get IDataItem value.  Company : " + dSource.DataProviderProxy.Company + ", ProviderName : " + dSource.DataProviderProxy.ProviderName + ", UniqueID = " + dSource.DataItem.UniqueID);
                }

                DataProviderManager.ResolveFormatAndVersion(rawData, engineeringDataType, out format, out version);



                cache.DataItemFormatCache.Add(dSource.DataItem.UniqueID, format);
                cache.DataItemVersionCache.Add(dSource.DataItem.UniqueID, version);

            }
            finally
            {
                if (gotLock)
                {
                    System.Threading.Monitor.Exit(cache.CacheLock);
                }
                if (gotClassLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }
        }

        /// <summary>
        /// Returns the format information containing the given format name
        /// </summary>
        /// <param name="formatName">Format name for which the format information is requested.</param>
        /// <returns>FormatInformation object corresponding to the given format.</returns>
        static public FormatInformation GetFormatInformationByName(string formatName)
        {
            return ReaderLoader.GetFormatInformationByName(formatName);
        }

        /// <summary>
        /// Returns the names of all formats supporting this generic data type set.
        /// By default this call filters out all formats marked as IsInternal = true. 
        /// To change this exlusion behavior, use the other overload "GetFormatInformation(Melmedex.EngineeringData.Utilities.EngineeringDataType engDataType, bool includeInternal)".
        /// </summary>
        /// <param name="engDataType">Engineering Data type for which the format information is requested.</param>
        /// <returns>Collection of formats corresponding to the given engineering data set.</returns>
        static public IEnumerable<FormatInformation> GetFormatInformation(EngineeringDataType engDataType)
        {
            return ReaderLoader.GetFormatInformation(engDataType, false);
        }

        /// <summary>
        /// Returns the names of all formats supporting this generic data type set.
        /// By default this call filters out all formats marked as IsInternal = true. 
        /// </summary>
        /// <param name="engDataType">Engineering Data type for which the format names are requested.</param>
        /// <returns>Collection of all the format names corresponding to the given engineering data set.</returns>
        static public IEnumerable<string> GetFormatNames(EngineeringDataType engDataType)
        {
            // The sequence is lazy. The format query runs only when the caller enumerates, and
            // formats marked internal are excluded.
            foreach (FormatInformation info in GetFormatInformation(engDataType))
            {
                yield return info.FormatName;
            }
        }

        /// <summary>
        /// Returns the format information supported by the given reader.
        /// By default this query will not return FormatInformation objects that are marked IsInternal = true. This can be changed
        /// using the other overload, GetFormatInformation(System.Type readerType, bool includeInternal). 
        /// </summary>
        /// <param name="readerType">Reader type for which the format information is requested.</param>
        /// <returns>Collection of all formats supported by the given reader.</returns>
        static public IEnumerable<FormatInformation> GetFormatInformation(Type readerType)
        {
            return ReaderLoader.GetFormatInformation(readerType, false);
        }

        /// <summary>
        /// Returns the format names supported by the given reader
        /// </summary>
        /// <param name="readerType">Reader type for which the format information is requested.</param>
        /// <returns>Collection of all format names supported by the given reader.</returns>
        static public IEnumerable<string> GetFormatNames(Type readerType)
        {
            foreach(FormatInformation info in GetFormatInformation(readerType))
            {
                yield return info.FormatName;
            }
        }

        /// <summary>
        /// Resolves the format and version for the given data and engineering data type.
        /// </summary>
        /// <param name="rawData">Engineering data.</param>
        /// <param name="engineeringDataType">Engineering data type for which the format is requested.</param>
        /// <param name="format">Format corresponding to the given data.</param>
        /// <param name="version">Version corresponding to the given data.</param>
        static public void ResolveFormatAndVersion(string rawData, EngineeringDataType engineeringDataType, out string format, out Version version)
        {
            format = String.Empty;
            version = null;

            // Only space characters are trimmed, so tabs or newlines count as content and go on to
            // the readers. A null rawData throws NullReferenceException here.
            if (rawData.Trim(' ').Length == 0) { return; }

            lock (_classLock)
            {
                bool foundFormat = false;

                FormatNotSupportedException firstWarning = null;

                // Every reader registered for this engineeringDataType is asked. Exactly one must
                // claim the data; zero claims ends in an exception below, and a second claim
                // throws immediately.
                foreach (ReaderContainer container in ReaderLoader.ReaderContainerColl)
                {
                    if (container.Metadata.EngDataType == engineeringDataType)
                    {
                        ICanRead reader = container.CanReadInstance;

                        string readable = String.Empty;
                        string version2 = String.Empty;

                        bool goodSrc = false;

                        try
                        {
                            // CanRead errors are handled in three tiers.
                            // VersionNotSupportedException aborts the whole resolution with a
                            // user-readable message. FormatNotSupportedException is kept (the
                            // first one only) and the next reader is tried. Any other exception
                            // silently skips this reader.
                            goodSrc = reader.CanRead(rawData, out readable, out version2);
                        }
                        catch (VersionNotSupportedException vex)
                        {
                            //throw to show the readable issue instead of swallowing it like every other reader error.
                            throw new UserReadableFailureException(vex.Message);
                        }
                        catch (FormatNotSupportedException fex)
                        {
                            //we got a warning, ignore the exception but hold on to the message and resend it later.
                            firstWarning = firstWarning ?? fex;
                            continue;
                        }
                        catch (Exception) 
                        {
                            //ignore any other unexpected errors, we totally expect that readers will be all over the place in terms of error handling
                            continue;
                        }                        

                        if (goodSrc)
                        {
                            // The claimed format must be exported by some reader's
                            // FormatInformation, and that FormatInformation must name this same
                            // reader type. Otherwise the claim is treated as a configuration error
                            // rather than a match.
                            if (!ReaderLoader.IsFormatSupported(readable))
                            {
                                throw new UnknownFormatException("Format : " + readable + ", Was returned by reader : " + container.Metadata.ReaderType.ToString() + ", But the reader did not Export format information for that type.");
                            }

                            if (ReaderLoader.GetFormatInformationByName(readable).SupportedByReader != container.Metadata.ReaderType)
                            {
                                throw new System.FormatException("Reader Conflict : Format = " + readable + ", Registered Reader Is : " + ReaderLoader.GetFormatInformationByName(readable).SupportedByReader.ToString() + ", But another reader said it can read the format : " + container.Metadata.ReaderType.ToString());
                            }

                            if (foundFormat)
                            {
                                throw new System.FormatException("Mutiple readers have said they can read the same data. Format 1 = " + format + ", Format 2 = " + readable);
                            }

                            foundFormat = true;
                            format = readable;
                            // The version string from the reader is converted here. The last
                            // accepted reader is the only one, since a second claim throws above.
                            version = VersionUtils.StringToVersion(version2);
                        }
                    }
                }

                // A stored FormatNotSupportedException is reported, as a warning, only when no
                // reader matched at all. If any reader matched, earlier warnings are dropped.
                if (!foundFormat)
                {
                    if (firstWarning != null)
                    {
                        //throw the real message. otherwise we get an unknown format ex. 
                        throw new UserReadableFailureException(firstWarning.Message, firstWarning).SetMessageType(MessageType.Warning);
                    }

                    throw new UnknownFormatException("Could not determine the format of the data");
                }
            }
        }

        /// <summary>
        /// Checks if a format is supported.
        /// </summary>
        /// <param name="format">Format string</param>
        /// <returns>True if the format is supported. False otherwise.</returns>
        static public bool IsFormatSupported(string format) { return ReaderLoader.IsFormatSupported(format); }
        
        #endregion

        #region LIBRARY METHODS

        /// <summary>
        /// Lists all the libraries that exist in all currently active providers within 
        /// DataProviderManager. 
        /// </summary>
        /// <returns>Collection of IDataSources, each representing a data library.</returns>
        static public IEnumerable<IDataSource> GetLibraries()
        {
            // The sequence is lazy and takes no lock. Providers activated or cleared during
            // enumeration are seen according to the loader's collection at that moment.
            foreach (DataProviderContainer dpc in DataProviderLoader.ActiveDataProviderContainerColl)
            {
                foreach (IDataItem item in dpc.Libraries)
                {
                    yield return item.CreateDataSource();
                }
            }
        }
        #endregion
        
        #endregion

        #region FriendStaticMethods
        /// <summary>
        /// Prepares the DataProviderManager for use using the language configured for the application locale.
        /// </summary>
        /// <param name="autoImportFromEDABin">Specifies that this init call will also import all otherwise un-imported assemblies in the EngineeringData Bin directory.</param>
        static internal void Initialize(bool autoImportFromEDABin)
        {
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);
                // Same as the public overload, but the language comes from the application locale
                // setting instead of the caller.
                _language = ApplicationConfiguration.GetMelmedexLocaleEnvironment();

                Initialize(autoImportFromEDABin, false);
            }
            finally
            {
                if (gotLock) { System.Threading.Monitor.Exit(DataProviderManager._classLock); }
            }
        }

        /// <summary>
        /// This is an internal factory method that creates all of the static globals that drive 
        /// the run-time engine. Specifically, this factory method shouldnt be used directly by
        /// any consumer, a consumer should only call the Initialize method. The general callstack in regards
        /// to this method is :
        /// 
        /// Initialize --> Initialize(true) --> Initialize(true, false) --> Initialize(bool, bool)     
        /// 
        /// The extra bool called 'loadTestObjects' is passed into all the third party loaders and tells them if 
        /// they should or should not load DataProvider objects that are marked as IsTestObject in their meta data.
        /// </summary>
        /// <param name="autoImportFromEDABin">If ture, will attempt to auto import all previously unknown assemblies from NewDataArchitecture/modules/EngineeringData/bin/</param>
        /// <param name="loadTestObjects">If true will tell all third party assemblies to allow IsTestObject objects from being loaded.</param>
        static internal void Initialize(bool autoImportFromEDABin, bool loadTestObjects)
        {
            lock (_classLock)
            {
                // Initialization is idempotent. _initialized becomes true only at the very end, so
                // if any step throws, the flag stays false and the next call runs every step
                // again.
                if (_initialized) { return; }

                // The three loaders are initialized before any assembly is scanned, and readers
                // from configuration are loaded before readers from the bin directory.
                DataProviderLoader.Initialize();

                ReaderLoader.Initialize();

                MigrationLoader.Initialize();

                ReaderLoader.LoadReadersFromConfig();

                if (autoImportFromEDABin)
                {
                    string edaBin = GetEDABinDirectory();

                    if (String.IsNullOrEmpty(edaBin) || !Directory.Exists(edaBin))
                    {
                        throw new Exception("Could not locate EngineeringData Bin Directory");
                    }

                    DirectoryInfo di = new DirectoryInfo(edaBin);

                    foreach (FileInfo fi in di.GetFiles())
                    {
                        // EndsWith here is case-sensitive, so a file ending in ".DLL" is not
                        // scanned.
                        if (fi.Name.EndsWith(".dll"))
                        {
                            // Files whose name contains "EngineeringData" are loaded only if they
                            // appear in the list below. Every other .dll in the directory is
                            // loaded without a name check.
                            if (fi.Name.Contains("EngineeringData"))
                            {
                                bool skipBinary = true;

                                switch (fi.Name)
                                {
                                    case "Melviren.EngineeringData.AutoDynReader.dll":
                                    case "Melviren.EngineeringData.DataProvider.dll":
                                    case "Melviren.EngineeringData.MatMLReaderWriter.dll":
                                    case "Melviren.EngineeringData.Test.EngineeringDataComponent.dll":
                                    case "Melviren.EngineeringData.Hdf5Reader.dll":
                                        skipBinary = false;
                                        break;
                                    default:
                                        skipBinary = true;
                                        break;
                                }

                                if (skipBinary) { continue; }
                            }

                            Assembly asm = null;
                            try
                            {
                                // Files that fail to load are skipped silently and do not stop
                                // initialization.
                                asm = Assembly.LoadFrom(fi.FullName);
                            }
                            catch (Exception) { continue; }

                            //hack to keep our assemblies from reloading into another domain using it's shortname (catches partial trust mix ups.)
                            try
                            {
                                // The assembly is resolved again by its full name through the
                                // current AppDomain, and that instance, not the one from LoadFrom,
                                // is handed to the loaders. A failure here also just skips the
                                // file.
                                asm = AppDomain.CurrentDomain.Load(asm.FullName);
                            }
                            catch (Exception) { continue; }

                            DataProviderLoader.LoadProvidersFromAssembly(asm, loadTestObjects);
                            // skipAlreadyExists is true here, so a reader set that is already
                            // registered for this assembly is left alone rather than loaded twice.
                            ReaderLoader.LoadReadersFromAssembly(asm, true, loadTestObjects);
                            MigrationLoader.LoadMigraters(asm, loadTestObjects);
                        }
                    }
                }

                _initialized = true;
            }
        }

        /// <summary>
        /// Puts a mapping between the incoming ICategoryItem and the IDataProviderProxy object that created
        /// and returned this ICategoryItem. This value in the mapping will later be used to look up the IDataProviderProxy
        /// that created the ICategoryItem. Since DataProvider's may re-use ICategoryItem instances, duplicate calls to this
        /// method with the same ICategoryItem will log the first IDataProviderProxy in the mapping and not override the
        /// stored value.
        /// </summary>
        /// <param name="item">ICategoryItem that will be either new to the mapping or a duplicate in which the context will not be re-written.</param>
        /// <param name="context">Context to store as value in the mapping. The context is the IDataProviderProxy that created the passed in IcategoryItem.</param>
        static internal void RegisterCategoryItem(ICategoryItem item, IDataProviderProxy context)
		{
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                if (item == null) { return; }
                // The first context registered for an item wins; later registrations of the same
                // item are ignored. A null item is ignored rather than throwing. Keys are matched
                // with the item's own Equals and GetHashCode.
                if (_fullIDToContext.ContainsKey(item)) { return; }

                _fullIDToContext.Add(item, context);
            }
            finally
            {
                if (gotLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }
		}

        /// <summary>
        /// Gets the IDataProviderProxy mapping that belongs to the incoming ICategoryItem. 
        /// </summary>
        /// <param name="item">Incoming ICategoryItem</param>
        /// <returns>IDataProviderProxy that is related to it or NULL if the ICategoryItem doesnt exist in the mapping.</returns>
        static internal IDataProviderProxy GetCategoryItemContext(ICategoryItem item)
		{
            bool gotLock = false;
            try
            {
                System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                // Returns null both for a null item and for an item that was never registered.
                if (item == null) { return null; }
                if (!_fullIDToContext.ContainsKey(item)) { return null; }

                return _fullIDToContext[item];
            }
            finally
            {
                if (gotLock)
                {
                    System.Threading.Monitor.Exit(DataProviderManager._classLock);
                }
            }
		}

        /// <summary>
        /// Gets the IDataProviderDataCache that belongs to the incoming company / provider name pair. 
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <param name="providerName">ProviderName</param>
        /// <returns>IDataProviderDataCache object thatbelongs to the incoming company / provider name pair.</returns>
        static internal DataProviderDataCache GetDPDataCache(string companyName, string providerName)
        {
            return DataProviderLoader.GetDPDataCache(companyName, providerName);
        }

        /// <summary>
        /// Gets the IDataProviderDataCache object that belongs to the contents of the datasource string.
        /// </summary>
        /// <param name="dSourceStr">Data source string to analyze for the company/provider name</param>
        /// <returns>IDataProviderDataCache object that belongs to the data source's contents</returns>
        static internal DataProviderDataCache GetDPDataCache(string dSourceStr)
        {
            string company = GetCompanyFromSourceString(dSourceStr);
            string provider = GetProviderNameFromSourceString(dSourceStr);

            // Validation inside the two getters already guarantees a non-empty company. This check
            // also rejects an empty provider part, as in "A::::x".
            if (String.IsNullOrEmpty(company) || String.IsNullOrEmpty(provider)) { throw new InvalidDataSourceException("Invalid Data Source Str : " + dSourceStr); }

            return GetDPDataCache(company, provider);
        }

        /// <summary>
        /// Gets the IDataProviderDataCache object that belongs to the contents of the datasource.
        /// </summary>
        /// <param name="dSource">Data source to analyze</param>
        /// <returns>IDataProviderDataCache object that belongs to the data source's contents</returns>
        static internal DataProviderDataCache GetDPDataCache(IDataSource dSource)
        {
            return GetDPDataCache(dSource.DataProviderProxy.Company, dSource.DataProviderProxy.ProviderName);
        }

        /// <summary>
        /// Gets the real reader that corresponds to the format.
        /// </summary>
        /// <param name="format">Format string</param>
        /// <returns>Reader that support the format specified or null if none exists.</returns>
        static internal IReaderWriterItf GetRealReader(string format) { return ReaderLoader.GetRealReader(format); }


        /// <summary>
        /// Gets the internal format of this data source then gets the real IReaderWriter object
        /// for that format.
        /// </summary>
        /// <param name="dSource">DataSource to get real IReaderWriter from.</param>
        /// <returns>An IReaderWritter object that supports the incoming IDataSource's format</returns>
        static internal IReaderWriterItf GetRealReader(IDataSource dSource, EngineeringDataType engineeringDataType)
		{
			// This resolves the format first, so it throws in the same cases GetFormatAndVersion
			// does, including unknown or ambiguous formats.
			return GetRealReader(GetFormat(dSource, engineeringDataType));
		}

        /// <summary>
        /// Returns all the FormatInformation objects for a data type. 
        /// </summary>
        /// <param name="engDataType">Engineering Data type to use in the search query.</param>
        /// <param name="includeInternal">If true, the query will allow internal reader information returned as well.</param>
        /// <returns>Collection of FormatInformation objects.</returns>
        static internal IEnumerable<FormatInformation> GetFormatInformation(EngineeringDataType engDataType, bool includeInternal)
        {
            return ReaderLoader.GetFormatInformation(engDataType, includeInternal);
        }

        /// <summary>
        /// This version of GetFormatInformation allows the caller to decide whether or not they wish to see FormatInformation
        /// that is marked as IsInternal = true.
        /// </summary>
        /// <param name="readerType">Reader type to search for in all FormatInformation objects</param>
        /// <param name="includeInternal">If true, the query will allow internal reader information returned as well.</param>
        /// <returns>Collection of FormatInformation objects.</returns>
        static internal IEnumerable<FormatInformation> GetFormatInformation(Type readerType, bool includeInternal)
        {
            return ReaderLoader.GetFormatInformation(readerType, includeInternal);
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Constructs a unique ID for a ICategoryItem of the format :
        /// [UniqueID]:[UniqueID]:[UniqueID]:[UniqueID].... and so on. 
        /// </summary>
        /// <param name="item">ICategoryItem to construct a relative path for.</param>
        /// <returns>Relative path for an ICategoryItem</returns>
        static private string GetCategoryItemFullID(ICategoryItem item)
		{
			// IDs are prepended while walking up through Parent, so each ID ends up followed by
			// the separator. For example, root "a" with child "b" gives "a:b:", and a null item
			// gives an empty string.
			string fullID = String.Empty;
			ICategoryItem currentItem = item;

			while (currentItem != null)
			{
                fullID = currentItem.RelativeID + DataProviderManager.CATEGORY_ITEM_PATH_SEP + fullID;
				currentItem = currentItem.Parent;
			}

			return fullID; 
		}

        /// <summary>
        /// Gets the EngineeringData bin directory via reflection.
        /// </summary>
        /// <returns>string representing the EngineeringData bin directory.</returns>
        static private string GetEDABinDirectory()
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();

            // This is the directory holding the assembly that contains this class, not the
            // process's working directory.
            return Directory.GetParent(currentAssembly.Location).FullName;

        }
        #endregion

        #region Utilities
        /// <summary>
        /// A Set of utility methods designed to simplify the use of DataProvider objects specifically dealing with disk files.
        /// </summary>
        static public class DiskUtil
		{
            public const string DISK_PROVIDER_NAME = "Disk";
            public const string DISK_COMPANY = "MELMEDEX";
			/// <summary>
			/// If the source string represents a DataSource from the DiskProvider, then this 
            /// method will check that the file itself still exists in the cache. If it doesnt
            /// it will add the file back into the provider.
			/// 
			/// Note : The 'DataSrc' is assumed to be in the same format as the output from the
			///		   MoveTempFileToUserFolder function in the ui tools (uitools/aneditmaterialpropertycontrol.cs).
			/// </summary>
            /// <param name="dSourceStr">A source string that should represent a DataSource from the DiskProvider</param>
			static public bool CheckAndAddToDiskProvider(string dSourceStr)
			{
                bool added;
				return CheckAndAddToDiskProvider(dSourceStr, out added);
            }

            /// <summary>
            /// Identical to the other method, but this version also returns weither it the file exists in the cache.
            /// </summary>
            /// <param name="dSourceStr">A source string that should represent a DataSource from the DiskProvider</param>
            /// <param name="added">On return, this value will equal true if the file was added otherwise its false.</param>
            /// <returns>True on success. False on failure</returns>
            static public bool CheckAndAddToDiskProvider(string dSourceStr, out bool added)
            {
                added = false;
                // Strings that are malformed or belong to another provider return false without
                // touching the DiskProvider.
                if (!IsValidDataSourcePath(dSourceStr)) { return false; }
                if (!DataSourceIsFromDiskProvider(dSourceStr)) { return false; }

                bool gotLock = false;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    // The unique ID is read from after the last "::". An empty ID, as in "A::B::",
                    // is rejected.
                    string uniqueID = DataProviderManager.GetUniqueIDFromDataSourceStr(dSourceStr);
                    if (String.IsNullOrEmpty(uniqueID)) { return false; }

                    // If the file is already known, true is returned with added left false. True
                    // therefore means "present now", not "newly added".
                    if (DataProviderLoader.DiskProviderProxy.DataItemExists(uniqueID)) { return true; }
                    // The display name is the file name without its extension. For example,
                    // "dir\mat.xml" becomes "mat".
                    DataProviderLoader.DiskProvider.AddUserFile(Path.GetFileNameWithoutExtension(uniqueID), uniqueID);

                    added = true;
                    return true;
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }
			}

            /// <summary>
            /// Returns weither the dsourceStr found in the DataProviderProxy
            /// </summary>
            /// <param name="dSourceStr">DataSource String to extract company and provider name from</param>
            /// <returns>True if this source string belongs to the DiskProvider</returns>
            static public bool DataSourceIsFromDiskProvider(string dSourceStr)
			{
                if (!IsValidDataSourcePath(dSourceStr)) { return false; }

                string company = GetCompanyFromSourceString(dSourceStr);
                string provider = GetProviderNameFromSourceString(dSourceStr);

                bool gotLock = false;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);
                    
                    DataProviderLoader.CheckDiskProviderExists();

                    // Company and provider are matched case-insensitively against the live
                    // DiskProvider proxy, not against the DISK_ constants.
                    if (String.Compare(company, DataProviderLoader.DiskProviderProxy.Company, true) != 0 ||
                        String.Compare(provider, DataProviderLoader.DiskProviderProxy.ProviderName, true) != 0)
                    {
                        return false;
                    }
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }

                return true;
            }

            /// <summary>
            /// Returns weither the dSource belongs to the DiskProvider
            /// </summary>
            /// <param name="dSource">DataSource</param>
            /// <returns>True if this data source belongs to the DiskProvider</returns>
            static public bool DataSourceIsFromDiskProvider(IDataSource dSource)
            {
                bool gotLock = false;
                
                bool returnVal;

                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    // This is a reference comparison, so it is true only for sources created from
                    // this exact proxy instance.
                    returnVal = dSource.DataProviderProxy == DataProviderLoader.DiskProviderProxy;

                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }

                return returnVal;
            }

			/// <summary>
			/// Moves or Adds a disk file to declared as a user-space file.
			/// 
			/// This method shouldnt be used unless you really know what your doing with it because it allows the 
            /// user to move a file that already exists in the file system for example, C:\my_file, the user can
            /// move that file to be stored globally so you can use the DataSource on it using the same syntax as
            /// you would any other provider.
			/// </summary>
			/// <param name="displayName">Name that this file should be displayed as in the provider.</param>
			/// <param name="fullPath">Full system path to file</param>
			/// <returns>A valid DataSourceStr to use with the system and reference this file.</returns>
			static public string AddToDiskProvider(string displayName, string fullPath)
			{
                bool gotLock = false;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    string retrievedPath = DataProviderLoader.DiskProvider.AddUserFile(displayName, fullPath);
                    // The returned string uses the path that AddUserFile gives back, which may
                    // differ from fullPath.
                    return DataProviderLoader.DiskProviderProxy.Company + DATA_SOURCE_STR_REP_SEP + DataProviderLoader.DiskProviderProxy.ProviderName + DATA_SOURCE_STR_REP_SEP + retrievedPath;
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }
			}

			/// <summary>
            /// Removes a user file using a unique ID. This method CAN throw exceptions if the file is locked
            /// by another process or for any other reason preventing the removal of the file. The file will still be
            /// removed from the DiskProvider. 
			/// </summary>
			/// <param name="uniqueID">Path relative to The DiskProvider's Root Node</param>
			static public void RemoveFromDiskProviderByUniqueID(string uniqueID)
			{
                bool gotLock = false;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    DataProviderLoader.DiskProvider.RemoveUserFile(uniqueID);

                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }
			}

			/// <summary>
            /// Removes a user file using a data source string. This method CAN throw exceptions if the file is locked
            /// by another process or for any other reason preventing the removal of the file. The file will still be
            /// removed from the DiskProvider.
			/// </summary>
			/// <param name="dSourceStr">DataSource String to remove</param>
			static public void RemoveFromDiskProviderByDataSourceString(string dSourceStr)
			{
                bool gotLock = false;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    // CreateDataSource throws for an inactive provider or an unknown item. Null
                    // comes back only for a malformed string.
                    IDataSource src = DataProviderManager.CreateDataSource(dSourceStr);

                    if (src == null) { throw new ArgumentException("Invalid source string."); }

                    // The proxy is matched by reference, so only sources from the current
                    // DiskProvider proxy can be removed.
                    if (src.DataProviderProxy != DataProviderLoader.DiskProviderProxy) { throw new ArgumentException("Source string does not belong to the DiskProvider"); }
                    DataProviderLoader.DiskProvider.RemoveUserFile(src.DataItem.UniqueID);

                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }
			}

            /// <summary>
			/// This method will take an absolute file path and return a Source string that represents that file.
			/// If the file is not presently in the disk provider, it will be AUTOMATICALLY added given the root location of the DiskProvider.
			/// </summary>
            /// <param name="filePath">File to check for</param>
            /// <returns>A string that represents the input filepath in the form of a DataSource string.</returns>
			static public string CreateSourceStringForLocalFile(string filePath)
			{
                bool gotLock = false;
                string retString;
                try
                {
                    System.Threading.Monitor.Enter(DataProviderManager._classLock, ref gotLock);

                    DataProviderLoader.CheckDiskProviderExists();

                    // The unique ID comes from the DiskProvider for this path. The file is not
                    // registered here; registration happens only through
                    // CheckAndAddToDiskProvider.
                    retString = DataProviderLoader.DiskProviderProxy.Company + DATA_SOURCE_STR_REP_SEP + DataProviderLoader.DiskProviderProxy.ProviderName + DATA_SOURCE_STR_REP_SEP + DataProviderLoader.DiskProvider.GetUniqueIDForFile(filePath);
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(DataProviderManager._classLock);
                    }
                }

                return retString;
			}

			/// <summary>
			/// This method is the same as CreateSourceStringForLocalFile but takes an extra param : checkAndAdd. If checkAndAdd is true, 
            /// the call will add the file to the  disk provider if never previously so or throw as error as expected if the file was never added to the
            /// DiskProvider meaning its not under your user folder.
            /// <seealso cref="CreateSourceStringForLocalFile(string)"/>
			/// </summary>
			/// <param name="filePath">Path to the file</param>
			/// <param name="checkAndAdd">If true, will forcefully add a new entry in the disk provider file list if the file hasnt ever been added yet.</param>
			/// <returns>A source string to use with the DataProvider system</returns>
			static public string CreateSourceStringForLocalFile(string filePath, bool checkAndAdd)
			{
				string ret = CreateSourceStringForLocalFile(filePath);

				if (checkAndAdd)
				{
					// The check reports success both for an existing entry and for a new one, so
					// this throws only when the string is malformed or not from the DiskProvider.
					bool added = CheckAndAddToDiskProvider(ret);
					if (!added) { throw new Exception("Invalid Source String : " + ret); }
				}

				return ret;
			}

            /// <summary>
            /// Creates a datasource from the given source. The source may be an absolute filepath or a datasource string. 
            /// Absolute filepaths will be added to the DiskProvider if they are not already there.
            /// Setting checkIfLocalFile to false will treat the source as a datasource string only.
            /// </summary>
            /// <param name="source">Absolute filepath or datasource string.</param>
            /// <param name="checkIfLocalFile">If true, the source is checked for being a local file first.</param>
            /// <returns>The data source for the given source.</returns>
			static public IDataSource CreateDataSource(string source, bool checkIfLocalFile)
			{

				string finalSrc = source;

				if (checkIfLocalFile)
				{
					// An existing file on disk takes priority: the source is converted to a
					// disk-provider string and registered before the existence check below.
					if (File.Exists(source))
					{
						finalSrc = CreateSourceStringForLocalFile(source);

						bool checkResult = CheckAndAddToDiskProvider(finalSrc);
						if (!checkResult)
						{
							throw new Exception("Invalid Source String : " + finalSrc);
						}
					}
					else
					{
						// A source that is neither an existing file nor a well-formed source
						// string is reported as a missing file.
						if (!IsValidDataSourcePath(source)) { throw new FileNotFoundException("Engineering Data file " + source + " not found", source); }
					}

					//Check whether the data source exits
					if (!DataSourceExists(finalSrc))
					{
						throw new FileNotFoundException("Engineering Data file " + finalSrc + " not found", finalSrc);
					}
				}

				// With checkIfLocalFile false, no file lookup happens, and a malformed string
				// returns null rather than throwing.
				return DataProviderManager.CreateDataSource(finalSrc);
			}

			/// <summary>
			/// This method will take a DataSource (Belonging to DiskProvider) and return the actual system path to the real file.
			/// This method assumes that the DataSource exists. 
			/// </summary>
            /// <param name="dSourceStr">Datasource string to find the system absolute path for.</param>
            /// <returns>An absolute path to the actual file being represented by the DataSource</returns>
			static public string GetFullFilePathForDataSource(string dSourceStr)
			{

                // This takes no lock and does not check that the string belongs to the
                // DiskProvider. The unique ID is simply passed to the DiskProvider.
                DataProviderLoader.CheckDiskProviderExists();

                return DataProviderLoader.DiskProvider.GetFullFilePathForUniqueID(DataProviderManager.GetUniqueIDFromDataSourceStr(dSourceStr));
			}

            /// <summary>
            /// This is a version of GetFullFilePathForDataSource but takes a IDataSource instead of a string.
            /// </summary>
            /// <param name="dSource">IDataSource to get full filepath for</param>
            /// <returns>An absolute path to the actual file being represented by the DataSource</returns>
			static public string GetFullFilePathForDataSource(IDataSource dSource)
			{
				// This round-trip through a source string also stores the source in its provider's
				// cache, as CreateSourceString does.
				return GetFullFilePathForDataSource(DataProviderManager.CreateSourceString(dSource));
			}
		}

		#endregion

		
		
	}
}
