// Stand-in of the host program's start: see README. Loads the add-ins and runs a journal.
using System;

namespace Melmedex.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("Host: no journal runner yet");
            return 0;
        }
    }
}
