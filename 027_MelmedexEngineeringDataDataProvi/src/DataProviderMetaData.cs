/*
 * Holds the descriptive data for one data provider type and builds instances of it by reflection.
 * The constructor copies its inputs into read-only fields, and CreateInstance calls the type's
 * public parameterless constructor, returning null rather than throwing when construction fails.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
  internal class DataProviderMetaData
  {
    internal readonly string Company;

    internal readonly Type DataProviderType;

    internal readonly string AssemblyFileName;

    internal readonly string ProviderName;

    internal readonly bool IsTestObject;

    internal readonly List<string> LibraryUniqueIDColl;

    internal readonly bool WantsImportMenuEntry;

    internal readonly string ImportMenuEntryImage;

    internal DataProviderMetaData(
      Type dataProviderType,
      string assemblyName,
      string companyName,
      string providerName,
      IEnumerable<string> libraryIdColl,
      bool isTestObject,
      bool wantsImportEntry,
      string importMenuImage)
    {
      DataProviderType = dataProviderType;
      AssemblyFileName = assemblyName;
      Company = companyName;
      ProviderName = providerName;
      IsTestObject = isTestObject;
      // The ids are copied into a new list, so later changes to the caller's sequence do not reach
      // this object; a null sequence makes List throw ArgumentNullException.
      LibraryUniqueIDColl = new List<string>(libraryIdColl);
      ImportMenuEntryImage = importMenuImage;
      WantsImportMenuEntry = wantsImportEntry;
    }

    internal IDataProvider CreateInstance()
    {
      try
      {
        return DataProviderType.InvokeMember((string) null, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.CreateInstance, (System.Reflection.Binder) null, (object) null, (object[]) null) as IDataProvider;
      }
      catch (Exception)
      {
        // Any failure, such as no public parameterless constructor or the constructor throwing,
        // ends here, so callers must check for null.
        return (IDataProvider) null;
      }
    }
  }
}
