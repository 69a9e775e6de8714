/*
 * Builds the properties editor for one wizard step. Construction turns the step's existing
 * Property and PropertyGroup tags into entities, recursing into groups. It then registers one tool
 * per property control, adding the multiselect, radio, slider, scoping and group tools only when
 * the product supports them. Each tool pairs a method that builds the IDEProperties form, through
 * IDEPropertiesFactory with a control string, with a method that creates the tag on the step and
 * wraps it in an entity. Default display names are derived from the control string, and the
 * destroy methods remove the tag from the data model.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Editors
{
	[IDEEditor("Properties", Component = typeof(EditorPropertiesPanel))]
	internal class StepPropertiesEditor : IDEEditor<StepPropertiesEntity>
	{
		/// <summary>
		/// Product ancestor of the step, kept for the form builders, which pass it to
		/// IDEPropertiesFactory.
		/// </summary>
		private ProductEntity _productEntity;

		public StepPropertiesEditor(StepPropertiesEntity entity) : base(entity)
		{
			_productEntity = entity.GetParentOfType<ProductEntity>();

			var step = SourceEntity.Tag;

			CreatePropertiesWithGroup(step.Properties);

			ProductEntity productEntity = SourceEntity.GetParentOfType<ProductEntity>();

			var tools = new List<IDEToolInfo>();
			// Text uses two CreateTextProperty overloads. The delegate types pick the
			// IDEProperties-taking one as the creator and the parameterless one as the form
			// builder.
			tools.Add(new IDEToolInfo("Add Text Property", "images/ide/properties/text.png", CreateTextProperty, CreateTextProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add Float Property", "images/ide/properties/float.png", CreateFloatProperty, CreateFloatToolsProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add Integer Property", "images/ide/properties/integer.png", CreateIntegerProperty, CreateIntegerToolsProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add Boolean Property", "images/ide/properties/boolean.png", CreateBooleanProperty, CreateBooleanToolsProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add Folder Open Property", "images/ide/properties/folderopen.png", CreateFolderOpenProperty, CreateFolderOpenToolsProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add File Open Property", "images/ide/properties/fileopen.png", CreateFileOpenProperty, CreateFileOpenToolsProperty, DestroyProperty, false, true));
			tools.Add(new IDEToolInfo("Add Select Property", "images/ide/properties/select.png", CreateSelectProperty, CreateSelectToolsProperty, DestroyProperty, false, true));
			// The remaining tools depend on product capabilities, so a product with none of these
			// flags gets only the seven basic property tools.
			if (productEntity.HaveMultiselect)
			{
				tools.Add(new IDEToolInfo("Add Multiselect Property", "images/ide/properties/multiselect.png", CreatePropertyMultiselectProperty, CreatePropertyMultiselectToolsProperty, DestroyProperty, false, true));
			}
			if (productEntity.HaveRadio)
			{
				tools.Add(new IDEToolInfo("Add Radio Buttons Property", "images/ide/properties/radio.png", CreatePropertyRadioProperty, CreatePropertyRadioToolsProperty, DestroyProperty, false, true)); ;
			}
			if (productEntity.HaveSlider)
			{
				tools.Add(new IDEToolInfo("Add Slider Property", "images/ide/properties/slider.png", CreateSlider, GetSliderTools, DestroyProperty, false, true));
			}
			if (productEntity.HaveScoping)
			{
				tools.Add(new IDEToolInfo("Add Scoping Property", "images/ide/properties/scoping.png", CreatePropertyScopingProperty, CreatePropertyScopingToolsProperty, DestroyProperty, false, true));
			}
			if (productEntity.HaveGroup)
			{
				// Groups need their own destroy method because DestroyProperty casts to
				// PropertyEntity.
				tools.Add(new IDEToolInfo("Add Group Property", "images/ide/properties/group.png", CreatePropertyGroup, CreatePropertyGroupToolProperties, DestroyPropertyGroup, false, true));
			}

			Tools = tools;
		}

		/// <summary>
		/// Returns property entities only; group entities are filtered out.
		/// </summary>
		public IEnumerable<PropertyEntity> GetProperties()
		{
			return Entities.OfType<PropertyEntity>();
		}

		/// <summary>
		/// Refreshes names of both plain properties and groups; entities of any other type are
		/// skipped.
		/// </summary>
		public void UpdatePropertiesNames()
		{
			foreach (var entity in Entities)
			{
				var property = entity as PropertyEntity;
				var propertyGroup = entity as PropertyGroupEntity;

				if (property != null)
				{
					property.UpdateName();
				}
				else if (propertyGroup != null)
				{
					propertyGroup.UpdateName();
				}
			}
		}

		public override EditorHelpInfo GetHelpInfo()
		{
			return new EditorHelpInfo
			{
				Tooltip = "View properties editor help",
				Title = "Properties Editor Help",
				Content =              @"
<div class='title2' collapse='.overview'>Overview</div>

<ul>
    <div class='overview'>
        <div> This page displays the MELMEDEX Products that have been added to the open ACT Project.</div>

        <div collapse='.overactions'>You can perform the following actions on the Project, Product, or Wizard pages</div>
        <ul class='overactions'>
            <ul>
                <li><img src='images/ide/toolbar/save.png' align='right'/>Save the ACT Project by clicking the 'Save project' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/reload.png' align='right'/>Upload the latest features from the open ACT Project to the targeted MELMEDEX Product(s) by clicking the 'Reload extension' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/export.png' align='right'/>Export the open ACT Project to a scripted Extension by clicking the 'Export extension' button in the toolbar at the top</li>
                <li><img src='images/ide/toolbar/binary.png' align='right'/>Build the open ACT Project as a binary (.wbex) file by clicking the 'Binary extension builder' button in the toolbar at the top</li>
            </ul>
        </ul>
    </div>
</ul>

<div class='title2' collapse='.workflow'>Workflow</div>

<div class='workflow'>
    <ul>
        The Properties Editor is used to
        <ul>
            <li>Add a new Property from the 'Properties' header section by selecting the appropriate icon, and performing a drag-drop or clicking on it</li>
            <div style='text-align:center;'>
                <img src='images/ide/properties/text.png'/>
                <img src='images/ide/properties/float.png'/>
                <img src='images/ide/properties/integer.png'/>
                <img src='images/ide/properties/fileopen.png'/>
                <img src='images/ide/properties/folderopen.png'/>
                <img src='images/ide/properties/select.png'/>
                ...
            </div>
            <li>Edit an existing Property (using the right click context menu)</li>
            <li>Remove an existing Property (using the right click context menu)</li>
            <li>Change the order that the existing Properties appear on a step by dragging a Property to the desired location</li>
        </ul>
    </ul>
</div>
",

			};
		}

		/// <summary>
		/// Flattens the tree depth-first, adding each group before its children; e.g. [A, G[B, C],
		/// D] yields entities A, G, B, C, D.
		/// </summary>
		private void CreatePropertiesWithGroup(IEnumerable<PropertyBase> propertyBases)
		{
			foreach (var propertyBase in propertyBases)
			{
				var prop = propertyBase as Property;
				var propGroup = propertyBase as PropertyGroup;
				if (prop != null)
				{
					var propertyEntity = new PropertyEntity(this, prop);
					UpdateDefaultName(propertyEntity);
					AddExistingEntity(propertyEntity);
				}
				else if (propGroup != null)
				{
					// Groups get a fixed default name instead of a control-derived one.
					PropertyGroupEntity propertyGroupEntity = new PropertyGroupEntity(this, propGroup) { DefaultName = "Group Property" };
					AddExistingEntity(propertyGroupEntity);
					CreatePropertiesWithGroup(propGroup.Properties);
				}
			}
		}

		/// <summary>
		/// Derives the default name from the control. "fileopen" and "folderopen" get two-word
		/// names; any other control of two or more characters has its first letter capitalised,
		/// e.g. "integer" gives "Integer Property". A control of one or zero characters leaves the
		/// prefix empty, giving " Property".
		/// </summary>
		private void UpdateDefaultName(PropertyEntity propertyEntity)
		{
			string control = propertyEntity.Tag.Control;
			string controlUpdate = "";
			if (control == "fileopen")
			{
				controlUpdate = "File Open";
			}
			else if (control == "folderopen")
			{
				controlUpdate = "Folder Open";
			}
			else if (control.Count() > 1)
			{
				controlUpdate = control.Substring(0, 1).ToUpper() + control.Substring(1);
			}

			propertyEntity.DefaultName = controlUpdate + " Property";
		}

		/// <summary>
		/// Attaches a new Property tag to the step and only then sets its control. The entity is
		/// returned without being added to Entities.
		/// </summary>
		public PropertyEntity CreateProperty(IDEProperties properties, string control)
		{
			var step = SourceEntity.Tag;

			var prop = TagsInfos.CreateTagOfType<Property>();
			prop.AddToTagAsChildren(step);
			prop.Control = control;

			var propertyEntity = new PropertyEntity(this, prop, properties);
			UpdateDefaultName(propertyEntity);
			return propertyEntity;
		}


		/// <summary>
		/// Form for a new group comes from a dedicated factory method and does not use the product
		/// or the step.
		/// </summary>
		public IDEProperties CreatePropertyGroupToolProperties()
		{
			return IDEPropertiesFactory.CreateStepGroupPropertyProperties();
		}

		/// <summary>
		/// A group created here is always attached directly to the step, never inside another
		/// group.
		/// </summary>
		public PropertyGroupEntity CreatePropertyGroup(IDEProperties properties)
		{
			var step = SourceEntity.Tag;

			var propertyGroup = TagsInfos.CreateTagOfType<PropertyGroup>();
			propertyGroup.AddToTagAsChildren(step);

			PropertyGroupEntity groupEntity = new PropertyGroupEntity(this, propertyGroup, properties) { DefaultName = "Group Property" };
			return groupEntity;
		}

		/// <summary>
		/// Assumes a PropertyGroupEntity and always reports success.
		/// </summary>
		public bool DestroyPropertyGroup(IDEEntity entity)
		{
			var propertyEntity = (PropertyGroupEntity)entity;
			propertyEntity.Tag.RemoveFromDataModel();

			return true;
		}

		/// <summary>
		/// Assumes a PropertyEntity and always reports success.
		/// </summary>
		public bool DestroyProperty(IDEEntity entity)
		{
			var propertyEntity = (PropertyEntity)entity;
			propertyEntity.Tag.RemoveFromDataModel();

			return true;
		}

		/// <summary>
		/// Parameterless overload builds the creation form for a text property; each
		/// ...ToolsProperty method below does the same for its own control string.
		/// </summary>
		public IDEProperties CreateTextProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "text");
		}

		/// <summary>
		/// Creation half of the text tool, passing the same "text" control as the form.
		/// </summary>
		public PropertyEntity CreateTextProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "text");
		}


		public IDEProperties CreateIntegerToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "integer");
		}

		/// <summary>
		/// Each typed create method forwards to CreateProperty with its control string, so the
		/// control alone decides the default name.
		/// </summary>
		public PropertyEntity CreateIntegerProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "integer");
		}


		public IDEProperties CreateSelectToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "select");
		}

		public PropertyEntity CreateSelectProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "select");
		}


		public IDEProperties CreateFolderOpenToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "folderopen");
		}

		public PropertyEntity CreateFolderOpenProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "folderopen");
		}


		public IDEProperties CreateFileOpenToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "fileopen");
		}

		public PropertyEntity CreateFileOpenProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "fileopen");
		}

		public IDEProperties CreateFloatToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "float");
		}

		public PropertyEntity CreateFloatProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "float");
		}


		public IDEProperties CreateBooleanToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "boolean");
		}

		public PropertyEntity CreateBooleanProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "boolean");
		}


		/// <summary>
		/// Builds the scoping form and hides its "filter" field when the product lacks
		/// scoping-filter support.
		/// </summary>
		IDEProperties CreatePropertyScopingToolsProperty()
		{
			var iproperties = IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "scoping");
			if (!SourceEntity.GetParentOfType<ProductEntity>().HaveScopingFilter)
				iproperties.Properties["filter"].Visible = false;

			return iproperties;
		}

		/// <summary>
		/// Scoping, multiselect, radio and slider methods are private, reachable only through the
		/// tools registered in the constructor.
		/// </summary>
		PropertyEntity CreatePropertyScopingProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "scoping");
		}

		IDEProperties CreatePropertyMultiselectToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "multiselect");
		}

		PropertyEntity CreatePropertyMultiselectProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "multiselect");
		}

		IDEProperties CreatePropertyRadioToolsProperty()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "select");
		}

		PropertyEntity CreatePropertyRadioProperty(IDEProperties properties)
		{
			return CreateProperty(properties, "radio");
		}

		/// <summary>
		/// Form for the slider tool, registered only when the product reports slider support.
		/// </summary>
		IDEProperties GetSliderTools()
		{
			return IDEPropertiesFactory.CreateStepPropertyProperties(_productEntity, SourceEntity.Tag, "slider");
		}

		/// <summary>
		/// Creates the slider property with the "slider" control, so its default name becomes
		/// "Slider Property".
		/// </summary>
		PropertyEntity CreateSlider(IDEProperties properties)
		{
			return CreateProperty(properties, "slider");
		}
	}
}
