using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Enumeration of all possible positions for button in a component.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public enum ButtonPositionType
    {
        /// <summary>
        /// Center is 0, so it is the default value when nothing is set.
        /// </summary>
        Center = 0, Right = 1, Left = 2
    }
}
