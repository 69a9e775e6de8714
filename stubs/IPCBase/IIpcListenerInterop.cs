// Stand-in of the Melviren.IPCBase inter-process library (see README): plain TCP replacement, written from its callers.
namespace Melviren.IPCBase
{
    /// <summary>Listens on a local port until the other program connects.</summary>
    public partial interface IIpcListenerInterop
    {
        void SetIpcPort(string port);
        void GetIpcPort(out string port);
        void WaitForConnection(uint timeoutSeconds, out IIpcConnectionInterop connection);
        void CloseListeningPort();
    }
}
