/*
 * Builds and drives the main toolbar: New, Open and Save buttons plus a drop-down listing history
 * results. Initialize creates the buttons, and InitializeHistoryList creates the drop-down and
 * fills it from the history manager; each control is created only once, so calling them again adds
 * no duplicates. New and Open go through ApplicationController's unsaved-changes handling, while
 * Save saves directly. Picking a drop-down item loads the matching history entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.DesignXplorer.RomViewer.History;

namespace Melmedex.DesignXplorer.RomViewer.UI
{
    public class MainToolbarController : ComponentController<IToolbarComponent>
    {
        private IToolButton _newProjectButton;
        private IToolButton _openButton;
        private IToolButton _saveButton;
        private IToolList _historyList;

        public MainToolbarController(ICustomAppExtAPI api, IToolbarComponent controlledObj) : base(api, controlledObj)
        {
        }

        internal void Initialize()
        {
            // The as cast gives null for a toolbar that is not a ComponentRenderer, and the next
            // line would then throw NullReferenceException.
            var ctrlObj = ControlledObject as ComponentRenderer;
            ctrlObj.AddClassName("main-toolbar");

            // Each button is created only while its field is null, so repeated Initialize calls
            // reuse the existing buttons.
            if (_newProjectButton == null)
                _newProjectButton = CreateNewProjectButton();

            if (_openButton == null)
                _openButton = CreateOpenButton();

            if (_saveButton == null)
                _saveButton = CreateSaveButton();
        }

        internal void InitializeHistoryList()
        {
            if (_historyList == null)
                _historyList = CreateHistoryList();

            // With no data model the list is still created but left unfilled.
            if (ApplicationController.DataModelController == null)
                return;

            if (ApplicationController.DataModelController.HistoryManager != null)
            {
                // Items follow the order of Entries, so drop-down position i stands for
                // Entries[i], which HistoryList_OnSelect depends on. The selected index is the
                // selected entry's position in Entries, for example 2 when it is the third entry.
                _historyList.Items =
                    ApplicationController.DataModelController.HistoryManager.Entries.Select(
                        entry => entry.Caption).ToList();
                _historyList.SelectedIndex =
                    ApplicationController.DataModelController.HistoryManager.Entries.IndexOf(
                        ApplicationController.DataModelController.HistoryManager.SelectedEntry);
            }
        }

        /// <summary>
        /// Icon paths are built from ApplicationController.ImagesDirectory, so the image files must
        /// sit directly in that directory.
        /// </summary>
        private IToolButton CreateNewProjectButton()
        {
            var newProjectButton = Component.AddButton("NewButton");
            newProjectButton.Icon = ApplicationController.ImagesDirectory + "/new.png";
            newProjectButton.ToolTip = "New Project";
            newProjectButton.AddSeparator = true;
            newProjectButton.OnClick += NewProjectButton_OnClicked;
            return newProjectButton;
        }

        private IToolButton CreateOpenButton()
        {
            var openButton = Component.AddButton("OpenButton");
            openButton.Icon = ApplicationController.ImagesDirectory + "/open.png";
            openButton.ToolTip = "Open Project";
            openButton.AddSeparator = true;
            openButton.OnClick += OpenButton_OnClicked;
            return openButton;
        }

        private IToolButton CreateSaveButton()
        {
            var saveButton = Component.AddButton("SaveButton");
            saveButton.Icon = ApplicationController.ImagesDirectory + "/save.png";
            saveButton.ToolTip = "Save Project";
            saveButton.AddSeparator = true;
            saveButton.OnClick += SaveButton_OnClicked;
            return saveButton;
        }

        private IToolList CreateHistoryList()
        {
            // The list starts empty; InitializeHistoryList fills it afterwards.
            var resultList = Component.AddDropDownList(new List<string>());
            resultList.AddSeparator = true;
            resultList.PlaceHolder = "Please choose a result:";
            resultList.Width = 230;
            resultList.OnSelect += HistoryList_OnSelect;
            return resultList;
        }

        /// <summary>
        /// The action is passed to ManageUnsavedModificationsBeforeCall instead of being run
        /// directly, so unsaved changes can be dealt with first.
        /// </summary>
        private void NewProjectButton_OnClicked(object sender, EventArgs args)
        {
            ApplicationController.ManageUnsavedModificationsBeforeCall(ApplicationController.StarNewProject);
        }

        private void OpenButton_OnClicked(object sender, EventArgs args)
        {
            ApplicationController.ManageUnsavedModificationsBeforeCall(ApplicationController.OpenProject);
        }

        /// <summary>
        /// Saving involves no prompt and calls SaveProject directly.
        /// </summary>
        private void SaveButton_OnClicked(object sender, EventArgs args)
        {
            ApplicationController.SaveProject();
        }

        /// <summary>
        /// An index at or past the number of entries throws IndexOutOfRangeException before
        /// anything loads. A valid index loads the entry at the same position in Entries.
        /// </summary>
        private void HistoryList_OnSelect(object sender, ListItemSelectedEventArgs e)
        {
            var index = e.Index;
            if (index >= ApplicationController.DataModelController.HistoryManager.Entries.Count)
                throw new IndexOutOfRangeException();
            ApplicationController.DataModelController.LoadHistoryEntry(ApplicationController.DataModelController.HistoryManager.Entries[index]);
        }

        public IToolList HistoryList { get { return _historyList; } }
    }
}
