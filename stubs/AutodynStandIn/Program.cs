// Stand-in of the AUTODYN editor/solver program (see README): the add-in checks that it is installed
// before it registers its commands. It prints what it was started with and exits; the editor's
// messages over the add-in's link are not yet answered.
using System;

namespace Melmedex.AutodynStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("autodyn stand-in started: " + string.Join(" ", args));
            return 0;
        }
    }
}
