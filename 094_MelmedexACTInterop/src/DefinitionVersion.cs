namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// Major and minor version of an extension definition, as the native side passes it.
    /// </summary>
    public struct DefinitionVersion
    {
        public int Major;

        public int Minor;
    }
}
