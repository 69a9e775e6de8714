/*
 * Holds two string-to-string maps, one for output files and one for input files, which the
 * constructor creates empty so neither starts out null.
 */
using System.Collections.Generic;


namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    class JobFileIDMapper
    {
        public Dictionary<string, string> OutputFileIDMap { get; set; }

        public Dictionary<string, string> InputFileIDMap { get; set; }

        public JobFileIDMapper()
        {
            OutputFileIDMap = new Dictionary<string,string>();
            InputFileIDMap = new Dictionary<string, string>();
        }
    }
}
