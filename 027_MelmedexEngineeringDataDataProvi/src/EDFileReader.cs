/*
 * Loads data for a target object from a source, while GetXMLAsString and Save always throw
 * NotSupportedException. Load wraps the source in a data source from DataProviderManager.DiskUtil
 * and passes it to DataProviderReader.DoLoad. LoadXml passes the source string straight to
 * DataProviderReader.DoLoadXml.
 */
using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
    public class EDFileReader : IReaderWriterItf
    {
        #region IEDFileReader Members

        public string GetXMLAsString(object source, string unitSystem, bool applyScaleOffset)
        {
            throw new NotSupportedException();
        }

        public void Save(object source, string destination, bool replaceEntries, bool overwriteDestination, bool applyScaleOffset, string unitSystem)
        {
            throw new NotSupportedException();
        }

        public virtual void Load(string source, object target, string name, bool ignoreErrors, object metaContainer)
        {
            // The metaContainer goes through unchanged, and the trailing null is passed to both
            // DoLoad and DoLoadXml.
            IDataSource dataSource = DataProviderManager.DiskUtil.CreateDataSource(source, true);

            DataProviderReader.DoLoad(dataSource, target, name, ignoreErrors, metaContainer, null);
        }

        public virtual void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            DataProviderReader.DoLoadXml(source, target, type, name, metaContainer, null);
        }

        #endregion
    }
}
