namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// An extension definition as the native manager sees it.
    /// </summary>
    public partial interface IExtensionDefinition
    {
    }
}
