// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure
{
    /// <summary>Collects add-ins' diagnostic files when diagnostics are on (MELMEDEX_DIAGNOSTICS set).</summary>
    public static class DiagnosticHelper
    {
        public static bool ShouldEnableDiagnostics()
        {
            return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MELMEDEX_DIAGNOSTICS"));
        }

        /// <summary>Prints the provider's files (the host's diagnostics archive is not here).</summary>
        public static void PublishDiagnostics(IFullContext context, IDiagnosticFileProvider provider)
        {
            if (provider == null || !ShouldEnableDiagnostics())
                return;
            foreach (string file in provider.DiagnosticFiles)
                Console.WriteLine("diagnostics (" + provider.AddinDirectoryName + "): " + file);
        }
    }
}
