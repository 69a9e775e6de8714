using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface describing selection information
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface ISelectionInfo
    {
        /// <summary>
        /// Object ID of selection
        /// </summary>
        [Published]
        int Id { get; }

        /// <summary>
        /// Object IDs of selection
        /// </summary>
        [Published]
        IList<int> Ids { get; set; }

        /// <summary>
        /// Name of selection
        /// </summary>
        [Published]
        string Name { get; set; }

        /// <summary>
        /// Type of selection
        /// </summary>
        [Published]
        SelectionTypeEnum SelectionType { get; set; }
      
    }
}
