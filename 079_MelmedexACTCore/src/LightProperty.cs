/*
 * Keeps a property's value in one field that the Value setter writes before it raises
 * ValueChanged, and only when the new value differs from the old. Validity and visibility are
 * asked of subscribers at every read. IsValid runs OnValidating, which checks Mandatory and then
 * the Validating and Validated handlers, and Visible lets VisibleChecking handlers override the
 * stored flag. ValueString parses text into a number or bool according to Control, and writes
 * values back as invariant-culture text. The ParentPropertyGroup chain gives UniqueName and
 * IsAncestor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// A property that the tools make in code (no extension, no script): its checks are .NET
    /// events (Validating, Validated, VisibleChecking, Activated, ButtonClicked) instead of
    /// callbacks.
    /// </summary>
    public partial class LightProperty : ISimProperty
    {
        private readonly AttributeCollection _attributes = new AttributeCollection();
        /// <summary>
        /// Value, InternalValue and ValueString all share this field; only the Value setter
        /// compares and notifies.
        /// </summary>
        private object _value;
        private bool _visible = true;

        public LightProperty(string name)
            : this(name, null, null, true)
        {
        }

        /// <summary>
        /// Caption starts as the name, and the given value is both the default and the current
        /// value. The one-name constructor makes a mandatory property with no control, so any text
        /// it is given stays text.
        /// </summary>
        public LightProperty(string name, string control, object value, bool mandatory)
        {
            Name = name;
            Caption = name;
            Control = control;
            DefaultValue = value;
            _value = value;
            Mandatory = mandatory;
            Options = new List<string>();
            Buttons = new List<string>();
        }

        /// <summary>
        /// Whether the property must be given a value to be valid.
        /// </summary>
        public bool Mandatory { get; set; }

        public event LightPropertyEventHandler<ValidatingEventArgs> Validating;

        public event LightPropertyEventHandler<ValidatedEventArgs> Validated;

        public event LightPropertyEventHandler<VisibleEventArgs> VisibleChecking;

        public event LightPropertyEventHandler<ActivateEventArgs> Activated;

        public event LightPropertyEventHandler<PropertyButtonClickedEventArgs> ButtonClicked;

        public event EventHandler<SimPropertyValueChangedEventArgs> ValueChanged;

        public List<string> Options { get; set; }

        public string Caption { get; set; }

        public string Control { get; set; }

        public object Controller
        {
            get { return null; }
        }

        public object DefaultValue { get; set; }

        public bool HasUnit
        {
            get { return !string.IsNullOrEmpty(QuantityName); }
        }

        public int Id { get; set; }

        /// <summary>
        /// Reads and writes the field directly, without Value's comparison and ValueChanged event.
        /// </summary>
        public object InternalValue
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IsGroup { get; protected set; }

        public bool IsTable { get; protected set; }

        public virtual bool Displayed
        {
            get { return Visible; }
        }

        /// <summary>
        /// Checks the value: a mandatory property needs one, and the handlers of Validating may
        /// refuse it and tell why in StateMessage.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // Cleared first so that a message from an earlier check cannot survive; a
                // Validating handler may set a new one during OnValidating.
                StateMessage = null;
                bool valid = OnValidating();
                // A refusal without a message falls back to the generic error, whether it comes
                // from a missing mandatory value or from a handler that gave no reason.
                if (!valid && StateMessage == null)
                {
                    StateMessage = Melmedex.Core.Locale.Message.Format("Input required.");
                    StateMessageType = StateMessageTypes.Error;
                }
                return valid;
            }
        }

        public string Name { get; set; }

        public string ParentCaption
        {
            get { return ParentPropertyGroup == null ? null : ParentPropertyGroup.Caption; }
        }

        public ISimPropertyGroup ParentPropertyGroup { get; set; }

        public string QuantityName { get; set; }

        public bool ReadOnly { get; set; }

        public string UniqueName
        {
            get
            {
                // Only a LightProperty parent is followed, and a parent with no parent of its own
                // is treated as the root and left out. Example: Size in group Mesh, with Mesh
                // under a root; Mesh gives "Mesh", so Size gives "Mesh/Size".
                var parent = ParentPropertyGroup as LightProperty;
                if (parent == null || parent.ParentPropertyGroup == null)
                    return Name;
                return parent.UniqueName + "/" + Name;
            }
        }

        public string UnitString { get; set; }

        public virtual object Value
        {
            get { return _value; }
            set
            {
                // The old value is kept so handlers get both values. Boxed values are compared
                // with Equals, so setting 1 (int) over 1.0 (double) still counts as a change.
                object oldValue = _value;
                _value = value;
                if (!Equals(oldValue, value))
                {
                    EventHandler<SimPropertyValueChangedEventArgs> handler = ValueChanged;
                    if (handler != null)
                        handler(this, new SimPropertyValueChangedEventArgs { OldValue = oldValue, NewValue = value });
                }
            }
        }

        public string ValueString
        {
            // A table with a conversion callback shows that callback's text. Otherwise null shows
            // as empty and numbers use the invariant culture, so 2.5 reads "2.5" in any locale.
            get { var table = this as LightPropertyTable; if (table != null && table.ConvertToStringCallback != null) return table.ConvertToStringCallback(); return _value == null ? "" : Convert.ToString(_value, CultureInfo.InvariantCulture); }
            // Goes through Value, so a parsed change still raises ValueChanged.
            set { Value = Parse(value); }
        }

        /// <summary>
        /// Whether the property is shown; the handlers of VisibleChecking may hide it.
        /// </summary>
        public bool Visible
        {
            get
            {
                LightPropertyEventHandler<VisibleEventArgs> handler = VisibleChecking;
                if (handler == null)
                    return _visible;
                // One args object is shared by every handler, so the answer is whatever IsVisible
                // holds after all of them have run.
                var args = new VisibleEventArgs(this, Value, _visible);
                handler(this, args);
                return args.IsVisible;
            }
            set { _visible = value; }
        }

        public IAttributeCollection Attributes
        {
            get { return _attributes; }
        }

        public string StateMessage { get; set; }

        public StateMessageTypes StateMessageType { get; set; }

        public string Help { get; set; }

        public IEnumerable<string> Buttons { get; set; }

        public int OnActivateProperty(bool activate, int x, int y, int width, int height)
        {
            LightPropertyEventHandler<ActivateEventArgs> handler = Activated;
            if (handler != null)
                handler(this, new ActivateEventArgs(activate, x, y, width, height));
            return 0;
        }

        public bool OnButtonClick(string btnName)
        {
            LightPropertyEventHandler<PropertyButtonClickedEventArgs> handler = ButtonClicked;
            if (handler == null)
                return false;
            handler(this, new PropertyButtonClickedEventArgs(btnName));
            return true;
        }

        public bool IsAncestor(ISimPropertyGroup ancestor)
        {
            if (ancestor == null)
                return false;
            // The walk starts at the property itself, so a group counts as its own ancestor, and a
            // property that is not a group always gets false.
            for (ISimPropertyGroup group = this as ISimPropertyGroup; group != null; group = group.ParentPropertyGroup)
            {
                if (ReferenceEquals(group, ancestor))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks of the value and tells the handlers of Validated the outcome.
        /// </summary>
        protected bool OnValidating()
        {
            object value = Value;
            // An empty string counts as no value. Validating handlers run only when this check
            // passes, while Validated handlers hear the outcome either way.
            bool valid = !Mandatory || (value != null && !(value is string && ((string)value).Length == 0));
            LightPropertyEventHandler<ValidatingEventArgs> validating = Validating;
            if (valid && validating != null)
            {
                var args = new ValidatingEventArgs(this, value);
                validating(this, args);
                valid = args.IsValid;
                // A handler's message replaces StateMessage only when it is not empty, so
                // IsValid's fallback still applies to a refusal without a reason.
                if (!args.StateMessage.IsEmpty)
                {
                    StateMessage = args.StateMessage.Message;
                    StateMessageType = args.StateMessage.MessageType;
                }
            }
            LightPropertyEventHandler<ValidatedEventArgs> validated = Validated;
            if (validated != null)
                validated(this, new ValidatedEventArgs(this, valid));
            return valid;
        }

        private object Parse(string text)
        {
            if (text == null)
                return null;
            // Control is matched without regard to case, and null means no control. Text that does
            // not parse is kept as the string, so "integer" with "12.5" stores "12.5".
            switch ((Control ?? "").ToLowerInvariant())
            {
                case "float":
                    double d;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : text;
                case "integer":
                    int i;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? (object)i : text;
                case "boolean":
                    bool b;
                    return bool.TryParse(text, out b) ? (object)b : text;
                default:
                    return text;
            }
        }
    }
}
