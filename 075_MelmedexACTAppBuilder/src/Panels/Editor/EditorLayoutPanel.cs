/*
 * Shows a read-only preview of a layout entity in which every leaf component is replaced by a
 * labeled HTML box. The preview is built from a copy of the source layout: SimplifyLayout turns
 * every non-panel component into an "htmlComponent" recursively, and InitializePanel fills each
 * box with its name and wires a right-click context menu. SetEditor, each add outside initial
 * loading, each removal and each modification rebuild the whole preview. ClearEntities swaps in an
 * empty layout.
 */
using System;
using System.Linq;

using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [UIComponent]
    internal class EditorLayoutPanel : EditorPanel
    {
        public static string ClassName = "IDELayoutEditorPanel";

        private PanelComponentRenderer _entities;

        public EditorLayoutPanel(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout(new EditorLayoutLayout());
        }

        public override void Initialize()
        {
            base.Initialize();

            AddClassName(ClassName);

            _entities = ((EditorLayoutLayout)LayoutObject).Entities;
            // Registers the preview panel as the base panel's entity container.
            EntitiesComponent = _entities;
        }

        public override void SetEditor(IIDEEditor editor)
        {
            base.SetEditor(editor);
            UpdateEntitiesLayout();
        }

        /// <summary>
        /// Returns null because entities are shown inside the rebuilt layout, not as separate
        /// components. With init true nothing is rebuilt here; SetEditor rebuilds once after
        /// base.SetEditor.
        /// </summary>
        protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
        {
            if (!init)
            {
                UpdateEntitiesLayout();
            }
            return null;
        }

        /// <summary>
        /// Works on the object returned by Copy, never assigning into the passed layout. Panels
        /// keep their type and only their inner layout is simplified recursively, while every other
        /// component becomes an HTML box. For example, a panel holding a button and a text field
        /// turns into a panel holding two HTML boxes.
        /// </summary>
        private Layout SimplifyLayout(Layout layout)
        {
            Layout newLayout = layout.Copy<Layout>();
            foreach (Component c in newLayout.Components)
            {
                PanelComponent panelComponent = c as PanelComponent;
                if (panelComponent != null)
                {
                    if (panelComponent.InternLayout != null)
                    {
                        panelComponent.InternLayout = SimplifyLayout(panelComponent.InternLayout);
                    }
                }
                else
                {
                    c.ComponentType = "htmlComponent";
                }
            }
            return newLayout;
        }

        /// <summary>
        /// Walks the rendered preview. After SimplifyLayout, anything that is not an HTML box is a
        /// panel, which is why the else branch casts and recurses.
        /// </summary>
        private void InitializePanel(PanelComponentRenderer panel)
        {
            foreach (var componentKVP in panel.GetComponents())
            {
                string name = componentKVP.Key;
                ComponentRenderer comp = componentKVP.Value;

                if (comp is HtmlComponentRenderer)
                {
                    ((HtmlComponentRenderer)comp).Content = "<div>" + name + "</div>";
                    comp.AddClassName("UIComponentEntity");
                }
                else
                {
                    comp.AddClassName("UIPanelComponentEntity");
                    InitializePanel((PanelComponentRenderer)comp);
                }

                // Enables the right-click callback before subscribing, then refreshes the
                // component so the setting takes effect.
                comp.ComponentWebObject.RightClickHaveACallback = true;
                comp.RightClicked += delegate(object s, EventArgs a)
                {
                    // Finds the entity by matching its name to the component's name.
                    // FirstOrDefault gives null when no entity has that name.
                    IDEEntity entity = IDEEditor.Entities.FirstOrDefault(e => e.Name == comp.Name);
                    OpenIDEContextMenu(entity, _container.LastMouseX, _container.LastMouseY);
                };
                comp.RefreshBaseComponent();
            }
            // The panel is refreshed once after all of its children are set up.
            panel.Refresh();
        }

        private void UpdateEntitiesLayout()
        {
            LayoutEditor editor = (LayoutEditor)IDEEditor;
            var originalLayout = editor.SourceEntity.Tag;
            var layout = SimplifyLayout(originalLayout);

            // Extension is null because the simplified layout is passed directly rather than
            // named.
            _entities.SetLayout(new LayoutDefinition() { Layout = layout, Extension = null});
            InitializePanel(_entities);
        }

        protected override void RemoveEntityComponent(IDEEntity entity)
        {
            UpdateEntitiesLayout();
        }

        protected override void ClearEntities()
        {
            _entities.SetLayout("EmptyLayout");
        }

        protected override void OnEntityModified(object sender, EntityEventArgs e)
        {
            base.OnEntityModified(sender, e);
            UpdateEntitiesLayout();
        }
    }
}
