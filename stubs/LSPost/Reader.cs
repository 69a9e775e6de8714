// Stand-in of the native lspost library's object lspost.reader.Reader (a d3plot family reader).
// The native side hands out pointers to it; here it holds the stand-in's handle of the object.
namespace lspost.reader
{
    public struct Reader
    {
        public int Handle;
    }
}
