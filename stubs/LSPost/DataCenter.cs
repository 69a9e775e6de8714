// Stand-in of the native lspost library's object lspost.data.DataCenter (the states a reader has read).
// The native side hands out pointers to it; here it holds the stand-in's handle of the object.
namespace lspost.data
{
    public struct DataCenter
    {
        public int Handle;
    }
}
