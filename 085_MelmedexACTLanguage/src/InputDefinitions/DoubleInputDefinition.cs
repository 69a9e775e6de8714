/*
 * Declares a double-typed input or output slot with a ready-made name and description.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.InputDefinitions
{
	[Serializable]
	public class DoubleInputDefinition : InOutDefinition
	{
		public const string DefaultName = "Double";
		public const string DefaultDescription = "Input of type double.";
		
		/// <summary>
		/// When no default is given, null is passed as the default value.
		/// </summary>
		public DoubleInputDefinition(string name = DefaultName, string description = DefaultDescription, double? defaultValue = null) : 
			base(name, description, typeof(double), defaultValue){}
	}
}
