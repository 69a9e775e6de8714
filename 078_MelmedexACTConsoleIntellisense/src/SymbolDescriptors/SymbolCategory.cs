namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    /// <summary>
    /// Kind of symbol a descriptor stands for.
    /// </summary>
    public enum SymbolCategory
    {
        Variable,
        Type,
        Namespace,
        Method,
        Property,
        Field,
        Parameter,
        Python
    }
}
