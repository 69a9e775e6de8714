/*
 * Shows and edits a callback's script in a code editor, above a list of the callback's parameter
 * types and names. SetEditor loads the code of the parent CallbackEntity, and Show rebuilds the
 * parameter list and reloads the code from the CodeEditor. It uses components found in Initialize,
 * so Initialize must come first. When the editor loses focus with changes, the text is
 * syntax-checked as Python. Only valid code is passed to SetCode, and invalid code is logged and
 * not stored.
 */
using System;
using System.Linq;

using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.CallbackEditor;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core.Locale;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    [UIComponent]
    internal class EditorCodePanel : EditorPanel
    {
        public static IFilter FiltersAll = new Core.UI.Style.Filter("ideCodePanel", Core.UI.Style.Filter.Prefix.Class);

        private CodeEditor _codeEditor;

        private HtmlComponentRenderer _parametersComponent;
        private EditorComponentRenderer _editorComponentRenderer;

        public EditorCodePanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition,
            Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout(new EditorCodeLayout());
        }

        public override void Initialize()
        {
            base.Initialize();

            _parametersComponent = GetFirstComponentOfType<HtmlComponentRenderer>();
            _editorComponentRenderer = GetFirstComponentOfType<EditorComponentRenderer>();
            _editorComponentRenderer.SetDefaultScope();
            _editorComponentRenderer.ShowLineNumbers = true;
            _editorComponentRenderer.FontSize = 12;

            // Only changed content is checked. Invalid text stays in the editor component but is
            // not written to the callback, so the next Show or SetEditor replaces it with the
            // stored code.
            _editorComponentRenderer.OnLostFocus += (sender, args) =>
            {
                if (args.Changed)
                {
                    bool valid = CodeIsValid();
                    if (valid)
                    {
                        _codeEditor.SetCode(_editorComponentRenderer.Content);
                    }
                    else
                    {
                        Log.WriteError("Invalid code won't be kept");
                    }
                }
            };
        }

        private bool CodeIsValid()
        {
            string code = _editorComponentRenderer.Content;
            // The script is validated as the body of a function rather than as a module. Every
            // line is indented by four spaces under a "def func():" header.
            string funcCode = "def func():" + Environment.NewLine + CallbackEditorUtils.AddTabulationToCode(code, "    ");
            // The listener is bound to the editor component so syntax errors are reported against
            // it.
            ErrorListener errorListener = new ErrorListenerForEditorComponent(_editorComponentRenderer);
            return PythonSyntaxValidator.CodeIsValid(funcCode, errorListener);
        }

        public override void Show(bool bubbleCall = true)
        {
            base.Show(bubbleCall);

            string paramsText = "<span style='font-weight:bold'>parameters : </span><ul>";

            // Builds an HTML list pairing the i-th parameter type with the i-th parameter name.
            CallbackBase callback = _codeEditor.SourceEntity.Tag;

            System.Type[] types = CallbackEditorUtils.GetParameterTypesWithDataModel(callback).ToArray();
            string[] names = _codeEditor.SourceEntity.GetParameters().ToArray();
            for (int i = 0; i < types.Count(); i++)
            {
                // Keeps only the text after the last dot, e.g. "System.String" becomes "String".
                string type = types[i].ToString().Split('.').Last();
                paramsText += "<li>(<span style='font-style: italic'>" + type + "</span>) " + names[i] + "</li>";
            }

            paramsText += "</ul>";

            _parametersComponent.SetHtmlContent(paramsText);

            // The editor is refilled from the stored code on every Show, discarding unsaved or
            // rejected edits.
            _editorComponentRenderer.Content = _codeEditor.GetCode();
        }

        /// <summary>
        /// Empty override: nothing beyond the base panel's own state is released here.
        /// </summary>
        public override void Dispose()
        {
        }

        public override void SetEditor(IIDEEditor editor)
        {
            base.SetEditor(editor);
            _codeEditor = (CodeEditor)editor;
            _editorComponentRenderer.Content = _codeEditor.SourceEntity.GetParentOfType<CallbackEntity>().Code;
        }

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
