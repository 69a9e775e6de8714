/*
 * Declares a ulong-typed input or output slot with a ready-made name and description.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Language.InputDefinitions
{
	[Serializable]
	public class ULongInputDefinition : InOutDefinition
	{
		public const string DefaultName = "ULong";
		public const string DefaultDescription = "Input of type ulong.";

		/// <summary>
		/// When no default is given, null is passed as the default value.
		/// </summary>
		public ULongInputDefinition(string name = DefaultName, string description = DefaultDescription, ulong? defaultValue = null) : 
			base(name, description, typeof(ulong), defaultValue){}
	}
}
