namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// An extension as the extension manager drives it: once created for a context, it is
    /// initialized (its scripts run, its objects defined).
    /// </summary>
    public partial interface IExtensionInternal
    {
        void Init();
    }
}
