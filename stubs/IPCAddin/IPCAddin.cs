// Stand-in of the add-in side of the host's inter-process library (Melviren.IPC.Addin), written from
// its callers (see README). The Icepak connector creates one and never opens it: its calls find no
// channel and fail, as an unopened channel does; the connector catches that.
using System;

namespace Melviren.IPC.Addin
{
    /// <summary>An add-in's channel to the host; open only once a host end is attached.</summary>
    public partial class IPCAddin
    {
        private Exception NotOpen()
        {
            return new InvalidOperationException("The IPC channel of this add-in is not open.");
        }

        public void ReceiveMessage(out string tag, out string message, int timeout)
        {
            throw NotOpen();
        }

        public void UpdateProjectItem()
        {
            throw NotOpen();
        }

        public void SaveRequired()
        {
            throw NotOpen();
        }

        public int Shutdown()
        {
            throw NotOpen();
        }

        public void Cancel()
        {
            throw NotOpen();
        }
    }
}
