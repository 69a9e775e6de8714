/*
 * Fills the data object behind an extension's about panel with the extension's details and a
 * catalog of its features grouped by context. InternalCreateData creates an
 * AboutExtensionWebObject holding the translated field labels. SetExtension then reads the
 * extension's data model through the application context's manager and copies its name, author,
 * version, folder and icon. It resets the catalog and feeds each wizard, each entity of each sim
 * data and each workflow through AddNode. AddNode files every name first under a context, then
 * under a tag name.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.Core.Locale;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using XmlDataModel = Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("aboutExtensionComponent", true)]
    public class AboutExtensionComponentRenderer : ComponentRenderer
    {
        public AboutExtensionComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        /// <summary>
        /// Appends name to the list at Objects[context][objectName] for each context, creating the
        /// inner dictionary and list the first time a key is seen. With contexts ["A", "B"], tag
        /// "wizard" and name "W", "W" ends up under both A/wizard and B/wizard. An empty contexts
        /// list records nothing, and a repeated name is added again.
        /// </summary>
        private void AddNode(IEnumerable<string> contexts, string objectName, string name)
        {
            // Objects must already be assigned, as SetExtension does before it calls this method.
            Dictionary<string, Dictionary<string, List<string>>> objects = (_data as AboutExtensionWebObject).Objects;
            foreach (string context in contexts)
            {
                if (objects.ContainsKey(context) == false)
                {
                    objects[context] = new Dictionary<string, List<string>>();
                }
                if (objects[context].ContainsKey(objectName) == false)
                {
                    objects[context][objectName] = new List<string>();
                }
                objects[context][objectName].Add(name);
            }
        }

        public void SetExtension(IExtensionDefinition extension)
        {
            ApplicationContext context = (Container.Renderer as UIRenderer).ApplicationContext;
            XmlDataModel.Extension dataModel = context.Manager.GetExtensionReader(extension).GetOriginalDataModel();

            AboutExtensionWebObject aboutObject = _data as AboutExtensionWebObject;

            aboutObject.Name = extension.Name;
            aboutObject.Author = extension.Author;
            aboutObject.Version = ExtensionHelper.AsString(extension.Version);
            aboutObject.Description = extension.Description;
            aboutObject.Format = extension.Format;
            aboutObject.Folder = extension.Folder;
            // A missing Guid element gives a null Guid rather than reading Content.
            aboutObject.Guid = dataModel.Guid != null ? dataModel.Guid.Content : null;

            // The icon path is relative to the extension folder: folder "ext" and icon "i.png"
            // give "ext/i.png". Only an empty string selects the built-in image.
            if (dataModel.Icon != "")
                aboutObject.Icon = extension.Folder + "/" + dataModel.Icon;
            else
                aboutObject.Icon = "images/new_project.png";

            // A new dictionary on each call, so features from a previously shown extension do not
            // remain.
            aboutObject.Objects = new Dictionary<string, Dictionary<string, List<string>>>();

            string name;
            foreach (XmlDataModel.Wizard wizard in dataModel.Wizards)
            {
                name = wizard.Name;
                // A wizard named "Mesh" with description "Builds mesh" is listed as "Mesh: Builds
                // mesh". With no description, only the name is shown.
                if (string.IsNullOrEmpty(wizard.Description) == false)
                {
                    name += ": " + wizard.Description;
                }
                AddNode(wizard.Contexts, wizard.TagName, name);
            }
            foreach (XmlDataModel.SimData simData in dataModel.SimDatas)
            {
                // Every entity of a sim data is filed under that sim data's contexts, not contexts
                // of its own.
                foreach (XmlDataModel.SimEntity simEntity in simData.SimEntities)
                {
                    AddNode(simData.Contexts, simEntity.TagName, simEntity.Name);
                }
            }
            foreach (XmlDataModel.Workflow workflow in dataModel.Workflows)
            {
                AddNode(workflow.Contexts, workflow.TagName, workflow.Name);
            }
        }

        protected override DataWebObject InternalCreateData()
        {
            AboutExtensionWebObject o = new AboutExtensionWebObject(_componentWebObject.Name);

            // The labels are looked up by their English key through Message.Format, so the page
            // shows them in the current locale.
            o.TranslatedTexts = new Dictionary<string, string>();
            o.TranslatedTexts["Author"] = Message.Format("Author");
            o.TranslatedTexts["Version"] = Message.Format("Version");
            o.TranslatedTexts["Format"] = Message.Format("Format");
            o.TranslatedTexts["Folder"] = Message.Format("Folder");
            o.TranslatedTexts["Guid"] = Message.Format("Guid");
            o.TranslatedTexts["Context"] = Message.Format("Context");
            o.TranslatedTexts["Feature"] = Message.Format("Feature");
            o.TranslatedTexts["Information"] = Message.Format("Information");

            return o;
        }
    }
}
