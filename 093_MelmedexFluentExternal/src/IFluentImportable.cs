namespace Melmedex.Fluent.External
{
    /// <summary>
    /// A "fluent importable" design, which has a write external data to a fluent case.
    /// </summary>
    public interface IFluentImportable
    {
        /// <summary>
        /// The dimension of export. 2 is 2D, 3 is 3D
        /// </summary>
        int Dimension { get; }
    }
}
