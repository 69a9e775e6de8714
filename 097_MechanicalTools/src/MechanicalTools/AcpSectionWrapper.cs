using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.Core.Units;
using System.Collections.Generic;
using Melmedex.ACT.Core.Utilities;

namespace MechanicalTools.MechanicalTools
{
    /// <summary>
    /// Read-only view over a section that forwards most members.
    /// </summary>
    public class AcpSectionWrapper : IAcpCompositeSection
    {
        readonly private AcpSection _section;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="section">Section to be wrapped</param>
        public AcpSectionWrapper(AcpSection section)
        {
            _section = section;
        }

        public int CoordinateSystemIdByElementId(int elementId)
        {
            return _section.CoordinateSystemIdByElementId(elementId);
        }

        /// <summary>
        /// Transfer ID for material reference
        /// </summary>
        public string MaterialDataTransferID
        {
            get
            {
                // Empty for composite sections, which carry no single material.
                if (_section != null && _section is HomegenousAcpSection)
                    return (_section as HomegenousAcpSection).MaterialDataTransferID;
                return "";
            }
        }

        /// <summary>
        /// Elements able to the section
        /// </summary>
        public List<int> Elements
        {
            get { return _section.Elements; }
        }

        /// <summary>
        /// Layers available to the section
        /// </summary>
        public IEnumerable<ISectionLayer> Layers
        {
            get { return _section.Layers; }
        }

        /// <summary>
        /// Id of layers in section
        /// </summary>
        public List<int> LayersIds
        {
            get { return _section.LayersIds; }
        }

        /// <summary>
        /// Offset of section
        /// </summary>
        public Quantity Offset
        {
            get { return _section.Offset; }
        }

        /// <summary>
        /// <see cref="ShellSectionOffsetTypeEnum"/> of the section.
        /// </summary>
        public ShellSectionOffsetTypeEnum OffsetType
        {
            // Always User, whatever OffsetType the wrapped section holds.
            get { return ShellSectionOffsetTypeEnum.User; }
        }

        /// <summary>
        /// <see cref="ShellSectionTypeEnum"/>. Specifies if the section is composite, membrane, plate, or shell
        /// </summary>
        public ShellSectionTypeEnum SectionType
        {
            get { return _section.SectionType; }
        }

        /// <summary>
        /// Thickness of the section. If set to zero then implicitely it means thickness is 0
        /// </summary>
        public object Thickness
        {
            get { return _section.Thickness; }
        }

        /// <summary>
        /// Selection of the section's elements
        /// </summary>
        public ISelectionInfo GeometrySelection
        {
            get
            {
                // A new selection is built on each call. Ids is the section's sorted Elements list
                // itself, not a copy.
                ISelectionInfo retval = new SelectionInfo(Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.MeshElements);
                retval.Ids = Elements;
                return retval;
            }
        }

        /// <summary>
        /// Geometry type of the section
        /// </summary>
        public GeoCellTypeEnum GeometryType
        {
            get { return GeoCellTypeEnum.GeoFace; }
        }
    }
}
