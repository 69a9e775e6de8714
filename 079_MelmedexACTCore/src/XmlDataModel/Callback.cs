/*
 * Plain Callback element, adding nothing to CallbackBase beyond its tag name.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("Callback")]	
	public class Callback : CallbackBase
	{
	}
}
