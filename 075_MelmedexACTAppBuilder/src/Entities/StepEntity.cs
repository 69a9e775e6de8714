/*
 * Represents a wizard step, holding its Step tag in a CXmlTag component and exposing a form for
 * name, caption, optional layout and help file. GetNonInitProperties builds that form with
 * defaults, GetProperties fills it from the tag, and ReadProperties writes edited values back.
 * Construction also creates the properties and callbacks child entities, which share the same tag.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.XmlDataModel;
using System;
using System.Linq;
using Melmedex.ACT.Core.Utilities.Packaging;
using System.IO;

namespace Melmedex.ACT.AppBuilder.Entities
{
    [IDEEntity("Step", "images/ide/step.png")]
    public class StepEntity : IDEEntity
    {
        public Step Tag { get { return GetComponent<CXmlTag>().GetTag<Step>(); } }

        public StepPropertiesEntity PropertiesEntity { get; private set; }
        public StepCallbacksEntity CallbacksEntity { get; private set; }

        public StepEntity(IIDEEditor parent, Step tag, IDEProperties properties = null) : base(parent)
        {
            AddComponent(new CXmlTag(tag));
            var cprop = AddComponent(new CProperties(GetProperties, ReadProperties));
            // Values passed in at creation are written into the tag first, so the Name read next
            // reflects them.
            if (properties != null)
                ReadProperties(properties);

            Name = tag.Name;

            PropertiesEntity = new StepPropertiesEntity(parent, this, tag);
            CallbacksEntity = new StepCallbacksEntity(parent, this, tag);
        }


        /// <summary>
        /// Static, so the form can be built before a StepEntity exists. defaultName is excluded
        /// from the duplicate check, so a step being edited does not clash with its own name.
        /// </summary>
        public static IDEProperties GetNonInitProperties(WizardEntity wizardEntity, string defaultName = null)
        {
            IDEProperties properties = new IDEProperties();

            var parent = wizardEntity.GetParentOfType<ProductEntity>();

            var nameProp = properties.Add(new LightPropertyText("name", defaultName, mandatory: true));
            nameProp.Caption = "Name";
            var captionProp = properties.Add(new LightPropertyText("caption"));
            captionProp.Caption = "Caption";
            nameProp.Validating += (sender, args) =>
            {
                // The comparison is exact and case-sensitive, unlike the case-insensitive check
                // for resource names.
                var names = wizardEntity.Tag.Steps.Select(s => s.Name).Where(n => n != defaultName);
                if (names.Contains(args.Value))
                {
                    args.StateMessage.Message = "A step with this name already exist";
                    args.IsValid = false;
                }
            };

            // The caption follows the name only while it still equals the old name. With name and
            // caption both "Step1", renaming to "Setup" updates the caption; a caption of
            // "Welcome" stays.
            nameProp.ValueChanged += (sender, args) =>
            {
                string oldName = (string)args.OldValue;
                string caption = (string)captionProp.Value;
                if (oldName == caption)
                    captionProp.Value = args.NewValue;
            };

            // Add layout properties if custom ui allowed
            if (parent.HandleCustomLayout && parent.IDEApp.FeatureIsActive(IDEFeatureFlag.UICreation))
            {
                // Collects layout names from every UI definition of the extension; the leading
                // blank entry means no layout.
                var resources = parent.GetParentOfType<ExtensionEntity>().Tag.UIDefinitions.SelectMany(ds => ds.Layouts).Select(l => l.Name).ToList();
                resources.Insert(0, "");
                var resourceLayoutProp = properties.Add(new LightPropertySelect("layout", resources));
            }

            var resourceFolder = parent.GetParentOfType<ExtensionEntity>().ProjectFile.ResourcesFolder;
            // Relative paths of all ".html" files under the resources folder. The extension match
            // is case-sensitive, so ".HTML" files are left out.
            var resourcesHtml = resourceFolder.GetAllFilesRecursively().Select(f => f.GetRelativePath(resourceFolder)).Where(f => Path.GetExtension(f) == ".html").ToList();
            resourcesHtml.Insert(0, "");
            var resourceLayoutHtmlProp = properties.Add(new LightPropertySelect("HelpFile", resourcesHtml));

            return properties;
        }

        public void ReadProperties(IDEProperties properties)
        {
            var name = properties.GetValue<string>("name");
            GetComponent<CXmlTag>().GetTag<Step>().Name = name;
            this.Name = name;

            var caption = properties.GetValue<string>("caption");
            // An empty caption leaves the existing caption unchanged.
            if (!string.IsNullOrEmpty(caption))
                GetComponent<CXmlTag>().GetTag<Step>().Caption = caption;

            var layout = properties.Get("layout");
            // Stored as "name@extension", so "MyLayout" in extension "Ext1" becomes
            // "MyLayout@Ext1". A blank or absent layout field, including when the layout feature
            // is off, clears it.
            if (layout != null && !string.IsNullOrEmpty((string)layout.Value))
            {
                Tag.Layout = (string)layout.Value + "@" + GetParentOfType<ExtensionEntity>().Tag.Name;
            }
            else
            {
                Tag.Layout = null;
            }


            var helpFile = properties.Get("HelpFile");
            // "HelpFile" is always present, because GetNonInitProperties adds it unconditionally.
            Tag.HelpFile = (string)helpFile.Value;
        }

        public IDEProperties GetProperties()
        {

            var step = GetComponent<CXmlTag>().GetTag<Step>();
            // Passing the current name as defaultName keeps the validator from flagging it.
            var properties = GetNonInitProperties(GetParentOfType<WizardEntity>(), step.Name);

            properties.SetValue("name", Tag.Name);
            properties.SetValue("caption", Tag.Caption);
            var parent = GetParentOfType<ProductEntity>();
            var resourceLayoutProp = properties.Get("layout");
            if (resourceLayoutProp != null)
            {
                string value = null;
                if (!string.IsNullOrEmpty(Tag.Layout))
                    value = Tag.Layout.Split('@').First();
                resourceLayoutProp.Value = value;
            }
            properties.SetValue("HelpFile", Tag.HelpFile);

            return properties;
        }

    }
}
