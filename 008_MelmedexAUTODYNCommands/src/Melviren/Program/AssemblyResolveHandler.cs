/*
 * Resolves assemblies the runtime cannot find by looking for a matching .dll in the directories
 * added through AddSearchDirectory.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Melviren.Program
{
    public class AssemblyResolveHandler
    {
        private List<string> _searchDirectories = new List<string>();

        public Assembly AsmResolvEventHandler(object sender, ResolveEventArgs args)
        {
            string filename;
            Assembly myAssembly;

            filename = args.Name.Split(",".ToCharArray()[0])[0] + ".dll";
            myAssembly = null;
            List<string> locations = LocateAssembly(filename);

            // Every existing candidate is loaded in directory order, and the last successful load
            // is returned; null means no candidate loaded, leaving the name unresolved.
            foreach (string path in locations)
            {
                try
                {
                    myAssembly = Assembly.LoadFrom(path);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }   
            }
            return myAssembly;
        }

        private List<string> LocateAssembly(string filename)
        {
            List<string> locations = new List<string>();
            foreach(string directory in _searchDirectories)
            {
                string assemblypath = Path.Combine(directory, filename);
                if (File.Exists(assemblypath)) locations.Add(assemblypath);
            }
            return locations;
        }

        public void AddSearchDirectory(string directory)
        {
            _searchDirectories.Add(directory);
        }

    }
}
