/*
 * Declares a file-path slot, typed as plain string; only its name and description mark it as a
 * path.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.InputDefinitions
{
	[Serializable]
	public class FilePathInputDefinition : InOutDefinition
	{
		public const string DefaultName = "FilePath";
		public const string DefaultDescription = "Input of type file path.";
		
		/// <summary>
		/// With no default argument, null is passed as the default value.
		/// </summary>
		public FilePathInputDefinition(string name = DefaultName, string description = DefaultDescription, string defaultValue = null) : 
			base(name, description, typeof(string), defaultValue) { }
	}
}
