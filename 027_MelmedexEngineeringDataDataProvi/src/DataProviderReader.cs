using System;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.DataProvider
{
  /// <summary>
  /// The DataProviderReader class allows for a data providing dll
  /// to delegate the loading actions associated with its source items
  /// to the true reader.
  /// </summary>
  public class DataProviderReader : IReaderWriterItf
  {
    /// <summary>
    /// Retrieving the source as a String is not supported.
    /// </summary>
    /// <param name="source">The source container.</param>
    /// <param name="unitSystem">The unit system.</param>
    /// <param name="applyScaleOffset">(bool) Determines whether scale and offset are to be applied.</param>
    /// <returns>Never returns.</returns>
    public string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset)
    {
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// Loads the target given a valid source and name for the source item.
    /// </summary>
    /// <param name="source">The string representation of the source item.</param>
    /// <param name="target">The container to house the data being loaded.</param>
    /// <param name="name">A name for he item being operated on (optional).</param>
    /// <param name="ignoreErrors">Whether to ignore errors that are encountered while reading the data.</param>
    /// <param name="metaContainer">An container for information not related to the core material/mixture schemas.</param>
    public void Load(string source, Object target, string name, bool ignoreErrors, Object metaContainer)
    {
      // Turns the source string into a data source, then loads with no target version passed for
      // migration.
      var dSource = DataProviderManager.CreateDataSource(source);
      DataProviderReader.DoLoad(dSource, target, name, ignoreErrors, metaContainer, null);
    }

    /// <summary>
    /// Loads the target given a valid source and name for the source item.
    /// </summary>
    /// <param name="source">The string representation of the xml source items.</param>
    /// <param name="target">The container to house the data being loaded.</param>
    /// <param name="name">A name for he item being operated on (optional).</param>
    /// <param name="metaContainer">An container for information not related to the core material/mixture schemas.</param>
    public void LoadXml(string source, Object target, string type, string name, Object metaContainer)
    {
      // Passes a null target version for migration, as Load does.
      DataProviderReader.DoLoadXml(source, target, type, name, metaContainer, null);
    }

    /// <summary>
    /// Save functionality is not supported currently.
    /// </summary>
    public void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applyScaleOffset, string unitSystem)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Order matters: existence check, value fetch, format detection, reader load, source stamping,
    /// then migration, since migration relies on the Source strings set just before it.
    /// </summary>
    internal static void DoLoad(IDataSource dSource, Object target, string name, bool ignoreErrors, Object metaContainer, Version migrateToVersion)
    {
      // confirm that the object we're trying to load from exists
      if (!DataProviderManager.DataSourceExists(dSource))
      {
        throw new DataProviderException("DataSource does not exist.  Company : " +
          dSource.DataProviderProxy.Company + ", ProviderName : " +
          dSource.DataProviderProxy.ProviderName + ", UniqueID = " + dSource.DataItem.UniqueID);
      }

      // retrieve the actual data
      string providerValue = null;
      // Fetches the raw provider text; a false return is treated as a hard failure, not as empty
      // data.
      var retVal = dSource.DataItem.GetValue(out providerValue);
      if (retVal == false)
      {
        throw new DataProviderException("Failed to get IDataItem value.  Company : " +
          dSource.DataProviderProxy.Company + ", ProviderName : " +
          dSource.DataProviderProxy.ProviderName + ", UniqueID = " + dSource.DataItem.UniqueID);
      }

      // attempt to identify the format of the source and the migration version, if any
      string format = string.Empty; // the format of the source xml to be retrieved by the IDataItem
      System.Version migrationVersion = null;// The version of the source item that has been determined
      // Zero here stands for a target that is neither a material nor a mixture type; format
      // resolution then gets this default.
      EngineeringDataType dataType = 0;
      if (target is IMaterial || target is IMaterialColl)
      {
        dataType = EngineeringDataType.Material;
      }
      else if (target is IMixture || target is IMixtureColl)
      {
        dataType = EngineeringDataType.Mixture;
      }
      try
      {
        DataProviderManager.ResolveFormatAndVersion(providerValue, dataType, out format, out migrationVersion);
      }
      catch (Exception)
      {
        // Format detection failures are fatal only for materials; for mixtures and other targets
        // they fall through with an empty format and null version.
        if (dataType == EngineeringDataType.Material)
        {
          throw;
        }
      }

      // retrieve the reader for the identified format
      var realReader = DataProviderManager.GetRealReader(format);
      // A missing reader ends the load silently, with no error and no migration, leaving the
      // target as it was.
      if (realReader == null)
      {
        return;  // don't bother going on, there is no reader to load the data if we don't have a valid reader
      }
      
      // use the reader to load the xml into the provided target
      realReader.LoadXml(providerValue, target, null /* default is to identify the xml element as a material element */, name, metaContainer);
      // Built once and shared by every material loaded from this source.
      var sourceStr = DataProviderManager.CreateSourceString(dSource);
      // Only materials get a Source string; mixtures are loaded without one.
      if (target is IMaterial)
      { 
        ((IMaterial)target).Source = sourceStr;
      }
      else if (target is IMaterialColl)
      {
        var matColl = (IMaterialColl)target;
        foreach (IMaterial mat in matColl)
        {
          mat.Source = sourceStr; // set the material's source string so that we can run migration and set dirty flags appropriately	
        }
      }


      // perform migration tasks
      MigrationManager.MigrateData(target, metaContainer, migrationVersion, migrateToVersion, format);
    }

    /// <summary>
    /// Unlike DoLoad, any exception from format detection propagates here for every data type, and
    /// no Source string is set.
    /// </summary>
    internal static void DoLoadXml(string source, Object target, string type, string name, Object metaContainer, Version migrateToVersion)
    {
      // attempt to identify the format of the source and the migration version, if any
      string format = string.Empty; // the format of the source xml to be retrieved by the IDataItem
      System.Version migrationVersion = null;// The version of the source item that has been determined
      EngineeringDataType dataType = 0;
      if (target is IMaterial || target is IMaterialColl)
      {
        dataType = EngineeringDataType.Material;
      }
      else if (target is IMixture || target is IMixtureColl)
      {
        dataType = EngineeringDataType.Mixture;
      }
      DataProviderManager.ResolveFormatAndVersion(source, dataType, out format, out migrationVersion);

      // retrieve the reader for the identified format
      var realReader = DataProviderManager.GetRealReader(format);
      // With no reader for the detected format, the method returns without loading or migrating.
      if (realReader == null)
      {
        return;  // don't bother going on, there is no reader to load the data if we don't have a valid reader
      }

      // use the reader to load the xml into the provided target
      realReader.LoadXml(source, target, type, name, metaContainer);

      // perform migration tasks
      MigrationManager.MigrateData(target, metaContainer, migrationVersion, migrateToVersion, format);
    }

  }
}
