using System;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels
{
    /// <summary>
    /// Component to edit Entity
    /// </summary>
    [UIComponent]
    internal class IDEEditorManagerPanel : PanelComponentRenderer
    {
        #region Fields

        private EditorPanel _editorPanel;
        private readonly EditorPanel _parentEditor;

        /// <summary>
        /// Starts empty, so the HTML shows nothing until a message is set.
        /// </summary>
        private string _noEditorMessage = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Defaut constructor with IDE parameters
        /// </summary>
        public IDEEditorManagerPanel(UIContainer container,
            PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition,
            Core.XmlDataModel.UI.ComponentDefinition definition,
            Component component) :
            base(container, parent, layoutDefinition, definition, component)
        {
            // Null when this panel is not inside an editor panel, as with window editors;
            // sub-editor registration is then skipped.
            _parentEditor = GetParentOfType<EditorPanel>();
            // The "html" component used by SetHtmlText comes from this layout.
            SetLayout("OnlyHtmlLayout");
            NoEditorMessage = "No Editor";
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // First state
            Reset();
        }

        #endregion

        #region Visuals

        /// <summary>
        /// NoEditorMessage getter/setter
        /// </summary>
        public string NoEditorMessage
        {
            get => _noEditorMessage;
            set
            {
                _noEditorMessage = value;
                // The new message shows straight away only when no editor is open; otherwise it
                // waits for the next Reset.
                if (_editorPanel == null)
                {
                    SetHtmlText(value);
                }
            }
        }

        /// <summary>
        /// Set html text
        /// </summary>
        /// <param name="text"></param>
        private void SetHtmlText(string text)
        {
            // Get html component
            var htmlRender = GetComponent<HtmlComponentRenderer>("html");
            htmlRender.Content = "<h1><center>" + text + "</center></h1>";
            htmlRender.Refresh();
        }

        #endregion

        #region EditorManagement

        /// <summary>
        /// Is the editor panel can manage this editor
        /// </summary>
        /// <param name="editorInfo"></param>
        /// <returns></returns>
        private bool EditorIsReusable(EditorInfo editorInfo)
        {
            // Editor always null?
            if (_editorPanel == null)
            {
                // With no panel yet, a new one is always created.
                return false;
            }

            // Return IDE Panel type use the Editor Info
            return _editorPanel.GetType() == editorInfo.ComponentType;
        }

        /// <summary>
        /// Get current editor
        /// </summary>
        /// <returns></returns>
        public IIDEEditor GetCurrentEditor()
        {
            // Throws when no editor is open; callers must check first.
            return _editorPanel.GetEditor();
        }

        /// <summary>
        /// Set editor
        /// </summary>
        /// <param name="entity"></param>
        public T SetEditor<T>(IDEEntity entity) where T : IIDEEditor
        {
            return (T)SetEditor(IDEEditorsInfos.GetEditorInfoForEditor<T>(), entity);
        }

        /// <summary>
        /// Set editor
        /// </summary>
        /// <param name="editorInfo"></param>
        /// <param name="entity"></param>
        public IIDEEditor SetEditor(EditorInfo editorInfo, IDEEntity entity)
        {
            // Suspend refresh
            SuspendRefresh();

            // Leave current editor if exist
            LeaveEditor();

            // New editor type ?
            if (EditorIsReusable(editorInfo) == false)
            {
                // Need to rmove old editor panel?
                if (_editorPanel != null)
                {
                    RemoveComponent(_editorPanel);
                }

                // Create editor panel
                var editorPanelXml = new Component
                {
                    Name = "editor",
                    WidthType = ComponentLengthType.Percentage,
                    WidthValue = 100,
                    HeightType = ComponentLengthType.Percentage,
                    HeightValue = 100,
                    ComponentFullType = editorInfo.ComponentType
                };

                // A panel of the same type is reused and given a new editor; only a type change
                // rebuilds it.
                _editorPanel = (EditorPanel)AddIndependantComponent(editorPanelXml);
                _editorPanel.Initialize();
                Refresh();
            }

            // Clear message
            SetHtmlText("");

            // Create editor
            var editor = (IIDEEditor)Activator.CreateInstance(editorInfo.EditorType, entity);

            // Set tag
            _editorPanel.Tag = editorInfo;

            // Set editor in panel
            _editorPanel.SetEditor(editor);

            // Refresh editor panel
            _editorPanel.Refresh();

            // Add editor to sub editors
            if (_parentEditor != null)
            {
                // The new editor is registered with the parent editor so it stays in step with the
                // one being left.
                _parentEditor.GetEditor().AddEditor(editor);
            }

            // Allow refresh
            AllowRefresh();

            return editor;
        }

        #endregion

        #region Tools

        /// <summary>
        /// Show
        /// </summary>
        /// <param name="bubbleCall"></param>
        public override void Show(bool bubbleCall = true)
        {
            base.Show(bubbleCall);

            if (_editorPanel != null)
            {
                _editorPanel.Show(bubbleCall);
            }

        }

        /// <summary>
        /// Hide
        /// </summary>
        public override void Hide()
        {
            base.Hide();

            if (_editorPanel != null)
            {
                _editorPanel.Hide();
            }
        }

        /// <summary>
        /// Leave editor
        /// </summary>
        private void LeaveEditor()
        {
            // No Editor
            if (_editorPanel == null)
            {
                return;
            }

            // Get editor in panel
            var editor = _editorPanel.GetEditor();

            // Leave editor
            editor.Leave();

            // Window editor don't have parent
            if (_parentEditor != null)
            {
                _parentEditor.GetEditor().RemoveEditor(editor);
            }
        }

        /// <summary>
        /// Reset editor
        /// </summary>
        public void Reset()
        {
            // No entity
            SetHtmlText(NoEditorMessage);

            // No Editor
            if (_editorPanel == null)
            {
                return;
            }

            // The panel is removed before its editor is left, while _editorPanel still points at
            // it, since LeaveEditor reads it.
            RemoveComponent(_editorPanel);

            // Leave editor
            LeaveEditor();

            // No Editor
            _editorPanel = null;

            // Refresh
            Refresh();
        }

        #endregion
    }
}
