/*
 * Renders a tree of ISimProperty objects as a PropertiesWebObject for the HTML/JavaScript front
 * end, and routes the front end's callbacks back into those properties. SetProperties stores the
 * list and builds the web-object tree through InitPropertyGroupProperties,
 * CreatePropertyGroupWebObject and CreatePropertyWebObject, which picks a registered template for
 * each property from its Control, its ReadOnly flag and its "presentation" attribute. UpdateData
 * later walks the same tree and refreshes values, options, messages and buttons in place, without
 * rebuilding it. Value edits, button clicks and right clicks arrive through CallbackWebObject
 * handlers, which write to the property, raise PropertyChanged or RightClicked, then call
 * UpdateData and Refresh. Properties with more than one button get a single "..." entry backed by
 * a popup dialog of buttons held in _buttonsMenus.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melmedex.ACT.Core.XmlDataModel.UI;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

using Melmedex.ACT.Language.Core;

using System.IO;
using Newtonsoft.Json.Linq;
using System.Globalization;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Keeps the current property list in _properties and the rendered tree in _data as a
    /// PropertiesWebObject. Most members cast _data to that type, so they rely on
    /// InternalCreateData having produced it.
    /// </summary>
    [UIComponent("propertiesComponent", true)]
    public class PropertiesComponentRenderer : ComponentRenderer, IPropertiesComponent
    {
        #region Selectors
        
        /// <summary>
        /// Base selector matching children with class propertiesComponent. Every selector below is
        /// built by chaining filters onto this one or onto FiltersLine, so changing it moves all of
        /// them.
        /// </summary>
        public static UI.Style.IFilter FiltersAll =
            new UI.Style.Filter("propertiesComponent", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Children);

        /// <summary>
        /// Narrows FiltersAll to child div elements that also carry class propertyLine, because
        /// Hierarchy.Same applies to the same element. This row is what FiltersControl,
        /// FiltersInput and the others extend.
        /// </summary>
        public static UI.Style.IFilter FiltersLine =
            new UI.Style.Filters(
                FiltersAll,
                new UI.Style.Filter("div", UI.Style.Filter.Prefix.Tag, UI.Style.Filter.Hierarchy.Children),
                new UI.Style.Filter("propertyLine", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Same));
        
        public static UI.Style.IFilter FiltersControl =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("control", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Children));

        public static UI.Style.IFilter FiltersInput =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("input", UI.Style.Filter.Prefix.Tag, UI.Style.Filter.Hierarchy.Children));

        /// <summary>
        /// Unlike FiltersInput, this one matches select as a class, not as a tag.
        /// </summary>
        public static UI.Style.IFilter FiltersSelect =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("select", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Children));

        public static UI.Style.IFilter FiltersCheckbox =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("boolean-checkbox", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Children));

        /// <summary>
        /// A message is a child div of a property line that carries class message. The three
        /// selectors that follow add error, warning or information on that same element.
        /// </summary>
        public static UI.Style.IFilter FiltersMessage =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("div", UI.Style.Filter.Prefix.Tag, UI.Style.Filter.Hierarchy.Children),
                new UI.Style.Filter("message", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Same));

        public static UI.Style.IFilter FiltersMessageError =
            new UI.Style.Filters(
                FiltersMessage,
                new UI.Style.Filter("error", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Same));

        public static UI.Style.IFilter FiltersMessageWarning =
            new UI.Style.Filters(
                FiltersMessage,
                new UI.Style.Filter("warning", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Same));

        public static UI.Style.IFilter FiltersMessageInfo =
            new UI.Style.Filters(
                FiltersMessage,
                new UI.Style.Filter("information", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Same));

        /// <summary>
        /// Matches button tags that are children of a buttons-class child of a property line.
        /// </summary>
        public static UI.Style.IFilter FiltersButtons =
            new UI.Style.Filters(
                FiltersLine,
                new UI.Style.Filter("buttons", UI.Style.Filter.Prefix.Class, UI.Style.Filter.Hierarchy.Children),
                new UI.Style.Filter("button", UI.Style.Filter.Prefix.Tag, UI.Style.Filter.Hierarchy.Children));

        #endregion

        #region Fields

        /// <summary>
        /// Property list last passed to SetProperties, and null until then.
        /// InitPropertyGroupProperties returns early on null, so the initial root has no lines.
        /// </summary>
        IEnumerable<ISimProperty> _properties;
        /// <summary>
        /// Backing field for ShowPropertiesNames, read by GetPropertyCaption.
        /// </summary>
        private bool _showPropertiesNames;
        /// <summary>
        /// One popup dialog of buttons for each property that has more than one button.
        /// UpdateButtonsDialogForProperty fills it, and ClearButtonsDialogs empties it after
        /// destroying each dialog.
        /// </summary>
        private readonly Dictionary<ISimProperty, DialogComponentRenderer> _buttonsMenus = new Dictionary<ISimProperty, DialogComponentRenderer>();
        /// <summary>
        /// Button labels that UpdateButtonsWebObject itself added to each property's
        /// PropertyWebObject.Buttons on its last pass. Keeping them lets the next pass remove
        /// exactly those labels while keeping fixed ones such as Browse, Apply or Edit set by
        /// CreatePropertyWebObject.
        /// </summary>
        private Dictionary<ISimProperty, List<String>> _oldButtonsNames = new Dictionary<ISimProperty, List<String>>();

        #endregion

        #region Events

        /// <summary>
        /// Raised with the property as sender after its value is written from the front end, or
        /// after an Apply, Browse or custom Edit button.
        /// </summary>
        public event Melmedex.ACT.Interfaces.UserInterface.Components.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised with the clicked property or group as sender when the front end reports a right
        /// click.
        /// </summary>
        public event EventHandler RightClicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Setting ShowPropertiesNames here goes through its setter, which calls UpdateData and
        /// Refresh. The constructor therefore relies on _data already being a PropertiesWebObject
        /// at this point.
        /// </summary>
        public PropertiesComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            ForceGroupDisplay = false;
            ShowPropertiesNames = false;
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Registers the client-side templates, each with a script and a markup file under
        /// mod/properties. Every name that this class assigns to PropertyWebObject.Component
        /// appears in this list.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Register properties templates
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-readonly", "mod/properties/propertyreadonly.js", "mod/properties/propertyreadonly.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-text", "mod/properties/propertytext.js", "mod/properties/propertytext.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-boolean", "mod/properties/propertyboolean.js", "mod/properties/propertyboolean.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-password", "mod/properties/propertypassword.js", "mod/properties/propertypassword.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-quantity", "mod/properties/propertyquantity.js", "mod/properties/propertyquantity.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-select", "mod/properties/propertyselect.js", "mod/properties/propertyselect.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-caption", "mod/properties/propertycaption.js", "mod/properties/propertycaption.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-applycancel", "mod/properties/propertyapplycancel.js", "mod/properties/propertyapplycancel.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-slider", "mod/properties/propertyslider.js", "mod/properties/propertyslider.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-selectapply", "mod/properties/propertyselectapply.js", "mod/properties/propertyselectapply.html", "");
            _container.RegisterTemplate(ACTAppConfiguration.HTMLInstallFolder, "property-radio", "mod/properties/propertyradio.js", "mod/properties/propertyradio.html", "");
        }

        /// <summary>
        /// Builds the initial data as a root caption node made from whatever _properties holds. The
        /// root is empty while _properties is still null, and it is forced visible.
        /// </summary>
        protected override DataWebObject InternalCreateData()
        {
            PropertiesWebObject propertiesObject = new PropertiesWebObject(_componentWebObject.Name);
            propertiesObject.RootProperty = CreatePropertyGroupWebObject(_properties);
            propertiesObject.RootProperty.IsVisible = true;
            return propertiesObject;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter calls UpdateData and Refresh, so group captions switch between "Caption" and
        /// "Caption [Name]" at once. For example, caption Length with name L becomes "Length [L]".
        /// Property line captions take the new form when SetProperties next builds the lines.
        /// </summary>
        public bool ShowPropertiesNames
        {
            get
            {
                return _showPropertiesNames;
            }
            set
            {
                _showPropertiesNames = value;
                UpdateData();
                Refresh();
            }
        }
        /// <summary>
        /// When true, InitPropertyGroupProperties shows main-panel groups even if none of their
        /// descendants is Displayed.
        /// </summary>
        public bool ForceGroupDisplay { get; set; }

        /// <summary>
        /// Destroys every popup through the parent panel before dropping the references, so a
        /// rebuild of the tree does not leave earlier dialogs registered.
        /// </summary>
        private void ClearButtonsDialogs()
        {
            foreach (var item in _buttonsMenus.Values)
            {
                Parent.DestroyDialog(item);
            }
            _buttonsMenus.Clear();
        }
        /// <summary>
        /// Removes the labels this method added on the previous pass, then records fresh ones. Zero
        /// buttons adds nothing, one button is added as it is, and two or more collapse into a
        /// single "..." entry whose popup UpdateButtonsDialogForProperty builds. For example,
        /// buttons {A, B} append "..." to Buttons and store ["..."] as the old names.
        /// </summary>
        private void UpdateButtonsWebObject(PropertyWebObject propObj, ISimProperty prop)
        {
            // Only labels recorded on the last call are stripped, so labels such as Browse or
            // Apply set in CreatePropertyWebObject survive repeated updates.
            if (_oldButtonsNames.ContainsKey(prop))
            {
                // Remove Old Buttons Name
                propObj.Buttons.RemoveAll(s => _oldButtonsNames[prop].Contains(s));
                _oldButtonsNames.Remove(prop);
            }
            // An entry is recreated on every call, even when the property has no buttons, so the
            // next call always finds a list to strip.
            _oldButtonsNames.Add(prop, new List<string>());
            
            if (prop.Buttons != null)
            {
                int count = prop.Buttons.Count();
                    
                if (count > 1)
                {
                    propObj.Buttons.Add("...");
                    UpdateButtonsDialogForProperty(prop);
                    _oldButtonsNames[prop].Add("...");
                }
                else
                {
                    propObj.Buttons.AddRange(prop.Buttons);
                    _oldButtonsNames[prop].AddRange(prop.Buttons);
                }
            }
        }
        /// <summary>
        /// Builds or refreshes the popup that lists one button per label of prop.Buttons. An
        /// existing popup is left untouched when its button captions and prop.Buttons hold the same
        /// set of strings; otherwise its list is cleared and rebuilt.
        /// </summary>
        private void UpdateButtonsDialogForProperty(ISimProperty prop)
        {
            DialogComponentRenderer buttonMenu;
            ComponentListComponentRenderer list;
            if (_buttonsMenus.ContainsKey(prop))
            {
                buttonMenu = _buttonsMenus[prop];
                list = _buttonsMenus[prop].GetFirstComponentOfType<ComponentListComponentRenderer>();

                var currents = list.GetComponents().Cast<ButtonComponentRenderer>().Select<ButtonComponentRenderer, string>(b => b.Caption);
                var olds = prop.Buttons;

                // Symmetric difference of the two label sets; when it is empty the labels match
                // and nothing is rebuilt. Order and duplicates are ignored, so {A, B} against {B,
                // A} returns early.
                if (!currents.Except(olds).Union(olds.Except(currents)).Any())
                {
                    return;
                }
            }
            else
            {
                // A new popup named after the property, sized by percentage, non-modal, headerless
                // and closed by a click outside it. The out parameter list receives the component
                // list inside the popup.
                buttonMenu = Parent.CreateDialog<ComponentListComponentRenderer>("propertiesButtonsDialog" + prop.Name, "componentListComponent", String.Empty, -1, -1, out list);

                // Scrollbar x not clear. (css?)
                buttonMenu.AddCSSProperty("overflow-x", "hidden");
                buttonMenu.Modal = false;
                buttonMenu.ShowHeader = false;
                buttonMenu.Resizable = false;
                buttonMenu.CloseWhenClickOutside = true;
                list.WidthType = list.HeightType = buttonMenu.WidthType = buttonMenu.HeightType = ComponentLengthType.Percentage;
                list.Alignment = ComponentListAlignment.VerticalLeft;
                buttonMenu.MaxHeight = 300;
                _buttonsMenus.Add(prop, buttonMenu);

                // Force display of the dialog to be able to get right size for components
                Parent.Refresh();
            }

            // Reached for a new popup or for a changed label set; the old buttons are dropped
            // before the current labels are added.
            list.ClearComponents();

            int i = 0;
            foreach (var button in prop.Buttons)
            {
                string buttonName = button;

                // The running index keeps component names unique even when two buttons share a
                // label, for example Run_0 and Run_1.
                ButtonComponentRenderer btn = list.AddComponent<ButtonComponentRenderer>("buttonComponent", $"{buttonName}_{i++}");
                btn.Caption = buttonName;
                btn.SetSize(100, 20);
                // A popup click goes through the same OnButtonClick path as buttons on the
                // property line, with the label as args[0], and then hides the popup.
                btn.ButtonClicked += (s, a) => { OnButtonClick(prop, new List<Object>() { buttonName }); buttonMenu.Hide(); };
            }
            list.Refresh();
        }

        /// <summary>
        /// Returns a property's attribute string value
        /// null otherwise
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetAttribute(ISimProperty prop, string key)
        {
            if (!prop.Attributes.Contains(key))
            {
                return null;
            }

            return prop.Attributes.GetStringValue(key);
        }

        /// <summary>
        /// Callback for property changed called by the javascript framework
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="callbackEventArgs"></param>
        private void ValueChangedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // CreatePropertyWebObject stored the property in Tag when it made this callback.
            ISimProperty property = sender.Tag as ISimProperty;

            // Args[0] holds the new value. When it is null, value stays the empty string and is
            // still written to the property.
            object valueGlobal = callbackEventArgs.WebObject.Args[0];
            string value = "";

            if (valueGlobal != null)
            {
                // A select sends an option index plus at least one more argument, and the index is
                // mapped to the option text. An out-of-range index gives the empty string, for
                // example index 3 with three options. A select with a single argument takes the
                // string branch below.
                if (property.Control == "select" && callbackEventArgs.WebObject.Args.Count > 1)
                {
                    int intValue = Convert.ToInt32(valueGlobal);
                    if (intValue >= 0 && intValue < property.Options.Count)
                    {
                        value = property.Options[intValue];
                    }
                    else
                    {
                        value = "";
                    }
                }
                else
                {
                    // Every other control must send a string, and any other type throws.
                    value = valueGlobal as string;
                    if (value == null)
                    {
                        throw new Exception("Value returned by javascript must be a string.");
                    }
                }
            }

            // Current data is updated with the SimProperty instance
            if (property is SimData.SimProperty)
            {
                var simproperty = property as SimData.SimProperty;
                simproperty.DisplayString = value;
                simproperty.Validate();
            }
            else
            {
                property.ValueString = value;
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(property, new PropertyChangedEventArgs() { NewValue = value });
            }

            // Rereads every property in the tree, not only the edited one, and then refreshes.
            UpdateData();
            Refresh();
        }
        private void RightClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            if (RightClicked != null)
            {
                RightClicked(sender.Tag, EventArgs.Empty);
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // Force UpdateProperties to reset inner state for properties (TextBox, ComboBox, etc.)
            (_data as PropertiesWebObject).Command = PropertiesWebObject.TypeCommand.RefreshProperties;
        }
        
        /// <summary>
        /// Returns the list last given to SetProperties, or null before any call.
        /// </summary>
        public IEnumerable<ISimProperty> GetProperties()
        {
            return _properties;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Maps one property to a line for the front end. The template is chosen in this order:
        /// read-only wins over everything, then select (refined by presentation), slider
        /// presentation, float with unit, file or folder pickers, applycancel, custom, tabulardata,
        /// password, boolean, and text otherwise. Returns null for tabulardata, which is bound to a
        /// separate table component instead of producing a line.
        /// </summary>
        private PropertyWebObject CreatePropertyWebObject(ISimProperty prop)
        {
            var simProp = prop as SimData.SimProperty;
            string presentation = GetAttribute(prop, "presentation");
            PropertyWebObject propObj = new PropertyWebObject();
            // The separator is read from _data, which is why SetProperties sets it before building
            // the lines.
            propObj.DecimalSeparator = (_data as PropertiesWebObject).DecimalSeparator;
            bool isValid = prop.IsValid;

            propObj.RefSimProperty = prop;
            propObj.Id = prop.Id;
            propObj.Buttons = new List<String>();
            propObj.Options = new List<String>();
            // A SimProperty supplies its formatted DisplayString, and other properties fall back
            // to ValueString. Some branches below overwrite this value.
            propObj.DisplayValue = simProp != null ? simProp.DisplayString : prop.ValueString;
            propObj.Enable = true;

            // Component choice
            if (prop.ReadOnly)
            {
                propObj.Component = "property-readonly";
            }
            else if (prop.Control == "select")
            {
                // A select with no recognized presentation is disabled, while selectedit keeps it
                // enabled.
                if (presentation == "selectapply")
                {
                    propObj.Component = "property-selectapply";
                }
                else if(presentation == "radio")
                {
                    propObj.Component = "property-radio";
                }
                else if (presentation == "selectedit")
                {
                    propObj.Component = "property-select";
                    propObj.Enable = true;
                }
                else
                {
                    propObj.Component = "property-select";
                    propObj.Enable = false;
                };
                
                // The property is activated before Options is read, the same way
                // UpdatePropertyWebObject does it. The position and size arguments are all zero
                // here.
                prop.OnActivateProperty(true, 0, 0, 0, 0);
                if (simProp != null)
                {
                    // A SimProperty formats each option by index with GetOptionString; other
                    // properties contribute their raw option strings.
                    for (int i = 0; i < prop.Options.Count; ++i)
                    {
                        propObj.Options.Add(simProp.GetOptionString(i));
                    }
                }
                else
                {
                    propObj.Options.AddRange(prop.Options);
                }

            }
            else if (presentation == "slider")
            {
                // This branch comes before the float-with-unit branch, so a float with a unit and
                // slider presentation becomes a slider, not a quantity.
                propObj.Component = "property-slider";

                // Add Display Value for Quantity too
                if (prop.Control == "float" && prop.HasUnit)
                {
                    // For a float with a unit, the display value is the raw Value text rather than
                    // DisplayString.
                    propObj.DisplayValue = prop.Value != null ? prop.Value.ToString() : "";
                }

            }
            else if (prop.Control == "float" && prop.HasUnit)
            {
                propObj.Component = "property-quantity";

                // Display Value issue when modified the value field can't be null or empty one combo need to be clicked
                if (prop.Value != null)
                {
                    propObj.DisplayValue = prop.Value.ToString();
                }
                else
                {
                    propObj.DisplayValue = "";
                }

            }
            else if (prop.Control == "fileopen" || prop.Control == "folderopen")
            {
                propObj.Component = "property-text";
                // Both pickers are shown as text plus a Browse button, which OnButtonClick turns
                // into a file or folder dialog.
                propObj.Buttons.Add("Browse");
            }
            else if (prop.Control == "applycancel")
            {
                // Can't test type since type is not public in ACT.
                string template = GetAttribute(prop, "template");
                // Only the templates scoping and geometry_selection become a disabled text field
                // with an Apply button. Every other applycancel property uses the apply/cancel
                // template.
                if (template != null && (template == "scoping" || template == "geometry_selection"))
                {
                    // Hack for BCS Scoping (the only one property with attribute template == scoping).
                    propObj.Component = "property-text";
                    propObj.Buttons.Add("Apply");
                    propObj.Enable = false;
                }
                else
                {
                    propObj.Component = "property-applycancel";
                }
            }
            else if (prop.Control == "custom")
            {
                // A disabled text field with an Edit button; OnButtonClick activates the property
                // at the click position when Edit is pressed.
                propObj.Component = "property-text";
                propObj.Buttons.Add("Edit");
                propObj.Enable = false;
            }
            else if (prop.Control == "tabulardata")
            {
                // Create a dynamic tabulardata component for the datatable if the component doesn't exist.
                // Currently available through panel as a property is a TabularData accepting only one component.

                // Hack for RBF Table which have widths and heights properties that are not updated in the ActiveX way.
                // In ACT, I'm using the new SimPropertyTable interface to implement my API on top of it.

                // ifVisible and ifExists are attributes allowing us to not update the TabularData display.
                //  Used for RBFInterpolationTable

                if (prop.Visible)
                {
                    TabularDataComponentRenderer tdcr = null;
                    // Uses the named component when the component attribute is set. Otherwise it
                    // takes the first table component in the panel that has no table assigned.
                    // When neither is found, nothing is bound.
                    if (prop.Attributes.Contains("component"))
                    {
                        string componentName = (string)prop.Attributes["component"];
                        tdcr = Panel.GetComponent(componentName) as TabularDataComponentRenderer;
                    }
                    else
                    {
                        var dict = (Panel as PanelComponentRenderer).GetComponents();
                        var tdcrs = dict.Select(componentKeyValue => componentKeyValue.Value).OfType<TabularDataComponentRenderer>();
                        foreach (var tdcrComponent in tdcrs)
                        {
                            // Use the first TabularDataComponent that has no datatable
                            if (tdcrComponent.GetPropertyTable() == null)
                            {
                                tdcr = tdcrComponent;
                                break;
                            }
                        }
                    }

                    if (tdcr != null)
                    {
                        tdcr.SetPropertyTable(prop as ISimPropertyTable);
                    }
                }

                // No line is produced here, and InitPropertyGroupProperties skips the null result.
                return null;
            }
            else if (prop.Control == "password")
            {
                propObj.Component = "property-password";
            }
            else if (prop.Control == "boolean")
            {
                propObj.Component = "property-boolean";
            }
            else
            {
                propObj.Component = "property-text";
            }

            propObj.Caption = GetPropertyCaption(prop);
            propObj.Help = prop.Help;
            propObj.Name = prop.Name;
            propObj.Control = prop.Control;
            propObj.Unit = prop.UnitString;
            propObj.IsVisible = prop.Visible;
            // Only SimProperty instances can be active; any other implementation always gets
            // false.
            propObj.IsActive = simProp != null && simProp.Active;

            // Each callback carries its property in Tag, so a single handler serves every line.
            propObj.ValueChanged = new CallbackWebObject("ValueChanged", Container);
            propObj.ValueChanged.Tag = prop;
            propObj.ValueChanged.Called += ValueChangedOnCalled;

            propObj.ButtonClicked = new CallbackWebObject("ButtonClicked", Container);
            propObj.ButtonClicked.Tag = prop;

            propObj.RightClicked = new CallbackWebObject("RightClicked", Container);
            propObj.RightClicked.Tag = prop;
            propObj.RightClicked.Called += RightClickedOnCalled;
            propObj.RightClicked.LockOnCall = false;

            FillAttributes(prop, propObj);

            // The clicked label, and an optional position, arrive in the callback's Args.
            propObj.ButtonClicked.Called += (s, a) => { OnButtonClick(s.Tag as ISimProperty, a.WebObject.Args); };

            // The message stays blank unless the property has non-whitespace text; the message
            // type is copied in either case.
            propObj.StateMessage = "";
            propObj.StateMessageType = prop.StateMessageType;
            if (!String.IsNullOrWhiteSpace(prop.StateMessage))
            {
                propObj.StateMessage = prop.StateMessage;
            }

            // Called last, after Buttons received fixed labels such as Browse, so those labels are
            // never recorded as removable.
            UpdateButtonsWebObject(propObj, prop);

            return propObj;
        }

        /// <summary>
        /// Copies only attributes whose values are primitives, decimal or string, as their ToString
        /// text; null values and any other types are skipped. For example, true becomes "True", and
        /// a double 2.5 is formatted in the current culture.
        /// </summary>
        private void FillAttributes(ISimProperty prop, PropertyWebObject propObj)
        {
            propObj.Attributes = new Dictionary<string, string>();

            foreach (var key in prop.Attributes.Keys)
            {
                object valueObj = prop.Attributes[key];

                if (valueObj == null)
                {
                    continue;
                }

                Type valueType = valueObj.GetType();

                Type decimalType = typeof(decimal);
                if (valueType.IsPrimitive || valueType == decimalType || valueType == typeof(string))
                {
                    // Add this attribute as string representation.
                    propObj.Attributes[key] = valueObj.ToString();
                }
            }
        }

        /// <summary>
        /// Adds lines for the given properties into propGroupObj. A group displayed in the main
        /// panel becomes a nested caption node, shown only when some descendant is Displayed or
        /// ForceGroupDisplay is set. Any other Displayed property becomes a line, and if it is also
        /// a group its children are flattened into the same parent instead of being nested.
        /// Properties that are not Displayed are skipped together with their children.
        /// </summary>
        private void InitPropertyGroupProperties(PropertyWebObject propGroupObj, IEnumerable<ISimProperty> properties)
        {
            if (properties == null)
            {
                return;
            }

            foreach (ISimProperty prop in properties)
            {
                var propGroup = prop as ISimPropertyGroup;

                if (propGroup != null && propGroup.Display == PropertyDisplayEnum.MainPanel)
                {
                    // Checking descendants to know if the group should be displayed
                    if (propGroup.AllDescendants.Any(p => p.Displayed) || ForceGroupDisplay)
                    {
                        PropertyWebObject propWeb = CreatePropertyGroupWebObject(propGroup);
                        propGroupObj.Properties.Add(propWeb);
                    }
                }
                else if (prop.Displayed)
                {
                    PropertyWebObject propWeb = CreatePropertyWebObject(prop);
                    if (propWeb != null)
                    {
                        propGroupObj.Properties.Add(propWeb);
                    }

                    if (propGroup != null)
                    {
                        InitPropertyGroupProperties(propGroupObj, propGroup.Properties);
                    }

                }
            }
        }

        /// <summary>
        /// Caption node with a non-null, empty Properties list. UpdatePropertyGroupWebObject and
        /// GetPropertyWebObjectWithPropertyName tell groups from lines by Properties being
        /// non-null.
        /// </summary>
        private PropertyWebObject CreatePropertyGroupWebObject(IEnumerable<ISimProperty> properties)
        {
            PropertyWebObject propObj = new PropertyWebObject();
            propObj.Properties = new List<PropertyWebObject>();

            propObj.Component = "property-caption";

            InitPropertyGroupProperties(propObj, properties);
            return propObj;
        }

        /// <summary>
        /// Return the caption or the caption [name] of the property depending of ShowPropertiesNames value
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private string GetPropertyCaption(ISimProperty property)
        {
            if (this.ShowPropertiesNames)
            {
                return property.Caption + " [" + property.Name + "]";
            }
            else
            {
                return property.Caption;
            }
        }

        /// <summary>
        /// Wraps a group's children in a caption node and copies the group's identity, caption and
        /// visibility. The node gets a right-click callback but no ValueChanged or ButtonClicked
        /// callbacks.
        /// </summary>
        private PropertyWebObject CreatePropertyGroupWebObject(ISimPropertyGroup propertyGroup)
        {
            PropertyWebObject propGWeb = CreatePropertyGroupWebObject(propertyGroup.Properties.AsEnumerable());
            propGWeb.RefSimProperty = propertyGroup;
            propGWeb.Id = propertyGroup.Id;
            propGWeb.Name = propertyGroup.Name;
            propGWeb.Caption = GetPropertyCaption(propertyGroup);
            propGWeb.IsVisible = propertyGroup.Visible;
            propGWeb.Help = propertyGroup.Help;
            propGWeb.Control = propertyGroup.Control;

            propGWeb.RightClicked = new CallbackWebObject("RightClicked", Container);
            propGWeb.RightClicked.Tag = propertyGroup;
            propGWeb.RightClicked.Called += RightClickedOnCalled;
            propGWeb.RightClicked.LockOnCall = false;

            FillAttributes(propertyGroup, propGWeb);

            return propGWeb;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Replaces the displayed list: it bumps PropertyId, clears the root's lines, records the
        /// decimal separator and rebuilds the tree while parent refresh is suspended. It does not
        /// call Refresh itself; UpdateProperties does that afterwards.
        /// </summary>
        public void SetProperties(IEnumerable<ISimProperty> properties)
        {
            PropertiesWebObject propObjs = (PropertiesWebObject)_data;
            propObjs.PropertyId++; // Invalidate element for updating the dialog.
            propObjs.RootProperty.Properties.Clear();

            _properties = properties;

            propObjs.Command = PropertiesWebObject.TypeCommand.RefreshProperties;
            // Read before any lines are built, because CreatePropertyWebObject copies it into each
            // line. A culture that uses a comma gives ",".
            string dec = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            propObjs.DecimalSeparator = dec;

            // Force refrehing to be able to access dialog size to position it inside Properties Component
            Parent.SuspendRefresh();

            // Button names and popups left from the previous list are discarded before new lines
            // are made, so UpdateButtonsWebObject starts with no old entries.
            _oldButtonsNames.Clear();
            ClearButtonsDialogs();
            InitPropertyGroupProperties(propObjs.RootProperty, _properties);

            // Pairs with the SuspendRefresh call above.
            Parent.AllowRefresh();
        }

        /// <summary>
        /// Refreshes an existing line in place from its RefSimProperty. The template changes only
        /// when a writable float with a unit and no slider presentation is set to
        /// property-quantity. Select options are cleared and read again after the property is
        /// activated.
        /// </summary>
        private void UpdatePropertyWebObject(PropertyWebObject propObj)
        {
            var prop = propObj.RefSimProperty as ISimProperty;
            var simprop = prop as SimData.SimProperty;
            propObj.DisplayValue = simprop != null ? simprop.DisplayString : prop.ValueString;

            string presentation = GetAttribute(prop, "presentation");
            if (!prop.ReadOnly && prop.Control == "float" && prop.HasUnit &&
                presentation != "slider")
            {
                propObj.Component = "property-quantity";

                // Display Value issue when modified the value field can't be null or empty one combo need to be clicked
                if (prop.Value != null)
                {
                    propObj.DisplayValue = prop.Value.ToString();
                }
                else
                {
                    propObj.DisplayValue = "";
                }
            }
            else if (prop.Control == "select")
            {
                propObj.Options.Clear();
                prop.OnActivateProperty(true, 0, 0, 0, 0);
                if (simprop != null)
                {
                    for (int i = 0; i < prop.Options.Count; ++i)
                    {
                        propObj.Options.Add(simprop.GetOptionString(i));
                    }
                }
                else
                    propObj.Options.AddRange(prop.Options);
            }

            propObj.Unit = prop.UnitString;
            bool isValid = prop.IsValid;

            propObj.StateMessage = "";
            propObj.StateMessageType = prop.StateMessageType;
            if (!String.IsNullOrWhiteSpace(prop.StateMessage))
            {
                propObj.StateMessage = prop.StateMessage;
            }

            UpdateButtonsWebObject(propObj, prop);

            propObj.IsVisible = prop.Visible;

            // Only SimProperty instances can be active, as in CreatePropertyWebObject.
            propObj.IsActive = simprop != null ? simprop.Active : false;
        }

        /// <summary>
        /// Walks the tree recursively: nodes with a Properties list are treated as groups and all
        /// others as lines. The root node has no RefSimProperty, so its caption and visibility are
        /// left alone.
        /// </summary>
        private void UpdatePropertyGroupWebObject(PropertyWebObject propertyGroupObj)
        {
            var propGroup = propertyGroupObj.RefSimProperty as ISimPropertyGroup;

            if (propGroup != null)
            {
                propertyGroupObj.Caption = GetPropertyCaption(propGroup);
                propertyGroupObj.IsVisible = propGroup.Visible;
            }

            foreach (var propObj in propertyGroupObj.Properties)
            {
                if (propObj.Properties != null)
                {
                    UpdatePropertyGroupWebObject(propObj);
                }
                else
                {
                    UpdatePropertyWebObject(propObj);
                }
            }
        }

        /// <summary>
        /// Update captions, units, etc.
        /// </summary>
        public void UpdateData()
        {
            // Updates only the existing tree and neither adds nor removes lines, so a property
            // that becomes Displayed needs SetProperties before it appears.
            PropertiesWebObject propObj = (PropertiesWebObject)_data;
            propObj.Command = PropertiesWebObject.TypeCommand.RefreshProperties;

            UpdatePropertyGroupWebObject(propObj.RootProperty);
        }

        /// <summary>
        /// Handles a button label from a property line or from a popup. Edit, Apply and Cancel on
        /// applycancel or custom controls, and Browse on fileopen or folderopen, are handled here,
        /// case-insensitively. Any other label is passed to the property's own OnButtonClick,
        /// except "..." on a property with several buttons, which opens its popup instead.
        /// </summary>
        private void OnButtonClick(ISimProperty prop, List<Object> args)
        {
            bool proceedToAction = false;
            var simProp = prop as SimData.SimProperty;
            // args[0] is always the label; the popup passes only that argument.
            String buttonName = (String)args[0];

            // For controls expanded
            if (prop.Control == "applycancel" || prop.Control == "custom")
            {
                if (buttonName.ToLower() == "edit")
                {
                    int x = 0;
                    int y = 0;
                    int h = 0;

                    // The front end may add a position and size in args 1 to 4. The position is
                    // converted to global coordinates and the height is kept, so args [Edit, 10,
                    // 20, w, 30] take x and y from (10, 20) and set h to 30.
                    if (args.Count > 1)
                    {
                        x = Convert.ToInt32(args[1]);
                        y = Convert.ToInt32(args[2]);
                        Convert.ToInt32(args[3]);
                        h = Convert.ToInt32(args[4]);

                        _container.LocalToGlobal(x, y, out x, out y);
                    }

                    UIRenderer renderer = _container.Renderer as UIRenderer;
                    // Activation runs through the renderer's UICallDelegate rather than directly
                    // in this handler.
                    renderer.UICallDelegate(() =>
                    {
                        prop.OnActivateProperty(true, x, y, 0, h);
                    });
                    
                    // Only custom raises PropertyChanged after Edit; applycancel just updates and
                    // refreshes.
                    if (prop.Control == "custom")
                    {
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(prop, new PropertyChangedEventArgs() { NewValue = prop.Value });
                        }

                    }

                    UpdateData();
                    Refresh();

                    proceedToAction = true;
                }
                else if (buttonName.ToLower() == "apply")
                {
                    // Apply runs the property's Apply action and its validation before listeners
                    // are notified.
                    if (simProp != null)
                    {
                        simProp.OnButtonClick("Apply");
                        simProp.Validate();
                    }

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(prop, new PropertyChangedEventArgs() { NewValue = prop.Value });
                    }

                    UpdateData();
                    Refresh();

                    proceedToAction = true;
                }
                else if (buttonName.ToLower() == "cancel")
                {
                    // Cancel neither validates nor raises PropertyChanged.
                    if (simProp != null)
                    {
                        simProp.OnButtonClick("Cancel");
                    }

                    UpdateData();
                    Refresh();

                    proceedToAction = true;
                }
            }
            else if (prop.Control == "fileopen" && buttonName.ToLower() == "browse")
            {
                // The filters and defaultFolder attributes feed the file dialog. The current
                // value's folder takes precedence over defaultFolder, so a value such as dir/a.txt
                // opens in dir. A path that GetDirectoryName rejects leaves the folder empty.
                string filters = "";
                if (prop.Attributes.Contains("filters"))
                {
                    filters = prop.Attributes["filters"].ToString();
                }

                String defaultFolder = "";
                string actStringValue = (string)prop.Value;
                if (actStringValue != null)
                {
                    try
                    {
                        defaultFolder = System.IO.Path.GetDirectoryName(actStringValue);
                    }
                    catch (Exception)
                    { }
                }
                else if (prop.Attributes.Contains("defaultFolder"))
                {
                    defaultFolder = prop.Attributes["defaultFolder"].ToString();
                }

                string resultFile = _container.Renderer.ShowFileOpenDialog(filters, defaultFolder);
                // A blank or whitespace result keeps the old value, but validation,
                // PropertyChanged and the refresh still run.
                if (!String.IsNullOrWhiteSpace(resultFile))
                {
                    prop.Value = resultFile;
                }

                if (simProp != null)
                {
                    simProp.Validate();
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(prop, new PropertyChangedEventArgs() { NewValue = prop.Value });
                }

                UpdateData();
                Refresh();

                proceedToAction = true;
            }
            else if (prop.Control == "folderopen" && buttonName.ToLower() == "browse")
            {
                // The current value is passed as the starting folder.
                string resultFolder = _container.Renderer.ShowFolderOpenDialog((string)prop.Value);

                if (!String.IsNullOrWhiteSpace(resultFolder))
                {
                    prop.Value = resultFolder;
                }

                if (simProp != null)
                {
                    simProp.Validate();
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(prop, new PropertyChangedEventArgs() { NewValue = prop.Value });
                }

                UpdateData();
                Refresh();

                proceedToAction = true;
            }

            // Notifying object
            if (!proceedToAction)
            {
                // "..." opens the popup at the last mouse position only while the property still
                // has more than one button. With fewer buttons it is passed to the property like
                // any other label.
                if (buttonName == "..." && prop.Buttons.Count() > 1)
                {
                    _buttonsMenus[prop].SetPosition(Container.LastMouseX, Container.LastMouseY, ACT.Interfaces.UserInterface.DialogAlignement.TopLeft);
                    _buttonsMenus[prop].Show();
                }
                else
                {
                    prop.OnButtonClick(buttonName);
                    UpdateData();
                    Refresh();
                }
            }
        }
        
        /// <summary>
        /// Depth-first search of the tree for a line or group whose RefSimProperty has the given
        /// name. The first match wins, it returns null when nothing matches, and the root itself is
        /// never compared.
        /// </summary>
        private PropertyWebObject GetPropertyWebObjectWithPropertyName(string propertyName)
        {
            Stack<PropertyWebObject> props = new Stack<PropertyWebObject>();
            props.Push((_data as PropertiesWebObject).RootProperty);
            
            while (props.Any())
            {
                var spt = props.Pop();

                foreach (var item in spt.Properties)
                {
                    if (item.RefSimProperty.Name == propertyName)
                    {
                        return item;
                    }
                    else if (item.Properties != null)
                    {
                        props.Push(item);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replays a button press from outside the front end. For a SimProperty it first journals
        /// the call with the given values. It then passes TriggerAction two actions: the first sets
        /// the trigger command and the button name on the line, the second restores
        /// RefreshProperties and clears the name. A name that matches no property does nothing.
        /// </summary>
        public void TriggerButtonClick(string propertyName, string buttonName = "", IDictionary<string, object> values = null)
        {
            var propObjs = (PropertiesWebObject)_data;
            var propObj = GetPropertyWebObjectWithPropertyName(propertyName);
            var prop = propObj != null ? propObj.RefSimProperty : null;

            if (prop == null)
            {
                return;
            }

            var simprop = prop as SimData.SimProperty;
            if (simprop != null)
            {
                simprop.OnJournalExecuting("TriggerButtonClick", values);
            }

            TriggerAction(() => {
                propObjs.Command = PropertiesWebObject.TypeCommand.TriggerAction;
                propObj.TriggerButtonClick = buttonName;
            }, () => {
                propObjs.Command = PropertiesWebObject.TypeCommand.RefreshProperties;
                propObj.TriggerButtonClick = null;
            });
        }

        /// <summary>
        /// Same pattern as TriggerButtonClick, carrying the new value text instead of a button
        /// name.
        /// </summary>
        public void TriggerValueChange(string propertyName, string newValue, IDictionary<string, object> callbackValues = null)
        {
            var propObjs = (PropertiesWebObject)_data;
            var propObj = GetPropertyWebObjectWithPropertyName(propertyName);
            var prop = propObj != null ? propObj.RefSimProperty : null;

            if (prop == null)
            {
                return;
            }

            var simprop = prop as SimData.SimProperty;
            if (simprop != null)
            {
                simprop.OnJournalExecuting("TriggerValueChange", callbackValues);
            }

            TriggerAction(() => {
                propObjs.Command = PropertiesWebObject.TypeCommand.TriggerAction;
                propObj.TriggerValueChange = newValue;
            },
            () => {
                propObjs.Command = PropertiesWebObject.TypeCommand.RefreshProperties;
                propObj.TriggerValueChange = null;
            });
        }

        /// <summary>
        /// Searches the raw property list rather than the web tree, so properties that are not
        /// Displayed can still be found. Because entries are popped from a stack, duplicate
        /// top-level names resolve to the last one first.
        /// </summary>
        private ISimProperty GetPropertyWithName(String name)
        {
            Stack<ISimProperty> props = new Stack<ISimProperty>();
            foreach (var item in _properties)
            {
                props.Push(item);
            }
            while (props.Any())
            {
                var current = props.Pop();

                if (current.Name == name)
                {
                    return current;
                }

                var pg = current as ISimPropertyGroup;

                if (pg != null)
                {
                    foreach (var item in pg.Properties)
                    {
                        props.Push(item);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Before the base handling, it records a journal entry for the property named by the first
        /// element of Args[1]. This happens only when that property exists, is a SimProperty and
        /// returns a non-null dictionary. Both branches end in base.OnTriggerActionCalled.
        /// </summary>
        protected override void OnTriggerActionCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            String actionName = (String)e.WebObject.Args[0];
            ISimProperty prop = null;

            if (e.WebObject.Args.Count > 1)
            {
                JArray arrayNames = (JArray)e.WebObject.Args[1];
                // Only use the first element of the array : the name of element that triggers the recording
                String name = (String)arrayNames[0];
                prop = GetPropertyWithName(name);
            }

            if (prop != null)
            {
                UIRecorder recorder = (_container.Renderer as UIRenderer).UIRecorder;
                IDictionary<string, object> cjw = null;
                SimData.SimProperty simprop = prop as SimData.SimProperty;
                if (simprop != null)
                {
                    cjw = simprop.OnJournalRecording(actionName);
                    if (cjw != null)
                    {
                        // The recorder stores the dictionary under the variable name propertyDic.
                        recorder.AddEntryAddThenUseVariable("propertyDic", cjw);
                    }
                }
                
                base.OnTriggerActionCalled(sender, e);
            }
            else
            {
                base.OnTriggerActionCalled(sender, e);
            }
        }
        #endregion

        #region IPropertiesComponent

        /// <summary>
        /// This property and the three after it read and write _data directly, without calling
        /// UpdateData or Refresh, unlike ShowPropertiesNames.
        /// </summary>
        public bool AutoFocus
        {
            get
            {
                return (_data as PropertiesWebObject).Autofocus;
            }
            set
            {
                (_data as PropertiesWebObject).Autofocus = value;
            }
        }

        public bool OneLineDisplay
        {
            get
            {
                return (_data as PropertiesWebObject).OneLine;
            }
            set
            {
                (_data as PropertiesWebObject).OneLine = value;
            }
        }
        
        public string LabelColor
        {
            get
            {
                return (_data as PropertiesWebObject).LabelColor;
            }
            set
            {
                (_data as PropertiesWebObject).LabelColor = value;
            }
        }

        public int ControlsHeight
        {
            get
            {
                return (_data as PropertiesWebObject).ControlsHeight;
            }
            set
            {
                (_data as PropertiesWebObject).ControlsHeight = value;
            }
        }

        #endregion

        /// <summary>
        /// Update properties component with the user object properties.
        /// </summary>
        /// <param name="dataModelObject">The user object to display.</param>
        [ActionDefinition("UpdateProperties", Description = "Set the user object property list to the properties component.")]
        public void UpdateProperties(ICustomUserObject dataModelObject)
        {
            // SetProperties does not refresh, so the Refresh that follows is what shows the new
            // tree.
            this.SetProperties(dataModelObject.Properties);
            this.Refresh();
        }
    }
}
