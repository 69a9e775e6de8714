/*
 * Shows the XML attributes of one selected Tag in a property grid and writes edits back to that
 * tag through reflection. SetActiveTag builds groups for tag content, mandatory, optional and
 * advanced attributes, child tag properties, key/value tables for XmlDefault dictionaries, and a
 * function selector for callbacks. Initialize must run before SetActiveTag, because it fetches the
 * grid and creates the tabular-data dialog that later code uses. Grid edits arrive in
 * PropCompOnPropertyChanged and dialog edits in UpdateDefaultDictionary, and both raise
 * AttributeChanged. SetFunctionModifier must be called before a CallbackBase tag is shown, and
 * SetResourceFilenames before resource choices can appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
	[UIComponent("xmlDataModelAttributesPropertiesPanel", false)]
	internal class XmlDataModelAttributesPropertiesPanel : PanelComponentRenderer
	{
		/// <summary>
		/// The argument passed is this panel.
		/// </summary>
		public delegate void PropertyChangeEventHandler(object src);

		/// <summary>
		/// Grid that displays the property groups built by SetActiveTag; its PropertyChanged event
		/// drives write-back.
		/// </summary>
		private PropertiesComponentRenderer _propertiesComponent;

		/// <summary>
		/// Tag currently shown. Null means an empty grid, and both change handlers then return
		/// early.
		/// </summary>
		private Tag _activeTag;

		/// <summary>
		/// One dialog shared by every XmlDefault table; each activation rebinds it to the clicked
		/// table.
		/// </summary>
		private DialogComponentRenderer _tabularDataDialog;

		/// <summary>
		/// Source of function names and parameter counts for callback tags; read without a null
		/// check.
		/// </summary>
		private ExtensionCodeModifier _functionModifier;

		/// <summary>
		/// Candidate files offered for properties marked XmlResource; when null, no file choices
		/// are added.
		/// </summary>
		private string[] _resourceFilenames;

        /// <summary>
        /// Raised after a tag value is written, from both the grid handler and the dialog sync.
        /// </summary>
        public event PropertyChangeEventHandler AttributeChanged;

        /// <summary>
        /// When true, attributes and child tags whose attribute is not Public are skipped, so the
        /// advanced group receives nothing from them.
        /// </summary>
        public bool IgnoreNonPublic { get; set; }

		public XmlDataModelAttributesPropertiesPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Melmedex.ACT.Core.XmlDataModel.UI.Component component)
			: base(container, parent, layoutDefinition, definition, component)
		{
			IgnoreNonPublic = true;
			// The default of true is set before the layout is applied, so hidden attributes stay
			// hidden unless a caller turns this off.
			SetLayout("OnlyPropertyLayout");
		}

		public override void Initialize()
		{
			base.Initialize();
			_propertiesComponent = GetComponent<PropertiesComponentRenderer>("Properties");
			_propertiesComponent.PropertyChanged += PropCompOnPropertyChanged;
			// Dialog is 330 by 330 and is created once here; SetActiveTag only rebinds its table.
			_tabularDataDialog = CreateDialog("tabularDataComponent", "tabularDataComponent", "Default attribute", 330, 330, 0, null);
			_tabularDataDialog.Closable = true;
			// Hiding the dialog refreshes the grid so the table row reflects edits made in the
			// dialog.
			_tabularDataDialog.OnHide += delegate
			{
				_propertiesComponent.UpdateData();
				_propertiesComponent.Refresh();
			};
			// The cast assumes the dialog's first component is the tabular renderer; the same cast
			// is repeated wherever the dialog is used.
			TabularDataComponentRenderer tabularDataComponentRenderer = (TabularDataComponentRenderer)_tabularDataDialog.GetFirstOrDefaultComponent();
			// Any cell edit, added row or deleted row rebuilds the whole dictionary from the
			// table.
			tabularDataComponentRenderer.PropertyChanged += delegate
			{
				UpdateDefaultDictionary();
			};
			tabularDataComponentRenderer.RowAdded += delegate
			{
				UpdateDefaultDictionary();
			};
			tabularDataComponentRenderer.RowDeleted += delegate
			{
				UpdateDefaultDictionary();
			};
		}

		private void UpdateDefaultDictionary()
		{
			if (_activeTag == null)
			{
				return;
			}
			// The property marked XmlDefault whose name matches the table shown in the dialog is
			// synced. If none matches, propertyInfo is null and the next line throws.
			ISimPropertyTable propertyTable = ((TabularDataComponentRenderer)_tabularDataDialog.GetFirstOrDefaultComponent()).GetPropertyTable();
			string tableName = ((LightProperty)propertyTable).Name;
			PropertyInfo propertyInfo = _activeTag.GetType().GetProperties().FirstOrDefault((PropertyInfo p) => p.Name == tableName && p.GetAttributes<XmlDefaultAttribute>().Any());
			Dictionary<string, string> dictionary = (Dictionary<string, string>)propertyInfo.GetValue(_activeTag, null);
			// Clearing before rebuilding is what removes keys whose rows were deleted.
			dictionary.Clear();
			for (int i = 0; i < propertyTable.RowCount; i++)
			{
				// Moving the active row makes Properties[0] and Properties[1] return that row's
				// Key and Value cells, matching the column order set in SetActiveTag.
				propertyTable.ActiveRow = i;
				string key = (string)propertyTable.Properties[0].Value;
				string value = (string)propertyTable.Properties[1].Value;
				// Rows with a null key or value are dropped. A duplicate key overwrites the
				// earlier one, so rows (a,1) then (a,2) give a=2.
				if (key != null && value != null)
				{
					if (!dictionary.ContainsKey(key))
					{
						dictionary.Add(key, value);
					}
					else
					{
						dictionary[key] = value;
					}
					// The event fires once per kept row, not once per rebuild, and never fires for
					// an empty table.
					if (this.AttributeChanged != null)
					{
						this.AttributeChanged(this);
					}
				}
			}
		}

		public void SetResourceFilenames(string[] resouceFilenames)
		{
			_resourceFilenames = resouceFilenames;
		}

		/// <summary>
		/// Rebuilds the whole grid for a tag from reflection over its properties and its TagInfo
		/// attributes; values are shown as strings.
		/// </summary>
		public void SetActiveTag(Tag tag)
		{
            LightProperty property;
			List<LightProperty> list = new List<LightProperty>();
			// Stored before building so handlers attached below act on the new tag.
			_activeTag = tag;
			if (tag == null)
			{
				_propertiesComponent.SetProperties(list);
				_propertiesComponent.Refresh();
			}
			else
			{
				IEnumerable<PropertyInfo> source = from p in tag.GetType().GetProperties()
					where p.GetCustomAttributes<XmlContentAttribute>().Any()
					select p;
				// Properties marked XmlContent are shown as text fields, except for callbacks,
				// which get only the function selector added at the end.
				if (source.Any() && !(_activeTag is CallbackBase))
				{
					LightPropertyGroup lightPropertyGroup = new LightPropertyGroup("TagContent", PropertyDisplayEnum.Hidden)
					{
						Caption = "Tag Content"
					};
					list.Add(lightPropertyGroup);
					foreach (PropertyInfo item in source)
					{
						object value = item.GetValue(tag, null);
						// A null content value is shown as an empty string.
						LightProperty lightProperty = lightPropertyGroup.Add(new LightPropertyText(item.Name, (value == null) ? "" : value.ToString(), false));
						lightProperty.Caption = "Content";
					}
				}
				LightPropertyGroup mandatoryGroup = new LightPropertyGroup("Mandatory", PropertyDisplayEnum.Hidden)
				{
					Caption = "Mandatory Attributes"
				};
				list.Add(mandatoryGroup);
				LightPropertyGroup optionalGroup = new LightPropertyGroup("Optional", PropertyDisplayEnum.Hidden)
				{
					Caption = "Optional Attributes"
				};
				list.Add(optionalGroup);
				LightPropertyGroup advancedGroup = new LightPropertyGroup("Advanced", PropertyDisplayEnum.Hidden)
				{
					Caption = "Advanced Attributes"
				};
				list.Add(advancedGroup);
				foreach (AttributeInfo attributeInfo in tag.TagInfo.Attributes.Values)
				{
                    XmlAttributeAttribute attribute = attributeInfo.Attribute;
                    if (IgnoreNonPublic && !attribute.Public)
                    {
                        continue;
                    }
                    PropertyInfo prop = attributeInfo.Prop;
                    object val = prop.GetValue(tag, null);
                    property = new LightProperty(null)
                    {
                        Name = prop.Name,
                        Caption = attributeInfo.Name,
                        Help = attributeInfo.Description
                    };
					List<string> options = new List<string>();
					Type propertyType = prop.PropertyType;
                    // AllowedValues take precedence over enum names, so an enum property with
                    // AllowedValues lists only those values.
                    if (attribute.AllowedValues != null)
                    {
                        options.AddRange(attribute.AllowedValues);
                    }
                    else if (propertyType.IsEnum)
					{
						options.AddRange(propertyType.GetEnumNames());
                    }

                    XmlResourceAttribute singleAttribute = prop.GetSingleAttribute<XmlResourceAttribute>();
					// For resource properties an empty choice comes first, followed by each
					// filename accepted by IsFileOk. The selectedit presentation is set here,
					// although the control type is only chosen below.
					if (singleAttribute != null && _resourceFilenames != null)
					{
						IEnumerable<string> collection = _resourceFilenames.Where(singleAttribute.IsFileOk);
						options.Add("");
						options.AddRange(collection);
						property.Attributes["presentation"] = "selectedit";
					}
					// Any collected option makes the control a select. Otherwise bool becomes a
					// checkbox-style control and everything else becomes text.
					if (options.Any())
					{
						property.Control = "select";
						property.Options.Clear();
						foreach (string option in options)
						{
							property.Options.Add(option);
						}
					}
					else if (propertyType.Name == typeof(bool).Name)
					{
						property.Control = "boolean";
					}
					else
					{
						property.Control = "text";
					}

					if (val != null)
					{
						// Multi-valued attributes are cast to object[] and joined with a pipe, so
						// {"a","b","c"} shows as "a|b|c".
						if (attribute.MultipleValue)
						{
							object[] array = (object[])val;
							string text = "";
							for (int i = 0; i < array.Count(); i++)
							{
								if (i > 0)
								{
									text += "|";
								}
								text += array[i];
							}
							property.Value = text;
						}
						else
						{
							string shownValue;
                            if (attribute.AllowedValues != null && attribute.MappedValues != null)
							{
                                string[] allowedValues = attribute.AllowedValues;
                                object[] mappedValues = attribute.MappedValues;
								// The stored value is mapped back to its display string at the
								// same index. For example, with AllowedValues {"Low","High"} and
								// MappedValues {0,1}, a stored 1 shows as "High". If the value is
								// not among MappedValues, its own string is shown.
								int mappedIndex = Microsoft.Scripting.Utils.CollectionUtils.FindIndex(mappedValues, (object v) => v.Equals(val));
								shownValue = (mappedIndex >= 0 && mappedIndex < allowedValues.Length) ? allowedValues[mappedIndex] : val.ToString();
							}
							else
							{
								shownValue = val.ToString();
							}
							property.Value = shownValue;
						}
					}
                    // Non-public attributes go to the advanced group and mandatory ones to the
                    // mandatory group; the rest are optional. Only advanced and optional
                    // properties are forced non-mandatory.
                    if (!attribute.Public)
                    {
                        property.Mandatory = false;
                        advancedGroup.Properties.Add(property);
                    }
                    else if (attribute.Mandatory)
                    {
                        if (property.Control == "text")
                        {
                            // Only a null value fails, so an empty string passes this check.
                            property.Validating += delegate (LightProperty s, ValidatingEventArgs a)
                            {
                                a.IsValid = a.Value != null;
                            };
                        }
                        mandatoryGroup.Properties.Add(property);
                    }
                    else
                    {
                        property.Mandatory = false;
                        optionalGroup.Properties.Add(property);
                    }
				}
				// Properties marked XmlTag are shown as editable fields in the optional or
				// advanced group; they are never mandatory.
				IEnumerable<PropertyInfo> childTagProperties = from p in tag.GetType().GetProperties()
					where p.GetCustomAttributes<XmlTagAttribute>().Any()
					select p;
				foreach (PropertyInfo childTagProperty in childTagProperties)
				{
					object childValue = childTagProperty.GetValue(tag, null);
					XmlTagAttribute xmlTagAttribute = childTagProperty.GetCustomAttributes<XmlTagAttribute>().FirstOrDefault();
					// The query above guarantees at least one XmlTag attribute, so this is not
					// null.
					if (IgnoreNonPublic && !xmlTagAttribute.Public)
					{
						continue;
					}
					LightProperty childProperty = new LightProperty(null)
					{
						Name = childTagProperty.Name,
						Caption = xmlTagAttribute.Name,
						Help = xmlTagAttribute.Description
					};
					List<string> childOptions = new List<string>();
					Type childType = childTagProperty.PropertyType;
					// Child tags get options only from enum names; they have no AllowedValues or
					// resource lookup.
					if (childType.IsEnum)
					{
						childOptions.AddRange(childType.GetEnumNames());
					}
					if (childOptions.Any())
					{
						childProperty.Control = "select";
						childProperty.Options.Clear();
						foreach (string option in childOptions)
						{
							childProperty.Options.Add(option);
						}
					}
					else if (childType.Name == typeof(bool).Name)
					{
						childProperty.Control = "boolean";
					}
					else
					{
						childProperty.Control = "text";
					}
					if (childValue != null)
					{
						childProperty.Value = childValue.ToString();
					}
					childProperty.Mandatory = false;
					if (xmlTagAttribute.Public)
					{
						optionalGroup.Properties.Add(childProperty);
					}
					else
					{
						advancedGroup.Properties.Add(childProperty);
					}
				}
				// Each Dictionary<string,string> property marked XmlDefault becomes a two-column
				// table that opens in the dialog.
				IEnumerable<PropertyInfo> defaultProperties = from p in tag.GetType().GetProperties()
					where p.GetCustomAttributes<XmlDefaultAttribute>().Any()
					select p;
				foreach (PropertyInfo defaultProperty in defaultProperties)
				{
					LightPropertyTable lightPropertyTable = new LightPropertyTable(defaultProperty.Name);
					lightPropertyTable.Control = "custom";
					lightPropertyTable.Display = PropertyDisplayEnum.Property;
					// Activation binds the clicked table to the shared dialog, then shows it.
					// Edits return through UpdateDefaultDictionary, which finds the property by
					// the table's name.
					lightPropertyTable.Activated += delegate(LightProperty s, ActivateEventArgs a)
					{
                        LightPropertyTable table = (LightPropertyTable)s;
                        TabularDataComponentRenderer tabularDataComponentRenderer = (TabularDataComponentRenderer)_tabularDataDialog.GetFirstOrDefaultComponent();
						tabularDataComponentRenderer.SetPropertyTable(table);
						tabularDataComponentRenderer.Refresh();
						_tabularDataDialog.Show(true);
					};
					lightPropertyTable.Validating += delegate(LightProperty s, ValidatingEventArgs a)
					{
						a.IsValid = true;
					};
                    // The grid shows the fixed text "Tabular Data" in place of the table contents.
                    lightPropertyTable.ConvertToStringCallback = delegate
                    {
                        return "Tabular Data";
                    };
					// Key must be column 0 and Value column 1, because UpdateDefaultDictionary
					// reads them by index.
					LightPropertyText keyColumn = new LightPropertyText("Key");
					lightPropertyTable.Properties.Add(keyColumn);
					LightPropertyText valueColumn = new LightPropertyText("Value");
					lightPropertyTable.Properties.Add(valueColumn);
					optionalGroup.Properties.Add(lightPropertyTable);
					// A value that is not a Dictionary<string,string> leaves the table empty.
					Dictionary<string, string> dictionary = defaultProperty.GetValue(tag, null) as Dictionary<string, string>;
					if (dictionary != null)
					{
						foreach (KeyValuePair<string, string> entry in dictionary)
						{
							// Each entry adds a row, fills both cells and saves the row before the
							// next entry.
							lightPropertyTable.AddRow();
							lightPropertyTable.Properties[0].Value = entry.Key;
							lightPropertyTable.Properties[1].Value = entry.Value;
							lightPropertyTable.SaveActiveRow();
						}
					}
				}
				// Appended after the attributes, so the function selector is the last item in the
				// mandatory group.
				if (_activeTag is CallbackBase)
				{
					CreateCallbackProperties(mandatoryGroup);
				}
				_propertiesComponent.SetProperties(list);
				_propertiesComponent.Refresh();
			}
		}
        public void SetFunctionModifier(ExtensionCodeModifier functionsModifier)
		{
			_functionModifier = functionsModifier;
		}

        /// <summary>
        /// Invalid when the named function is missing. Otherwise the function's parameter count
        /// must equal the callback's expected types; with 2 expected and 3 found, the message reads
        /// "(3 instead of 2)".
        /// </summary>
        private void CorrectNumberOfParameter(ValidatingEventArgs args, CallbackBase callbackBase, ExtensionCodeModifier functionModifier)
		{
			string functionName = (string)args.Value;
			FunctionCodeModifier function = functionModifier.GetFunction(functionName);
			if (function == null)
			{
				args.Property.StateMessage = Message.Format("Function doesn't exist");
				args.IsValid = false;
			}
			else
			{
				int expectedCount = CallbackEditorUtils.GetParameterTypesWithDataModel(callbackBase).Count();
				int parameterCount = function.GetParameterCount();
				if (parameterCount != expectedCount)
				{
					args.StateMessage.Message = Message.Format("Callback has wrong number of parameters ({0} instead of {1})", parameterCount, expectedCount);
					args.IsValid = false;
				}
			}
		}

        /// <summary>
        /// Offers every known function name, with the callback's current FunctionName selected.
        /// Selection writes FunctionName directly instead of going through
        /// PropCompOnPropertyChanged's reflection path.
        /// </summary>
        private void CreateCallbackProperties(LightPropertyGroup parent)
		{
			CallbackBase callbackBase = (CallbackBase)_activeTag;
			List<string> options = _functionModifier.GetAllFunctionsNames().ToList();
            LightProperty item = new LightPropertySelect("function", options, callbackBase.FunctionName);
            item.Validating += delegate (LightProperty s, ValidatingEventArgs a)
            {
                CorrectNumberOfParameter(a, callbackBase, _functionModifier);
            };
            item.ValueChanged += delegate(object sender, SimPropertyValueChangedEventArgs args)
            {
                callbackBase.FunctionName = (string)args.NewValue;
            };
			parent.Properties.Add(item);
		}

        /// <summary>
        /// Maps a grid edit back to the tag. The sender's name equals the reflected property name
        /// assigned in SetActiveTag.
        /// </summary>
        private void PropCompOnPropertyChanged(ISimProperty sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (_activeTag == null)
            {
                return;
            }
            string name = sender.Name;
            PropertyInfo property = _activeTag.GetType().GetProperty(name);
            if (property != null)
            {
                // Attribute-backed properties are converted and stored by the attribute itself
                // from the raw string.
                XmlAttributeAttribute xmlAttributeAttribute = property.GetAttributes<XmlAttributeAttribute>().FirstOrDefault();
                if (xmlAttributeAttribute != null)
                {
                    string val = (string)propertyChangedEventArgs.NewValue;
                    xmlAttributeAttribute.SetAssociedPropertyValue(_activeTag, property, val);
                }
                else if (sender.Control != "custom")
                {
                    string newValue = (string)propertyChangedEventArgs.NewValue;
                    object convertedValue = property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, newValue) : (property.PropertyType == typeof(bool) ? (object)bool.Parse(newValue) : newValue);
                    property.SetValue(_activeTag, convertedValue, null);
                }
            }
            // Raised even when no property with the sender's name exists on the tag.
            if (this.AttributeChanged != null)
            {
                this.AttributeChanged(this);
            }
        }
    }
}
