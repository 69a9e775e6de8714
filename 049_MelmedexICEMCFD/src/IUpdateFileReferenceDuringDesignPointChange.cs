namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// Interface for the UpdateFileReferenceDuringDesignPointChange command.
    /// </summary>
    public interface IUpdateFileReferenceDuringDesignPointChange
    {
        /// <summary>
        /// Takes a full context, unlike the invokers' protected or query contexts.
        /// </summary>
        void Update(IFullContext context);
    }
}
