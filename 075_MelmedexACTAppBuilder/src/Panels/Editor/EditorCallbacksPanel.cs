/*
 * Lets the user pick one of an editor's callbacks and view it in two tabs, "record" and "code",
 * each hosted by its own editor manager. SetEditor fills the select box with the visible tool
 * names and selects a default callback. It uses fields created in Initialize, so Initialize must
 * run first. Each selection rebinds both managers, syncs the select box and decides whether the
 * record tab is usable. It also moves the CodeChanged and CodeReseted subscriptions to the new
 * callback. The Clear button only opens a confirmation dialog, and confirming resets the selected
 * callback. The entity component hooks are empty, so the panel draws no entity tiles.
 */
using System;
using System.Linq;

using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [UIComponent]
    internal class EditorCallbacksPanel : EditorPanel
    {
        public static string ClassName = "ideEditorCallbacksPanel";
        /// <summary>
        /// Matches elements that carry ClassName, which Initialize adds to this panel.
        /// </summary>
        public static IFilter FiltersAll = new Core.UI.Style.Filter(ClassName, Core.UI.Style.Filter.Prefix.Class);

        private Editors.StepCallbacksEditor _editor;

        private TabsComponent _tabsComponent;
        private PropertiesComponentRenderer _selectComponent;
        private LightProperty _callbackSelect;
        private IDEEditorManagerPanel _recordEditorManager;
        private IDEEditorManagerPanel _codeEditorManager;
        private CallbackEntity _selectedCallback;
        private OkCancelDialog _confirmClearDialog;
        /// <summary>
        /// True while SelectCallback runs, so that setting the select box's value from code is not
        /// handled again as a user choice.
        /// </summary>
        private bool _selecting;

        public EditorCallbacksPanel(UIContainer container, PanelComponentRenderer parent,
                                    LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition,
                                    Component component) : base(container, parent, layoutDefinition,
                                                                definition, component)
        {
            SetLayout(new EditorCallbacksLayout());
        }

        public override void Initialize()
        {
            base.Initialize();
            AddClassName(ClassName);

            EditorCallbacksLayout layout = (EditorCallbacksLayout)LayoutObject;

            HtmlComponentRenderer title = layout.Title;
            title.Content = "Callback";

            ButtonComponentRenderer reset = layout.ResetButton;
            // The hover color is the white background darkened by a factor of 0.2.
            reset.SetBasicDatas(Message.Format("Clear"), null, Message.Format("Clear Callback"));
            reset.ButtonClicked += OnResetCallbackClicked;
            reset.BackgroundColor = "#FFFFFF";
            reset.TextColor = "#000000";
            reset.UsedBackgroundColor = ColorHelper.GetDarkerColor(reset.BackgroundColor, 0.2f);
            reset.SetSize(100, 24);

            // Create select box for callbacks
            _selectComponent = layout.Select;
            _selectComponent.ControlsHeight = 24;
            // A single-option select property whose options are filled later by SetEditor; the
            // empty caption leaves only the drop-down visible.
            _callbackSelect = new LightProperty(null, null, null, true)
            {
                Name = "callbacks",
                Caption = "",
                Control = "select"
            };
            _callbackSelect.Mandatory = false;
            _callbackSelect.ValueChanged += OnSelectedCallbackChange;
            _selectComponent.SetProperties(new LightProperty[] { _callbackSelect });

            _tabsComponent = layout.Tabs;
            _tabsComponent.SetButtonsAlignement(Interfaces.UserInterface.Components.ComponentListAlignment.Center);
            // Before a tab is shown, OnBeforeShowEditor makes the currently displayed editor
            // leave.
            _tabsComponent.OnBeforeShow += OnBeforeShowEditor;

            _recordEditorManager = _tabsComponent.AddTab<IDEEditorManagerPanel>("record", 0, true);
            _codeEditorManager = _tabsComponent.AddTab<IDEEditorManagerPanel>("code", 0, true);

            foreach (string tabName in _tabsComponent.GetTabsNames())
            {
                ButtonComponentRenderer button = _tabsComponent.GetButtonTab(tabName);
                button.SetCaptionFontSize(19);
                button.TotalHeight = "30px";
                button.TotalWidth = "100%";
                button.FixSize = true;
                button.AllowTextBreak = false;
                button.WidthType = Interfaces.UserInterface.ComponentLengthType.Percentage;
                // Each tab button takes a quarter of the bar, clamped between 90 and 200 pixels.
                button.Width = 25; //%
                button.MinWidth = 90; //px
                button.MaxWidth = 200; //px
            }


            _tabsComponent.GetButtonTab("record").Tooltip = "View and record commands";
            _tabsComponent.GetButtonTab("code").Tooltip = "View and edit script of commands";

            _recordEditorManager.NoEditorMessage = Message.Format("Click on new");
            _codeEditorManager.NoEditorMessage = Message.Format("Click on new");

            _confirmClearDialog = new OkCancelDialog(this, "deleteEntityDialog", "Delete", 300, -1);
            // ConfirmClear receives both the Yes and No clicks; it tells them apart by button
            // name.
            _confirmClearDialog.SetCallback(ConfirmClear);
            _confirmClearDialog.SetOkButton("Yes, clear");
            _confirmClearDialog.SetCancelButton("No");
            _confirmClearDialog.SetMessage("Are you sure you want to clear all the code for this callback ?");

            HelpButton = GetComponent<ButtonComponentRenderer>("helpButton");
            HelpButton.SetSize(20, 20);
            HelpButton.SetImageSize(18, 18);
        }

        /// <summary>
        /// The dialog is hidden whichever button was pressed. Only the "ok" button resets the
        /// selected callback's code.
        /// </summary>
        private void ConfirmClear(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            _confirmClearDialog.Hide();
            if (e.ButtonName == "ok")
            {
                _selectedCallback.Reset();
            }
        }

        /// <summary>
        /// Toggles only the code tab; the record tab's state is managed by SelectCallback and
        /// OnCodeChange.
        /// </summary>
        public void SetCodeEnable(bool e)
        {
            if (e)
            {
                _tabsComponent.EnableTab("code");
            }
            else
            {
                _tabsComponent.DisableTab("code");
            }
        }

        public void OnResetCallbackClicked(IComponentRenderer sender,
                                           Interfaces.UserInterface.PositionDimensionButtonClickedEventArgs e)
        {
            _confirmClearDialog.Show();
        }

        public override void SetEditor(IIDEEditor editor)
        {
            base.SetEditor(editor);
            _editor = (Editors.StepCallbacksEditor)editor;

            // Options are the names of the editor's visible tools, so a callback name chosen from
            // the box matches a tool name passed to GetOrCreateCallback.
            _callbackSelect.Options = editor.VisibleTools.Select(t => t.Name).ToList();
            SelectDefaultCallback();
        }

        /// <summary>
        /// Prefers the editor's first existing entity. With no entities, it asks for (or creates)
        /// the callback named after the first tool. First throws if the list it reads is empty.
        /// </summary>
        private void SelectDefaultCallback()
        {
            if (_editor.Entities.Any())
            {
                SelectCallback((CallbackEntity)_editor.Entities.First());
            }
            else
            {
                SelectCallback(IDEEditor.Tools.First().Name);
            }
        }

        /// <summary>
        /// A null entity falls back to the default selection. Handlers are removed from the
        /// previous callback before switching, so edits to an old callback no longer reach this
        /// panel.
        /// </summary>
        private void SelectCallback(CallbackEntity callbackEntity)
        {
            if (callbackEntity == null)
            {
                SelectDefaultCallback();
                return;
            }

            _selecting = true;

            if (_selectedCallback != null)
            {
                _selectedCallback.CodeChanged -= OnCodeChange;
                _selectedCallback.CodeReseted -= OnCodeReset;
            }

            _selectedCallback = callbackEntity;

            // Both managers are bound to the same entity, so the record and code tabs always show
            // the same callback.
            _recordEditorManager.SetEditor<Editors.RecordEditor>(callbackEntity);
            _codeEditorManager.SetEditor<CodeEditor>(callbackEntity);

            // The select box is rewritten and refreshed only when it shows a different name. For
            // example, choosing "onStart" in the box leaves it alone, while a default selection of
            // "onStart" over a box showing "onEnd" updates it.
            if (string.CompareOrdinal((string)_callbackSelect.Value, callbackEntity.Name) != 0)
            {
                _callbackSelect.Value = callbackEntity.Name;
                _selectComponent.UpdateData();
                _selectComponent.Refresh();
            }

            // If the recorded commands can be shown, the record tab is enabled and brought to
            // front; otherwise it is disabled and the current tab stays.
            if (((Editors.RecordEditor)_recordEditorManager.GetCurrentEditor()).CanBeShown())
            {
                _tabsComponent.EnableTab("record");
                _tabsComponent.ShowTab("record");
            }
            else
            {
                _tabsComponent.DisableTab("record");
            }

            callbackEntity.CodeChanged += OnCodeChange;
            _selectedCallback.CodeReseted += OnCodeReset;

            _selecting = false;
        }

        /// <summary>
        /// Name-based selection goes through GetOrCreateCallback, so choosing a tool with no
        /// callback yet creates one.
        /// </summary>
        private void SelectCallback(string callbackname)
        {
            CallbackEntity callbackEntity = _editor.GetOrCreateCallback(callbackname);
            SelectCallback(callbackEntity);
        }

        /// <summary>
        /// Reacts only while the code tab is displayed. It can only disable the record tab when
        /// edited code can no longer be shown as records; re-enabling happens in SelectCallback.
        /// </summary>
        private void OnCodeChange(object sender, EventArgs e)
        {
            if (_tabsComponent.GetCurrentTabName() != "code")
            {
                return;
            }
            Editors.RecordEditor recordEditor = (Editors.RecordEditor)_recordEditorManager.GetCurrentEditor();
            if (!recordEditor.CanBeShown())
            {
                _tabsComponent.DisableTab("record");
            }
        }

        /// <summary>
        /// Reselecting the reset callback rebinds both editors and re-evaluates the record tab for
        /// the cleared code.
        /// </summary>
        private void OnCodeReset(object sender, EventArgs e)
        {
            SelectCallback((CallbackEntity)sender);
        }

        /// <summary>
        /// Ignores changes raised by SelectCallback itself (_selecting) so the programmatic update
        /// does not trigger a second selection.
        /// </summary>
        private void OnSelectedCallbackChange(object sender, Interfaces.UserObject.SimPropertyValueChangedEventArgs e)
        {
            if (_selecting)
            {
                return;
            }
            string callbackName = (string)e.NewValue;
            SelectCallback(callbackName);
        }

        private void OnBeforeShowEditor(object sender, ShowTabEventArgs showTabEventArgs)
        {
            // The null-conditional only guards a missing tab.
            ComponentRenderer componentRenderer = _tabsComponent.GetCurrentTab();
            ((IDEEditorManagerPanel)componentRenderer)?.GetCurrentEditor().Leave();
        }

        /// <summary>
        /// Returns null: callbacks are shown through the select box and tabs, not as entity
        /// components.
        /// </summary>
        protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
        {
            return null;
        }

        protected override void RemoveEntityComponent(IDEEntity entity)
        {
        }

        protected override void ClearEntities()
        {
        }
    }
}
