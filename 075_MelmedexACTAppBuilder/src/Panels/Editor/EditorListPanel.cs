/*
 * Shows an editor's entities as tiles in a searchable, sortable component list, with a search bar
 * and sort control that the layout may omit. Each entity gets a tile whose name is made unique,
 * because entities can share a name. A dictionary maps each entity to its tile name so it can be
 * removed later. SetEditor adds a large create button when exactly one tool is visible. It also
 * sets the title and rebuilds the sort options from the editor's sort methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [UIComponent]
    internal class EditorListPanel : EditorPanel
    {
        private ComponentListComponentRenderer _entities;

        /// <summary>
        /// Holds one entry per added entity; it is emptied together with the list in ClearEntities.
        /// </summary>
        private readonly Dictionary<IDEEntity, string> _ideEntitiesToButtonName = new Dictionary<IDEEntity, string>();

        // unique name is used for the name of the button in the entity list, because the names are label of the buttons
        // and there could be two buttons with the same name

        public EditorListPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout(new EditorListLayout());
        }

        public override void Initialize()
        {
            // The layout reference is read before base.Initialize and used after it.
            IEditorListLayout layout = (IEditorListLayout)LayoutObject;

            base.Initialize();

            _entities = layout.Entities;
            _entities.AddClassName("entities");
            // The tile list is also registered as the base panel's entity container at the end of
            // Initialize.
            _entities.SetOffset(25, 30);
            _entities.Alignment = Melmedex.ACT.Interfaces.UserInterface.Components.ComponentListAlignment.Center;

            SearchBarBarComponentRenderer search = layout.Search;
            if (search != null)
            {
                search.SetTargetListComponentName("entities", "keywords");
                search.WidthPC = 100;
                search.HintText = "Search";
            }

            SortComponentRenderer sort = layout.Sort;
            if (sort != null)
            {
                sort.SetTargetList(_entities);
            }

            HelpButton = layout.Help;

            EntitiesComponent = _entities;
        }

        /// <summary>
        /// Appends a counter to the entity name until it is unused. For example, with "Step" and
        /// "Step0" taken, "Step" gives "Step0" and then "Step1". Adding the same entity twice makes
        /// Dictionary.Add throw.
        /// </summary>
        protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
        {
            int i = 0;
            List<string> existingNames = _entities.GetComponents().Select(c => c.Name).ToList();
            string internalButtonName = entity.Name;

            while (existingNames.Contains(internalButtonName))
            {
                internalButtonName = entity.Name + (i++);
            }

            _ideEntitiesToButtonName.Add(entity, internalButtonName);

            EntityTileComponent comp = _entities.AddComponent<EntityTileComponent>(internalButtonName);
            comp.SetEntity(IDEEditor, entity);

            return comp;
        }

        /// <summary>
        /// An entity missing from the map makes the indexer throw KeyNotFoundException. The tile is
        /// removed by the name recorded when it was added, not by the entity's current name.
        /// </summary>
        protected override void RemoveEntityComponent(IDEEntity entity)
        {
            string name = _ideEntitiesToButtonName[entity];
            _entities.RemoveComponentByName(name);
            _ideEntitiesToButtonName.Remove(entity);
        }

        protected override void ClearEntities()
        {
            _entities.ClearComponents(true);
            _ideEntitiesToButtonName.Clear();
        }

        public override void SetEditor(IIDEEditor editor)
        {
            base.SetEditor(editor);

            IEditorListLayout layout = (IEditorListLayout)LayoutObject;

            // With exactly one visible tool, that tool gets a 150x150 create button at the top of
            // the list, and the separate tools component is hidden.
            if (editor.Tools.Count(ti => !ti.Hide) == 1)
            {
                IDEToolInfo toolInfo = editor.Tools.First(ti => !ti.Hide);
                ButtonComponentRenderer button = _entities.AddComponent<ButtonComponentRenderer>("install_tool", 0);
                button.Caption = toolInfo.Name;
                button.Image = "images/ide/addEntity.png";
                button.BackgroundColor = "#FFFFFF";
                button.UsedBackgroundColor = "#FFFFFF";
                button.ButtonClicked += (obj, args) => StartCreateEntity(toolInfo);
                // The ignore class keeps the create button out of search filtering.
                button.AddClassName(SearchBarBarComponentRenderer.IgnoreClass);
                button.SetSize(150, 150);
                button.SetImageSize(48, 48);
                ToolsComponent.Hide();
            }

            HtmlComponentRenderer title = layout.Title;
            if (title != null)
            {
                title.Content = "<div class='actTitle'>" + editor.EditorInfo.Name + "</div>";
                title.Refresh();
            }

            SortComponentRenderer sort = layout.Sort;
            if (sort != null)
            {
                // Old sort types are cleared first, so calling SetEditor again does not accumulate
                // them.
                sort.Clear();

                if (editor.SortMethods.Any())
                {
                    sort.Show();
                    sort.SetTargetList(_entities);

                    foreach (KeyValuePair<string, Comparison<IDEEntity>> sortingMethod in editor.SortMethods)
                    {
                        string sortName = sortingMethod.Key;
                        Comparison<IDEEntity> comparer = sortingMethod.Value;
                        // Counts list items without a Tag, which are not entity tiles. If the
                        // create button is the only one, defaultIndex is 1.
                        int defaultIndex = _entities.GetComponents().Count(comp => comp.Tag == null);
                        // The comparison reads each item's Tag as an IDEEntity and passes the pair
                        // to the editor's comparison.
                        sort.AddSortType(sortName, (a, b) => comparer.Invoke((IDEEntity)a.Tag, (IDEEntity)b.Tag), defaultIndex);
                    }
                }
                else
                {
                    sort.Hide();
                }
            }


            SearchBarBarComponentRenderer search = layout.Search;
            // As in Initialize, the layout may have no search bar.
            if (search != null)
            {
                search.HintText = "Search " + editor.EditorInfo.Name;
            }
        }

    }
}
