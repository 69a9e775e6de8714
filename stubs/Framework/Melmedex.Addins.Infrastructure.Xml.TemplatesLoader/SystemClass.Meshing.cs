// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class SystemClass
    {
        /// <summary>Sets (or adds) the named property.</summary>
        public void ChangeProperty(string name, string value)
        {
            properties[name] = value;
        }
    }
}
