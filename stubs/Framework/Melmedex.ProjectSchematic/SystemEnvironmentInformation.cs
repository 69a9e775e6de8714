// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>One environment entry of a system: a name and its value.</summary>
    public partial class SystemEnvironmentInformation
    {
        public SystemEnvironmentInformation(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
