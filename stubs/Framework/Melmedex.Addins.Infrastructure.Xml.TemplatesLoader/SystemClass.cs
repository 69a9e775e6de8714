// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>A system template as the templates file gives it, by its name.</summary>
    public partial class SystemClass
    {
        public SystemClass(string id) { Id = id; }

        public string Id { get; private set; }
    }
}
