/*
 * Adds a settable string Content to a named data web object; opt-in serialization makes Json.NET
 * write only attributed members such as Content.
 */
namespace Melmedex.ACT.Core.UI
{
	[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class GenericWebObject : DataWebObject
	{
		public GenericWebObject(string name) : base(name)
		{

		}

		[Newtonsoft.Json.JsonProperty]
		public string Content
		{
			get;
			set;
		}
	}
}
