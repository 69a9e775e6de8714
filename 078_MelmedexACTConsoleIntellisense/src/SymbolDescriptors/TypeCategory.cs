namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    /// <summary>
    /// Kind of CLR type behind a descriptor.
    /// </summary>
    public enum TypeCategory
    {
        Class,
        Struct,
        Enum,
        Interface,
        Primitive,
        Other
    }
}
