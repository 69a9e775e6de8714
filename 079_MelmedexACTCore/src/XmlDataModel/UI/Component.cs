using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// This class define a component in the UI.
    /// </summary>
    [PublishedApplication("Wizard")]
    [XmlTag("Component", Description = "Definition of a new component in a layout.")]
    public class Component : Tag
    {
        /// <summary>
        /// This component must be created and visible in the UI.
        /// </summary>
        public Component()
        {
            // Visible defaults to true here, matching the "visible" attribute default that
            // CreateTag also applies.
            Visible = true;
        }

        /// <summary>
        /// Set value for the major attributes.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="widthType"></param>
        /// <param name="widthValue"></param>
        /// <param name="heightType"></param>
        /// <param name="heigthValue"></param>
        public Component(String name, String type,
            ComponentLengthType widthType, int widthValue,
            ComponentLengthType heightType, int heigthValue)
            : this()
        {
            // Only the name, type and size settings are set; attachments, offsets and limits keep
            // their default values.
            Name = name;
            ComponentType = type;
            WidthType = widthType;
            WidthValue = widthValue;
            HeightType = heightType;
            HeightValue = heigthValue;
        }

        /// <summary>
        /// Attribute holding the name of the component.
        /// </summary>
        [XmlAttribute("name", Mandatory = true)]
        public String Name { get; set; }

        /// <summary>
        /// Tells if the component item is visible or not
        /// </summary>
        [XmlAttribute("visible", DefaultValue = true, Public = false)]
        public bool Visible { get; set; }

        /// <summary>
        /// Attribute to define a left attachment (named of the component where it defines a right attachment).
        /// </summary>
        [XmlAttribute("LeftAttachment")]
        public String LeftAttachment { get; set; }

        /// <summary>
        /// Attribute to define a gap on the left (in pixel).
        /// </summary>
        [XmlAttribute("LeftOffset")]
        public int LeftOffset { get; set; }

        /// <summary>
        /// Attribute to define a top attachment (named of the component where it defines a bottom attachment).
        /// </summary>
        [XmlAttribute("TopAttachment")]
        public String TopAttachment { get; set; }

        /// <summary>
        /// Attribute to define a gap on the top (in pixel).
        /// </summary>
        [XmlAttribute("TopOffset")]
        public int TopOffset { get; set; }

        /// <summary>
        /// Attribute to define a right attachment (named of the component where it defines a left attachment).
        /// </summary>
        [XmlAttribute("RightAttachment")]
        public String RightAttachment { get; set; }

        /// <summary>
        /// Attribute to define a gap on the right (in pixel).
        /// </summary>
        [XmlAttribute("RightOffset")]
        public int RightOffset { get; set; }

        /// <summary>
        /// Attribute to define a bottom attachment (named of the component where it defines a top attachment).
        /// </summary>
        [XmlAttribute("BottomAttachment")]
        public String BottomAttachment { get; set; }

        /// <summary>
        /// Attribute to define a gap at the bottom (in pixel).
        /// </summary>
        [XmlAttribute("BottomOffset")]
        public int BottomOffset { get; set; }

        /// <summary>
        /// Attribute to define the type of height to use. 
        /// This type notifies how the given value must be interpreted (for example, fixed, percent or aspect).
        /// </summary>
        [XmlAttribute("HeightType", Mandatory = true)]
        public ComponentLengthType HeightType { get; set; }

        /// <summary>
        /// Attribute to define the height (following the type defined in HeightType).
        /// </summary>
        [XmlAttribute("Height", Mandatory = true)]
        public float HeightValue { get; set; }

        /// <summary>
        /// Attribute to set an (not mandatory) limit of the the height (for example, to prevent the component looking ugly).
        /// </summary>
        [XmlAttribute("MaxHeight")]
        public int MaxHeight { get; set; }

        /// <summary>
        /// Attribute to set an (not mandatory) limit of the the height (for example, to prevent the component looking ugly).
        /// </summary>
        [XmlAttribute("MinHeight")]
        public int MinHeight { get; set; }

        /// <summary>
        /// Attribute to define the type of width to use. 
        /// This type notifies how the given value must be interpreted (for example, fixed, percent or aspect).
        /// </summary>
        [XmlAttribute("WidthType", Mandatory = true)]
        public ComponentLengthType WidthType { get; set; }

        /// <summary>
        /// Attribute to define the width (following the type defined in WidthType).
        /// </summary>
        [XmlAttribute("Width", Mandatory = true)]
        public float WidthValue { get; set; }

        /// <summary>
        /// Attribute to set an (not mandatory) limit of the the width (for example, to prevent the component looking ugly).
        /// </summary>
        [XmlAttribute("MaxWidth")]
        public int MaxWidth { get; set; }

        /// <summary>
        /// Attribute to set an (not mandatory) limit of the the width (for example, to prevent the component looking ugly).
        /// </summary>
        [XmlAttribute("MinWidth")]
        public int MinWidth { get; set; }

        /// <summary>
        /// Attribute to define the type of component to use from a component definition description (or from UI controls).
        /// </summary>
        [XmlAttribute("ComponentType", Mandatory = true)]
        public String ComponentType { get; set; }

        /// <summary>
        /// Full type to use when the component definition comes from the UI controls provided by core.
        /// </summary>
        public Type ComponentFullType { get; set; }

        /// <summary>
        /// CSS file to override the default style of the component.
        /// </summary>
        [XmlAttribute("CustomCSSFile")]
        public String CustomCSSFile { get; set; }

        /// <summary>
        /// HTML file to override the default HTML of the component.
        /// </summary>
        [XmlAttribute("CustomHTMLFile")]
        public String CustomHTMLFile { get; set; }

        /// <summary>
        /// JS file to override the default JS of the component.
        /// </summary>
        [XmlAttribute("CustomJSFile")]
        public String CustomJSFile { get; set; }

        /// <summary>
        /// Children tags to this component in a XML file.
        /// </summary>
        [XmlChildrenTags]
        public Attributes Attributes { get; set; }

        /// <summary>
        /// Return the component attached to the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <returns>Component string for the attachment</returns>
        public string GetAttachment(AttachmentDirection dir)
        {
            // Stays null for a direction outside the four sides, so the caller sees "no
            // attachment".
            string result = null;
            switch (dir)
            {
                case AttachmentDirection.Left:
                    result = LeftAttachment;
                    break;
                case AttachmentDirection.Right:
                    result = RightAttachment;
                    break;
                case AttachmentDirection.Top:
                    result = TopAttachment;
                    break;
                case AttachmentDirection.Bottom:
                    result = BottomAttachment;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Set the component attached to the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <param name="value">The value for the attachment</param>
        public void SetAttachment(AttachmentDirection dir, string value)
        {
            // A direction outside the four sides is ignored and nothing is changed.
            switch (dir)
            {
                case AttachmentDirection.Left:
                    LeftAttachment = value;
                    break;
                case AttachmentDirection.Right:
                    RightAttachment = value;
                    break;
                case AttachmentDirection.Top:
                    TopAttachment = value;
                    break;
                case AttachmentDirection.Bottom:
                    BottomAttachment = value;
                    break;
            }
        }

        /// <summary>
        /// Get the length value in the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <returns>The length value in this direction</returns>
        public float GetLengthValueForDirection(AttachmentDirection dir)
        {
            // Horizontal directions read the width and vertical ones the height, so Left and Right
            // share WidthValue.
            return AttachmentUtils.IsHorizontal(dir) ? WidthValue : HeightValue;
        }

        /// <summary>
        /// Set the length value in the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <param name="value">The length value in this direction</param>
        public void SetLengthValueForDirection(AttachmentDirection dir, float value)
        {
            // Setting a length for Left or Right changes WidthValue, and for Top or Bottom changes
            // HeightValue.
            if (AttachmentUtils.IsHorizontal(dir))
                WidthValue = value;
            else
                HeightValue = value;
        }

        /// <summary>
        /// Get the length type in the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <returns>The length type in this direction</returns>
        public ComponentLengthType GetLengthTypeForDirection(AttachmentDirection dir)
        {
            // Follows the same split as the length value: Left and Right use WidthType.
            return AttachmentUtils.IsHorizontal(dir) ? WidthType : HeightType;
        }

        /// <summary>
        /// Set the length type in the given direction
        /// </summary>
        /// <param name="dir">The direction</param>
        /// <param name="type">The length type in this direction</param>
        public void SetLengthTypeForDirection(AttachmentDirection dir, ComponentLengthType type)
        {
            // Setting the type for one side also changes it for the opposite side, as both share
            // one field.
            if (AttachmentUtils.IsHorizontal(dir))
                WidthType = type;
            else
                HeightType = type;
        }

        /// <summary>
        /// Get all the components attached to this component in one of the direction
        /// </summary>
        /// <returns>Enumeration of components attached to this component.</returns>
        public IEnumerable<string> GetAttachedComps()
        {
            // Walks the enum values 0 to 3, which assumes the four sides are numbered 0 to 3; any
            // other numbering would skip or repeat sides.
            for (var i = 0; i < 4; i++)
            {
                var dir = (AttachmentDirection) i;
                var comp = GetAttachment(dir);
                // Null and empty names both mean no attachment and are skipped. The same name
                // attached on two sides is returned twice.
                if (!String.IsNullOrEmpty(comp))
                    yield return comp;
            }
        }
    }

    /// <summary>
    /// This class define how to handle a component in the UI.
    /// </summary>
    [XmlTag("ComponentDefinition", Description = "Definition of a new component type.")]
    public class ComponentDefinition : Tag
    {
        /// <summary>
        /// Name of the component, which correspond to its unique id.
        /// </summary>
        [XmlAttribute("Name", Mandatory = true)]
        public String Name { get; set; }

        /// <summary>
        /// Directory where is the component definition in the XML definition file.
        /// </summary>
        [XmlAttribute("Directory")]
        public String Directory { get; set; }

        /// <summary>
        /// CSS filename of the component.
        /// </summary>
        [XmlAttribute("CSSFile")]
        public String CSSFile { get; set; }

        /// <summary>
        /// HTML filename of the component.
        /// </summary>
        [XmlAttribute("HTMLFile")]
        public String HTMLFile { get; set; }

        /// <summary>
        /// JS filename of the component.
        /// </summary>
        [XmlAttribute("JSFile")]
        public String JSFile { get; set; }

        /// <summary>
        /// Class type which is in charge to use the definition provided in with this component definition.
        /// </summary>
        [XmlAttribute("Class")]
        public String Class { get; set; }

        /// <summary>
        /// Data model class used by this component.
        /// </summary>
        [XmlAttribute("DataModelClass")]
        public String DataModelClass { get; set; }
    }
}
