// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeTemplate
    {
        public FileTypeTemplate(string name) : this(name, null, null, null, null, new string[0]) { }

        public string Icon { get; private set; }

        public FileTypeTemplate SetDescription(string description) { Description = description; return this; }

        public FileTypeTemplate SetExtensions(params string[] extensions) { Extensions = extensions; return this; }

        public FileTypeTemplate SetIcon(string icon) { Icon = icon; return this; }
    }
}
