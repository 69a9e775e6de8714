/*
 * Declares an int-typed input or output slot with a ready-made name and description.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.InputDefinitions
{
	[Serializable]
	public class IntegerInputDefinition : InOutDefinition
	{
		public const string DefaultName = "Int";
		public const string DefaultDescription = "Input of type int.";
		
		/// <summary>
		/// When no default is given, null is passed as the default value.
		/// </summary>
		public IntegerInputDefinition(string name = DefaultName, string description = DefaultDescription, int? defaultValue = null) : 
			base(name, description, typeof(int), defaultValue) { }
	}
}
