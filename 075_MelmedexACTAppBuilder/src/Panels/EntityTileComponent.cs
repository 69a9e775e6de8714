/*
 * Shows one IDE entity as a tile: a 150x150 image button, a title below it, and a small more
 * button that appears on hover. SetEntity binds the tile to an entity and its editor and moves the
 * name and image change handlers over from any previous entity. The hover and click handlers read
 * _entity and _editor, so SetEntity must run before the user interacts. A left click sends the
 * enclosing IDEPanel to the entity. A right click or the more button opens the enclosing
 * EditorListPanel's context menu, and a right click does so only when the entity is editable or
 * destroyable.
 */
using System;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.AppBuilder.Panels
{
    [UIComponent]
    internal class EntityTileComponent : PanelComponentRenderer
    {
        public static string ClassName = "entityTileComponent";
        public static IFilter FiltersAll = new Filter(ClassName);

        private ButtonComponentRenderer _mainButton;
        private ButtonComponentRenderer _moreButton;
        private HtmlComponentRenderer _title;
        private IIDEEditor _editor;
        private IDEEntity _entity;

        public EntityTileComponent(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Initialize casts LayoutObject to EntityTileLayout, so the layout is set first.
            SetLayout(new EntityTileLayout());
        }

        public override void Initialize()
        {
            base.Initialize();

            // CSS Class
            AddClassName(ClassName);

            var layout = (EntityTileLayout)LayoutObject;
            // SavedComponents
            _mainButton = layout.MainButton;
            _mainButton.SetSize(150, 150);
            _mainButton.SetImageSize(96, 96);
            _mainButton.ButtonClicked += OnMainClick;
            _mainButton.ButtonRightClicked += OnRightClick;
            _mainButton.HoverStateChanged += OnHoverStateChange;

            _moreButton = layout.MoreButton;

            _moreButton.Image = "images/ide/moreButton.png";
            _moreButton.SetImageSize(24, 24);
            _moreButton.SetSize(26, 26);
            // With offsets 121 and 61, the 26 px more button ends at x 147, just inside the 150 px
            // main button.
            _moreButton.LeftOffset = 121;
            _moreButton.TopOffset = 61;
            _moreButton.ButtonClicked += OnMoreClicked;

            _title = layout.Title;
            _title.Width = 150;

            _moreButton.GetData<ButtonComponentWebObject>().Clicked.AutoUnlock = false;
            _moreButton.GetData<ButtonComponentWebObject>().Clicked.LockOnCall = false;
            // The more button starts hidden. Only OnHoverStateChange toggles it.
            _moreButton.AddCSSProperty("display", "none");
        }

        private bool ShouldOpenMoreMenu()
        {
            // Both the hover reveal and the right click check this, so entities that are neither
            // editable nor destroyable get no menu.
            return _entity.IsEditable() || _editor.CanDestroy(_entity);
        }

        /// <summary>
        /// When mouse is over component.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHoverStateChange(object sender, HoverStateChangedEventArgs e)
        {
            if (e.Hovered)
            {
                // Hover reveals the button only when the menu applies, but leaving always hides
                // it. RefreshBaseComponent applies the display change.
                if (ShouldOpenMoreMenu())
                {
                    _moreButton.AddCSSProperty("display", "block");
                    _moreButton.RefreshBaseComponent();
                }
            }
            else
            {
                _moreButton.AddCSSProperty("display", "none");
                _moreButton.RefreshBaseComponent();
            }
        }

        /// <summary>
        /// On entity name change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnEntityNameChange(object sender, EventArgs args)
        {
            UpdateName();
        }

        /// <summary>
        ///Update name
        /// </summary>
        private void UpdateName()
        {
            _title.SetHtmlContent("<center>" + _entity.Name + "</center>");
        }

        /// <summary>
        /// On image change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEntityImageChange(object sender, EntityEventArgs e)
        {
            _mainButton.Image = _entity.Image;
        }

        /// <summary>
        /// Set the component entity
        /// </summary>
        /// <param name="entity"></param>
        public void SetEntity(IIDEEditor editor, IDEEntity entity)
        {
            // Unbind events
            if (_entity != null)
            {
                // The handlers are the same method groups that were added, so removing them
                // detaches the old entity and its later changes stop reaching this tile.
                _entity.NameChanged -= OnEntityNameChange;
                _entity.ImageChanged -= OnEntityImageChange;
            }

            _editor = editor;
            _entity = entity;

            // Add events
            _entity.NameChanged += OnEntityNameChange;
            _entity.ImageChanged += OnEntityImageChange;

            // Only the image is set on the main button; the name shows in the title instead.
            _mainButton.SetBasicDatas(null, entity.Image, null);

            UpdateName();
        }

        /// <summary>
        /// When click is rserved to main button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMainClick(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            var panel = GetParentOfType<IDEPanel>();
            panel.GoToNewEntity(_entity);
        }

        /// <summary>
        /// One click right on main buton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRightClick(IComponentRenderer sender, PositionDimensionButtonClickedEventArgs e)
        {
            if (ShouldOpenMoreMenu())
            {
                var editor = GetParentOfType<EditorListPanel>();
                // The menu opens at the last mouse position of the container.
                editor.OpenIDEContextMenu(_entity, Container.LastMouseX, Container.LastMouseY);
            }
        }

        /// <summary>
        /// When more button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMoreClicked(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            var editor = GetParentOfType<EditorListPanel>();
            // The menu opens at the clicked button's right edge and top, using e.X plus e.Width
            // and e.Y.
            editor.OpenIDEContextMenu(_entity, e.X + e.Width, e.Y);
        }
    }
}
