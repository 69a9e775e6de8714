using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Reporting
{
    /// <summary>
    /// Interface describing the report data object.
    /// </summary>
    [PublishedAttribute]
    public interface IReport
    {
        /// <summary>
        /// Adds a report item to the children list at end.
        /// </summary>
        /// <param name="item">The item.</param>
        [PublishedAttribute]
        void AddChild(IReportItem item);

        /// <summary>
        /// Inserts a report item to the children list at the specified index.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        [PublishedAttribute]
        void AddChild(IReportItem item, int index);

        /// <summary>
        /// Removes a report item from the children list at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        [PublishedAttribute]
        void RemoveChild(int index);

        /// <summary>
        /// Gets a report item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        [PublishedAttribute]
        IReportItem GetChild(int index);

        /// <summary>
        /// Gets the number of report item children.
        /// </summary>
        [PublishedAttribute]
        int ChildCount
        {
            // Valid indexes for GetChild and RemoveChild run from 0 to ChildCount minus 1.
            get;
        }

        /// <summary>
        /// Gets the name of the current associated document.
        /// </summary>
        /// <value>
        /// The relative path.
        /// </value>
        [PublishedAttribute]
        string FilePath
        {
            // The value is a relative path, not an absolute one.
            get;
        }

        /// <summary>
        /// Gets the image directory path.
        /// </summary>
        /// <value>
        /// The image directory path.
        /// </value>
        [PublishedAttribute]
        string ImageDirectoryPath
        {
            // Images referenced by the report are stored under this directory.
            get;
        }
    }
}
