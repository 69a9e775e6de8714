/*
 * Describes a composite shell section: the elements it covers, a coordinate system id for each
 * element, its layers and their ids, offset, section type and thickness.
 */
namespace MechanicalTools.MechanicalTools {
    using Melmedex.Core.Units;
    using System.Collections.Generic;

    public interface IAcpCompositeSection
    {
        int CoordinateSystemIdByElementId(int elementId);

        List<int> Elements { get; }

        string MaterialDataTransferID { get; }

        IEnumerable<ISectionLayer> Layers { get; }

        List<int> LayersIds { get; }

        Quantity Offset { get; }

        ShellSectionOffsetTypeEnum OffsetType { get; }

        ShellSectionTypeEnum SectionType { get; }

        /// <summary>
        /// Typed as object, so callers must check the runtime type before using it.
        /// </summary>
        object Thickness { get; }
    }
}
