using System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// File as a reference an generator of text.
    /// </summary>
    public interface ISourceFile : IEquatable<ISourceFile>
    {
        /// <summary>
        /// The name of this file.
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// The text associated with this code file.
        /// </summary>
        string Content { get; }
    }
}
