/*
 * Builds the property-editor groups the App Builder shows for a step property and for a step
 * property group. The factory fills an IDEProperties group with named LightProperty entries,
 * adding extra fields that depend on the control type. It wires two handlers: one makes the
 * caption follow the name until the caption is edited by hand, and one warns about comma-separated
 * options that begin with a space.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Utilities.Packaging;
using Melmedex.ACT.AppBuilder.Utils;
using System.Linq;
using Melmedex.Core.Units;


namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Group with the Children display mode; the factory methods below fill it.
    /// </summary>
    public class IDEProperties : LightPropertyGroup
    {
        public IDEProperties()
            : base(null, PropertyDisplayEnum.Children)
        {

        }

    }

    static class IDEPropertiesFactory
    {
        /// <summary>
        /// Copies the new name into the sibling "caption" property only while the caption still
        /// equals the old name. Renaming "len" to "length" with caption "len" updates the caption
        /// to "length", while a caption of "Length (mm)" stays as it is.
        /// </summary>
        static void UpdateCaptionWithName(object senderObj, SimPropertyValueChangedEventArgs args)
        {
            var sender = (LightProperty)senderObj;
            LightProperty caption = sender.ParentLightPropertyGroup.Get("caption");

            var oldValue = (string)args.OldValue;
            var captionValue = (string)caption.Value;

            if (oldValue == captionValue)
            {
                caption.Value = args.NewValue;
            }
        }

        /// <summary>
        /// Every group gets name, caption, defaultValue, help and readonly. "boolean" makes
        /// defaultValue a false/true select; "select" and "multiselect" add options; "float" and
        /// "slider" add unit, and "slider" also adds min 0 and max 10; "scoping" adds filter.
        /// </summary>
        public static IDEProperties CreateStepPropertyProperties(ProductEntity product, Step step, string control)
        {
            var res = new IDEProperties();

            LightPropertyText name = res.Add(new LightPropertyText("name", null, true));
            name.Caption = "Property name";

            LightPropertyText caption = res.Add(new LightPropertyText("caption", null, false));
            caption.Caption = "Property label";

            name.ValueChanged += UpdateCaptionWithName;

            string[] managedControls = {"text", "fileopen", "folderopen"};
            // The default value editor reuses the control only for text, fileopen and folderopen;
            // for example, "float" gets a "text" editor.
            string defaultControl = managedControls.Contains(control) ? control : "text";

            LightProperty defaultValue;
            if (control == "boolean")
            {
                defaultValue = res.Add(new LightPropertySelect("defaultValue", new[] {"false", "true"}, "false", false));
            }
            else
            {
                defaultValue = res.Add(new LightProperty("defaultValue", defaultControl, null, false));
            }
            defaultValue.Caption = "Default value";

            LightPropertyText help = res.Add(new LightPropertyText("help", null, false));
            help.Caption = "Help";

            if (control == "select" || control == "multiselect")
            {
                var options = res.Add(new LightPropertyText("options", null, true));
                options.Caption = "Options";
                options.Help = Melmedex.Core.Locale.Message.Format("Separate options with a comma (',')", new object[0]);
                options.Validating += OptionsAreValid;
            }
            else if (control == "float" || control == "slider")
            {
                var units = UnitsManager.GetQuantityNames().ToList();
                // The empty first entry lets the user choose no unit.
                units.Insert(0, "");
                var unit = res.Add(new LightPropertySelect("unit", units, null, false));
                unit.Caption = "Unit";

                if (control == "slider")
                {
                    var min = res.Add(new LightPropertyFloat("min", 0, false));
                    min.Caption = "Min";
                    var max = res.Add(new LightPropertyFloat("max", 10, false));
                    max.Caption = "Max";
                } 
            }
            else if (control == "scoping")
            {
                var filter = res.Add(new LightPropertyText("filter", null, false));
                filter.Caption = "Filer";
                filter.Help = Melmedex.Core.Locale.Message.Format("Separate values with a '|'. Allowed values: vertex, edge, face, body, node.", new object[0]);
            }

            var readOnly = res.Add(new LightPropertyBool("readonly", false));
            readOnly.Caption = "Read only";
            return res;
        }

        /// <summary>
        /// Splits the value on commas and sets a warning, not an error, when any piece begins with
        /// a space: "a, b" warns while "a,b" does not.
        /// </summary>
        private static void OptionsAreValid(LightProperty sender, ValidatingEventArgs args)
        {
            string value = (string) args.Value;
            var values = value.Split(',');
            if (!values.Any())
            {
                return;
            }

            if (values.Any(v=>v.StartsWith(" ")))
            {
                args.StateMessage.MessageType = StateMessageTypes.Warning;
                args.StateMessage.Message = "One of your value start with a space.";
            }

        }

        /// <summary>
        /// Has only name and caption, with the same caption-following behavior.
        /// </summary>
        public static IDEProperties CreateStepGroupPropertyProperties()
        {
            var res = new IDEProperties();

            LightPropertyText name = res.Add(new LightPropertyText("name", null, true));
            LightPropertyText caption = res.Add(new LightPropertyText("caption", null, false));

            name.ValueChanged += UpdateCaptionWithName;

            name.Caption = "Group name";
            caption.Caption = "Group label";

            return res;
        }
    }
}
