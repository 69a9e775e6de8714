/*
 * Callback element adding a timedependent flag, false by default, and an order that defaults to 1
 * when omitted.
 */
using System;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
	[XmlTag("CallbackGetPostPreSolveCommands")]
	public class CallbackGetPostPreSolveCommands : CallbackBase
	{		
		[XmlAttribute("timedependent", DefaultValue=false)]
		public Boolean TimeDependent { get; set; }		

		[XmlAttribute("order", DefaultValue = 1)]
		public int Order { get; set; }
	}
}
