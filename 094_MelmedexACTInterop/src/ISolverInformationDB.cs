namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// The named values a solver of an extension keeps for the native side.
    /// </summary>
    public interface ISolverInformationDB
    {
    }
}
