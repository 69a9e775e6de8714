namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>Which bounds of a distribution are used. Its members are not in the code base: written from the calls of 017.</summary>
    public enum E_BoundType
    {
        eBound_Both,
        eBound_Pdf
    }
}
