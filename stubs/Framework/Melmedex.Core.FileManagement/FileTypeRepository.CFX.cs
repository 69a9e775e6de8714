// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeRepository
    {
        /// <summary>Registers a file type by name; its description, extensions and icon are set on what this returns.</summary>
        public FileTypeTemplate AddFileTypeTemplate(string name)
        {
            FileTypeTemplate template = new FileTypeTemplate(name);
            Templates[name] = template;
            return template;
        }
    }
}
