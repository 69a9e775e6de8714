// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>Names the files an add-in adds to a diagnostics archive, under its own folder.</summary>
    public interface IDiagnosticFileProvider
    {
        ICollection<string> DiagnosticFiles { get; }
        string AddinDirectoryName { get; }
    }
}
