/*
 * Declares a bool-typed input or output slot with a ready-made name and description.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.InputDefinitions
{
	[Serializable]
	public class BooleanInputDefinition : InOutDefinition
	{
		public const string DefaultName = "Boolean";
		public const string DefaultDescription = "Input of type bool.";
		
		/// <summary>
		/// When no default is given, null is passed as the default value.
		/// </summary>
		public BooleanInputDefinition(string name = DefaultName, string description = DefaultDescription, bool? defaultValue = null) : 
			base(name, description, typeof(bool), defaultValue){}
	}
}
