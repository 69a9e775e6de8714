// Stand-in of the native lspost library's object lspost.reader.BinoutReader (a binout file reader).
// The native side hands out pointers to it; here it holds the stand-in's handle of the object.
namespace lspost.reader
{
    public struct BinoutReader
    {
        public int Handle;
    }
}
