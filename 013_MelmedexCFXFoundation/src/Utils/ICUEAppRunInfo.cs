using System;
using System.Collections.Specialized;

namespace Melmedex.CFX.Foundation.Utils
{
public interface ICUEAppRunInfo
{
    /// <summary>
    /// Path to cfx executables, using as the file separator the file separator for the PlatformID
    /// passed in.
    /// </summary>
    string GetRoot(PlatformID platform);
    CUEAppArgList GetRunModeArgs();
    /// <summary>
    /// WorkDirectory and Executable take no PlatformID, unlike GetRoot and GetExecutablePath.
    /// </summary>
    string WorkDirectory { get; }
    string Executable { get; }
    string GetExecutablePath(PlatformID platform);
    void SetEnvironmentVariables(StringDictionary envVars);
}
}
