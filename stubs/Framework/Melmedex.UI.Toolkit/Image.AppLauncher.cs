// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.UI.Toolkit
{
    public partial class Image
    {
        public byte[] Data { get; private set; }

        /// <summary>An image read from a stream (its bytes are kept).</summary>
        public static Image FromStream(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new Image("stream") { Data = memory.ToArray() };
            }
        }
    }
}
