namespace LSDynaSolverExtension
{
    /// <summary>
    /// A LS-DYNA key word providing keywords, option per key word.
    /// </summary>
    internal interface IComplexKeyWord : IKeyWord
    {
        /// <summary>
        /// The key word option.
        /// </summary>
        string MainOption { get; set; }
    }
}
