// Stand-in of the Melviren.IPCBase inter-process library (see README): plain TCP replacement, written from its callers.
namespace Melviren.IPCBase
{
    /// <summary>One connection: messages are a tag and a text.</summary>
    public partial interface IIpcConnectionInterop
    {
        void SendString(string tag, string message);
        void ReadStringTO(ref string tag, ref string message, int timeoutSeconds);
        void IsOpen(out sbyte open);
        void Close();
    }
}
