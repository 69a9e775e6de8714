/*
 * Specializes the solid part for shell and thick-shell meshes. The shell part keeps its own
 * thickness and offset definition and tracks quad and triangle elements. It writes a shell section
 * whose four thicknesses all equal that thickness and whose offset comes from the offset type. The
 * thick-shell part tracks only hex8 elements and writes a thick-shell section. Each overrides the
 * default formulation, so the base Formulation returns the shell-specific value when no explicit
 * one is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Math;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mesh;
using MechanicalTools;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Core.Units;
using System.Windows.Forms;
using LSDynaSolverExtension.KeyWords.Section;
// ReSharper disable CheckNamespace
namespace LSDynaSolverExtension
{
    public class LsDynaShellPart : LsDynaPart
    {
        /// <summary>
        /// Starts at 0 mm thickness. The two-argument constructor leaves it there, so such a part
        /// writes zero thicknesses.
        /// </summary>
        private readonly ShellSection _section = new ShellSection(new Quantity(0.0, "mm"));
        private readonly List<PartElement> _quad4S = new List<PartElement>();
        private readonly List<PartElement> _tria3S = new List<PartElement>();
        private readonly List<PartElement> _quad8S = new List<PartElement>();
        private readonly List<PartElement> _tria6S = new List<PartElement>();


        public LsDynaShellPart(IGeoBody body, int id)
            : base(body, id)
        {
            Nip = 3;
        }

        public LsDynaShellPart(IGeoBody body, int id, Quantity thickness)
            : base(body, id)
        {
            _section.Thickness = thickness;
            Nip = 3;
        }

        public LsDynaShellPart(IGeoBody body, int id, Quantity thickness, Quantity shelloffset,
            ShellSectionOffsetTypeEnum shelloffsettype)
            : base(body, id)
        {
            _section.Thickness = thickness;
            _section.ShellSectionOffsetType = shelloffsettype;
            _section.ShellOffset = shelloffset;           
            Nip = 3;
        }

        /// <summary>
        /// Converts the offset type into the normalized nloc value: top gives -1, middle 0, bottom
        /// 1. For a specified offset, the value is the offset divided by minus half the thickness,
        /// both in user units. For example, a thickness of 2 mm and an offset of 1 mm give 1 / -1 =
        /// -1, the same as top.
        /// </summary>
        public override void WriteSection(StreamWriter file)
        {
            double offset;
            switch (_section.ShellSectionOffsetType)
            {
                case ShellSectionOffsetTypeEnum.Top:
                    offset = -1;
                    break;
                case ShellSectionOffsetTypeEnum.Middle:
                    offset = 0;
                    break;
                case ShellSectionOffsetTypeEnum.Bottom:
                    offset = 1;
                    break;
                case ShellSectionOffsetTypeEnum.Specified:
                    offset = UnitConverter.ConvertToUserUnitSystem(_section.ShellOffset)/
                             UnitConverter.ConvertToUserUnitSystem(
                                 _section.Thickness*-0.5);
                    break;
                default:
                    offset = 0;
                    break;
            }
            // Unlike the base, this method ignores an assigned Section. The section is always
            // built from the part's own thickness, formulation and Nip, with a fixed shrf.
            var section = new SectionShell
            {
                ID = secid,
                elform = Formulation,
                t1 = UnitConverter.ConvertToUserUnitSystem(_section.Thickness),
                t2 = UnitConverter.ConvertToUserUnitSystem(_section.Thickness),
                t3 = UnitConverter.ConvertToUserUnitSystem(_section.Thickness),
                t4 = UnitConverter.ConvertToUserUnitSystem(_section.Thickness),
                nloc = offset,
                nip =  Nip,
                shrf = 0.833333
            };

            file.Write(section);
        }

        /// <summary>
        /// Does not call the base, so the solid element lists stay empty and any type other than
        /// the four shell types is dropped.
        /// </summary>
        public override void RegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kQuad4:
                    _quad4S.Add(element);
                    break;
                case ElementTypeEnum.kTri3:
                    _tria3S.Add(element);
                    break;
                case ElementTypeEnum.kQuad8:
                    _quad8S.Add(element);
                    break;
                case ElementTypeEnum.kTri6:
                    _tria6S.Add(element);
                    break;
            }
        }

        public override void UnRegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kQuad4:
                    _quad4S.Remove(element);
                    break;
                case ElementTypeEnum.kTri3:
                    _tria3S.Remove(element);
                    break;
                case ElementTypeEnum.kQuad8:
                    _quad8S.Remove(element);
                    break;
                case ElementTypeEnum.kTri6:
                    _tria6S.Remove(element);
                    break;
            }
        }

        /// <summary>
        /// Starts at 2 and switches only when a single shell type is present: only tri3 gives 4,
        /// only quad8 gives 23, only tri6 gives 24. A 2D behavior then overrides any of these:
        /// plane strain gives 13, plane stress 15, axisymmetric 12. For example, a mixed quad4 and
        /// tri3 mesh under plane stress returns 15.
        /// </summary>
        protected override int GetDefaultElementFormulation()
        {
            var result = 2;

            if ((_tria3S.Count > 0) && (_quad4S.Count == 0) && (_quad8S.Count == 0) && (_tria6S.Count == 0))

            {
                result = 4;
            }
            if ((_quad8S.Count > 0) && (_quad4S.Count == 0) && (_tria3S.Count == 0) && (_tria6S.Count == 0))
            {
                result = 23;
            }

            if ((_tria6S.Count > 0) && (_quad4S.Count == 0) && (_tria3S.Count == 0) && (_quad8S.Count == 0))
            {
                result = 24;
            }


            if (Behavior2D != Behavior2DTypeEnum.NoBehavior)
            {

                if (Behavior2D == Behavior2DTypeEnum.PlaneStrain)
                {
                    result = 13;
                }
                else if (Behavior2D == Behavior2DTypeEnum.PlaneStress)
                {
                    result = 15;
                } else if (Behavior2D == Behavior2DTypeEnum.AxiSymmetric)
                {
                    result = 12;
                }
            }
            return result;
        }

        public ShellSection ShellSection { get { return _section; } }
    }

    /// <summary>
    /// Nip defaults to 10 and the default formulation is always 5. Formulation still returns an
    /// explicitly set value first.
    /// </summary>
    public class LSDynaThickShellPart : LsDynaPart
    {
        private readonly List<PartElement> _tshells = new List<PartElement>();

        public LSDynaThickShellPart(IGeoBody body, int id)
            : base(body, id)
        {
            Nip = 10;
        }


        /// <summary>
        /// Builds the section from secid, Formulation and Nip only; an assigned Section is ignored.
        /// </summary>
        public override void WriteSection(StreamWriter file)
        {
            var section = new SectionTShell
            {
                ID = secid,
                elform = Formulation,
                nip = Nip,
                shrf = 0.833333
            };

            file.Write(section);
        }

        protected override int GetDefaultElementFormulation()
        {
            return 5;
        }


        /// <summary>
        /// Only hex8 elements are kept, and their list is exposed through Elements.
        /// </summary>
        public override void RegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kHex8:
                    _tshells.Add(element);
                    break;
            }
        }

        public override void UnRegisterElement(PartElement element)
        {
            switch (element.Type)
            {
                case ElementTypeEnum.kHex8:
                    _tshells.Remove(element);
                    break;
            }
        }

        public List<PartElement> Elements
        {
            get { return _tshells; }
        }
    }
}
