namespace Melmedex.ICEMCFD
{
    /// <summary>How parameters are taken before a cell is removed.</summary>
    public static class ParameterUpdateOption
    {
        /// <summary>Reads them all, leaving parameters that others depend on in place.</summary>
        public const int AllowDependencies = ParameterCommandMode.ReadAll;
    }
}
