/*
 * Wraps a layout Component tag as an IDE entity and exposes it through a property sheet that can
 * be built, filled and read back. CreateProperties builds the sheet (name, type, parent panel,
 * attachment, width and height) for new or existing components. GetProperties fills it from the
 * current tag, and ReadProperties writes the edited values back through a LayoutModifier on the
 * layout that holds the tag. ComponentTypes maps the labels offered in the Type selector to the
 * componentType strings stored on the tag, and strings it does not know pass through unchanged in
 * both directions. Handlers on the sheet hide the length fields for FitToContent and refresh the
 * attachment choices when the panel changes.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.Interfaces.UserInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder.Entities
{
    /// <summary>
    /// Class UIComponentEntity
    /// </summary>
    /// <seealso cref="AppBuilder.IDEEntity" />
    [IDEEntity("Component", "images/ide/uilayout.png")]
    class UIComponentEntity : IDEEntity
    {
        /// <summary>
        /// The component types
        /// </summary>
        private static readonly Dictionary<string, string> ComponentTypes = new Dictionary<string, string>()
        {
            {"Properties","propertiesComponent"},
            {"Steps","stepsListComponent"},
            {"Buttons","buttonsComponent"},
            {"Title","startPageHeaderComponent"},
            {"Help","helpContentComponent"},
            {"Chart","chartComponent"},
            {"Image","imageComponent"},
            {"Html","htmlComponent"},
            {"Panel","panelComponent"}
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="UIComponentEntity"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="tag">The tag.</param>
        public UIComponentEntity(IIDEEditor parent, Component tag, IDEProperties properties = null)
            : base(parent)
        {
            // Name is set before the CXmlTag component exists, a state OnNameChanged guards
            // against with its HasComponent check.
            Name = tag.Name;
            AddComponent(new CXmlTag(tag));
            AddComponent(new CProperties(GetProperties, ReadProperties));
            // Initial properties are read last because ReadProperties works through Tag, which
            // needs both components in place.
            if (properties != null)
                ReadProperties(properties);
        }

        /// <summary>
        /// Called when [name changed].
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            // Tag reads through CXmlTag, so syncing the tag name is skipped until that component
            // has been added.
            if (!HasComponent<CXmlTag>())
                return;

            Tag.Name = Name;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public Component Tag
        {
            get { return GetComponent<CXmlTag>().GetTag<Component>(); }
        }

        /// <summary>
        /// Pass the entity being edited so its own name does not fail the uniqueness check; with
        /// null, every existing entity's name counts as taken.
        /// </summary>
        public static IDEProperties CreateProperties(LayoutEditor editor, IEnumerable<Component> comps, IDEEntity entity = null)
        {
            var props = new IDEProperties();

            var propName = props.Add(new LightPropertyText("Name", null, true));
            propName.Validating += (s, a) =>
            {
                // Comparison is ordinal and case-sensitive, so "Chart1" and "chart1" are both
                // accepted.
                a.IsValid = !editor.Entities.Any(e => e != entity && string.CompareOrdinal(e.Name, (string)a.Value) == 0);
                if (!a.IsValid)
                {
                    a.StateMessage.Message = "Name already taken";
                }
            };
            var typePropComp = props.Add(new LightPropertySelect("Type", ComponentTypes.Keys));
            typePropComp.Attributes.SetValue("presentation", "selectedit");
            var panels = comps
                .Where(c => c.ComponentType == "panelComponent")
                .Select(c => c.Name)
                .ToList();
            // "Root" is placed first and used as the default; OnPanelPropValidated falls back to
            // the root layout when no panel of that name is found.
            panels.Insert(0, "Root");
            var panelProp = props.Add(new LightPropertySelect("Panel", panels, panels.First()));
            // The editor's source entity rides on the property's Tag, because the static
            // validation handler has no other way to reach it and casts it to LayoutEntity.
            panelProp.Tag = editor.SourceEntity;
            panelProp.Validated += OnPanelPropValidated;
            props.Add(new LightPropertySelect("Type Attach", new string[] { "Left", "Right", "Top", "Bottom" }));
            props.Add(new LightPropertySelect("Attached to", comps.Select(c => c.Name)));

            var options = Enum.GetValues(typeof(ComponentLengthType))
                .Cast<ComponentLengthType>()
                .Select(e => e.ToString());

            props.Add(new LightPropertySelect("WidthType", options, ComponentLengthType.Percentage.ToString()));
            var widthProp = props.Add(new LightPropertyFloat("Width", 100f, false));
            // Width and Height visibility follows their paired type selectors, see
            // OnLengthValueVisibleChecking.
            widthProp.VisibleChecking += OnLengthValueVisibleChecking;

            props.Add(new LightPropertySelect("HeightType", options, ComponentLengthType.Percentage.ToString()));
            var heightProp = props.Add(new LightPropertyFloat("Height", 100f, false));
            heightProp.VisibleChecking += OnLengthValueVisibleChecking;

            return props;
        }

        /// <summary>
        /// Called when [length value visible checking].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="VisibleEventArgs"/> instance containing the event data.</param>
        private static void OnLengthValueVisibleChecking(LightProperty sender, VisibleEventArgs args)
        {
            var type = sender.ParentLightPropertyGroup;
            // The paired selector is found by suffixing "Type", e.g. "Width" looks up "WidthType".
            var typeProp = type.Get(sender.Name + "Type");
            args.IsVisible = typeProp.Visible && (string)typeProp.Value != "FitToContent";
        }

        /// <summary>
        /// Called when [panel property validated].
        /// </summary>
        /// <param name="prop">The property.</param>
        /// <param name="args">The <see cref="ValidatedEventArgs"/> instance containing the event data.</param>
        private static void OnPanelPropValidated(LightProperty prop, ValidatedEventArgs args)
        {
            var editor = (LayoutEntity)prop.Tag;
            var panelName = (string)prop.Value;
            // A null panel selects the root layout on the next line.
            var panel = editor.LayoutModifier.GetPanel(panelName);
            //we select the layout of the root if no panel component was selected
            var comps = panel == null ? editor.GetParentOfType<LayoutEntity>().Tag.Components : panel.InternLayout.Components;

            var type = prop.ParentLightPropertyGroup;
            var prop2 = type.Get("Attached to");
            // Attachment targets are replaced by the names in the chosen layout; when that layout
            // is empty both attachment fields are hidden, which sends ReadProperties down its
            // width/height branch.
            prop2.Options = comps.Select(c => c.Name).ToList();
            prop2.Visible = prop2.Options.Any();
            type.Get("Type Attach").Visible = prop2.Visible;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns>IDEProperties.</returns>
        private IDEProperties GetProperties()
        {
            // Passing this keeps the component's own name from being reported as taken.
            var props = CreateProperties((LayoutEditor)ParentEditor, OtherComponents.Select(c => c.Tag),this);
            props.SetValue("Name", Tag.Name);
            // Reverse lookup from stored type to label, e.g. "chartComponent" shows as "Chart"; an
            // unmapped type is shown as its raw string.
            var type = ComponentTypes.Where(kv => kv.Value == Tag.ComponentType);
            var typeString = type.Any() ? type.First().Key : Tag.ComponentType;
            props.SetValue("Type", typeString);

            var panel = Tag.GetParentOfType<PanelComponent>(false);
            var panelProp = props.Get("Panel");

            // The handler is detached before Panel is set, so it does not react to that value, and
            // the panel is then locked: an existing component cannot be moved to another panel
            // from this sheet.
            panelProp.Validated -= OnPanelPropValidated;
            props.SetValue("Panel", panel?.Name ?? "Root");
            panelProp.ReadOnly = true;

            // With attachment hidden, ReadProperties applies width and height instead of inserting
            // the component again.
            props.Get("Type Attach").Visible = false;
            props.Get("Attached to").Visible = false;

            props.SetValue("WidthType", Tag.WidthType.ToString());
            props.SetValue("HeightType", Tag.HeightType.ToString());
            props.SetValue("Width", Tag.WidthValue);
            props.SetValue("Height", Tag.HeightValue);
            return props;
        }

        /// <summary>
        /// Gets the other components.
        /// </summary>
        /// <value>The other components.</value>
        private IEnumerable<UIComponentEntity> OtherComponents
        {
            // Cast throws InvalidCastException if the editor holds any entity that is not a
            // UIComponentEntity.
            get { return ParentEditor.Entities.Where(c => c != this).Cast<UIComponentEntity>(); }
        }

        /// <summary>
        /// Reads the properties.
        /// </summary>
        /// <param name="props">The props.</param>
        public void ReadProperties(IDEProperties props)
        {
            var parent = GetParentOfType<LayoutEntity>();
            var panelName = props.GetValue<string>("Panel");
            // The layout to modify comes from the tag's current parent panel, or the root layout's
            // tag when it has none.
            var panel = Tag.GetParentOfType<PanelComponent>(false);

            var layout = (panel == null) ? parent.Tag : panel.InternLayout;
            var modifier = new LayoutModifier(layout);

            var name = props.GetValue<string>("Name");
            // The modifier renames the tag first; setting Name then also updates Tag.Name through
            // OnNameChanged.
            modifier.ChangeCompName(Tag, name);
            Name = name;
            var typeString = props.GetValue<string>("Type");
            if (ComponentTypes.ContainsKey(typeString))
            {
                Tag.ComponentType = ComponentTypes[typeString];
            }
            else
            {
                Tag.ComponentType = typeString;
            }

            // Attachment is visible only for a new component whose chosen layout already has
            // components; it is inserted beside the target at 10 percent.
            if (props.Get("Type Attach").Visible)
            {
                var attachType = props.GetValue<string>("Type Attach");
                var attachTo = props.GetValue<string>("Attached to");
                if (!string.IsNullOrEmpty(attachTo))
                    modifier.Insert(Tag, attachType.ToEnum<AttachmentDirection>(), modifier.GetComponent(attachTo), ComponentLengthType.Percentage, 10f);
            }
            else
            {
                if (props.Get("WidthType").Visible)
                {
                    var wType = props.GetValue<string>("WidthType").ToEnum<ComponentLengthType>();
                    var wValue = props.GetValue<float>("Width");
                    modifier.SetLengthTypeAndValue(Tag, AttachmentDirection.Left, wType, wValue);
                    var hType = props.GetValue<string>("HeightType").ToEnum<ComponentLengthType>();
                    var hValue = props.GetValue<float>("Height");
                    modifier.SetLengthTypeAndValue(Tag, AttachmentDirection.Top, hType, hValue);
                }
                else
                {
                    // Length fields hidden means the component is reset to fill 100 percent in
                    // both directions.
                    Tag.WidthType = Tag.HeightType = ComponentLengthType.Percentage;
                    Tag.WidthValue = Tag.HeightValue = 100;
                }
            }

        }

        /// <summary>
        /// Gets the component with name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>UIComponentEntity.</returns>
        private UIComponentEntity GetComponentWithName(string name)
        {
            // Returns the first entity whose name matches exactly, or null; the cast throws if
            // that entity is not a UIComponentEntity.
            return (UIComponentEntity) ParentEditor.Entities.FirstOrDefault(e => e.Name == name);
        }
    }
}
