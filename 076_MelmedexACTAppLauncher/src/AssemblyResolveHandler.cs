/*
 * Resolves assemblies the runtime cannot find by looking for a matching .dll in directories
 * registered through AddSearchDirectory. AsmResolvEventHandler has the ResolveEventHandler
 * signature, so it can be attached to AppDomain.AssemblyResolve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Melmedex.ACT.AppLauncher
{
    /// <summary>
    /// Class in charge of Assembly Resolution by the AppDomain
    /// </summary>
    public class AssemblyResolveHandler
    {
        List<string> _searchDirectories = new List<string>();

        public Assembly AsmResolvEventHandler(object sender, ResolveEventArgs args)
        {
            string filename = args.Name.Split(",".ToCharArray())[0] + ".dll";
            Assembly assembly = null;
            // The loop does not stop at the first success, so the last candidate that loads is
            // returned. The result is null when no file exists or every load fails.
            foreach (string asm in LocateAssembly(filename))
            {
                try
                {
                    assembly = Assembly.LoadFrom(asm);
                }
                catch (Exception err)
                {
                    System.Console.WriteLine(err.Message);
                }
            }

            return assembly;
        }

        private List<string> LocateAssembly(string filename)
        {
            List<string> paths = new List<string>();

            foreach (string directorypath in _searchDirectories)
            {
                string fullpath = Path.Combine(directorypath, filename);
                if (File.Exists(fullpath))
                {
                    paths.Add(fullpath);
                }
            }
            return paths;
        }

        public void AddSearchDirectory(string directory)
        {
            _searchDirectories.Add(directory);
        }
    }
}
