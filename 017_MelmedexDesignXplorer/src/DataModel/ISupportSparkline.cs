namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Entity that may be determine if it support sparkline (and requesting sparkline for design point based statistical charts) or not.
    /// Used mainly for filtering keys type.
    /// </summary>
    public interface ISupportSparkline
    {
        /// <summary>
        /// The identifier of the Parameter or the entity
        /// </summary>
        string Identifier { get; }
    }

}
