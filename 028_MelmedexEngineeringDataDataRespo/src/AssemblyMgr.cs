/*
 * Loads candidate DLLs from one directory and keeps only assemblies with a type implementing a
 * named interface. CollectAssemblies runs first, and its result goes to FilterAssemblies, which
 * DataResponseController.Initialize calls with "IPropertyDataResponder" before it registers
 * responders. Files that fail to load, and assemblies whose types cannot be read, are dropped
 * without an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Reflection;

using Melmedex.EngineeringData.DataResponder.Interfaces;


namespace Melmedex.EngineeringData.DataResponder
{
    public static class AssemblyMgr
    {
        /// <summary>
        /// A file whose name contains an ignore pattern is skipped unless its name exactly equals
        /// an entry in ignoreExceptionColl.
        /// </summary>
        public static List<Assembly> CollectAssemblies(DirectoryInfo assmLocDirInfo, List<String> ignorePatternColl, List<String> ignoreExceptionColl)
        {
            List<Assembly>  loadedAssemblyColl = new List<Assembly>();

			foreach(FileInfo fileInfo in assmLocDirInfo.GetFiles())
			{
				if (fileInfo.Extension.Contains("dll"))
				{
					foreach (String ignorePattern in ignorePatternColl)
					{
						bool skip = false;
						if (fileInfo.Name.Contains(ignorePattern))
						{
							skip = true;

							foreach (String ignoreException in ignoreExceptionColl)
							{
								if (fileInfo.Name == ignoreException)
								{
									skip = false;
								}
							}
						}

						if (skip)
						{
							continue;
						}

						Assembly loadedAssembly = null;
						try
						{
							// LoadFrom reads the file by path. The second call loads it again by
							// display name into the current domain, and that instance is the one
							// kept. If either call throws, the file is left out.
							loadedAssembly = Assembly.LoadFrom(fileInfo.FullName);
							loadedAssembly = AppDomain.CurrentDomain.Load(loadedAssembly.FullName);
						}
						catch (Exception)
						{
							continue;
						}

						loadedAssemblyColl.Add(loadedAssembly);
					}
   				}
			}

            return loadedAssemblyColl;
        }
  
        /// <summary>
        /// An assembly is kept once any of its types implements any interface named in
        /// requiredInterfaceColl. GetInterface matches by name, so these interfaces need not be
        /// referenced as types.
        /// </summary>
        public static List<Assembly> FilterAssemblies(List<Assembly> loadedAssemblyColl, List<String> requiredInterfaceColl)
        {
            List<Assembly>  filteredAssemblyColl = new List<Assembly>();

            // Lets go and inspect each Type in each Assembly    
            foreach (Assembly assembly in loadedAssemblyColl)
            {
                Type[]  typeColl = null;

                try
                {
                    typeColl = assembly.GetTypes();
                }
                catch(ReflectionTypeLoadException ex)
                {
                    // When some types fail to load, the ones that did load are still inspected.
                    // The failed slots are null and are skipped below.
                    typeColl = ex.Types;
                }

				if (typeColl == null)
				{
					continue;
				}

				// Lets go inspect each type and see whether it implements one of the required interface
                foreach (Type type in typeColl)
                {
                    if (type == null)
                    {
                        continue;
                    }

					foreach (String requiredInterface in requiredInterfaceColl)
					{
						if (type.GetInterface(requiredInterface) == null)
						{
							continue;
						}

                        filteredAssemblyColl.Add(assembly);
                        break;
					}

					// Once the assembly has been added, its remaining types are not inspected.
					if (filteredAssemblyColl.Contains(assembly))
					{
						break;
					}
                }
            }

			return filteredAssemblyColl;
		}
    }
}
