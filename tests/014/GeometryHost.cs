using System;
using System.IO;
using Melmedex.Host;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P014
{
    /// <summary>The host with the Geometry add-ins, the modeler found where its stand-in is built, and a CAD file made for the test.</summary>
    internal static class GeometryHost
    {
        public static JournalRunner Start(StringWriter output)
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GeometryHost).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            // The add-in keeps its callback context for the process, as the host runs one session a process: a test's
            // new session starts without the last one's.
            Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
            return HostRun.Start(output);
        }

        /// <summary>A bracket in the modeler stand-in's plain format: two solids and a sheet, two published parameters and one the filter keeps back.</summary>
        public static string Bracket()
        {
            string file = Path.Combine(Path.GetTempPath(), "bracket-" + Guid.NewGuid().ToString("N") + ".x_t");
            File.WriteAllLines(file, new[]
            {
                "length mm",
                "parameter DS_Thickness 5 mm",
                "parameter DS_Width 40 mm",
                "parameter Hidden_Radius 3 mm",
                "box Base 100 DS_Width DS_Thickness",
                "box Upright DS_Width 60 DS_Thickness",
                "sheet Rib 20 20",
            });
            return file;
        }

        /// <summary>Journal lines that create a Geometry system, keep its cell as $geom and attach the file to it.</summary>
        public static string[] WithFile(string file)
        {
            return new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Geometry -> sys",
                "Schematic.GetContainer System=$sys ComponentName=GeometryCellTemplate -> geom",
                "DesignModeler.SetCADFile GeometryContainer=$geom FilePath=\"" + file + "\"",
            };
        }

        /// <summary>The value printed for an output of a line: "  Name = value".</summary>
        public static string Printed(string output, string name)
        {
            string key = "  " + name + " = ";
            int start = output.LastIndexOf(key, StringComparison.Ordinal);
            if (start < 0) return null;
            start += key.Length;
            int end = output.IndexOf(Environment.NewLine, start, StringComparison.Ordinal);
            return output.Substring(start, end - start);
        }
    }
}
