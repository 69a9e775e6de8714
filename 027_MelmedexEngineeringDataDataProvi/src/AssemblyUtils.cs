namespace Melmedex.EngineeringData.DataProvider
{
	using System;
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Loads provider libraries from disk into the current application domain by file name or path.
	/// </summary>
	static internal class AssemblyUtils
	{
		/// <summary>
		/// Returns null when the file exists but cannot be loaded. A file missing from both
		/// locations throws ArgumentException, because the path check runs before the try block.
		/// </summary>
		internal static Assembly LoadAssemblyIntoAppDomain(string assemblyFile)
		{
			var assemblyPath = CheckForRelativeAssemblyPath(assemblyFile);

			Assembly assembly = null;
			try
			{
				assembly = Assembly.LoadFrom(assemblyPath);
			}
			catch (Exception)
			{
				return null;
			}

			// Reloads by full name so the current domain resolves the assembly by identity.
			return AppDomain.CurrentDomain.Load(assembly.FullName);
		}


		/// <summary>
		/// Checks if the specified file is found at current folder
		/// </summary>
		/// <param name="assemblyName">Just the filename of the Shared Library</param>
		/// <returns>Returns absolute path of the assembly file</returns>
		private static string CheckForRelativeAssemblyPath(string assemblyName)
		{
			// First check if the file exists at absolute path
			var sAssemblyName = assemblyName;
			// A name that is not an existing path is tried next to the executing assembly, e.g.
			// "Foo.dll" becomes "<that folder>\Foo.dll".
			if (!File.Exists(assemblyName))
			{
				// As absolute file path is not found, construct path with current folder.
				sAssemblyName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + assemblyName;
			}

			if (!File.Exists(sAssemblyName))
			{
				throw new ArgumentException("Could not find assembly at '" + assemblyName + "' or at fallback location '" + sAssemblyName + "'");
			}
			return sAssemblyName;
		}
	}
}
