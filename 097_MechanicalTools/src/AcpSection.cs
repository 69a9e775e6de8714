using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Units;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;

namespace MechanicalTools
{
    /// <summary>
    /// Elements is sorted ascending. Unorderedelements keeps file order and lines up index by index
    /// with ElementsCoords.
    /// </summary>
    public class AcpSection
    {
        List<int> _elements;
        List<int> _layerids;
        IEnumerable<ISectionLayer> _layers;
        Quantity _offset;
        ShellSectionOffsetTypeEnum _offsetType;
        ShellSectionTypeEnum _sectionType;
        object _thickness;

        /// <summary>
        /// Default Constructor
        /// </summary>
        internal AcpSection()
        {
            _sectionType = ShellSectionTypeEnum.Composite;
            _offset = new Quantity(0.0, "mm");
            _offsetType = ShellSectionOffsetTypeEnum.Bot;
            _layers = new List<ISectionLayer>();
            _elements = new List<int>();
            _layerids = new List<int>();
            _sectionType = ShellSectionTypeEnum.Composite;
            // Thickness starts at 0.
            _thickness = 0;
            _offset = new Quantity(0.0, "mm");
            _offsetType = ShellSectionOffsetTypeEnum.Bot;
        }

        internal int[] ElementsCoords;
        internal int[] Unorderedelements;
        
        /// <summary>
        /// Construor
        /// </summary>
        /// <param name="sectionType"></param>
        /// <param name="thickness"></param>
        /// <param name="offset"></param>
        /// <param name="offsetType"></param>
        public AcpSection(ShellSectionTypeEnum sectionType, object thickness, Quantity offset, ShellSectionOffsetTypeEnum offsetType)
        {
            _sectionType = ShellSectionTypeEnum.Composite;
            _offset = new Quantity(0.0, "mm");
            _offsetType = ShellSectionOffsetTypeEnum.Bot;
            _layers = new List<ISectionLayer>();
            _elements = new List<int>();
            _layerids = new List<int>();

            _sectionType = sectionType;
            _thickness = thickness;
            _offset = offset;
            _offsetType = offsetType;
        }

        /// <summary>
        /// Elements in the section
        /// </summary>
        public List<int> Elements
        {
            get { return _elements; }
            internal set { _elements = value;}
        }

        /// <summary>
        /// Finds the first position of the element in file order. Returns 0 when the element is
        /// absent or has no coordinate entry.
        /// </summary>
        public int CoordinateSystemIdByElementId(int elementId)
        {
            var elementidx = Unorderedelements.ToList().FindIndex(0, o => o == elementId);
            if (elementidx != -1 && elementidx < ElementsCoords.Count())
                return ElementsCoords[elementidx];
            return 0;
        }

        /// <summary>
        /// Layers in section
        /// </summary>
        public IEnumerable<ISectionLayer> Layers
        {
            get { return _layers; }
            set { _layers = value; }
        }

        /// <summary>
        /// Id of layers in section
        /// </summary>
        public List<int> LayersIds
        {
            get { return _layerids; }
            internal set { _layerids = value;}
        }

        /// <summary>
        /// Offset of the section
        /// </summary>
        public Quantity Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// <see cref="ShellSectionOffsetTypeEnum"/> of the section. Can only be <see cref="ShellSectionOffsetTypeEnum.Bot"/>,<see cref="ShellSectionOffsetTypeEnum.Middle"/>,<see cref="ShellSectionOffsetTypeEnum.Top"/>,
        /// </summary>
        public ShellSectionOffsetTypeEnum OffsetType
        {
            get { return _offsetType; }
        }

        /// <summary>
        /// <see cref="ShellSectionTypeEnum"/>. Specifies if the section is composite, membrane, plate, or shell
        /// </summary>
        public ShellSectionTypeEnum SectionType
        {
            get { return _sectionType; }
            set { _sectionType = value; }
        }

        /// <summary>
        /// Thickness of the section. If set to zero then implicitely it means thickness is 0
        /// </summary>
        public object Thickness
        {
            get { return _thickness; }
        }
    }
}
