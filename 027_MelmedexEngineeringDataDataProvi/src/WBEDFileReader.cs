/*
 * Adds a process-wide cache of merged metadata to the inherited loading. Load and LoadXml run
 * under one static lock and initialize DataProviderManager if needed. When the caller supplies any
 * metaContainer, they pass the cached master material to the base loader in its place. The master
 * is built on first need from every metadata file the disk provider lists, then reused by later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;
using System.Security;

namespace Melmedex.EngineeringData.DataProvider
{
    public class WBEDFileReader : EDFileReader
    {
        /// <summary>
        /// Class variable to lock to make operation thread safe.
        /// </summary>
        private static readonly object _classLock = new object();

        /// <summary>
        /// This represents the merged result of all metadata files.
        /// </summary>
        private static IMaterial _masterMaterial = null;

        /// <summary>
        /// Loads a material data from the serialization file.
        /// </summary>
        /// <param name="source">Name of the file from where to load data.</param>
        /// <param name="target">Target object.</param>
        /// <param name="name">Name</param>
        /// <param name="ignoreErrors"> Flag stating whether to ignore file errors.</param>
        /// <param name="metaContainer">Metadata.</param> 
        public override void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            // The lock covers the null check and the build of the static master. Without it, two
            // threads could both see null and build or overwrite it at once.
            lock (_classLock)
            {
                if (!DataProviderManager.Initialized)
                {
                    DataProviderManager.Initialize(true);
                }

                // The caller's metaContainer acts only as a switch here. Any non-null value is
                // replaced by _masterMaterial below.
                if (metaContainer != null && _masterMaterial == null)
                {
                    LoadAndCacheMetaDataFiles();
                }

                if (metaContainer == null)
                {
                    base.Load(source, target, name, ignoreErrors, null);
                }
                else
                {
                    base.Load(source, target, name, ignoreErrors, _masterMaterial);
                }
            }
        }

        public override void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            lock (_classLock)
            {
                if (!DataProviderManager.Initialized)
                {
                    DataProviderManager.Initialize(true);
                }

                if (metaContainer != null && _masterMaterial == null)
                {
                    LoadAndCacheMetaDataFiles();
                }

                if (metaContainer == null)
                {
                    base.LoadXml(source, target, type, name, null);
                }
                else
                {
                    base.LoadXml(source, target, type, name, _masterMaterial);
                }
            }
        }

        /// <summary>
        /// The disk provider fills these IDs at Authenticate, from the .xml files in its metadata
        /// directory whose names contain "_MaterialProperties".
        /// </summary>
        private static void LoadAndCacheMetaDataFiles()
        {
            DataProviderLoader.CheckDiskProviderExists();

            List<string> uniqueIDColl = DataProviderLoader.DiskProvider.MetaDataUniqueIDColl;

            foreach (var uniqueID in uniqueIDColl)
            {
                string source;
                object t;
                // This yields the file text, or the full path for a .h5 file. The update token is
                // not used here.
                DataProviderLoader.DiskProvider.GetDataItemValue(uniqueID, out source, out t);

                string format;
                Version version;
                DataProviderManager.ResolveFormatAndVersion(source, EngineeringDataType.File, out format, out version);
                IMaterial target = new MaterialClass();

                IReaderWriterItf realReader = DataProviderManager.GetRealReader(format);
                // Passing null as metaContainer loads each definition file on its own, not against
                // the partly built master.
                realReader.LoadXml(source, target, null, "MELMEDEX Engineering Data Property Definition", null);

                // The first file is cloned into a fresh MaterialClass, and each later file is
                // merged into the master. If there are no metadata files, the master stays null
                // and is looked for again on the next call.
                if (_masterMaterial == null)
                {
                    _masterMaterial = new MaterialClass();
                    _masterMaterial.Clone(target);
                }
                else
                {
                    _masterMaterial = UtilHelper.MergeMasterMaterials(_masterMaterial, target, null);
                }
            }
        }
    }
}
