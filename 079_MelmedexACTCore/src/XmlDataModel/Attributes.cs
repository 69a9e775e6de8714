/*
 * Holds an attributes element's default content as string key/value pairs, in a dictionary created
 * empty at construction.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("attributes")]
	public class Attributes : Tag
	{
		[XmlDefault]
		public Dictionary<string, string> Values { get; set; }

		public Attributes()
		{
			Values = new Dictionary<string, string>();
		}

		public void Add(string key, string value)
		{
			// Add overwrites an existing key instead of throwing, as Dictionary.Add would on a
			// duplicate.
			if (Values.ContainsKey(key))
				Values[key] = value;
			else
				Values.Add(key, value);
		}
	}
}
