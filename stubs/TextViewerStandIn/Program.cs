// Stand-in of the system's text viewer (notepad.exe), which 050's "Open File..." starts on a file (see README). It shows
// nothing: it reads the file it is given and records what it opened (the file's full path and its number of lines) in
// notepad.log beside itself.
using System;
using System.IO;

namespace TextViewerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: notepad.exe <file>");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            string[] lines = File.ReadAllLines(path);
            // Started by a Windows path (folders parted by backslashes), which Mono's IOMAP finds on Unix too.
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar));
            File.AppendAllText(Path.Combine(folder, "notepad.log"), path + "\t" + lines.Length + " lines" + Environment.NewLine);
            return 0;
        }
    }
}
