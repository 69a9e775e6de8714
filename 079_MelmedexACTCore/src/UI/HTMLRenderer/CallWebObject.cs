/*
 * Carries a call coming back from the web page, with its arguments and mouse position, and on
 * receipt hands itself to the callback registered under the same Id.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	[JsonObject(MemberSerialization.OptIn)]
	public class CallWebObject : WebObject
	{
		[JsonProperty]
		public List<object> Args { get; set; }

		[JsonProperty]
		public int mousePositionX;

		[JsonProperty]
		public int mousePositionY;

		public override void OnAfterReceived()
		{
			CallbackWebObject.OnCallbackCalled(Id, this);
		}

		public override string ToString()
		{
			return base.ToString() + "/" + Id;
		}
	}
}
