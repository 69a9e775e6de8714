// Stand-in of the host framework's solver manager library (see README): the command file of a remote solve,
// written from its callers (096).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Melmedex.SolverManager.ServerLib
{
    /// <summary>The command file a remote solve runs from: the program and its arguments for each platform
    /// ("win32|winx64", "linx64|linia32", ...), the environment it gets and the cores it uses.</summary>
    public static class GenericCommands
    {
        public static void GenerateCommandFile2(string filePath, string name, string description,
            IDictionary<string, string> applications, IDictionary<string, string> arguments,
            IDictionary<string, string> environment, int cores, object inputFiles)
        {
            var root = new XElement("commands",
                new XAttribute("name", name ?? ""), new XAttribute("description", description ?? ""), new XAttribute("cores", cores),
                applications.Select(a => new XElement("application",
                    new XAttribute("platforms", a.Key),
                    new XElement("path", a.Value),
                    new XElement("arguments", arguments != null && arguments.ContainsKey(a.Key) ? arguments[a.Key] : ""))),
                (environment ?? new Dictionary<string, string>()).Select(e => new XElement("environment",
                    new XAttribute("name", e.Key), new XAttribute("value", e.Value ?? ""))),
                (inputFiles as IEnumerable<string> ?? Enumerable.Empty<string>()).Select(f => new XElement("input", f)));
            new XDocument(root).Save(filePath);
        }
    }
}
