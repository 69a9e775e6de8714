namespace Melmedex.CFX.CFXCore.Interfaces
{
    /// <summary>
    /// This interface defines an object which provides .res file information
    /// </summary>
    public interface IResInfoProvider
    {
        /// <summary>
        /// This function gets location of the res file, which contains mapdl results file names and names of the cdb data Files
        /// </summary>
        /// <returns>MAPDL Res file path</returns>
        string GetResInfo();

        /// <summary>
        /// This function returns the directory the res file resides in
        /// </summary>
        /// <returns>Res file directory</returns>
        string GetPath();
    }
}
