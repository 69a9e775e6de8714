// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>The documentation of a command (its summary) or of one of its parameters (name, text).</summary>
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    public partial class DocumentationAttribute : System.Attribute
    {
        public DocumentationAttribute(string text) { Text = text; }

        public DocumentationAttribute(string parameterName, string text)
        {
            ParameterName = parameterName;
            Text = text;
        }

        public string ParameterName { get; private set; }
        public string Text { get; private set; }
    }
}
