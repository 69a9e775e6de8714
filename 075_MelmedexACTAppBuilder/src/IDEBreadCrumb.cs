using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;


namespace Melmedex.ACT.AppBuilder
{
    [UIComponent(null, false, Name = "IDEBreadCrumb")]
    // Internal class so no need to add the class in UI guide
    internal class IDEBreadCrumb : PanelComponentRenderer
    {
        private ComponentListComponentRenderer _pathButtons; // List of entity using buttons
        /// <summary>
        /// Index 0 is always the root entity and the last entry is the current one; button and
        /// arrow names follow these indices.
        /// </summary>
        private readonly List<IDEEntity> _pathEntities; // Path

        //-------------------------------------------------------------------
        // Event
        // Will be call each time you click on a level on the path
        public event EventHandler<PathButtonClickingEventArgs> PathButtonClicking;
        // Will be call each time we switch on another level
        public event EventHandler CurrentEntityChanged;

        #region Life Time

        public IDEBreadCrumb(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            Core.XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // The constructor only sets the layout; _pathButtons stays null until Initialize runs,
            // so AddEntity and GoToIndex need Initialize first.
            SetLayout("OnlyListLayout");
            _pathEntities = new List<IDEEntity>();
        }

        public override void Initialize()
        {
            base.Initialize();
            _pathButtons = GetFirstComponentOfType<ComponentListComponentRenderer>();
            _pathButtons.Alignment = Interfaces.UserInterface.Components.ComponentListAlignment.CenterLeft;
            _pathButtons.SetOffset(0, 0);
        }

        private string GetEntityPathButtonName(int index)
        {
            // The index is appended so two levels with the same entity name still get distinct
            // component names, e.g. "Part" at 2 gives "Part2button".
            return _pathEntities[index].Name + index + "button";
        }

        private string GetEntityPathArrowName(int index)
        {
            return _pathEntities[index].Name + index + "arrow";
        }


        /// <summary>
        /// Root Entity
        /// </summary>
        /// <param name="rootEntity"></param>
        public void SetRootEntity(IDERootEntity rootEntity)
        {
            // Both the components and _pathEntities are cleared here, so the new root starts a
            // fresh path.
            _pathButtons.ClearComponents();
            _pathEntities.Clear();
            AddEntity(rootEntity);
        }

        /// <summary>
        /// Get Entity for a given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IDEEntity GetEntity(int index)
        {
            // Only the upper bound is checked; a negative index still throws.
            if (index >= _pathEntities.Count)
                return null;
            return _pathEntities[index];
        }

        /// <summary>
        /// Get return the root entity
        /// </summary>
        public IDERootEntity RootEntity { get { return (IDERootEntity)_pathEntities.First(); } }

        /// <summary>
        /// Get the current entity
        /// </summary>
        public IDEEntity CurrentEntity { get { return _pathEntities.Last(); } }

