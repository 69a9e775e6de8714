using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using IsValidCallbackType = Melmedex.ACT.Core.Callbacks.IsValid;
using OnButtonClickCallbackType = Melmedex.ACT.Core.Callbacks.OnButtonClick;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// A property of a simulation entity, read from a &lt;property&gt; tag of the extension. Its
    /// value goes through the callbacks the extension gives (getvalue, setvalue, value2string,
    /// string2value, isvalid, isvisible, onactivate, onvalidate, onapply, onbuttonclick), or
    /// through the methods of its controller class.
    /// </summary>
    [Serializable]
    public partial class SimProperty : ISimProperty, ISerializable
    {
        private const int _versionObj = 1;

        [NonSerialized]
        internal ApplicationAPI _application;

        [NonSerialized]
        private Extension _extension;

        [NonSerialized]
        private SimEntity _entity;

        [NonSerialized]
        private ISimPropertyGroup _parentPropertyGroup;

        [NonSerialized]
        private object _controller;

        /// <summary>
        /// The stored value, without the callbacks; a table swaps its rows through it.
        /// </summary>
        protected internal object _value;

        private int _id;
        private object _defaultValue;
        private AttributeCollection _attributes = new AttributeCollection();

        [DataModelCallbackMap("IsValid")]
        protected IsValidCallbackType IsValidCallback;

        [DataModelCallbackMap("IsVisible")]
        protected IsVisible IsVisibleCallback;

        [DataModelCallbackMap("GetValue")]
        protected GetSetPropValue GetValueCallback;

        [DataModelCallbackMap("SetValue")]
        protected GetSetPropValue SetValueCallback;

        [DataModelCallbackMap("Value2String")]
        protected Value2String Value2StringCallback;

        [DataModelCallbackMap("String2Value")]
        protected String2Value String2ValueCallback;

        [DataModelCallbackMap("OnActivate")]
        protected OnActivate OnActivateCallback;

        [DataModelCallbackMap("OnValidate")]
        protected OnActivate OnValidateCallback;

        [DataModelCallbackMap("OnApply")]
        protected OnActivate OnApplyCallback;

        [DataModelCallbackMap("OnButtonClick")]
        protected OnButtonClickCallbackType OnButtonClickCallback;

        [DataModelCallbackMap("OnInit")]
        protected OnInitProp OnInitCallback;

        [DataModelCallbackMap("OnDuplicate")]
        protected OnInitProp OnDuplicateCallback;

        [DataModelCallbackMap("OnAdd")]
        protected OnAddRemoveProperty OnAddCallback;

        [DataModelCallbackMap("OnRemove")]
        protected OnAddRemoveProperty OnRemoveCallback;

        [DataModelCallbackMap("OnShow")]
        protected OnShowHideProp OnShowCallback;

        [DataModelCallbackMap("OnHide")]
        protected OnShowHideProp OnHideCallback;

        [DataModelCallbackMap("OnBodySuppressStateChange")]
        protected OnBodySupressStateChange OnBodySuppressStateChangeCallback;

        [DataModelCallbackMap("OnAfterGeometryUpdate")]
        protected ActionCallback OnAfterGeometryUpdateCallback;

        [DataModelCallbackMap("OnJournalRecording")]
        protected OnJournalRecord OnJournalRecordingCallback;

        [DataModelCallbackMap("OnJournalExecuting")]
        protected OnJournalExecute OnJournalExecutingCallback;

        #region Constructors

        public SimProperty(ApplicationAPI application)
            : this(application, null, application.ApplicationContext.NewId)
        {
        }

        internal SimProperty(Extension extension)
            : this(extension.ApplicationContext.ApplicationAPI, extension, extension.ApplicationContext.NewId)
        {
        }

        public SimProperty(ApplicationAPI application, Extension extension, int propId)
        {
            _application = application;
            _extension = extension;
            _id = propId;
            Visible = true;
            Options = new List<string>();
            Buttons = new List<string>();
        }

        #endregion

        #region Owner

        public Extension Extension
        {
            get { return _extension; }
        }

        /// <summary>
        /// The entity the property belongs to; null while it is not added to one.
        /// </summary>
        public SimEntity Entity
        {
            get { return _entity; }
            protected set { _entity = value; }
        }

        internal virtual void AttachToEntity(SimEntity entity)
        {
            _entity = entity;
        }

        internal virtual void DetachFromEntity()
        {
            _entity = null;
        }

        private IUserObject UserEntity
        {
            get { return _entity == null ? null : _entity.UserEntity; }
        }

        #endregion

        #region ISimProperty

        public List<string> Options { get; set; }

        public string Caption { get; set; }

        public string Control { get; set; }

        public object Controller
        {
            get { return _controller; }
            set
            {
                _controller = value;
                if (_controller != null)
                    AttributeHelper.InitializeCallbacks(this, false, _controller, typeof(PropertyBase), _extension == null ? null : _extension.ScriptScope, _application);
            }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        public bool HasUnit
        {
            get { return !string.IsNullOrEmpty(QuantityName); }
        }

        public int Id
        {
            get { return _id; }
        }

        public virtual object InternalValue
        {
            get { return _value; }
            set { _value = value; }
        }

        public bool IsGroup
        {
            get { return this is ISimPropertyGroup; }
        }

        public bool IsTable
        {
            get { return this is ISimPropertyTable; }
        }

        /// <summary>
        /// Whether the property is shown: visible, and accepted by the isvisible callback.
        /// </summary>
        public virtual bool Displayed
        {
            get
            {
                if (!Visible)
                    return false;
                if (IsVisibleCallback != null && IsVisibleCallback.IsValid)
                    return IsVisibleCallback.Invoke(UserEntity, this);
                return true;
            }
        }

        /// <summary>
        /// Whether the value is valid: as the isvalid callback tells, else whether a value is
        /// given. An invalid property tells why in StateMessage.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                StateMessage = null;
                bool isValid;
                if (IsValidCallback != null && IsValidCallback.IsValid)
                {
                    IsValidCallback.DefaultValue = false;
                    isValid = IsValidCallback.Invoke(UserEntity, this);
                }
                else
                {
                    object value = Value;
                    isValid = ReadOnly || (value != null && !(value is string && ((string)value).Length == 0));
                }
                if (!isValid && StateMessage == null)
                {
                    StateMessage = Melmedex.Core.Locale.Message.Format("Input required.");
                    StateMessageType = StateMessageTypes.Error;
                }
                return isValid;
            }
        }

        public string Name { get; set; }

        public string ParentCaption
        {
            get { return _parentPropertyGroup == null ? null : _parentPropertyGroup.Caption; }
        }

        public ISimPropertyGroup ParentPropertyGroup
        {
            get { return _parentPropertyGroup; }
            set { _parentPropertyGroup = value; }
        }

        /// <summary>
        /// Name of the quantity (Length, Pressure, ...) of a value with a unit.
        /// </summary>
        public string QuantityName { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// The names of the groups above the property (the root group left out) and its own,
        /// joined by '/'.
        /// </summary>
        public string UniqueName
        {
            get
            {
                var parent = _parentPropertyGroup as SimProperty;
                if (parent == null || parent is SimRootPropertyGroup)
                    return Name;
                return parent.UniqueName + "/" + Name;
            }
        }

        public string UnitString
        {
            get
            {
                var quantity = _value as SimQuantity;
                if (quantity != null && quantity.Value != null)
                    return quantity.Value.Unit;
                // A number of a property with a quantity is in the current unit of that quantity.
                return HasUnit && _application != null ? _application.GetExtensionApi(_extension).GetCurrentUnitFromQuantityName(QuantityName) : "";
            }
        }

        /// <summary>
        /// The value: through the getvalue and setvalue callbacks where the extension gives them.
        /// Setting it raises ValueChanged when it changes.
        /// </summary>
        public virtual object Value
        {
            get
            {
                if (GetValueCallback != null && GetValueCallback.IsValid)
                    return GetValueCallback.Invoke(UserEntity, this, _value);
                return _value;
            }
            set
            {
                object newValue = value;
                if (SetValueCallback != null && SetValueCallback.IsValid)
                    newValue = SetValueCallback.Invoke(UserEntity, this, value);
                object oldValue = _value;
                _value = newValue;
                if (!Equals(oldValue, newValue))
                    OnValueChanged(oldValue, newValue);
            }
        }

        /// <summary>
        /// The value as text: through the value2string and string2value callbacks where the
        /// extension gives them, else as the control reads and writes it.
        /// </summary>
        public string ValueString
        {
            get
            {
                object value = Value;
                if (Value2StringCallback != null && Value2StringCallback.IsValid)
                    return Value2StringCallback.Invoke(UserEntity, this, value);
                if (value == null)
                    return "";
                var quantity = value as SimQuantity;
                if (quantity != null && quantity.Value != null)
                    return Convert.ToString(quantity.Value.Value, CultureInfo.InvariantCulture) + " [" + quantity.Value.Unit + "]";
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            set
            {
                if (String2ValueCallback != null && String2ValueCallback.IsValid)
                    Value = String2ValueCallback.Invoke(UserEntity, this, value);
                else
                    Value = ParseValue(value);
            }
        }

        public bool Visible { get; set; }

        public IAttributeCollection Attributes
        {
            get { return _attributes; }
        }

        public string StateMessage { get; set; }

        public StateMessageTypes StateMessageType { get; set; }

        public string Help { get; set; }

        public event EventHandler<SimPropertyValueChangedEventArgs> ValueChanged;

        public IEnumerable<string> Buttons { get; set; }

        /// <summary>
        /// Runs the onactivate callback when the property is activated in the details view.
        /// </summary>
        public int OnActivateProperty(bool activate, int x, int y, int width, int height)
        {
            Active = activate;
            if (activate && OnActivateCallback != null && OnActivateCallback.IsValid)
                OnActivateCallback.Invoke(UserEntity, this);
            return 0;
        }

        /// <summary>
        /// Runs the onbuttonclick callback; false when the extension gives none.
        /// </summary>
        public bool OnButtonClick(string btnName)
        {
            if (OnButtonClickCallback == null || !OnButtonClickCallback.IsValid)
                return false;
            OnButtonClickCallback.Invoke(UserEntity, this, btnName);
            return true;
        }

        public bool IsAncestor(ISimPropertyGroup ancestor)
        {
            if (ancestor == null)
                return false;
            for (ISimPropertyGroup group = this as ISimPropertyGroup; group != null; group = group.ParentPropertyGroup)
            {
                if (ReferenceEquals(group, ancestor))
                    return true;
            }
            return false;
        }

        #endregion

        #region Details view

        /// <summary>
        /// The value as the details view shows and edits it.
        /// </summary>
        public string DisplayString
        {
            get { return ValueString; }
            set { ValueString = value; }
        }

        /// <summary>
        /// The text shown for an option of a select control.
        /// </summary>
        public string GetOptionString(int index)
        {
            string option = Options[index];
            if (Value2StringCallback != null && Value2StringCallback.IsValid)
                return Value2StringCallback.Invoke(UserEntity, this, ParseValue(option));
            return option;
        }

        /// <summary>
        /// Whether the property is the one active in the details view.
        /// </summary>
        public bool Active { get; private set; }

        /// <summary>
        /// Checks the value just given; a valid one goes to the onvalidate callback.
        /// </summary>
        public bool Validate()
        {
            bool valid = IsValid;
            if (valid && OnValidateCallback != null && OnValidateCallback.IsValid)
                OnValidateCallback.Invoke(UserEntity, this);
            return valid;
        }

        #endregion

        #region Entity events

        public void OnInit()
        {
            InvokeIfValid(OnInitCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnDuplicate()
        {
            InvokeIfValid(OnDuplicateCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnAdd()
        {
            InvokeIfValid(OnAddCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnRemove()
        {
            InvokeIfValid(OnRemoveCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnShow()
        {
            InvokeIfValid(OnShowCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnHide()
        {
            InvokeIfValid(OnHideCallback, cb => cb.Invoke(UserEntity, this));
        }

        public void OnBodySuppressStateChange(uint refId, bool suppressed)
        {
            InvokeIfValid(OnBodySuppressStateChangeCallback, cb => cb.Invoke(refId, suppressed));
        }

        public void OnAfterGeometryUpdate()
        {
            InvokeIfValid(OnAfterGeometryUpdateCallback, cb => cb.Invoke());
        }

        /// <summary>
        /// The values the extension records in the journal for an action on the property.
        /// </summary>
        public IDictionary<string, object> OnJournalRecording(string actionName)
        {
            if (OnJournalRecordingCallback == null || !OnJournalRecordingCallback.IsValid)
                return null;
            return OnJournalRecordingCallback.Invoke(actionName);
        }

        /// <summary>
        /// Hands the extension the values a journal recorded for an action it runs again.
        /// </summary>
        public void OnJournalExecuting(string actionName, IDictionary<string, object> values)
        {
            var dictionary = values as Dictionary<string, object> ?? (values == null ? null : new Dictionary<string, object>(values));
            InvokeIfValid(OnJournalExecutingCallback, cb => cb.Invoke(actionName, dictionary));
        }

        /// <summary>
        /// Binds the property to the object of the application its entity is bound to; a
        /// property keeps its own value, so there is nothing more to bind.
        /// </summary>
        public virtual void BindWithApplication()
        {
        }

        public virtual void UnbindWithApplication()
        {
        }

        private static void InvokeIfValid<T>(T callback, Action<T> invoke) where T : class, ICallback
        {
            if (callback != null && callback.IsValid)
                invoke(callback);
        }

        #endregion

        #region Life cycle

        /// <summary>
        /// The id of the group the property was in when it was saved (0 for the root).
        /// </summary>
        public int ParentPropertyId { get; private set; }

        public void SetId(int id)
        {
            _id = id;
        }

        protected void OnValueChanged(object oldValue, object newValue)
        {
            EventHandler<SimPropertyValueChangedEventArgs> handler = ValueChanged;
            if (handler != null)
                handler(this, new SimPropertyValueChangedEventArgs { OldValue = oldValue, NewValue = newValue });
        }

        /// <summary>
        /// Reads the definition of the property from its tag, and binds its callbacks.
        /// </summary>
        public virtual void ReadDataModel(Tag dataModel, bool initCallbacks = true)
        {
            var xml = dataModel as PropertyBase;
            if (xml == null)
                return;
            Name = xml.Name;
            Caption = xml.Caption;
            Control = xml.Control;
            ReadOnly = xml.Readonly;
            Visible = xml.Visible;
            Help = xml.Help;
            QuantityName = xml.Unit;
            ReadDefinition(xml);
            _attributes = new AttributeCollection();
            _attributes.FillStaticAttributesFromXml(xml.Attributes);
            _defaultValue = xml.Default == null ? null : ParseValue(xml.Default);
            if (_value == null)
                _value = _defaultValue;
            if (initCallbacks && _extension != null)
            {
                _controller = AttributeHelper.InitializeCallbacksAndController(_extension, xml, this);
                if (OnInitCallback != null && OnInitCallback.IsValid)
                    OnInitCallback.Invoke(UserEntity, this);
            }
        }

        /// <summary>
        /// Takes the definition and the value of another property.
        /// </summary>
        public virtual void CopyFrom(SimProperty fprop, bool copyId)
        {
            if (copyId)
                _id = fprop._id;
            Name = fprop.Name;
            Caption = fprop.Caption;
            Control = fprop.Control;
            ReadOnly = fprop.ReadOnly;
            Visible = fprop.Visible;
            Help = fprop.Help;
            QuantityName = fprop.QuantityName;
            CopyDefinition(fprop);
            Options = new List<string>(fprop.Options);
            Buttons = fprop.Buttons == null ? null : fprop.Buttons.ToList();
            _defaultValue = fprop._defaultValue;
            _attributes = fprop._attributes.Clone();
            _value = fprop._value;
        }

        /// <summary>
        /// Binds a property read from a saved project to its extension and entity.
        /// </summary>
        public virtual void InitAfterLoad(Extension extension, SimEntity entity)
        {
            _extension = extension;
            if (extension != null)
                _application = extension.ApplicationContext.ApplicationAPI;
            _entity = entity;
        }

        /// <summary>
        /// Runs the onvalidate and onapply callbacks once the value is accepted.
        /// </summary>
        public virtual void Apply()
        {
            if (OnValidateCallback != null && OnValidateCallback.IsValid)
                OnValidateCallback.Invoke(UserEntity, this);
            if (OnApplyCallback != null && OnApplyCallback.IsValid)
                OnApplyCallback.Invoke(UserEntity, this);
        }

        /// <summary>
        /// The value a text stands for, as the control of the property reads it.
        /// </summary>
        protected object ParseValue(string text)
        {
            if (text == null)
                return null;
            switch ((Control ?? "").ToLowerInvariant())
            {
                case "float":
                case "double":
                    double d;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : text;
                case "integer":
                    int i;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? (object)i : text;
                case "boolean":
                case "bool":
                    bool b;
                    return bool.TryParse(text, out b) ? (object)b : text;
                default:
                    return text;
            }
        }

        #endregion

        #region ISerializable Members

        protected SimProperty(SerializationInfo info, StreamingContext context)
        {
            _id = info.GetInt32("Id");
            Name = info.GetString("Name");
            Caption = info.GetString("Caption");
            Control = info.GetString("Control");
            ReadOnly = info.GetBoolean("ReadOnly");
            Visible = info.GetBoolean("Visible");
            Help = info.GetString("Help");
            QuantityName = info.GetString("QuantityName");
            Options = (List<string>)info.GetValue("Options", typeof(List<string>));
            Buttons = (List<string>)info.GetValue("Buttons", typeof(List<string>));
            _value = info.GetValue("Value", typeof(object));
            _defaultValue = info.GetValue("DefaultValue", typeof(object));
            _attributes = (AttributeCollection)info.GetValue("Attributes", typeof(AttributeCollection));
            ParentPropertyId = info.GetInt32("ParentPropertyId");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SimPropertyVersion", _versionObj);
            info.AddValue("Id", _id);
            info.AddValue("Name", Name);
            info.AddValue("Caption", Caption);
            info.AddValue("Control", Control);
            info.AddValue("ReadOnly", ReadOnly);
            info.AddValue("Visible", Visible);
            info.AddValue("Help", Help);
            info.AddValue("QuantityName", QuantityName);
            info.AddValue("Options", Options);
            info.AddValue("Buttons", Buttons == null ? null : Buttons.ToList());
            info.AddValue("Value", _value);
            info.AddValue("DefaultValue", _defaultValue);
            info.AddValue("Attributes", _attributes);
            var parent = _parentPropertyGroup as SimProperty;
            info.AddValue("ParentPropertyId", parent == null ? 0 : parent.Id);
        }

        #endregion
    }
}
