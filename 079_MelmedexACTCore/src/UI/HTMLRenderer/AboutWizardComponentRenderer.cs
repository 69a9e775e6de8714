/*
 * Fills the data object behind an about panel for a wizard or a custom application.
 * InternalCreateData creates an AboutWizardWebObject holding translated labels. SetExtension takes
 * an IApplicationDefinition and fills in the caption, author, version, description and icon. For a
 * WizardDefinition it also maps each step caption to its description. SetApplication handles an
 * ApplicationDefinition with a fixed version and icon and an empty step map.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.Core.Locale;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Wizards;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("aboutWizardComponent", true)]
    public class AboutWizardComponentRenderer : ComponentRenderer
    {
        public AboutWizardComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        public void SetExtension(IApplicationDefinition definition)
        {
            XmlDataModel.Application.BaseApplication dataModel = definition.BaseDataModel;

            AboutWizardWebObject aboutObject = _data as AboutWizardWebObject;

            aboutObject.Name = dataModel.Caption;
            // The author comes from the extension that owns the definition, not from the
            // definition itself.
            aboutObject.Author = definition.Extension.Definition.Author;
            aboutObject.Version = dataModel.Version.ToString();
            aboutObject.Description = dataModel.Description;

            // A non-empty icon is resolved through GetIconPath. An empty string falls back to the
            // built-in template image.
            if (dataModel.Icon != "") 
                aboutObject.Icon = definition.GetIconPath();
            else
                aboutObject.Icon = "images/custom-template.png";

            // Only wizard definitions get a step map. For other definitions, Objects is left as it
            // was.
            if (definition is WizardDefinition)
            {
                aboutObject.Objects = new Dictionary<string, string>();
                foreach (XmlDataModel.Step step in (definition as WizardDefinition).DataModel.Steps)
                {
                    // Dictionary.Add throws on a repeated step caption and on a null caption, so
                    // step captions must be unique and non-null.
                    aboutObject.Objects.Add(step.Caption, step.Description);
                }
            }
        }

        public void SetApplication(ApplicationDefinition definition)
        {
            XmlDataModel.Application.CustomApplication dataModel = definition.DataModel;

            AboutWizardWebObject aboutObject = _data as AboutWizardWebObject;

            aboutObject.Name = dataModel.Name;
            aboutObject.Author = definition.Extension.Definition.Author;
            // Custom applications carry no version of their own here, so "1.0" is always shown,
            // and the empty map means no steps are listed.
            aboutObject.Version = "1.0";
            aboutObject.Description = dataModel.Description;
            aboutObject.Icon = "images/custom-template.png";

            aboutObject.Objects = new Dictionary<string, string>();
        }

        protected override DataWebObject InternalCreateData()
        {
            AboutWizardWebObject o = new AboutWizardWebObject(_componentWebObject.Name);

            o.TranslatedTexts = new Dictionary<string, string>();
            o.TranslatedTexts["Author"] = Message.Format("Author");
            o.TranslatedTexts["Version"] = Message.Format("Version");
            o.TranslatedTexts["Step"] = Message.Format("Step");
            o.TranslatedTexts["Description"] = Message.Format("Description");

            return o;
        }
    }
}
