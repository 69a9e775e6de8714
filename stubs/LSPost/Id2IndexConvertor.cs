// Stand-in of the native lspost library's object Id2IndexConvertor (the id to index map of a model).
// The native side hands out pointers to it; here it holds the stand-in's handle of the object.
public struct Id2IndexConvertor
{
    public int Handle;
}
