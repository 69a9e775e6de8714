/*
 * Pairs a file identifier with a position within that file.
 */
namespace LSDYNAReader
{
    public class FilePos
    {
        public string fileid { get; set; }
        public long pos { get; set; }
    }
}
