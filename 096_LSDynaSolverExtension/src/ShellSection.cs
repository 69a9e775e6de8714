/*
 * Holds a shell thickness with an offset type and an offset. The thickness constructor sets the
 * offset type to Top and the offset to zero millimetres, while the empty constructor leaves all
 * three unset.
 */
using Melmedex.Core.Units;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class ShellSection
    {
        public ShellSection()
        {
        }

        public ShellSection(Quantity thickness)
        {
            Thickness = thickness;
            ShellSectionOffsetType = ShellSectionOffsetTypeEnum.Top;
            ShellOffset = new Quantity(0, "mm");

        }

        public Quantity Thickness { get; internal set; }

        public ShellSectionOffsetTypeEnum ShellSectionOffsetType { get; internal set; }

        public Quantity ShellOffset { get; internal set; }
    }

    
}
