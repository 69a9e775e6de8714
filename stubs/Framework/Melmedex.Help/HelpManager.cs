// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Help
{
    /// <summary>The host's help viewer: the stand-in has no help pages and prints the topic asked for.</summary>
    public partial class HelpManager
    {
        public static HelpManager Instance { get; } = new HelpManager();

        public void ShowHelp(string topic) { Console.WriteLine("help: " + topic); }
    }
}
