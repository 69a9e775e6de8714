/*
 * Describes a runnable program as a list of platform-specific paths and a list of command-line
 * arguments, each argument carrying a name, value and separator. Both lists start empty, so
 * callers can add to them at once.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class Program
    {
        public List<Platform> Platforms { get; set; }

        public List<Argument> Arguments { get; set; }

        public Program()
        {
            Arguments = new List<Argument>();
            Platforms = new List<Platform>();
        }

    }

    public class Platform
    {
        public Platform(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }


    }

    public class Argument
    {
        public Argument(string name, string value, string separator)
        {
            Name = name;
            Value = value;
            Separator = separator;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string Separator { get; set; }

        /// <summary>
        /// These prefixes are static and not readonly, so reassigning either one changes it for
        /// every Argument.
        /// </summary>
        public static string inputToken = "inputFile:";
        public static string outputToken = "outputFile:";
    }
}
