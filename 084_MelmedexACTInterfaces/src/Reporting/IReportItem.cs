using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Reporting
{
    /// <summary>
    /// Interface describing a report item data object.
    /// </summary>
    [PublishedAttribute]
    public interface IReportItem
    {
        /// <summary>
        /// Name of the report item that will be displayed in the report item list.
        /// </summary>
        [PublishedAttribute]
        string Name { get; }

        /// <summary>
        /// Internal object needed to differenciate when two items have the same name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        object InternalObject
        {
            // Two items may share a Name, so this object is what tells them apart.
            get;
        }
    }
}
