/*
 * Dialog animation choices with explicit values 0 to 3, None being zero.
 */
namespace Melmedex.ACT.Interfaces.UserInterface
{
    public enum DialogAnimation
    {
        None = 0,
        Fade = 1,
        Slide = 2,
        Combined = 3,
    }
}
