/*
 * Dialog placement values: Center is 0, then four corners numbered 1 to 4.
 */
namespace Melmedex.ACT.Interfaces.UserInterface
{
    public enum DialogAlignement
    {
        Center = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4,
    }
}
