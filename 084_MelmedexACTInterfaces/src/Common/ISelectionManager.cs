using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface describing a selection manager
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public interface ISelectionManager
    {
        /// <summary>
        /// Returns information from user's current selection
        /// </summary>
        [Published]
        ISelectionInfo CurrentSelection { get; }

        /// <summary>
        /// Adds to an existing selection
        /// </summary>
        [Published]
        void AddSelection(ISelectionInfo info);

        /// <summary>
        /// Set a new selection
        /// </summary>
        [Published]
        void NewSelection(ISelectionInfo info);

        /// <summary>
        /// Clears the selection
        /// </summary>
        [Published]
        void ClearSelection();

        /// <summary>
        /// Create selection information object with given SelectionType
        /// </summary>
        /// <param name="selectionType">Selection type for the info type</param>
        /// <returns>ISelectionInfo</returns>
        [Published]
        ISelectionInfo CreateSelectionInfo(SelectionTypeEnum selectionType);
    }
}
