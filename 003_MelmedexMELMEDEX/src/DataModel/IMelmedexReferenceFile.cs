namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// Interface for all MELMEDEX reference files.
    /// </summary>
    public interface IMelmedexReferenceFile : IMelmedexFile
    {
    }
}
