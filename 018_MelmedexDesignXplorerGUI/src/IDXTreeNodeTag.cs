using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    // Represents tag data for every node in the outline.
    // This class contains data entities involved with the node in need of
    // synchronous reaction when the selection happens to be in a node.

    // Outline tree nodes (cells) can be associated with various types of entities.
    // Collecting Tag extension methods in this class ensures that any class implementing
    // the interface is also offering these extension methods
    public interface IDXTreeNodeTag
    {
        /// <summary>
        /// Each Tag and Has/Get pair gives the entity a node links to in one view; Has tells
        /// whether Get has one to return.
        /// </summary>
        Tag Outline { get; }
        Tag Chart { get; }
        Tag Table { get; }
        List<DataReference> Property { get; }

        /// <summary>
        /// Entity type names, one per view; the other members map the same node to the entity shown
        /// in each view.
        /// </summary>
        string OutlineEntityType { get; }
        string ChartViewEntityType { get; }
        string TableViewEntityType { get; }

        /// <summary>
        /// Let the outline decide whether delete and duplicate commands apply to this node.
        /// </summary>
        bool CanBeDeleted { get; }
        bool CanBeDuplicated { get; }

        bool HasChartViewEntity();
        bool HasTableViewEntity();
        bool HasOutlineEntity();
        bool HasPropertyViewEntity();

        DataReference GetChartViewEntity();
        DataReference GetTableViewEntity();
        DataReference GetOutlineEntity();
    }
}
