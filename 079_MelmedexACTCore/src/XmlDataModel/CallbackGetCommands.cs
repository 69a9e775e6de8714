/*
 * Callback element that also requires a location and takes an optional integer order.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("CallbackGetCommands")]
	public class CallbackGetCommands : CallbackBase
	{		
		[XmlAttribute("location", Mandatory = true)]
		public string Location { get; set; }

		[XmlAttribute("order")]
		public int Order { get; set; }
	}
}
