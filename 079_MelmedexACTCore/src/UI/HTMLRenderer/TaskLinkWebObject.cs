/*
 * Describes one link between tasks, serialized as JSON. Its Style of "Default" names an entry that
 * WorkflowWebObject registers in TaskLinkStyles.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	using Melmedex.ACT.Interfaces.UserInterface.Components;
	using Newtonsoft.Json;

	[JsonObject(MemberSerialization.OptIn)]
	public class TaskLinkWebObject : IWCTaskLink
	{
		public TaskLinkWebObject()
		{
			Style = "Default";
		}

		[JsonProperty]
		public string Name { get; set; }

		[JsonProperty]
		public string In { get; set; }

		[JsonProperty]
		public string Out { get; set; }

		[JsonProperty]
		public string Style { get; set; }
	}
}
