/*
 * Implements the context menu shown for one IDE entity, with edit, duplicate and delete buttons
 * and the two dialogs behind them. SetEntity must run before any button is clicked: it stores the
 * editor and entity that every handler reads, and shows only the actions that the editor and
 * entity allow. Edit opens a properties dialog filled from the editor, and its OK hands the edited
 * properties back to the same editor. Delete opens a Yes/No confirmation, and only its "ok" button
 * destroys the entity.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.Panels
{
    [UIComponent]
    public class IDEMoreMenu : MoreMenu
    {
        /// <summary>
        /// CSS class added to the menu in Initialize, so styles can target this menu.
        /// </summary>
        public static string ClassName = "ideMoreMenu";
        private readonly IDEPanel _idePanel;
        private IIDEEditor _currentEditor;
        private IDEEntity _currentEntity;

        private ButtonComponentRenderer _editButton;
        private ButtonComponentRenderer _duplicateButton;
        private ButtonComponentRenderer _removeButton;
        private PropertiesOkCancelDialog _editDialog;
        private OkCancelDialog _confirmDeleteDialog;

        public IDEMoreMenu(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            // Looked up once in the constructor, so the menu must be created under an IDEPanel for
            // this field to refer to one.
            _idePanel = GetParentOfType<IDEPanel>();
        }
        
        public override void Initialize()
        {
            // Base Initialize
            base.Initialize();

            // Set properties
            AddClassName(ClassName);

            // Buttons
            _editButton = AddActionButton("editButton", "images/ide/ctxEdit.png", Message.Format("Edit the entity"));
            _duplicateButton = AddActionButton("duplicateButton", "images/ide/ctxCopy.png", Message.Format("Duplicate the entity"));
            _removeButton = AddActionButton("removeButton", "images/ide/ctxDelete.png", Message.Format("Delete the entity"));

            // Each handler reads _currentEditor and _currentEntity, so it relies on SetEntity
            // having been called for the entity the menu was opened on.
            _editButton.ButtonClicked += OnEditClicked;
            _duplicateButton.ButtonClicked += OnDuplicateClicked;
            _removeButton.ButtonClicked += OnRemoveClicked;
  
            // Edit Dialog
            _editDialog = (PropertiesOkCancelDialog)AddIndependantComponent("propertiesOkCancelDialog", "editEntityDialog", false);
            _editDialog.Title = Message.Format("Edit Entity");
            _editDialog.Width = 500;
            // The layout must be set before the dialog's own Initialize so that the dialog is
            // built with it.
            _editDialog.SetLayout(UIFactories.GetLayoutDefinitionByName("DefautlPropertiesOkCancelLayout"));
            _editDialog.Initialize();
            // Only OK is subscribed, so closing or cancelling the dialog discards the edits.
            _editDialog.OnOk += (s, a) => EditDialogOnOk();
            _editDialog.AutomaticHide = true;
            _editDialog.PositionStr = "center";
            _editDialog.Resizable = false;

            // Properties are shown one per line with 20-pixel controls.
            var propertiesComponentRenderer = _editDialog.PropertiesComponent;
            propertiesComponentRenderer.ControlsHeight = 20;
            propertiesComponentRenderer.OneLineDisplay = true;

            // Confirm Delete Dialog
            _confirmDeleteDialog = new OkCancelDialog(this, "deleteEntityDialog", "Delete", 300);
            // The callback runs for both buttons, so DeleteDialogOnOk has to check which one was
            // pressed.
            _confirmDeleteDialog.SetCallback(DeleteDialogOnOk);
            _confirmDeleteDialog.SetOkButton("Yes");
            _confirmDeleteDialog.SetCancelButton("No");
        }
        
        /// <summary>
        /// The menu hides first so it is not left open behind the confirmation dialog; the title
        /// uses the entity's DefaultName and the message uses its Name.
        /// </summary>
        private void OnRemoveClicked(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            Hide();
            _confirmDeleteDialog.Dialog.Title = $"Delete {_currentEntity.DefaultName}";
            _confirmDeleteDialog.SetMessage($"Are you sure you want to delete {_currentEntity.Name}?");
            _confirmDeleteDialog.Show();
        }

        private void DeleteDialogOnOk(IComponentRenderer sender, ButtonClickedEventArgs buttonClickedEventArgs)
        {
            _confirmDeleteDialog.Hide();

            // The dialog is always hidden, but the entity is destroyed only when the button named
            // "ok" was pressed, so "No" just closes it.
            if (buttonClickedEventArgs.ButtonName == "ok")
            {
                _currentEditor.DestroyEntity(_currentEntity);
            }
        }

        /// <summary>
        /// Duplication is delegated entirely to the current editor.
        /// </summary>
        private void OnDuplicateClicked(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            _currentEditor.Duplicate(_currentEntity);
        }

        private void OnEditClicked(object sender, PositionDimensionButtonClickedEventArgs e)
        {
            Hide();
            OpenEditDialog();
        }

        public void OpenEditDialog()
        {
            // The editor builds the properties; the whole object is kept in Tag so that
            // EditDialogOnOk can return the same instance, while the dialog only edits its
            // Properties collection.
            var properties = _currentEditor.GetEditProperties(_currentEntity);

            _editDialog.Title = "Edit " + _currentEntity.DefaultName;
            _editDialog.Tag = properties;
            _editDialog.Properties = properties.Properties;
            _editDialog.Show(true);
        }

        private void EditDialogOnOk()
        {
            // The cast depends on OpenEditDialog having stored the IDEProperties in Tag before
            // showing the dialog.
            var properties = (IDEProperties)_editDialog.Tag;
            _currentEditor.ApplyEditProperties(_currentEntity, properties);
        }

        /// <summary>
        /// An action that is "not enabled" is hidden rather than greyed out, because these flags
        /// read and write the button's visibility.
        /// </summary>
        public bool EditIsEnable { get => _editButton.IsVisible; set => _editButton.IsVisible = value; }
        public bool DuplicateIsEnable { get => _duplicateButton.IsVisible; set => _duplicateButton.IsVisible = value; }
        public bool RemoveButtonIsEnable { get => _removeButton.IsVisible; set => _removeButton.IsVisible = value; }

        /// <summary>
        /// The menu is hidden and refresh is suspended while editor, entity, visibility and
        /// tooltips change; AllowRefresh at the end resumes it.
        /// </summary>
        public void SetEntity(IIDEEditor editor, IDEEntity entity)
        {
            Hide();
            SuspendRefresh();
            _currentEditor = editor;
            _currentEntity = entity;
            // Editability comes from the entity itself, while duplicate and destroy rights come
            // from the editor.
            var isEditable = entity.IsEditable();
            var canDestroy = editor.CanDestroy(entity);
            var canDuplicate = editor.CanDuplicate(entity);

            EditIsEnable = isEditable;
            DuplicateIsEnable = canDuplicate;
            RemoveButtonIsEnable = canDestroy;

            _removeButton.Tooltip = "Delete " + entity.DefaultName;
            _editButton.Tooltip = "Edit "   + entity.DefaultName;
            _duplicateButton.Tooltip = "Duplicate "   + entity.DefaultName;
            AllowRefresh();
        }
    }
}
