// Stand-in of Melviren.IPC.Remoting (outside code): the outcome of opening a connection.
namespace Melviren.IPC.Remoting.Common
{
    public enum ConnectionResult
    {
        Success,
        NotConnected,
        ClientFailedToStart,
        TimedOut,
        OpenFailure,
        OpenTimeout,
        UnknownError,
        AuthenticationFailed,
        ERROR_NOT_STARTED,
        SUCCESS
    }
}
