/*
 * Wraps a Wizard tag as an IDE entity edited through a property sheet of name, label, step count,
 * icon and, when the product supports it, persistence. GetNonInitProperties builds the sheet used
 * to create a wizard; GetProperties reuses it for an existing wizard with the step count locked,
 * and ReadProperties writes the values back to the tag. Steps are created only while the step
 * count is still editable, so reading an existing wizard's sheet never adds steps. UpdateImage
 * turns the tag's icon path into the entity image, falling back to DefaultImage when no icon is
 * set or the project cannot find it.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Interfaces.UserObject;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Entities
{
    /// <summary>
    /// Class WizardEntity
    /// </summary>
    /// <seealso cref="AppBuilder.IDEEntity" />
    [IDEEntity("Wizard", "images/ide/wizard.png")]
    public class WizardEntity : IDEEntity
    {
        /// <summary>
        /// Gets the XmlTag.
        /// </summary>
        /// <value>The Wizard tag.</value>
        public Wizard Tag
        {
            get { return GetComponent<CXmlTag>().GetTag<Wizard>(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardEntity"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="tag">The tag.</param>
        public WizardEntity(IIDEEditor parent, Wizard tag, IDEProperties properties = null)
            : base(parent)
        {
            AddComponent(new CXmlTag(tag));
            AddComponent(new CProperties(GetProperties, ReadProperties));
            if (properties != null)
                ReadProperties(properties);
            // Name is taken from the tag after ReadProperties, which may already have renamed it.
            Name = tag.Name;
            UpdateImage();
        }

        /// <summary>
        /// Updates the image.
        /// </summary>
        public void UpdateImage()
        {
            // A null or empty icon, or one the project cannot resolve, leaves the default image.
            if (!string.IsNullOrEmpty(Tag.Icon))
            {
                var image = IDEApp.CurrentProject.GetImage(Tag.Icon);
                if (image == null)
                {
                    Core.Messages.Log.WriteWarning($"Icon {Tag.Icon} for wizard {Name} doesn't exist");
                    Image = DefaultImage;
                }
                else
                {
                    //We copy the icon in the tmp folder and set the new path to it
                    Image = image.SaveInFolder(IDEUtils.GetTempFolder("Icon"));
                }
            }
            else
            {
                Image = DefaultImage;
            }
        }

        /// <summary>
        /// Reads the properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        public void ReadProperties(IDEProperties properties)
        {
            var wizName = properties.GetValue<string>("name");
            var label = properties.GetValue<string>("caption");
            var stepCount = properties.GetValue<int>("stepCount");
            var icon = properties.GetValue<string>("Icon");
            var persistent = properties.Get("persistent");
            if (persistent != null)
            {
                // The persistent field exists only when the product handles persistent wizards;
                // navigation is allowed exactly when the wizard is persistent.
                Tag.Persistent = (bool)persistent.Value;
                Tag.AllowNavigation = Tag.Persistent;
            }

            Name = wizName;
            Tag.Name = wizName;

            // An empty label keeps the existing caption.
            if (!string.IsNullOrEmpty(label))
            {
                Tag.Caption = label;
            }

            // GetProperties marks stepCount read-only, so this flag tells the creation sheet apart
            // from the edit sheet.
            var stepCountProp = properties.Get("stepCount");

            //only for load project
            if(!stepCountProp.ReadOnly)
            {
                //we add as much step as needed
                for (var i = 0; i < stepCount; i++)
                {
                    // New steps are appended and named from 1, e.g. stepCount 3 adds Step_1,
                    // Step_2 and Step_3.
                    var step = TagsInfos.CreateTagOfType<Core.XmlDataModel.Step>();
                    Tag.AddChild(step);
                    step.Name = "Step_" + (i + 1);
                }
            }

            Tag.Icon = icon;
            // The empty "no icon" choice is stored as null rather than an empty string.
            if (string.IsNullOrEmpty(Tag.Icon))
            {
                Tag.Icon = null;
            }

            //We update the image after adding the icon to the wizard
            UpdateImage();

            //And then we notify the change
            NotifyChange();
        }

        /// <summary>
        /// Gets the non initialize properties.
        /// </summary>
        /// <returns>IDEProperties.</returns>
        public static IDEProperties GetNonInitProperties(ProductEntity productEntity, string defaultName = null)
        {
            var props = new IDEProperties();

            var name = props.Add(new LightPropertyText("name", defaultName));
            name.Caption = "Name";
            var captionProp = props.Add(new LightPropertyText("caption", null, false));
            captionProp.Caption = "Label";
            name.Validating += (sender, args) =>
            {
                // The current name is excluded so an existing wizard can keep its own name; the
                // check compares against every other wizard name in the product.
                var names = productEntity.Tag.Wizards.Select(w => w.Name).Where(n => n != defaultName);
                if (names.Contains(args.Value))
                {
                    args.StateMessage.Message = "A wizard with this name already exist";
                    args.IsValid = false;
                }
            };
            name.ValueChanged += (object sender, SimPropertyValueChangedEventArgs args) =>
            {
                // The label follows the name only while it still equals the old name, e.g. name
                // and label "Intro" renamed to "Setup" updates both, but a customised label is
                // left alone.
                if(string.CompareOrdinal((string) captionProp.Value, (string) args.OldValue) == 0)
                {
                    captionProp.Value = args.NewValue;
                }
            };
            var stepCount = props.Add(new LightPropertyInt("stepCount", 1));
            stepCount.Caption = "Number of steps";
            stepCount.Validating += (sender, args) =>
            {
                // Zero and negative counts are rejected.
                if ((int)args.Value <= 0)
                {
                    args.StateMessage.Message = "Must be positive and non null";
                    args.IsValid = false;
                }
            };
            var resourceFolder = productEntity.IDEApp.CurrentProject.ResourcesFolder;

            // Offers every file under the resources folder whose MIME type contains "image", as a
            // path relative to that folder.
            var allImages = resourceFolder.GetAllFilesRecursively().Where(m => m.MimeType.Contains("image"))
                .Select(m => m.GetRelativePath(resourceFolder));
            var allImagesList = allImages.ToList();
            // A leading empty entry lets the user pick no icon.
            allImagesList.Insert(0, "");
            props.Add(new LightPropertySelect("Icon", allImagesList, null, false));
            
            if (productEntity.HandlePersistentWizard)
            {
                var persistent = props.Add(new LightPropertyBool("persistent", false));
                persistent.Caption = "Guided simulation";
            }

            return props;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns>IDEProperties.</returns>
        public IDEProperties GetProperties()
        {
            // Passing the wizard's own name as defaultName lets the uniqueness check accept it
            // unchanged.
            var props = GetNonInitProperties(GetParentOfType<ProductEntity>(),Tag.Name);
            props.SetValue("caption", Tag.Caption);
            var stepCount = props.Get("stepCount");
            stepCount.ReadOnly = true;
            stepCount.Value = Tag.Steps.Count;
            var persistent = props.Get("persistent");
            if (persistent != null)
            {
                persistent.Value = Tag.Persistent;
            }
            props.SetValue("Icon", Tag.Icon);
            return props;
        }
    }
}
