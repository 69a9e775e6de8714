// Stand-in of Melviren.IPC.Remoting (outside code): lets the client load the server's assemblies, which the
// objects and delegates it receives are typed in.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melviren.IPC.Remoting.Common
{
    public static class AssemblyPath
    {
        /// <summary>The setting, passed to the client process, that lists the server's assembly folders.</summary>
        public const string Variable = "MELVIREN_IPC_SERVER_PATH";

        /// <summary>The folders of the assemblies loaded in this process.</summary>
        public static string OfThisProcess()
        {
            return string.Join(Path.PathSeparator.ToString(), AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Select(a => Path.GetDirectoryName(a.Location)).Distinct());
        }

        /// <summary>Loads an assembly this process lacks from the server's folders.</summary>
        public static void ResolveFromServer()
        {
            string path = Environment.GetEnvironmentVariable(Variable);
            if (string.IsNullOrEmpty(path))
                return;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string file = new AssemblyName(args.Name).Name + ".dll";
                string found = path.Split(Path.PathSeparator).Select(d => Path.Combine(d, file)).FirstOrDefault(File.Exists);
                return found == null ? null : Assembly.LoadFrom(found);
            };
        }
    }
}
