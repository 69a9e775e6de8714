/*
 * Builds the App Builder toolbar and sends each click to the IDE panel, its current editor, the
 * app's connections or the extension manager. The toolbar has a left and a right button list and
 * three dialogs: binary build, log and preferences. OnSelectingEntity keeps track of the extension
 * that encloses the selected entity and of the nearest entity that has an XML tag, and it enables
 * or disables buttons from these. OnModifyEntity turns Save back on. Reload, Build and Export work
 * on the tracked extension. Reload and Build first export the project into a temporary folder that
 * is recreated on each call. The three view buttons swap so that the button for the view just
 * opened is hidden.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.ACT.AppBuilder.Components;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels;
using Melmedex.ACT.AppBuilder.Utils;
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Melmedex.ACT.AppBuilder
{
    internal class IDEToolbar
    {
        #region objects

        /// <summary>
        /// The extension that encloses the last selected entity, or null. Reload, Build and Export
        /// use it without a null check. Their buttons are enabled only on the OnSelectingEntity
        /// path that sets this field to a non-null value.
        /// </summary>
        private ExtensionEntity _extensionEntity;
        /// <summary>
        /// The selected entity or its nearest tagged parent. The XML editor opens on it, and when
        /// it is null the XML button is disabled.
        /// </summary>
        private IDEEntity _currentEntityWithTag;
        /// <summary>
        /// Build uses it to look up, add, load or reload extension definitions by name.
        /// </summary>
        private readonly Manager _manager;

        #endregion

        #region components

        private readonly IDEPanel _idePanel;
        /// <summary>
        /// CreateButton places each button in one of these two lists, depending on its left
        /// argument.
        /// </summary>
        private readonly ComponentListComponentRenderer _leftButtons;
        private readonly ComponentListComponentRenderer _rightButtons;

        private readonly ButtonComponentRenderer _newButton;
        private readonly ButtonComponentRenderer _openButton;
        private readonly ButtonComponentRenderer _importButton;
        private readonly ButtonComponentRenderer _reloadButton;
        private readonly ButtonComponentRenderer _saveButton;
        private readonly ButtonComponentRenderer _exportButton;
        private readonly ButtonComponentRenderer _buildButton;
        private readonly ButtonComponentRenderer _clientConsoleButton;
        private readonly ButtonComponentRenderer _clientLogButton;
        private readonly ButtonComponentRenderer _xmlBuilderButton;
        private readonly ButtonComponentRenderer _resourceManagerButton;
        private readonly ButtonComponentRenderer _appBuilderButton;
        private readonly ButtonComponentRenderer _ideLogButton;
        /// <summary>
        /// The click handler that refers to this dialog is attached before the dialog is assigned
        /// further down. This works because the handler only runs on a later click.
        /// </summary>
        private readonly DialogComponentRenderer _logWindow;
        private readonly ButtonComponentRenderer _idePreferencesButton;
        private readonly DialogComponentRenderer _preferenceWindow;
        private readonly DialogComponentRenderer _buildDialog;
        private readonly BuildBinaryExtensionComponentRenderer _buildComponent;

        #endregion

        #region constructors

        public IDEToolbar(IDEPanel parent, Manager manager, ComponentListComponentRenderer leftButtons, ComponentListComponentRenderer rightButtons)
        {
            _manager = manager;

            _leftButtons = leftButtons;
            _rightButtons = rightButtons;
            _idePanel = parent;

            _leftButtons.SetOffset(10,10);
            _rightButtons.SetOffset(10,10);

            // The boolean chooses the left or right list and the number sets the square icon size
            // in pixels. Only the preferences and log buttons go in the right list.
            _newButton = CreateButton("New", "new.png", "New project", true, 24);
            _openButton = CreateButton("Open", "open.png", "Open project");
            _importButton = CreateButton("Import", "import.png", "Import extension");
            _reloadButton = CreateButton("Reload", "reload.png", "Upload to the main application");
            _saveButton = CreateButton("Save", "save.png", "Save project");
            _exportButton = CreateButton("Export", "export.png", "Export scripted extension");
            _buildButton = CreateButton("Build", "binary.png", "Export binary extension", true, 25);
            _clientConsoleButton = CreateButton("Console", "console.png", "Open ACT Console", true, 24);
            _clientLogButton = CreateButton("Logs", "log.png", "Extensions Log File", true, 25);
            _xmlBuilderButton = CreateButton("xmlView", "xmlbuilder.png", "Show XML Editor in current window", true, 25);
            _appBuilderButton = CreateButton("AppBuilderView", "defaultview.png", "Show App Builder in current window", true, 25);
            _resourceManagerButton = CreateButton("Resssource Manager", "resource.png", "Open resource manager", true, 25);
            // Starts hidden. The XML, resource manager and App Builder buttons swap so that the
            // button for the current view is hidden and the other two are shown.
            _appBuilderButton.Hide();

            // The path already starts with "images", so CreateButton keeps it as is and adds no
            // toolbar folder prefix.
            _idePreferencesButton = CreateButton("AppbuilderPrefs", "images/extensionSettings.png", "Settings", false, 25);
            // No image is set here because UpdateLogStatus picks the icon from the log status.
            _ideLogButton = CreateButton("AppbuilderLogs", null, "Show App Builder logs", false, 20);

            _ideLogButton.IsDropDown = _idePreferencesButton.IsDropDown = true;

            //--------

            _newButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnNewClicked(); };
            _openButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnOpenClicked(); };
            _importButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnImportClicked(); };
            _reloadButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnReloadClicked(); };
            _saveButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnSaveClicked(); };
            _buildButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnBuildClicked(); };
            _exportButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnExportClicked(); };
            _clientConsoleButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnConsoleClicked(); };
            _clientLogButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnLogClicked(); };
            _xmlBuilderButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnXmlBuilderClicked(); };
            _resourceManagerButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnResourceManagerClicked(); };
            _appBuilderButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) => { OnAppBuilderClicked(); };
            _ideLogButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) =>
            {
                // Used blocks a second open while the dialog is visible, and the dialog's OnHide
                // handler clears it. The dialog is anchored at the button's bottom-right corner.
                // For example, a 28x28 button at (900,10) gives the point (928,38), and the
                // dialog's top-right corner is placed there.
                if (_ideLogButton.Used) { return; }
                _logWindow.SetPosition(e.X + e.Width, e.Y + e.Height, DialogAlignement.TopRight);
                _logWindow.Show();
                _ideLogButton.Used = true;
            };

            // The handler keeps the icon in step with later log status changes, and the direct
            // call sets the first icon.
            Log.LogStateChanged += (object sender, EventArgs args) => { UpdateLogStatus(); };
            UpdateLogStatus();

            _idePreferencesButton.ButtonClicked += (IComponentRenderer s, PositionDimensionButtonClickedEventArgs e) =>
            {
                if (_idePreferencesButton.Used) { return; }
                _preferenceWindow.SetPosition(e.X + e.Width, e.Y + e.Height, DialogAlignement.TopRight);
                _preferenceWindow.Show();
                _idePreferencesButton.Used = true;
            };

            //-------- buttons initial state

            _saveButton.Disabled = true;
            // No extension is selected yet, so the actions that need _extensionEntity start
            // disabled. Save stays disabled until OnModifyEntity reports a change.
            _reloadButton.Disabled = true;
            _buildButton.Disabled = true;
            _exportButton.Disabled = true;
            _resourceManagerButton.Disabled = true;

            //-------- build dialog
            _buildDialog = parent.CreateDialog<BuildBinaryExtensionComponentRenderer>("buildBinaryExtension", "Build binary Extension", 700, 400, out _buildComponent, 10, null);
            _buildDialog.Icon = "images/buildbinaryextension.png";
            _buildDialog.ShowHeader = false;
            _buildDialog.Resizable = false;
            _buildComponent.CloseClicked += (IComponentRenderer sender, ButtonClickedEventArgs args) => { _buildDialog.Hide(); };

            //-------- log dialog
            _logWindow = parent.CreateDialog<LogComponentRenderer>("logWindow", "log", 500, 600);
            _logWindow.ShowHeader = false;
            _logWindow.Modal = false;
            // Not modal and closes on an outside click. The OnHide handler below resets the
            // button's Used flag so the next click opens the dialog again.
            _logWindow.CloseWhenClickOutside = true;
            _logWindow.OnHide += (object sender, EventArgs args) => { _ideLogButton.Used = false; };
            _logWindow.AddCSSProperty("background-color", "transparent");
            _logWindow.Resizable = false;

            //-------- preference dialog
            PropertiesComponentRenderer content;
            // Width 200 with height 0. Both the dialog and its content are then switched to fit
            // their content, so the height follows the property rows.
            _preferenceWindow = parent.CreateDialog<PropertiesComponentRenderer>("preferenceWindow", "preferences", 200, 0, out content);
            _preferenceWindow.HeightType = ComponentLengthType.FitToContent;
            _preferenceWindow.ShowHeader = false;
            _preferenceWindow.Modal = false;
            _preferenceWindow.CloseWhenClickOutside = true;
            _preferenceWindow.Resizable = false;
            _preferenceWindow.OnHide += (object sender, EventArgs args) => { _idePreferencesButton.Used = false; };
            content.HeightType = ComponentLengthType.FitToContent;
            content.RefreshBaseComponent();

            // Must run after _preferenceWindow is assigned, because it looks up the properties
            // renderer inside that dialog.
            UpdatePreferencesProperties();

            //--------
        }

        /// <summary>
        /// Maps the log status to an icon. A status other than these three leaves the previous
        /// image in place.
        /// </summary>
        private void UpdateLogStatus()
        {
            if (Log.Status == LogStatus.Ok)
            {
                _ideLogButton.Image = "images/up-to-date.png";
            }

            else if (Log.Status == LogStatus.Warning)
            {
                _ideLogButton.Image = "images/warning.png";

            }
            else if (Log.Status == LogStatus.Error)
            {
                _ideLogButton.Image = "images/error.png";
            }
        }

        private void UpdatePreferencesProperties()
        {
            // Each toggle starts from the stored preference and writes its new value back when it
            // changes.
            var betaFlag = new LightPropertyBool("Beta", _idePanel.IDEApp.Preferences.BetaFlag) { Caption = "Advanced Capabilities" };

            betaFlag.ValueChanged += (object sender, SimPropertyValueChangedEventArgs args) => 
            {
                _idePanel.IDEApp.Preferences.BetaFlag = (bool)args.NewValue;
                // Changing the beta flag always resets the editor.
                _idePanel.ResetEditor(); 
            };

            var xmlBuilderAdvanced = new LightPropertyBool("Show Unpublished", _idePanel.IDEApp.Preferences.AdvancedXmlBuilder) { Caption = "Advanced XML Editor" };
            // Changing the advanced XML editor setting resets the editor only when the developer
            // page is showing.
            xmlBuilderAdvanced.ValueChanged += (object sender, SimPropertyValueChangedEventArgs args) => { _idePanel.IDEApp.Preferences.AdvancedXmlBuilder = (bool)args.NewValue; if (_idePanel.DeveloperPageIsShown()) { _idePanel.ResetEditor(); } };

            // Gets the PropertiesComponentRenderer created in the constructor and replaces its
            // property list with the two toggles.
            var props = _preferenceWindow.GetFirstComponentOfType<PropertiesComponentRenderer>();
            props.SetProperties(new ISimProperty[] { betaFlag, xmlBuilderAdvanced });
            props.Refresh();
        }

        #endregion

        #region click events

        /// <summary>
        /// The log and console buttons only call the matching method on the app's connections.
        /// </summary>
        private void OnLogClicked()
        {
            _idePanel.IDEApp.Connections.OpenLog();
        }

        private void OnConsoleClicked()
        {
            _idePanel.IDEApp.Connections.OpenConsole();
        }

        private void OnNewClicked()
        {
            // New, Open and Import call the same StartCreateEntity and differ only in the name
            // they pass.
            _idePanel.CurrentEditor.StartCreateEntity("New Project");
        }

        private void OnOpenClicked()
        {
            _idePanel.CurrentEditor.StartCreateEntity("Open Project");
        }

        private void OnImportClicked()
        {
            _idePanel.CurrentEditor.StartCreateEntity("Import Extension");
        }

        /// <summary>
        /// Adds a 28x28 icon-only button to the chosen list and returns it for the caller to set up
        /// further.
        /// </summary>
        public ButtonComponentRenderer CreateButton(string caption, string image, string tooltip, bool left = true, int imageSize = 25)
        {
            // A bare file name gets the toolbar folder prefix, so "new.png" becomes
            // "images/ide/toolbar/new.png". Paths that start with "images" and null or empty
            // images are left unchanged.
            if (string.IsNullOrEmpty(image) == false && !image.StartsWith("images")) { image = "images/ide/toolbar/" + image; }

            ComponentListComponentRenderer renderer = left ? _leftButtons : _rightButtons;
            // The component key is the caption plus the final image path. With a null image the
            // key is just the caption, as for "AppbuilderLogs".
            var r = renderer.AddComponent<ButtonComponentRenderer>(caption + image);
            // Empty text leaves only the icon visible, and the tooltip carries the label.
            r.SetBasicDatas("", image, tooltip);
            r.TextColor = "rgb(255, 255, 255)";
            r.SetImageSize(imageSize, imageSize);
            // Every button is 28x28 whatever its icon size (20, 24 or 25), so the toolbar keeps a
            // uniform spacing.
            r.SetSize(28, 28);
            r.AddClassName("buttonBorderHover");
            return r;
        }

        /// <summary>
        /// Sets the button state for a new selection. Refresh is suspended so all changes render
        /// once, and it is resumed at the end.
        /// </summary>
        public void OnSelectingEntity(IDEEntity entity)
        {
            _idePanel.SuspendRefresh();

            var currentExtensionEntity = _extensionEntity;
            // A null entity, or one with no ExtensionEntity ancestor, counts as outside any
            // extension.
            var newEntityParentsWithExtensionEntity = entity == null ? null : entity.GetParentOfType<ExtensionEntity>();

            if (newEntityParentsWithExtensionEntity != null)
            {
                // Buttons change only when the selection moves into a different extension. Moving
                // within the same extension leaves them alone. Save is not touched here, so an
                // unsaved change keeps Save enabled.
                if (newEntityParentsWithExtensionEntity != currentExtensionEntity)
                {
                    _newButton.Disabled = true;
                    _openButton.Disabled = true;
                    _importButton.Disabled = true;
                    _buildButton.Disabled = false;
                    _exportButton.Disabled = false;
                    _reloadButton.Disabled = false;
                    _resourceManagerButton.Disabled = false;
                }
            }
            else if (currentExtensionEntity != null)
            {
                // The selection left an extension, so the state returns to no open project and
                // Save is disabled as well. If the selection was already outside any extension,
                // nothing changes.
                _newButton.Disabled = false;
                _openButton.Disabled = false;
                _importButton.Disabled = false;
                _buildButton.Disabled = true;
                _saveButton.Disabled = true;
                _reloadButton.Disabled = true;
                _exportButton.Disabled = true;
                _resourceManagerButton.Disabled = true;
            }

            // Stored after the comparison above, so the next call compares against this selection.
            _extensionEntity = newEntityParentsWithExtensionEntity;

            // Picks the entity itself if it has a CXmlTag. Otherwise it takes the first entry of
            // GetParents() that has one, or null.
            if (entity == null) _currentEntityWithTag = null;
            else if (entity.HasComponent<CXmlTag>()) _currentEntityWithTag = entity;
            else
                _currentEntityWithTag = entity.GetParents().FirstOrDefault(e => e.HasComponent<CXmlTag>());

            _xmlBuilderButton.Disabled = (_currentEntityWithTag == null);

            _idePanel.AllowRefresh();
        }

        /// <summary>
        /// Recreates the "tmpExt" temp folder and exports the project file into it. If the old
        /// folder cannot be deleted, the failure is only logged. CreateDirectory then leaves the
        /// existing folder in place and the export goes into it.
        /// </summary>
        private string CreateTmpExtensionFolder(IDEProjectFile projectFile )
        {
            var tmpFolder = IDEUtils.GetTempFolder("tmpExt");

            if (Directory.Exists(tmpFolder))
            {
                try
                {
                    Directory.Delete(tmpFolder, true);
                }
                catch (Exception)
                {
                    Log.WriteMessage("Can't delete " + tmpFolder);
                }
            }

            Directory.CreateDirectory(tmpFolder);

            projectFile.Export(tmpFolder);

            return tmpFolder;
        }

        /// <summary>
        /// Calls the editor's BeforeReloadExtension first. It then exports to the temp folder and
        /// generates the XML from the extension's tag. For an extension named "MyExt", the
        /// connections receive tmpFolder/MyExt together with that XML path. Info "Reloaded" is sent
        /// after the UpdateExtension call returns.
        /// </summary>
        private void OnReloadClicked()
        {
            _idePanel.CurrentEditor.BeforeReloadExtension();

            var projectFile = _extensionEntity.ProjectFile;
            var extensionName = projectFile.Name;

            var tmpFolder = CreateTmpExtensionFolder(projectFile);

            Log.WriteMessage("Reload tmpfolder : " + tmpFolder, LogMessageVisibility.Debug);

            var xmlPath = IDEManagerUtils.CheckAndGenerateXml(_extensionEntity.Tag);
            _idePanel.IDEApp.Connections.UpdateExtension(Path.Combine(tmpFolder, extensionName), xmlPath);

            _idePanel.IDEApp.Notify(TypeNotification.Info, "Reloaded");
        }

        private void OnXmlBuilderClicked()
        {
            // The locker holds panel refreshes until the view switch and the button swap are both
            // done, so they render together.
            using (new ComponentRefreshLocker(_idePanel))
            {
                _idePanel.ShowXmlBuilder(_currentEntityWithTag);
                _xmlBuilderButton.Hide();
                _appBuilderButton.Show();
                _resourceManagerButton.Show();
            }
        }

        private void OnResourceManagerClicked()
        {
            using (new ComponentRefreshLocker(_idePanel))
            {
                _idePanel.ShowResourceManager();
                _resourceManagerButton.Hide();
                _appBuilderButton.Show();
                _xmlBuilderButton.Show();
            }
        }

        private void OnAppBuilderClicked()
        {
            using (new ComponentRefreshLocker(_idePanel))
            {
                _idePanel.ShowAppBuilderView();
                _appBuilderButton.Hide();
                _xmlBuilderButton.Show();
                _resourceManagerButton.Show();
            }
        }

        /// <summary>
        /// Exports to the temp folder and looks for an extension definition with the same name. If
        /// none exists, it adds the definition from the exported XML and loads it. If one exists,
        /// it reloads it. The build dialog is shown in both cases.
        /// </summary>
        private void OnBuildClicked()
        {
            var projectFile = _extensionEntity.ProjectFile;
            var extensionName = projectFile.Name;

            var tmpFolder = CreateTmpExtensionFolder(projectFile);

            // For "MyExt" this is tmpFolder/MyExt.xml. This is the exported file, unlike Reload,
            // which uses the XML generated from the tag.
            var xmlPath = Path.Combine(tmpFolder, extensionName + ".xml");


            var ext = _manager.ExtensionManager.ExtensionDefinitions().FirstOrDefault(e => e.Name == extensionName);

            if ( ext == null)
            {
                // Add extension
                
                _manager.ExtensionManager.AddExtensionFromFile(xmlPath);

                ext =_manager.ExtensionManager.ExtensionDefinitions().FirstOrDefault(e => e.Name == extensionName);
                _manager.GetLoadServices().LoadExtension(ext);
            }
            else
            {
                _manager.GetReloadServices().ReloadExtension(ext);
            }

            // When no definition is found, SetExtension is skipped and the dialog opens without
            // it.
            if (ext != null)
            {
                _buildComponent.SetExtension(ext);
            }

            _buildDialog.Show();
        }

        /// <summary>
        /// Opens a folder picker at the last export folder. A null or empty result counts as a
        /// cancel and sends a warning. A folder that does not exist only logs an error and sends no
        /// notification. LastExtensionFolder is updated only after a successful export.
        /// </summary>
        private void OnExportClicked()
        {
            var preferences = _extensionEntity.Parent.IDEApp.Preferences;

            var folder = _idePanel.Container.Renderer.ShowFolderOpenDialog(preferences.LastExtensionFolder);

            if (string.IsNullOrEmpty(folder))
            {
                _idePanel.IDEApp.Notify(TypeNotification.Warning, "Export canceled");
                return;
            }

            if (Directory.Exists(folder))
            {
                _extensionEntity.ProjectFile.Export(folder);

                preferences.LastExtensionFolder = folder;

                _idePanel.IDEApp.Notify(TypeNotification.Info, "Export done");
            }
            else
            {
                Log.WriteError("Export fail : Invalid folder");
            }
        }


        /// <summary>
        /// Save is disabled again only when the save reports success, so after a failure the button
        /// stays enabled for another try.
        /// </summary>
        private void OnSaveClicked()
        {
            var saved = _idePanel.SaveCurrentExtension();
            if( saved)
            {
                _saveButton.Disabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Changes made in the ExtensionsEditor, and changes to the root entity, do not enable
        /// Save.
        /// </summary>
        public void OnModifyEntity(IDEEntity entity)
        {
            if (_idePanel.CurrentEditor is ExtensionsEditor || entity is IDERootEntity) return;
            _saveButton.Disabled = false;
        }
    }
}
