namespace Melmedex.ACT.Core.UI
{
	/// <summary>
	/// The definition of a layout, that is used by the Ribbon to dynamically build it and also by the UIManager to handle
	/// the active layouts
	/// </summary>
	public class LayoutDefinition
	{
		/// <summary>
		/// The Layout object itself
		/// </summary>
		public XmlDataModel.UI.Layout Layout { get; set; }

		/// <summary>
		/// The Extension object that contains this layout
		/// </summary>
		public Extension Extension { get; set; }

		/// <summary>
		/// Return the layout unique identifier.
		/// </summary>
		/// <returns>If the layout is not in an extension return its name otherwise it returns &lt;layout name&gt;@&lt;extension name&gt;</returns>
		public string GetIdentifier()
		{
			// Layout must be set before this call, since its name is read unconditionally.
			string ret = Layout.Name;
			// A layout outside any extension keeps its bare name, e.g. "Main"; inside extension
			// "Tools" it becomes "Main@Tools".
			if (Extension != null)
			{
				ret += "@" + Extension.Name;
			}
			return ret;
		}
	}
}
