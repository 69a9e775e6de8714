/*
 * Keeps a process-wide registry of migrater types found by reflection, split into general
 * migraters (empty Format) and per-format migraters, each list kept sorted by target version.
 * LoadMigraters scans an assembly for types that implement IMigrate and carry
 * ImportMigraterAttribute, skips test migraters unless asked, and registers each type once.
 * GetMigraterList hands out copies made under the lock. All four collections share one lock, and
 * Clear empties them together so the dictionaries and the sorted lists stay in step.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace  Melmedex.EngineeringData.DataProvider
{
    internal static class MigrationLoader
    {
        internal static List<MigrationMetaData> GetMigraterList()
        {
            List<MigrationMetaData> migraterMetaDataList;

            lock(_classLock)
            {
                // The copy is taken inside the lock, so the caller's list is unaffected by later
                // LoadMigraters or Clear calls.
                migraterMetaDataList = new List<MigrationMetaData>(_sortedMigraterList);
            }
            return migraterMetaDataList;
        }

        internal static List<MigrationMetaData> GetMigraterList(string format)
        {
            List<MigrationMetaData> migraterMetaDataList;

            lock(_classLock)
            {
                // A null, empty or unknown format gives an empty list, not the general list.
                if(!string.IsNullOrEmpty(format) && _sortedFormatMigraterList.ContainsKey(format))
                {
                    migraterMetaDataList = new List<MigrationMetaData>(_sortedFormatMigraterList[format]);
                }
                else
                {
                    migraterMetaDataList = new List<MigrationMetaData>();
                }
            }
            return migraterMetaDataList;
        }

        internal static void Initialize()
        {
        }

        internal static void LoadMigraters(Assembly assembly, bool loadTestObjects)
        {
            lock(_classLock)
            {
                Type[] assemblyTypes = null;
                try
                {
                    try
                    {
                        assemblyTypes = assembly.GetTypes();
                    }
                    catch(ReflectionTypeLoadException ex)
                    {
                        // When some types fail to load, ex.Types still holds the loadable ones,
                        // with null in the failed slots; the null check in the loop skips those
                        // slots.
                        assemblyTypes = ex.Types;
                    }

                    if(assemblyTypes == null)
                    {
                        return;
                    }

                    foreach(var assemblyType in assemblyTypes)
                    {
                        // A type whose interfaces or attributes cannot be resolved throws
                        // TypeLoadException and is skipped, so the scan goes on with the next
                        // type.
                        try
                        {
                        // The interface is looked up by its full name.
                        if(assemblyType != null && assemblyType.GetInterface(typeof(IMigrate).ToString()) != null && assemblyType != typeof(IMigrate))
                        {
                            MigrationMetaData migratorMetaData = CreateMetaData(assemblyType);
                            // CreateMetaData returns null when the type has no
                            // ImportMigraterAttribute.
                            if(migratorMetaData != null)
                            {
                                if(loadTestObjects || !migratorMetaData.IsTestObject)
                                {
                                    if(string.IsNullOrEmpty(migratorMetaData.Format))
                                    {
                                        // A type that is already registered is ignored, so loading
                                        // the same assembly twice adds nothing.
                                        if(!_migraterDict.ContainsKey(migratorMetaData.MigraterType))
                                        {
                                            _migraterDict.Add(migratorMetaData.MigraterType, migratorMetaData);

                                            _sortedMigraterList.Add(migratorMetaData);
                                            // Sorting after each add keeps the list in ascending
                                            // ToVersion order; adding 2.0 to [1.0, 3.0] gives
                                            // [1.0, 2.0, 3.0]. List.Sort is unstable, so migraters
                                            // with equal ToVersion have no fixed order.
                                            _sortedMigraterList.Sort(new MigrationMetaDataVersionComparer());
                                        }
                                    }
                                    else
                                    {
                                        // The first migrater of a format creates both its
                                        // dictionary and its sorted list, so every format key
                                        // exists in both collections.
                                        if(!_formatMigraterDict.ContainsKey(migratorMetaData.Format))
                                        {
                                            _formatMigraterDict.Add(migratorMetaData.Format, new Dictionary<Type, MigrationMetaData>());
                                            _sortedFormatMigraterList.Add(migratorMetaData.Format, new List<MigrationMetaData>());
                                        }

                                        if(!_formatMigraterDict[migratorMetaData.Format].ContainsKey(migratorMetaData.MigraterType))
                                        {
                                            _formatMigraterDict[migratorMetaData.Format].Add(migratorMetaData.MigraterType, migratorMetaData);

                                            _sortedFormatMigraterList[migratorMetaData.Format].Add(migratorMetaData);
                                            _sortedFormatMigraterList[migratorMetaData.Format].Sort(new MigrationMetaDataVersionComparer());
                                        }
                                    }
                                }
                            }
                        }
                        }
                        catch(TypeLoadException)
                        {
                        }
                    }
                }
                catch(TypeLoadException)
                {
                    // A TypeLoadException outside the per-type handler ends the scan, and entries
                    // already added stay registered.
                    return;
                }
            }
        }

        internal static void Clear()
        {
            lock(_classLock)
            {
                _migraterDict.Clear();
                _formatMigraterDict.Clear();
                _sortedFormatMigraterList.Clear();
                _sortedMigraterList.Clear();
            }
        }

        /// <summary>
        /// Create the Meta data for a given migrater type
        /// </summary>
        /// <param name="migrateType">Type of the migrater.</param>
        /// <returns>the resulting MigrationMetaData instance.</returns>
        private static MigrationMetaData CreateMetaData(Type migrateType)
        {
            // Passing false counts only attributes declared on the type itself; if there are
            // several, only the first is used.
            object[] attrs = migrateType.GetCustomAttributes(typeof(ImportMigraterAttribute), false);
            if(attrs.Length == 0)
            {
                return null;
            }
            ImportMigraterAttribute migrateAttr = (ImportMigraterAttribute)attrs[0];
            return new MigrationMetaData(migrateType, migrateAttr);
        }

        private static readonly object _classLock = new object();
        /// <summary>
        /// Keyed by type so that each general migrater is registered only once.
        /// </summary>
        static Dictionary<Type, MigrationMetaData> _migraterDict = new Dictionary<Type, MigrationMetaData>();
        static Dictionary<string, Dictionary<Type, MigrationMetaData>> _formatMigraterDict = new Dictionary<string, Dictionary<Type, MigrationMetaData>>();
        private static List<MigrationMetaData> _sortedMigraterList = new List<MigrationMetaData>();
        /// <summary>
        /// Holds one list per format, sorted ascending by ToVersion and paired with
        /// _formatMigraterDict.
        /// </summary>
        private static Dictionary<string, List<MigrationMetaData>> _sortedFormatMigraterList = new Dictionary<string, List<MigrationMetaData>>();
    }
}
