/*
 * Holds the directory, name, model, template name and CSS values that describe one HTML template.
 */
#pragma warning disable 1591

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public class TemplateDefinition
	{
		public string Directory { get; set; }

		public string Name { get; set; }

		public string Model { get; set; }

		public string TemplateName { get; set; }

		public string Css { get; set; }
	}
}
#pragma warning restore 1591
