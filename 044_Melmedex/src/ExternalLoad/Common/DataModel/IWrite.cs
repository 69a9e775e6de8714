namespace Melmedex.ExternalLoad.Common.DataModel
{
    /// <summary>
    /// An interface that provides the write method.
    /// </summary>
    internal interface IWrite
    {
        /// <summary>
        /// Write's the external load data to a file.
        /// </summary>
        /// <param name="args">An instance of <see cref="WriteDataArgs" /></param>
        void WriteData(WriteDataArgs args);
    }
}
