using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// The width of a component list, which the copy of the class in Event.cs leaves out: by
    /// default the whole width of its container.
    /// </summary>
    public partial class ComponentListWebObject
    {
        public float WidthValue { get; set; } = 100;

        public ComponentLengthType WidthType { get; set; } = ComponentLengthType.Percentage;
    }
}
