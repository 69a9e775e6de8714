// Stand-in of the Melviren.IPCBase inter-process library (see README): plain TCP replacement, written from its callers.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Melviren.IPCBase
{
    /// <summary>A TCP connection; each message is the tag and the text, each written as a length-prefixed UTF-8 string.</summary>
    public partial class ConnectionImpl : IIpcConnectionInterop
    {
        private readonly TcpClient client;
        private readonly BinaryReader reader;
        private readonly BinaryWriter writer;

        public ConnectionImpl(TcpClient client)
        {
            this.client = client;
            reader = new BinaryReader(client.GetStream(), Encoding.UTF8);
            writer = new BinaryWriter(client.GetStream(), Encoding.UTF8);
        }

        /// <summary>Connects to a listener, as the other program does.</summary>
        public static ConnectionImpl Connect(int port)
        {
            return new ConnectionImpl(new TcpClient("localhost", port));
        }

        public void SendString(string tag, string message)
        {
            lock (writer)
            {
                writer.Write(tag ?? "");
                writer.Write(message ?? "");
                writer.Flush();
            }
        }

        /// <summary>Reads the next message; throws when none comes within the timeout or the other side closed.</summary>
        public void ReadStringTO(ref string tag, ref string message, int timeoutSeconds)
        {
            // Waits for the message to begin, then reads it whole, so a timeout never splits one.
            if (!client.Client.Poll((int)Math.Min(timeoutSeconds * 1000000L, int.MaxValue), SelectMode.SelectRead))
                throw new IOException("No message within " + timeoutSeconds + " s.") { Source = "Melviren.IPCBase" };
            try
            {
                tag = reader.ReadString();
                message = reader.ReadString();
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                throw new IOException("The other side closed the connection.", e) { Source = "Melviren.IPCBase" };
            }
        }

        /// <summary>1 while the connection is open, else 0.</summary>
        public void IsOpen(out sbyte open)
        {
            open = (sbyte)(client.Connected ? 1 : 0);
        }

        public void Close()
        {
            client.Close();
        }
    }
}
