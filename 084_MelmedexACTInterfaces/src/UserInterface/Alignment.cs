/*
 * Three alignment values with explicit numbers: Left 0, Center 1, Right 2.
 */
namespace Melmedex.ACT.Interfaces.UserInterface
{
    public enum Alignment
    {
        Left = 0,
        Center = 1,
        Right =2 
      }
}
