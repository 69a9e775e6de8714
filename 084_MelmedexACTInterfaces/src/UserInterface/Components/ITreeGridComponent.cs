namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    /// <summary>
    /// A component that shows a tree grid.
    /// </summary>
    public interface ITreeGridComponent
    {
    }
}
