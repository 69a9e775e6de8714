/*
 * Turns errors reported by the scripting host into editor annotations. Creating the listener first
 * clears the editor's existing annotations, so only reports made after that point remain.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    using Microsoft.Scripting.Hosting;
    using Microsoft.Scripting;
    using Melmedex.ACT.Interfaces.UserInterface.Components;

    public class ErrorListenerForEditorComponent : ErrorListener
    {
        private EditorComponentRenderer _editorComponent;

        public ErrorListenerForEditorComponent(EditorComponentRenderer component)
        {
            this._editorComponent = component;

            this._editorComponent.ClearAnnotations();
        }

        public override void ErrorReported(ScriptSource source, string message, SourceSpan span,
                                                            int errorCode, Severity severity)
        {
            // Error and FatalError map to an error annotation, Warning maps to a warning, and any
            // other severity becomes info.
            AnnotationType type;
            if (severity == Severity.Error || severity == Severity.FatalError)
                type = AnnotationType.Error;
            else if (severity == Severity.Warning)
                type = AnnotationType.Warning;
            else
                type = AnnotationType.Info;

            int line = span.Start.Line - 2;

            this._editorComponent.AddAnnotation(new EditorAnnotation(type, message, line));
        }
    }
}
