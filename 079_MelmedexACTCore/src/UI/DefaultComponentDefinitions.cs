/*
 * Lazily yields component definitions: first three built-in ones with no extension, then each
 * definition produced for a type in the data-model assembly. Because the method is an iterator,
 * the assembly scan runs only once a caller enumerates past the third item, and every enumeration
 * creates new objects.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;

namespace Melmedex.ACT.Core.UI
{
	public class DefaultComponentDefinitions
	{
		public static IEnumerable<ComponentDefinition> GetDefinitions()
		{
			// Definition is assigned before Extension, so its setter sees Extension as null.
			// "defaultComponent" keeps that name as both ShortName and identifier, and an empty
			// Directory becomes ACTAppConfiguration.HTMLInstallFolder.
			yield return new ComponentDefinition
			{
				Definition = new XmlDataModel.UI.ComponentDefinition
				{
					Name = "defaultComponent",
					CSSFile = "mod/defaultComponent.css",
					HTMLFile = "mod/defaultComponent.html",
					JSFile = "mod/defaultComponent.js",
					Class = typeof(ComponentRenderer).AssemblyQualifiedName,
				},
				Extension = null
			};

			yield return new ComponentDefinition
			{
				Definition = new XmlDataModel.UI.ComponentDefinition
				{
					Name = "lineComponent",
					CSSFile = "mod/lineComponent.css",
					HTMLFile = "mod/lineComponent.html",
					JSFile = "mod/lineComponent.js",
					Class = typeof(ComponentRenderer).AssemblyQualifiedName,
				},
				Extension = null
			};

			yield return new ComponentDefinition
			{
				Definition = new XmlDataModel.UI.ComponentDefinition
				{
					Name = "noComponent",
					CSSFile = "mod/noComponent.css",
					HTMLFile = "mod/noComponent.html",
					JSFile = "mod/noComponent.js",
					Class = typeof(ComponentRenderer).AssemblyQualifiedName,
				},
				Extension = null
			};

			Assembly assembly = Assembly.GetAssembly(typeof(XmlDataModel.UI.ComponentDefinition));
			foreach (var type in assembly.GetTypes())
			{
				ComponentDefinition definition = UIFactories.GetComponentDefinitionOf(type);
				// Types that give no definition, or a definition with no ShortName, are skipped.
				if (definition != null && definition.ShortName != null)
				{	

					yield return definition;
				}
			}
		}
	}
}
