using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.XmlDataModel
{
	/// <summary>
	/// Defines a base class for <see cref="Property"/> and <see cref="PropertyGroup"/>
	/// </summary>
    public class PropertyBase : Tag
    {
        /// <summary>
        /// Gets or sets the attributes for the property.
        /// </summary>
        /// <value>
        /// The attributes.
        /// </value>
        [XmlChildrenTags]
		public Attributes Attributes { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
		[XmlAttribute("name", Mandatory=true)]
		public string Name {get; set;}

        /// <summary>
        /// Holds only an explicitly set caption. It stays null when the "caption" attribute is
        /// absent, so the getter can fall back to the current Name.
        /// </summary>
        private string _caption;

        /// <summary>
        /// Gets or sets the caption of the property. Defaults to <see cref="Name"/> if not set.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
		[XmlAttribute("caption")]
		public string Caption
        {
            // The fallback is evaluated on every read, so a later change to Name still shows up in
            // the caption until a caption is set explicitly. Setting an empty string keeps it
            // empty, because only null triggers the fallback.
            get { return _caption ?? Name; }
            // Assigning null restores the fallback to Name. It does not clear the caption to
            // nothing.
            set { _caption = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it's a persistent property.
        /// </summary>
        /// <value>
        /// If <c>true</c> the property is values will be saved into the project file; otherwise, <c>false</c>.
        /// </value>
		[XmlAttribute("persistent")]
		public bool Persistent {get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether it can be parameterized in Design Points.
        /// </summary>
        /// <value>
        /// If <c>true</c> the property can be parameterized; otherwise, <c>false</c>.
        /// </value>
		[XmlAttribute("parameterizable")]
		public bool Parameterizable {get; set;}
        
        /// <summary>
        /// Gets or sets the type of the key for property tables.
        /// </summary>
        /// <value>
        /// The type of the key.
        /// </value>
		[XmlAttribute("keytype")]
		public string KeyType {get; set;}

        /// <summary>
        /// Gets or sets the type of the value for property tables.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
		[XmlAttribute("valuetype")]
		public string ValueType {get; set;}
        
        /// <summary>
        /// Gets or sets the type of elements of a collection for list properties.
        /// </summary>
        /// <value>
        /// The type of the element.
        /// </value>
		[XmlAttribute("elementtype")]
		public string ElementType {get; set;}

        /// <summary>
        /// Gets or sets the control to display for the property.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
		public string Control {get; set;}

        /// <summary>
        /// Gets or sets the dynamic class to assign to the property.
        /// </summary>
        /// <value>
        /// The class.
        /// </value>
		[XmlAttribute("class")]
		public string Class {get; set;}

        /// <summary>
        /// Gets or sets the default value of the property.
        /// </summary>
        /// <value>
        /// The default.
        /// </value>
		[XmlAttribute("default")]
		public string Default {get; set;}

        /// <summary>
        /// Indicates that a change of the property should trigger a mesh regeneration.
        /// </summary>
        /// <value>
        /// If <c>true</c> a change of the property will trigger a mesh regeneration; otherwise, <c>false</c>.
        /// </value>
		[XmlAttribute("needupdate", DefaultValue = true)]
		public bool NeedUpdate {get; set;}

        /// <summary>
        /// Gets or sets the unit for the property value.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
		[XmlAttribute("unit")]
		public string Unit {get; set;}

        /// <summary>
        /// Callback to initalize the property.
        /// </summary>
        /// <value>
        /// The on init.
        /// </value>
        [XmlTagCallback("OnInit", CallbackType = typeof(OnInitProp))]
        public Callback OnInit { get; set; }
        
        /// <summary>
        /// Callback called when the property is duplicated.
        /// </summary>
        /// <value>
        /// The on duplicate.
        /// </value>
        [XmlTagCallback("OnDuplicate", CallbackType = typeof(OnInitProp))]
        [PublishedApplication("Mechanical")]
        public Callback OnDuplicate { get; set; }

        /// <summary>
        /// Gets or sets the callback before the object is displayed.
        /// </summary>
        /// <value>
        /// The on show.
        /// </value>
        [XmlTagCallback("OnShow", CallbackType = typeof(OnShowHideProp))]
        [PublishedApplication("Mechanical")]
        public Callback OnShow { get; set; }

        /// <summary>
        /// Gets or sets the callback before the object is hidden.
        /// </summary>
        /// <value>
        /// The on hide.
        /// </value>
        [XmlTagCallback("OnHide", CallbackType = typeof(OnShowHideProp))]
        [PublishedApplication("Mechanical")]
        public Callback OnHide { get; set; }

        /// <summary>
        /// Gets or sets the callback called on the object's parent when the object is added.
        /// </summary>
        /// <value>
        /// The on add.
        /// </value>
        [XmlTagCallback("OnAdd", CallbackType = typeof(OnAddRemoveProperty))]
        public Callback OnAdd { get; set; }

        /// <summary>
        /// Gets or sets the callback called on the object's parent when the object is removed.
        /// </summary>
        /// <value>
        /// The on remove.
        /// </value>
        [XmlTagCallback("OnRemove", CallbackType = typeof(OnAddRemoveProperty))]
        [PublishedApplication("Mechanical")]
        public Callback OnRemove { get; set; }

        /// <summary>
        /// Indicate if the property value can be edited by the user. Can be ignored in the agility framework, is evaluated each time in the mechanical.
        /// </summary>
        /// <value>
        /// If <c>true</c> if the property value is read only; otherwise, <c>false</c>.
        /// </value>
		[XmlAttribute("readonly", DefaultValue=false)]
		public bool Readonly {get; set;}

        /// <summary>
        /// Gets or sets the callback called when the body suppress state changed.
        /// </summary>
        /// <value>
        /// The on body suppress state change.
        /// </value>
        [XmlTagCallback("OnBodySuppressStateChange", Public = false, CallbackType = typeof(OnBodySupressStateChange))]
        public Callback OnBodySuppressStateChange { get; set; }

        /// <summary>
        /// Gets or sets the callback called after the geometry is uodated 
        /// </summary>
        /// <value>
        /// The on after geometry update.
        /// </value>
        [XmlTagCallback("OnAfterGeometryUpdate", Public = false, CallbackType = typeof(ActionCallback))]
        public Callback OnAfterGeometryUpdate { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the journal is recorded.
        /// </summary>
        [XmlTagCallback("OnJournalRecording", Public = false, CallbackType = typeof(ActionCallback))]
        public Callback OnJournalRecording { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the journal is executed.
        /// </summary>
        [XmlTagCallback("OnJournalExecuting", Public = false, CallbackType = typeof(ActionCallback))]
        public Callback OnJournalExecuting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property should show in on the user interface.
        /// </summary>
        /// <value>
        /// If <c>true</c> the property is visible on the user interface; otherwise, <c>false</c>.
        /// </value>
        [XmlAttribute("visible", DefaultValue = true)]
		public bool Visible {get; set;}

        /// <summary>
        /// Gets or sets the context in which the property should be shown on the user interface.
        /// </summary>
        /// <value>
        /// The visible on.
        /// </value>
		[XmlAttribute("visibleon", MultipleValue = true)]
		public string[] VisibleOn {get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether this is a parameter of the simulation.
        /// </summary>
        /// <value>
        /// If <c>true</c> this is a parameter of the simulation; otherwise, <c>false</c>.
        /// </value>
		[XmlAttribute("isparameter", DefaultValue = false)]
		public bool IsParameter {get; set;}
        
        /// <summary>
        /// Gets or sets the help shown for the property.
        /// </summary>
        /// <value>
        /// The help.
        /// </value>
        [XmlTag("help", Description = "Indicate the help that will be shown for the property. (Wizard only)")]
		public string Help {get; set;}

        /// <summary>
        /// Gets or sets the callbacks associated with the property
        /// </summary>
        /// <value>
        /// The callbacks.
        /// </value>
        [XmlChildrenTags]
		public List<Callbacks> Callbacks {get; set;}

        /// <summary>
        /// Gets or sets the callback when the property is migrated between versions
        /// </summary>
		[XmlTagCallback("OnMigrate", CallbackType = typeof(OnPropertyMigrate))]
        public Callback OnMigrate { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the property is activated
        /// </summary>
        [XmlTagCallback("OnActivate", CallbackType = typeof(OnActivate))]
        public Callback OnActivate { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the property is validated
        /// </summary>
        [XmlTagCallback("OnValidate", CallbackType = typeof(OnActivate))]
        public Callback OnValidate { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the property is applied
        /// </summary>
		[XmlTagCallback("OnApply", CallbackType = typeof(OnActivate))]
        public Callback OnApply { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the property edit is cancelled
        /// </summary>
		[XmlTagCallback("OnCancel", CallbackType = typeof(OnActivate))]
        public Callback OnCancel { get; set; }

        /// <summary>
        /// Gets or sets the callback called when the button embedded in the property GUI is clicked
        /// </summary>
        /// <value>
        /// The on button click.
        /// </value>
        [XmlTagCallback("OnButtonClick", Public = false, CallbackType = typeof(OnButtonClick))]
	    public Callback OnButtonClick { get; set; }

        /// <summary>
        /// Gets or sets the callback that the converts the value of the property into a string
        /// </summary>
		[XmlTagCallback("Value2String", CallbackType = typeof(Value2String))]
        public Callback Value2String { get; set; }

        /// <summary>
        /// Gets or sets the callback that the converts the string of the property into a value
        /// </summary>
		[XmlTagCallback("String2Value", CallbackType = typeof(String2Value))]
        public Callback String2Value { get; set; }

        /// <summary>
        /// Gets or sets the callback that indicates if the property value is valid (in the dynamic GUI case)
        /// </summary>
        [XmlTagCallback("IsValid", CallbackType = typeof(IsValid))]
        public Callback IsValid { get; set; }

        /// <summary>
        /// Gets or sets the callback that indicates if the property is visible (in the dynamic GUI case)
        /// </summary>
		[XmlTagCallback("IsVisible", CallbackType = typeof(IsVisible))]
        public Callback IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the callback to obtain the value of the property
        /// </summary>
        [XmlTagCallback("GetValue", CallbackType = typeof(GetSetPropValue))]
        public Callback GetValue { get; set; }

        /// <summary>
        /// Gets or sets the callback to set the value of the property
        /// </summary>
        [XmlTagCallback("SetValue", CallbackType = typeof(GetSetPropValue))]
        public Callback SetValue { get; set; }

        /// <summary>
        /// Gets the full name of the property, including the parent.
        /// </summary>
        /// <returns></returns>
        public string GetFullName()
        {
            // Only the nearest enclosing PropertyGroup is used. The recursion in its own
            // GetFullName then walks the remaining group ancestors.
            PropertyGroup parent = GetParentOfType<PropertyGroup>();

            // Each enclosing group adds its name and a slash. For example, a property "Depth"
            // inside group "Size" inside group "Geometry" yields "Geometry/Size/Depth".
            if (parent != null)
                return parent.GetFullName() + "/" + Name;

            // A property with no enclosing group is identified by its bare name. A null Name gives
            // a null result here, but inside a group the concatenation turns it into an empty
            // segment.
            return Name;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        public static Dictionary<string, PropertyBase> GetProperties(IEnumerable<PropertyBase> properties)
        {
            // Keys are slash-separated paths relative to the given collection. Only leaf entries
            // are stored; groups themselves never get a key.
            Dictionary<string, PropertyBase> names = new Dictionary<string, PropertyBase>();

            // A null collection throws here. This includes a nested group whose Properties list
            // was never set.
            foreach (PropertyBase p in properties)
            {
                // Only PropertyGroup is flattened. A PropertyTable is a PropertyBase but not a
                // PropertyGroup, so it falls to the else branch and is stored as one entry without
                // its column properties.
                if (p is PropertyGroup)
                {
                    // Recursion adds one path segment per nesting level, so the depth of the path
                    // equals the depth of the group nesting.
                    Dictionary<string, PropertyBase> nameList = GetProperties(((PropertyGroup)p).Properties);
                    foreach (var pair in nameList)
                    {
                        // The path is built from the group's Name and not from GetFullName. The
                        // keys therefore stay relative to the collection passed in, even if that
                        // collection sits inside further groups.
                        names.Add(((PropertyGroup)p).Name + "/" + pair.Key, pair.Value);
                    }
                }
                else
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key. Two siblings
                    // with the same name, or a flattened group path that collides with a leaf
                    // name, make the whole call fail rather than one entry overwriting the other.
                    names.Add(p.Name, p);
                }
            }

            // Insertion follows the enumeration order of the input, with each group's children
            // placed where the group appeared.
            return names;
        }

        /// <summary>
        /// Gets the names of the properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        public static IEnumerable<string> GetPropertiesNames(IEnumerable<PropertyBase> properties)
        {
            // This goes through the full dictionary build, so duplicate names throw here just as
            // they do in GetProperties.
            return GetProperties(properties).Keys;
        }
    }
}
