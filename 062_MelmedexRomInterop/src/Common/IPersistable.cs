namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// A persistable ROM concept
    /// </summary>
    public interface IPersistable
    {
        /// <summary>
        /// Saves this object to the given file.
        /// </summary>
        void Save(string filename);

        /// <summary>
        /// Resumes this object from the given file.
        /// </summary>
        void Resume(string filename);
    }
}
