/*
 * Keeps a process-wide registry of data providers found by reflection in assemblies, first as
 * loaded metadata and then, after authentication, as active containers that hold a proxy, the
 * provider's library data items and a cache. LoadProvidersFromAssembly scans types, builds
 * metadata from their attributes, registers it and activates the types marked to activate on load.
 * ActivateDataProvider creates the instance, wraps it in a proxy, authenticates it, fetches its
 * library items and may take an import menu slot. Import slots exist only after Initialize and
 * until Clear. Most members take the single class lock, and because C# locks are reentrant,
 * members that call each other under it do not block.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.DataProvider
{
  /// <summary>
  /// I do not want to deal with actually making this class thread safe so we can only use it internally
  /// </summary>
  internal static class DataProviderLoader
  {
    //Nothing should access _loadedProviderDict without locking
    //Some public methods on this class will lock it
    //Other methods will not lock it for performance reasons
    private static readonly Object _classLock = new Object();
    /// <summary>
    /// Loaded metadata keyed by company, then by provider name; each pair appears at most once
    /// because CheckProviderMetadataIsValid rejects duplicates before insertion.
    /// </summary>
    private static Dictionary<string, Dictionary<string, DataProviderMetaData>> _loadedProviderDict = new Dictionary<string, Dictionary<string, DataProviderMetaData>>();
    /// <summary>
    /// Activated providers, keyed like the loaded dictionary. A pair can be active only if it is
    /// also loaded, because ActivateDataProvider checks IsDataProviderLoaded first.
    /// </summary>
    private static Dictionary<string, Dictionary<string, DataProviderContainer>> _activeProviderDict = new Dictionary<string, Dictionary<string, DataProviderContainer>>();
    /// <summary>
    /// Import menu slots mapped to the container that owns each one, or to null while the slot is
    /// free. The keys are added only by Initialize.
    /// </summary>
    private static Dictionary<DPMImportGuiSlot, DataProviderContainer> _importMenuSlotDict = new Dictionary<DPMImportGuiSlot, DataProviderContainer>();
    /// <summary>
    /// Set together with _diskProviderProxy, and only when an activated instance's exact runtime
    /// type is DiskProvider. Clear leaves both fields as they are.
    /// </summary>
    private static DiskProvider _diskProvider = null;
    private static IDataProviderProxy _diskProviderProxy = null;
    /// <summary>
    /// Makes Initialize a no-op on repeat calls until Clear resets it.
    /// </summary>
    private static Boolean _initialized = false;

    internal static DiskProvider DiskProvider { get { lock (_classLock) { return _diskProvider; } } }
    internal static IDataProviderProxy DiskProviderProxy { get { lock (_classLock) { return _diskProviderProxy; } } }

    /// <summary>
    /// Yields the proxy of every active container. In an iterator the lock is taken when
    /// enumeration starts and held until it ends or the enumerator is disposed, so callers hold it
    /// while they loop.
    /// </summary>
    internal static IEnumerable<IDataProviderProxy> ActiveDataProviderColl
    {
      get
      {
        lock (_classLock)
        {
          foreach (var container in ActiveDataProviderContainerColl)
          {
            yield return container.Proxy;
          }
        }
      }
    }

    /// <summary>
    /// Yields the company of each loaded provider, once per provider. A company with two providers
    /// therefore appears twice.
    /// </summary>
    internal static IEnumerable<string> LoadedDataProviderColl
    {
      get
      {
        lock (_classLock)
        {
          foreach (var dict in _loadedProviderDict.Values)
          {
            foreach (var metaData in dict.Values)
            {
              yield return metaData.Company;
            }
          }
        }
      }
    }

    /// <summary>
    /// Flattens the nested active dictionary. Like the other iterators, it keeps the lock for as
    /// long as the caller enumerates.
    /// </summary>
    internal static IEnumerable<DataProviderContainer> ActiveDataProviderContainerColl
    {
      get
      {
        lock (_classLock)
        {
          foreach (var dict in _activeProviderDict.Values)
          {
            foreach (var container in dict.Values)
            {
              yield return container;
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns false with all outputs reset when the slot is NotSet, unknown, or free. Otherwise it
    /// builds the menu text from the proxy, so company C and provider P give "Import From C P...".
    /// </summary>
    internal static Boolean GetImportSlotState(DPMImportGuiSlot slot, out Boolean visible, out Boolean enabled, out string text, out string image)
    {
      lock (_classLock)
      {
        visible = false;
        enabled = false;
        text = String.Empty;
        image = String.Empty;

        if ((slot == DPMImportGuiSlot.NotSet) || (_importMenuSlotDict.ContainsKey(slot) == false))
          return false;

        DataProviderContainer container = _importMenuSlotDict[slot];

        if (container == null)
          return false;

        visible = true;
        enabled = true; //This is the only place that enabled gets set currently
        text = "Import From " + container.Proxy.Company + " " + container.Proxy.ProviderName + "...";
        image = container.MetaData.ImportMenuEntryImage;

        return true; //The Menu Item Entry Exists!
      }
    }

    /// <summary>
    /// Unlike GetImportSlotState, this reports bad or free slots by throwing. Its return value is
    /// the proxy's import result, and uniqueID comes from that import.
    /// </summary>
    internal static Boolean InvokeImportSlot(DPMImportGuiSlot slot, out DataProviderContainer container, out String uniqueID)
    {
      lock (_classLock)
      {
        container = null;
        uniqueID = string.Empty;

        // Checks run in order: NotSet, then a slot missing because Initialize has not run or Clear
        // has emptied the table, then a free slot.
        if (slot == DPMImportGuiSlot.NotSet)
          throw new DataProviderException("Invalid Slot : " + slot.ToString());

        if (_importMenuSlotDict.ContainsKey(slot) == false)
          throw new DataProviderException("Unexpected call to InvokeImportSlot.  DPM has not been intialized");

        if (_importMenuSlotDict[slot] == null)
          throw new DataProviderException("There is no activate data provider assigned to import slot : " + slot.ToString());

        container = _importMenuSlotDict[slot];
        return container.Proxy.ImportToEngineeringData(out uniqueID);
      }
    }

    /// <summary>
    /// Only the caches are cleared; every container stays active.
    /// </summary>
    internal static void ClearCache()
    {
      lock (_classLock)
      {
        foreach (string companyName in _activeProviderDict.Keys)
        {
          foreach (DataProviderContainer container in _activeProviderDict[companyName].Values)
          {
            container.Cache.ClearCaches();
          }
        }
      }
    }

    /// <summary>
    /// Adds the three slots, all free. AssignImportMenuSlot can find a slot only after this has
    /// run.
    /// </summary>
    internal static void Initialize()
    {
      lock (_classLock)
      {
        if (_initialized)
          return;

        _importMenuSlotDict.Add(DPMImportGuiSlot.Slot1, null);
        _importMenuSlotDict.Add(DPMImportGuiSlot.Slot2, null);
        _importMenuSlotDict.Add(DPMImportGuiSlot.Slot3, null);
        _initialized = true;
      }
    }

    /// <summary>
    /// Also empties the slot table, so Initialize must run again before any import slot can be
    /// assigned or invoked.
    /// </summary>
    internal static void Clear()
    {
      lock (_classLock)
      {
        _activeProviderDict.Clear();
        _loadedProviderDict.Clear();
        _importMenuSlotDict.Clear();
        _initialized = false;
      }
    }

    /// <summary>
    /// Returns null instead of throwing when either key is absent.
    /// </summary>
    internal static DataProviderContainer GetDPContainer(string companyName, string providerName)
    {
      lock (_classLock)
      {
        if (_activeProviderDict.ContainsKey(companyName) == false)
          return null;

        if (_activeProviderDict[companyName].ContainsKey(providerName) == false)
          return null;

        return _activeProviderDict[companyName][providerName];
      }
    }

    internal static IDataProviderProxy GetActiveDataProvider(string companyName, string providerName)
    {
      // Returns null when the provider is not active, because GetDPContainer
      // returns null in that case.
      DataProviderContainer container = GetDPContainer(companyName, providerName);
      return (container == null) ? null : container.Proxy;
    }

    /// <summary>
    /// Returns true with the existing proxy if the pair is already active. It returns false if the
    /// pair is not loaded or authentication fails, and throws if instance creation or a library
    /// lookup fails.
    /// </summary>
    internal static Boolean ActivateDataProvider(string companyName, string providerName, string userName, string password, out IDataProviderProxy activatedProvider)
    {
      lock (_classLock)
      {
        activatedProvider = null;

        if (IsDataProviderLoaded(companyName, providerName) == false)
          return false;

        // The company entry is created before authentication, so a failed activation can leave an
        // empty inner dictionary. Lookups treat that the same as an absent company.
        if (_activeProviderDict.ContainsKey(companyName) == false)
          _activeProviderDict.Add(companyName, new Dictionary<string, DataProviderContainer>());
        else if (_activeProviderDict[companyName].ContainsKey(providerName))
        {
          activatedProvider = _activeProviderDict[companyName][providerName].Proxy;
          return true; //the requested Provider seems to already be Activated
        }

        DataProviderMetaData metaData = _loadedProviderDict[companyName][providerName];
        IDataProvider newDataProvider = metaData.CreateInstance();

        if (newDataProvider == null)
          throw new DataProviderException("Failed to create an instance of " + metaData.DataProviderType.ToString());

        activatedProvider = CreateProxy(metaData, newDataProvider);

        Boolean success = activatedProvider.Authenticate(userName, password, null);

        if (success == false)
        {
          activatedProvider = null;
          return false;
        }

        // This is an exact type comparison, so subclasses of DiskProvider do not set the disk
        // provider fields.
        if (newDataProvider.GetType() == typeof(DiskProvider))
        {
          _diskProvider = (DiskProvider)newDataProvider;
          _diskProviderProxy = activatedProvider;
        }

        //Get all of the IDataItems
        List<IDataItem> dataItemColl = new List<IDataItem>();
        // Every library declared through LibraryAttribute must resolve through the new proxy, or
        // activation throws and the provider is not added as active.
        foreach (string uniqueID in metaData.LibraryUniqueIDColl)
        {
          IDataItem retrivedDataItem = null;
          success = activatedProvider.GetDataItem(uniqueID, out retrivedDataItem);

          if (success == false)
            throw new DataProviderException("Failed to get IDataItem for Library : " + uniqueID + ", From Provider : " + metaData.DataProviderType.ToString());

          dataItemColl.Add(retrivedDataItem);
        }

        var newContainer = new DataProviderContainer(metaData, activatedProvider, dataItemColl);
        
        // The slot is assigned before the container is registered. If no slot is free,
        // AssignImportMenuSlot throws and the provider is not recorded as active.
        if (newContainer.MetaData.WantsImportMenuEntry)
          AssignImportMenuSlot(newContainer);

        _activeProviderDict[companyName].Add(providerName, newContainer);

        return true;
      }
    }

    internal static Boolean IsDataProviderLoaded(string companyName, string providerName)
    {
      lock (_classLock)
      {
        if (_loadedProviderDict.ContainsKey(companyName) == false)
          return false;

        return _loadedProviderDict[companyName].ContainsKey(providerName);
      }
    }

    internal static Boolean IsDataProviderActive(string companyName, string providerName)
    {
      lock (_classLock)
      {
        if (_activeProviderDict.ContainsKey(companyName) == false)
          return false;

        return _activeProviderDict[companyName].ContainsKey(providerName);
      }
    }

    /// <summary>
    /// Loads the assembly by name, then registers its providers under the lock taken by the
    /// overload below.
    /// </summary>
    internal static List<DataProviderID> LoadProvidersFromAssembly(string assemblyName, Boolean loadTestObjects)
    {
      var assembly = AssemblyUtils.LoadAssemblyIntoAppDomain(assemblyName);
      return LoadProvidersFromAssembly(assembly, loadTestObjects);
    }

    /// <summary>
    /// Returns IDs only for types accepted in this call. Exceptions from metadata checks or
    /// activate-on-load propagate out, but providers registered before the exception stay
    /// registered.
    /// </summary>
    internal static List<DataProviderID> LoadProvidersFromAssembly(System.Reflection.Assembly loadedAssembly, Boolean loadTestObjects)
    {
      lock (_classLock)
      {
        var retIDColl = new List<DataProviderMetaData>();

        Type[] types = null;
        try
        {
          try
          {
            types = loadedAssembly.GetTypes();
          }
          catch (System.Reflection.ReflectionTypeLoadException ex)
          {
            // ReflectionTypeLoadException.Types holds null for each type that failed to load,
            // which is why the loop checks type for null.
            types = ex.Types;
          }

          if (types == null)
            return new List<DataProviderID>();

          foreach (Type type in types)
          {
            // A TypeLoadException on a single type skips only that type.
            try
            {
            //Weed out the non-DataProviders (note - looking for the interface as an explicit type doesnt work here...)
            if ((type != null)
              && (type.GetInterface(typeof(IDataProvider).ToString()) != null)
              && (type.GetInterface(typeof(IDataProviderProxy).ToString()) == null)
              && (type != typeof(IDataProviderProxy)))
            {
              // Throws if the type lacks DataProviderDefinitionAttribute. This is a plain
              // Exception, so the TypeLoadException handlers do not catch it.
              DataProviderMetaData metaData = CreateDataProviderMetaData(type, loadedAssembly.Location);

              // Test objects are registered only when loadTestObjects is true.
              if ((metaData.IsTestObject == false) || (loadTestObjects == true))
              {
                CheckProviderMetadataIsValid(metaData);
                retIDColl.Add(metaData);

                if (_loadedProviderDict.ContainsKey(metaData.Company) == false)
                  _loadedProviderDict.Add(metaData.Company, new Dictionary<string, DataProviderMetaData>());

                _loadedProviderDict[metaData.Company].Add(metaData.ProviderName, metaData);
                // Runs after registration so that the IsDataProviderLoaded check inside
                // ActivateDataProvider passes. The nested lock is reentrant.
                HandleActivateOnLoad(metaData);
              }
            }
            }
            catch (TypeLoadException)
            {
            }
          }
        }
        catch (TypeLoadException)
        {
          // Providers registered before the TypeLoadException stay in _loadedProviderDict and
          // are returned below.
        }

        var returnList = new List<DataProviderID>();
        foreach (DataProviderMetaData metaData in retIDColl)
        {
          returnList.Add(new DataProviderID(metaData.Company, metaData.ProviderName));
        }
        return returnList;
      }
    }

    /// <summary>
    /// Throws DataProviderNotActiveException rather than returning null, which differs from
    /// GetDPContainer.
    /// </summary>
    internal static DataProviderDataCache GetDPDataCache(string companyName, string providerName)
    {
      lock (_classLock)
      {
        if (IsDataProviderActive(companyName, providerName) == false)
          throw new DataProviderNotActiveException("Expected Data Provider to be active : " + companyName + " " + providerName);

        return _activeProviderDict[companyName][providerName].Cache;
      }
    }

    internal static void CheckDiskProviderExists ()
    {
      lock (_classLock)
      {
        // Both fields are set only when a DiskProvider is activated, so this throws until that has
        // happened.
        if (_diskProviderProxy == null || _diskProvider == null)
          throw new Exception ("Disk Provider not found!");
      }
    }

    /// <summary>
    /// Chooses the internal proxy when the assembly file path contains the fixed marker string, and
    /// the external proxy otherwise.
    /// </summary>
    private static IDataProviderProxy CreateProxy(DataProviderMetaData metaData, IDataProvider newDataProvider)
    {
      if (metaData.AssemblyFileName.Contains("Melviren.EngineeringData"))
        return new InternalDataProviderProxy(newDataProvider, metaData);
      else
        return new ExternalDataProviderProxy(newDataProvider, metaData);
    }

    /// <summary>
    /// Runs before insertion so that the dictionary Add in LoadProvidersFromAssembly cannot hit an
    /// existing key.
    /// </summary>
    private static void CheckProviderMetadataIsValid(DataProviderMetaData metadata)
    {
      if (metadata == null)
        throw new Exception("Failed to load metadata for an IDataProvider");

      if (String.IsNullOrEmpty(metadata.ProviderName))
        throw new Exception("Data Provider of Type : " + metadata.DataProviderType.ToString() + ", Is has an invalid ProviderName");

      if (String.IsNullOrEmpty(metadata.Company))
        throw new Exception("Data Provider of Type : " + metadata.DataProviderType.ToString() + ", Is has an invalid Company");

      if (_loadedProviderDict.ContainsKey(metadata.Company) &&
        _loadedProviderDict[metadata.Company].ContainsKey(metadata.ProviderName))
        throw new Exception("Data Provider already exist for Company = " + metadata.Company + ", Provider = " + metadata.ProviderName);
    }

	/// <summary>
	/// Attributes are read with inherit set to false, so attributes placed only on base classes are
	/// ignored. Only the first definition attribute and the first import menu attribute are used,
	/// but every LibraryAttribute contributes its UniqueID.
	/// </summary>
	private static DataProviderMetaData CreateDataProviderMetaData(Type providerType, string assemblyFileName)
	{
		Object[] attribList = providerType.GetCustomAttributes(typeof(DataProviderDefinitionAttribute), false);

		if (attribList.Length == 0)
			throw new Exception("Missing required attribute, DataProviderDefinition, on IDataProvider type : " + providerType.ToString());

		DataProviderDefinitionAttribute dpDefAttr = (DataProviderDefinitionAttribute)attribList[0];

		attribList = providerType.GetCustomAttributes(typeof(LibraryAttribute), false);

		List<string> librariesProvided = new List<string>();
		foreach (Object attrib in attribList)
		{
			LibraryAttribute libAttr = (LibraryAttribute)attrib;
			librariesProvided.Add(libAttr.UniqueID);
		}

		var importMenuEntryImage = string.Empty;
		var wantsImportMenuEntry = false;

		attribList = providerType.GetCustomAttributes(typeof(DataProviderImportMenuEntryAttribute), false);
		if (attribList != null && attribList.Length > 0)
		{
			DataProviderImportMenuEntryAttribute importMenuEntryAttr = (DataProviderImportMenuEntryAttribute)attribList[0];
			wantsImportMenuEntry = true;
			importMenuEntryImage = importMenuEntryAttr.Image;
		}

		return new DataProviderMetaData(providerType,
			assemblyFileName,
			dpDefAttr.Company,
			dpDefAttr.ProviderName,
			librariesProvided,
			dpDefAttr.IsTestObject,
			wantsImportMenuEntry,
			importMenuEntryImage);
	}

    /// <summary>
    /// The result of ActivateDataProvider is discarded. A provider whose authentication fails stays
    /// loaded but not active, while exceptions from activation still propagate.
    /// </summary>
    private static void HandleActivateOnLoad(DataProviderMetaData metaData)
    {
      Object[] attribMetaData = metaData.DataProviderType.GetCustomAttributes(typeof(ActivateOnLoadAttribute), false);

      if (attribMetaData.Length == 0)
        return;

      ActivateOnLoadAttribute activateOnLoadAttrib = (ActivateOnLoadAttribute)attribMetaData[0];
      IDataProviderProxy activatedProxy;

      ActivateDataProvider(metaData.Company,
        metaData.ProviderName,
        activateOnLoadAttrib.Username,
        activateOnLoadAttrib.Password,
        out activatedProxy);
    }

	/// <summary>
	/// Takes the first free slot found while enumerating the keys and returns immediately, so the
	/// enumeration is not continued after the write. It throws if the container already holds a
	/// slot or if every slot is taken or none exist.
	/// </summary>
	private static void AssignImportMenuSlot(DataProviderContainer dContainer)
	{
		lock (_classLock)
		{
			if (dContainer.ImportMenuEntrySlot != DPMImportGuiSlot.NotSet)
				throw new DataProviderException("DataProviderContainer already has a ImportMenuEntry reserved!");

			foreach (DPMImportGuiSlot slot in _importMenuSlotDict.Keys)
			{
				if (_importMenuSlotDict[slot] == null)
				{
					_importMenuSlotDict[slot] = dContainer;
					dContainer.ImportMenuEntrySlot = slot;
					return;
				}
			}
			throw new DataProviderException("No available ImportMenuEntry slots");
		}
	}
  }
}
