/*
 * Shows the wizards of the product's extension whose contexts include this product's XML context,
 * and provides tools to create and delete them. When the UICreation feature flag is active, it
 * also lists every layout from every UIDefinition and adds a layout tool. A new wizard is attached
 * to the extension with version 1 and this context as its only context. New layouts go into the
 * first UIDefinition, which is created if none exists, and their names must be unique among this
 * editor's layouts. Deleting either kind removes its tag from the data model.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.Application;
using System.Collections.Generic;
using System;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using System.Linq;
using Melmedex.ACT.Core;

namespace Melmedex.ACT.AppBuilder.Editors
{
    [IDEEditor("Features")]
    class FeaturesEditor : IDEEditor<ProductEntity>
    {

        public FeaturesEditor(ProductEntity entity) : base(entity)
        {
            var extension = entity.Tag;
            String context = entity.XmlContext;
            // Wizards whose Contexts is null are skipped, as are wizards whose contexts do not
            // include this context.
            foreach (var wiz in extension.Wizards.Where(w => w.Contexts != null && w.Contexts.Contains(context)))
                AddExistingEntity(new WizardEntity(this, wiz));

            var tools = new List<IDEToolInfo>
            {
                new IDEToolInfo("New Wizard", null, CreateWizardEntity, CreateWizardTool, DestroyWizard, false)
            };

            // The layout tool and the listing of existing layouts are gated by the same flag. When
            // the flag is off, layouts are neither shown nor creatable here.
            if (IDEApp.FeatureIsActive(IDEFeatureFlag.UICreation))
            {
                tools.Add(new IDEToolInfo("Add Layout", null, CreateLayoutEntity, CreateLayoutTool, DestroyLayout, false));
                foreach (var uidef in extension.UIDefinitions)
                {
                    foreach(var layout in uidef.Layouts)
                        AddExistingEntity(new LayoutEntity(this, layout));
                }
            }
            Tools = tools;
                
            SortMethods.Add("Name", CompareFeatureName);
        }

        /// <summary>
        /// Hides the context field, because CreateWizardEntity sets the context from the product.
        /// </summary>
        public void FinalizeWizardProperties(WizardEntity entity, IDEProperties properties)
        {
            var prop = properties.Get("context");
            prop.Visible = false;
        }

        #region Wizard Tools
        public IDEProperties CreateWizardTool()
        {
            // The form for a new wizard comes from WizardEntity, based on this product.
            return WizardEntity.GetNonInitProperties(SourceEntity);
        }
        /// <summary>
        /// The wizard tag is attached to the extension before its version and context are set. The
        /// filled properties are then passed to the WizardEntity.
        /// </summary>
        public WizardEntity CreateWizardEntity(IDEProperties properties)
        {
            var ext = SourceEntity.Tag;

            Wizard wizard = TagsInfos.CreateTagOfType<Wizard>();
            ext.AddChild(wizard);
            wizard.Version = 1;

            string context = SourceEntity.XmlContext;

            wizard.Contexts = new[] { context };

            return new WizardEntity(this, wizard, properties);
        }
        /// <summary>
        /// The tag is removed from the data model, and the method returns true whenever no
        /// exception is thrown.
        /// </summary>
        public bool DestroyWizard(IDEEntity entity)
        {
            WizardEntity wiz = (WizardEntity)entity;
            wiz.Tag.RemoveFromDataModel();
            return true;
        }
        #endregion

        #region Layout Tools
        /// <summary>
        /// The name field uses the uniqueness validator. In the Template select, the empty entry
        /// means a blank layout, and "DefaultWizardLayout" is looked up as a layout definition.
        /// </summary>
        public IDEProperties CreateLayoutTool()
        {
            IDEProperties properties = new IDEProperties();
            var name = properties.Add(new LightPropertyText("name"));
            name.Validating += LayoutNameIsValid;
            string[] templateNames = { "", "DefaultWizardLayout" };
            var templates = properties.Add(new LightPropertySelect("Template", templateNames, null, false));

            return properties;
        }
        /// <summary>
        /// Only entities whose exact type is LayoutEntity are compared, so a wizard with the same
        /// name does not clash. When the property's Tag holds a LayoutEntity, that entity is
        /// excluded so it is not compared with itself. The comparison is ordinal and
        /// case-sensitive, so "Main" and "main" can coexist.
        /// </summary>
        public void LayoutNameIsValid(LightProperty sender, ValidatingEventArgs args)
        {
            LayoutEntity layoutEntity = (LayoutEntity)sender.Tag;
            var entities = Entities.Where(e => e.GetType() == typeof(LayoutEntity));
            if (layoutEntity != null)
                entities = entities.Where(e => !object.ReferenceEquals(e, layoutEntity));

            if (entities.Any(e => string.CompareOrdinal(e.Name, (string)args.Value) == 0))
            {
                args.IsValid = false;
                args.StateMessage.Message = "Name already taken";
            }
        }
        /// <summary>
        /// Creates a UIDefinition first if the extension has none. The layout is then always added
        /// to the first UIDefinition, and its name is set only after it is attached.
        /// </summary>
        public LayoutEntity CreateLayoutEntity(IDEProperties properties)
        {
            var ext = SourceEntity.Tag;
            if (!ext.UIDefinitions.Any())
                ext.AddChild(TagsInfos.CreateTagOfType<UIDefinition>());

            Layout layout;
            string template = properties.GetValue<string>("Template");
            if (string.IsNullOrEmpty(template))
            {
                layout = TagsInfos.CreateTagOfType<Layout>();
            }
            else
            {
                // A named template gives a layout taken from layoutDef.Layout.Copy, not the
                // definition's own Layout instance.
                var layoutDef = UIFactories.GetLayoutDefinitionByName(template);
                layout = layoutDef.Layout.Copy<Layout>();
            }
            ext.UIDefinitions.First().AddChild(layout);
            layout.Name = properties.GetValue<string>("name");
            return new LayoutEntity(this, layout);
        }

        /// <summary>
        /// Removes the layout's tag from the data model, and returns true whenever no exception is
        /// thrown.
        /// </summary>
        public bool DestroyLayout(IDEEntity entity)
        {
            LayoutEntity layout = (LayoutEntity)entity;
            layout.Tag.RemoveFromDataModel();
            return true;
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Ordinal comparison that ignores case.
        /// </summary>
        public static int CompareFeatureName(IDEEntity a, IDEEntity b)
        {
            return String.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        /// <summary>
        /// Static HTML help for the product page.
        /// </summary>
        public override EditorHelpInfo GetHelpInfo()
        {
            return new EditorHelpInfo()
            {
                Title = "Product Help Page",
                Content = @"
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
        You can perform the following actions on the Project Page

        <ul>
            <li>Create a new Wizard targeting the selected Product by clicking on the “Add Wizard” tile</li>
            <li>Click on a tile to select a Wizard to view and modify its content</li>
            <li>Delete an existing Wizard targeting the selected Product (using the right click context menu)</li>
        </ul>
    </ul>
</div>
"
            };
        }
    }
}
