// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAttribute
    {
        /// <summary>The command's name, where the attribute is written with a signature instead of a name.</summary>
        public string Signature { get { return Name; } set { Name = value; } }

        /// <summary>The feature flag the command belongs to.</summary>
        public string Feature { get; set; }

        public string CommandDocumentation { get; set; }

        public string[] ArgumentDocumentations { get; set; }

        public string RibbonDocumentations { get; set; }
    }
}
