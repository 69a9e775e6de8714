/*
 * Records one stored state: its id, source file, time and file position.
 */
using OnDemandReader;

namespace LSDYNAReader
{
    public class StateInfo
    {
        public int Id;
        public string FileName { get; set; }
        public float time { get; set; }
        public long pos { get; set; }
    }
}
