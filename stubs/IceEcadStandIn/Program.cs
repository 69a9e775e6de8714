// Stand-in of the ECAD trace translator (see README). The External Load add-in starts it as
//   iceecad <fileType> "<input>" "<name>" "<targetDir>" "<binDir>" "<binDir>" 16 spike 0 smooth 0
//           nocheckoverlap sliver <sliver> is_pkg 0 for_mech
// (fileType 0 Cadence board, 1 ANF, 2 EDB, 3 ODB++), and reads back three files in targetDir:
// <name>.import_log, which it polls while the translator runs ("NN% complete:<step>" lines, and
// "Import Error:<message>" lines), and the results <name>.bool and <name>.info.
// The stand-in's .bool is plain text: one "trace <n> <text>" record a non-empty line of the input,
// after a header naming the input and the sliver tolerance; the .info file counts what was read.
// A missing or empty input is reported as an import error and gives no .bool.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Melmedex.IceEcadStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: iceecad <fileType> <input> <name> <targetDir> ... sliver <value> ...");
                return 2;
            }
            string input = args[1], name = args[2], targetDir = args[3];
            int sliverAt = Array.IndexOf(args, "sliver");
            string sliver = sliverAt >= 0 && sliverAt + 1 < args.Length ? args[sliverAt + 1] : "0";
            Directory.CreateDirectory(targetDir);
            using (var log = new StreamWriter(Path.Combine(targetDir, name + ".import_log")) { AutoFlush = true })
            {
                log.WriteLine("  0% complete:Reading " + Path.GetFileName(input));
                string[] lines;
                try
                {
                    lines = File.ReadAllLines(input).Where(l => l.Trim().Length > 0).ToArray();
                }
                catch (Exception e)
                {
                    log.WriteLine("Import Error:" + e.Message);
                    return 1;
                }
                if (lines.Length == 0)
                {
                    log.WriteLine("Import Error:" + Path.GetFileName(input) + " holds no traces.");
                    return 1;
                }
                log.WriteLine(" 50% complete:Writing traces");
                using (var bool_ = new StreamWriter(Path.Combine(targetDir, name + ".bool")))
                {
                    bool_.WriteLine("# traces of " + Path.GetFullPath(input) + " (type " + args[0] + "), sliver " + sliver);
                    for (int i = 0; i < lines.Length; i++)
                        bool_.WriteLine(string.Format(CultureInfo.InvariantCulture, "trace {0} {1}", i + 1, lines[i].Trim()));
                }
                File.WriteAllLines(Path.Combine(targetDir, name + ".info"), new[]
                {
                    "source " + Path.GetFullPath(input),
                    "type " + args[0],
                    "sliver " + sliver,
                    "traces " + lines.Length.ToString(CultureInfo.InvariantCulture),
                });
                log.WriteLine("100% complete:Done");
            }
            return 0;
        }
    }
}
