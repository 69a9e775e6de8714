namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Common base of the host application interfaces.
    /// </summary>
    public interface IApplication
    {
    }
}
