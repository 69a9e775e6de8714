/*
 * Extends the mesh part element with the section data that a shell or composite element needs.
 * Each class can be built either from a mesh element and its owning part, or by wrapping an
 * existing part element together with section data. Only the wrapping form fills the section
 * fields; otherwise they stay null, or at 0 mm for the thickness and offset quantities.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using MechanicalTools;
using MechanicalTools.MechanicalTools;

namespace LSDynaSolverExtension
{
    public class ShellPartElement : PartElement
    {
        private readonly Quantity _thick1 = new Quantity(0, "mm");
        private readonly Quantity _thick2 = new Quantity(0, "mm");
        private readonly Quantity _thick3 = new Quantity(0, "mm");
        private readonly Quantity _thick4 = new Quantity(0, "mm");
        private Quantity _offset = new Quantity(0, "mm");
        private readonly IShellSection _section;
        public ShellPartElement(IElement elem, LsDynaPart body)
            : base(
            elem, body)
        {
        }
        public ShellPartElement(PartElement elem, IShellSection section)
            : base(elem)
        {
            _section = section;
            // The as cast yields null when the section's thickness is not a Quantity, so all four
            // thickness getters then return null instead of 0 mm.
            _thick1 = section.Thickness as Quantity;
            _thick2 = section.Thickness as Quantity;
            _thick3 = section.Thickness as Quantity;
            _thick4 = section.Thickness as Quantity;
            _offset = section.Offset;
        }
        /// <summary>
        /// Takes the four thicknesses separately. The offset stays at 0 mm and Section stays null.
        /// </summary>
        public ShellPartElement(PartElement elem, Quantity thick1, Quantity thick2, Quantity thick3, Quantity thick4)
            : base(elem)
        {
            _thick1 = thick1;
            _thick2 = thick2;
            _thick3 = thick3;
            _thick4 = thick4;
        }
        #region "Properties"

        public Quantity Offset { get { return _offset; } }

        public Quantity Thickness4 { get { return _thick4; } }

        public Quantity Thickness3 { get { return _thick3; } }

        public Quantity Thickness2 { get { return _thick2; } }

        public Quantity Thickness1 { get { return _thick1; } }

        public IShellSection Section { get { return _section; } }

        #endregion
    }
    public class CompositeShellPartElement : PartElement
    {
        private readonly ICompositeSection _section;
        public CompositeShellPartElement(IElement elem, LsDynaPart body)
            : base(
            elem, body)
        {
        }
        public CompositeShellPartElement(PartElement elem, ICompositeSection section)
            : base(elem)
        {
            _section = section;
        }
        #region "Properties"
        public ICompositeSection Section { get { return _section; } }

        #endregion
    }
    public class AcpCompositePartElement : PartElement
    {
        private IAcpCompositeSection _section;
        private readonly ICoordinateSystem _coord;
        #region "Properties"

        public ICoordinateSystem CoordinateSystem { get { return _coord; } }
        public IAcpCompositeSection Section { get { return _section; } }

        #endregion

        public AcpCompositePartElement(IElement elem, LsDynaPart body)
            : base(
            elem, body)
        {
        }

        /// <summary>
        /// Passes only the existing element to the base, so Section and CoordinateSystem remain
        /// null.
        /// </summary>
        public AcpCompositePartElement(PartElement copy)
            : base(copy)
        {
        }

        public AcpCompositePartElement(PartElement elem, IAcpCompositeSection section, ICoordinateSystem coord)
            : base(elem)
        {
            _section = section;
            _coord = coord;
        }
    }
}
