// Stand-in of the CFX programs' control link (see README): the CUE protocol's frames, shared by the post-processor
// stand-in and the CFX programs' stand-in. A frame is the key, a four-letter code, the data's length (four bytes,
// high byte first) and the data in UTF-8.
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace CueStandIn
{
    internal static class CueFrames
    {
        private const string Key = "cueDataKey";

        /// <summary>Reads one frame; false when the other side has closed the link.</summary>
        public static bool Read(NetworkStream stream, out string code, out string data)
        {
            code = data = null;
            byte[] key = ReadBytes(stream, Key.Length);
            if (key == null) return false;
            code = Encoding.UTF8.GetString(ReadBytes(stream, 4));
            byte[] length = ReadBytes(stream, 4);
            int count = (length[0] << 24) + (length[1] << 16) + (length[2] << 8) + length[3];
            data = count > 0 ? Encoding.UTF8.GetString(ReadBytes(stream, count)) : "";
            return true;
        }

        private static byte[] ReadBytes(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, total, count - total);
                if (read == 0) return null;
                total += read;
            }
            return buffer;
        }

        public static void Write(NetworkStream stream, string code, string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            int n = bytes.Length;
            byte[] frame = Encoding.UTF8.GetBytes(Key + code).Concat(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }).Concat(bytes).ToArray();
            stream.Write(frame, 0, frame.Length);
        }
    }
}
