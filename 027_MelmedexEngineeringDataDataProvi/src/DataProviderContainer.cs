/*
 * Bundles one data provider's metadata and proxy with a new data cache, its own list of library
 * items and the import menu slot assigned to it. The constructor sets every field, so a container
 * can be used as soon as it is built.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Utilities;


namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// A container for a data provider including all necessary book keeping items.
    /// </summary>
    [SuppressMessage ( "StyleCop.CSharp.ReadabilityRules", "SA1600:ElementsMustBeDocumented", Justification = "This class is internal. No division needed" )]
    [SuppressMessage ( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is sample code only. No change needed." )]
    internal class DataProviderContainer
    {
        internal readonly DataProviderMetaData MetaData;
        internal readonly IDataProviderProxy Proxy;
        internal readonly DataProviderDataCache Cache;
        internal readonly List<IDataItem> Libraries;

        /// <summary>
        /// Unlike the other fields, this one can be reassigned after construction; it starts as
        /// None.
        /// </summary>
        internal DPMImportGuiSlot ImportMenuEntrySlot;

        internal DataProviderContainer(DataProviderMetaData metaData, IDataProviderProxy proxy, IEnumerable<IDataItem> libraries)
        {
            MetaData = metaData;
            Proxy = proxy;
            Cache = new DataProviderDataCache ();
            // A null libraries argument gives an empty list rather than null, so Libraries can be
            // enumerated without a check. A non-null sequence is copied into a new list, so later
            // changes to the caller's collection do not reach it.
            if ( libraries != null )
            {
                Libraries = new List<IDataItem>(libraries);
            }
            else
            {
                Libraries = new List<IDataItem> ();
            }
            ImportMenuEntrySlot = DPMImportGuiSlot.None;
        }
    }
}
