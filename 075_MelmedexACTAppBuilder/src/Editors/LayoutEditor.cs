/*
 * Lists the components of one layout, including those nested in panel components' inner layouts,
 * as a flat set of entities. The single Component tool creates a panel or a plain component and
 * places it in the named panel's inner layout, or in the top layout if that panel is not found. A
 * new panel gets its own empty inner layout. Destroying a component removes it from the owning
 * layout's modifier, then from the data model.
 */
using Melmedex.ACT.AppBuilder.Attributes;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.AppBuilder.Components;
using System;
using System.Linq;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.AppBuilder.Editors
{
    [IDEEditor("Layout", Component = typeof(EditorLayoutPanel))]
    class LayoutEditor : IDEEditor<LayoutEntity>
    {

        /// <summary>
        /// Walks depth-first, adding each component before the components nested in its panel's
        /// inner layout.
        /// </summary>
        private void ReadLayout(Layout layout)
        {
            foreach (Component uiComp in layout.Components)
            {
                AddExistingEntity(new UIComponentEntity(this, uiComp));
                if (uiComp is PanelComponent pComp)
                {
                    ReadLayout(pComp.InternLayout);
                }
            }
        }

        public LayoutEditor(LayoutEntity entity) : base(entity)
        {
            var layout = entity.GetComponent<CXmlTag>().GetTag<Layout>();
            ReadLayout(layout);

            Tools = new[] {
                new IDEToolInfo("Component", null, CreateComponent, CreateComponentProperties, DestroyComponent, false, false)
            };
        }

        private bool DestroyComponent(IDEEntity entity)
        {
            UIComponentEntity comp = (UIComponentEntity)entity;
            comp.GetParentOfType<LayoutEntity>().LayoutModifier.RemoveComp(comp.Tag);
            comp.Tag.RemoveFromDataModel();
            return true;
        }

        private IDEProperties CreateComponentProperties()
        {
            return UIComponentEntity.CreateProperties(this, Entities.Select(e => e.GetComponent<CXmlTag>().GetTag<Component>()));
        }

        private UIComponentEntity CreateComponent(IDEProperties properties)
        {
            Component comp;

            var type = properties.GetValue<string>("Type");

            // Only the exact type string "Panel" produces a PanelComponent. Any other value gives
            // a plain Component.
            if (type == "Panel")
            {
                comp = TagsInfos.CreateTagOfType<PanelComponent>();
            }
            else
            {
                comp = TagsInfos.CreateTagOfType<Component>();
            }

            var panelName = properties.GetValue<string>("Panel");
            var panel = SourceEntity.GetParentOfType<LayoutEntity>().LayoutModifier.GetPanel(panelName);
            // If GetPanel returns null, for example for an unknown panel name, the component goes
            // into the editor's top layout.
            var parent = panel == null ? SourceEntity.Tag : panel.InternLayout;

            parent.AddChild(comp);

            var panelComp = comp as PanelComponent;
            if (panelComp != null)
            {
                // The new panel gets its own empty Layout child to hold the components later
                // placed inside it.
                panelComp.AddChild(TagsInfos.CreateTagOfType<Layout>());
            }

            return new UIComponentEntity(this, comp, properties);
        }
    }
}
