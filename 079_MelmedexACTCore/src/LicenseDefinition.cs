namespace Melmedex.ACT.Core
{
    /// <summary>
    /// A licence an extension asks for: the name of the capability and its value.
    /// </summary>
    public class LicenseDefinition
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
