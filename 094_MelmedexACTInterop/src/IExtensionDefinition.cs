namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// An extension definition as the native manager sees it.
    /// </summary>
    public partial interface IExtensionDefinition
    {
        /// <summary>
        /// How a binary extension may be copied (0: it may, 1: it may be copied locked, 2: it is not
        /// copied with a project); the option it was built with.
        /// </summary>
        int SecurityOption { get; }
    }
}
