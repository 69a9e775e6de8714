/*
 * Empty base type used as the element type of Entry's list of nested entries and separators.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	public class EntryBase : Tag
	{
	}
}