        //-------------------------------------------------------------------
        /// <summary>
        /// Add an entity at the end of the path
        /// </summary>
        /// <param name="entity"></param>
        public void AddEntity(IDEEntity entity)
        {
            // Dont show the new event
            using (new ComponentRefreshLocker(this))
            {
                // Is -1 on an empty path, so the first entity has no previous button to unselect.
                int lastIndex = _pathEntities.Count - 1;

                // remove select mode on the last button
                if (lastIndex >= 0)
                {
                    var lastButtonName = GetEntityPathButtonName(lastIndex);
                    var lastButton = (ButtonComponentRenderer)_pathButtons.GetComponent(lastButtonName);
                    lastButton.RemoveClassName("currentPathButton");
                }


                // Save Index
                var buttonIndex = _pathEntities.Count;
                // Must be added before the names are built below, since the name helpers read the
                // entity at the new index.
                _pathEntities.Add(entity);

                // Add arrow for all but the first
                if (buttonIndex > 0)
                {
                    // The arrow at index i sits before button i, which is why the root at index 0
                    // has none.
                    ImageComponentRenderer pathArrowImage = _pathButtons.QKAddComponent<ImageComponentRenderer>(GetEntityPathArrowName(buttonIndex));
                    pathArrowImage.Source = "images/ide/pathArrow.png";
                    pathArrowImage.WidthType = Interfaces.UserInterface.ComponentLengthType.Fixed;
                    pathArrowImage.Width = 22;
                    pathArrowImage.HeightType = Interfaces.UserInterface.ComponentLengthType.Fixed;
                    pathArrowImage.Height = 22;
                    pathArrowImage.SetSize(22, 22);
                    pathArrowImage.AddCSSProperty("overflow", "hidden");
                }

                // add a new button
                ButtonComponentRenderer button = _pathButtons.QKAddComponent<ButtonComponentRenderer>(GetEntityPathButtonName(buttonIndex));
                button.Caption = entity.Name;
                button.AllowTextBreak = false;
                button.FitWidthToText = true;
                // OnPathButtonClick and GoToIndex rely on this tag being the entity index.
                button.Tag = buttonIndex;
                button.ButtonClicked += OnPathButtonClick;
                button.Used = false;
                button.TextColor = "#444";
                button.SetCaptionFontSize(16);
                button.SetSize(-1, 20);

                button.AddClassName("currentPathButton");
                button.AddClassName("buttonBorderHover");
                // Notify
                if (CurrentEntityChanged != null)
                    CurrentEntityChanged(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Send event when a button of the path is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPathButtonClick(object sender, EventArgs args)
        {
            // Get index stored in the button tag
            var renderer = (ButtonComponentRenderer)sender;
            var buttonIndex = (int)renderer.Tag;
            // if it was the curent button we just dont do anything
            var entityIndex = buttonIndex + 1;
            // Clicking the current level does nothing and raises no PathButtonClicking.
            if (entityIndex == _pathEntities.Count)
                return;

            // send event
            var eventArgs = new PathButtonClickingEventArgs(buttonIndex, GetEntity(buttonIndex));
            if (PathButtonClicking != null)
                PathButtonClicking(this, eventArgs);

            // The path is only cut back when no handler set Cancel.
            if (!eventArgs.Cancel)
                GoToIndex(buttonIndex);
        }

        /// <summary>
        /// Goto a given index and remove all button
        /// </summary>
        /// <param name="entityIndex"></param>
        public void GoToIndex(int entityIndex)
        {
            // dont want to see the intermediate levels
            using (new ComponentRefreshLocker(this))
            {
                // Everything after entityIndex is removed; asking for the current level returns
                // without raising CurrentEntityChanged.
                var deleteIndex = entityIndex + 1;
                if (deleteIndex == _pathEntities.Count)
                    return;


                // remove all button and arrow
                for (int i = _pathEntities.Count - 1; i >= deleteIndex; i--)
                {
                    // Remove Button
                    var name = GetEntityPathButtonName(i);
                    var button = (ButtonComponentRenderer)_pathButtons.GetComponent(name);
                    _pathButtons.QKPopComponent(button);

                    // Remove arrow
                    var arrowName = GetEntityPathArrowName(i);
                    var arrowRenderer = (ImageComponentRenderer)_pathButtons.GetComponent(arrowName);
                    _pathButtons.QKPopComponent(arrowRenderer);
                }

                // Remove the levels from the path
                _pathEntities.RemoveRange(deleteIndex, _pathEntities.Count - deleteIndex);

                // update buttons
                // It's the last button now
                var endButtonName = GetEntityPathButtonName(entityIndex);
                var endButton = (ButtonComponentRenderer)_pathButtons.GetComponent(endButtonName);
                // The surviving last button gets the current marker back, as AddEntity gave it
                // when it was last.
                endButton.AddClassName("currentPathButton");
                // Notify
                if (CurrentEntityChanged != null)
                    CurrentEntityChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region StyleSheet

        public static new Filter Filter = new Filter("IDEBreadCrumb", Filter.Prefix.Class, Filter.Hierarchy.Same);
        #endregion


    }
}
