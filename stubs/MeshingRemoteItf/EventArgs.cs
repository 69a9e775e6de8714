// Stand-in of the Meshing editor's remoting contract Melviren.Meshing.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.Meshing.RemoteItf
{
    /// <summary>The editor stopped an operation the user cancelled.</summary>
    [Serializable]
    public class SimulationCancelException : Exception
    {
        public SimulationCancelException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class SolveEventArgs : EventArgs
    {
    }

    [Serializable]
    public class MeshInformationEventArgs : EventArgs
    {
    }

    [Serializable]
    public class CellStateChangeEventArgs : EventArgs
    {
    }

    [Serializable]
    public class TemporaryDatabaseSaveArgs : EventArgs
    {
    }

    [Serializable]
    public class RefreshDataEventArgs : EventArgs
    {
    }
}
