// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    /// <summary>A file operation that cannot be done, such as writing a project another program holds.</summary>
    public partial class InvalidFileOperationException : InvalidOperationException
    {
        public InvalidFileOperationException(string message) : base(message) { }
    }
}
