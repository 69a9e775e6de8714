using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>One layer of an imported layered section: its material, offset, orientation and thickness.</summary>
    public class Layer : ISectionLayer
    {
        public Layer(string material, Quantity offset, Quantity orientation, Quantity thickness)
        {
            Material = material;
            Offset = offset;
            Orientation = orientation;
            Thickness = thickness;
        }

        public string Material { get; private set; }

        public Quantity Offset { get; private set; }

        public Quantity Orientation { get; private set; }

        public Quantity Thickness { get; private set; }
    }
}
