using System;
using System.Diagnostics;
using System.IO;

namespace Melmedex.CFX.Foundation.Utils
{
  /// <summary>
  /// This class helps determine if a given process has existed or not.
  /// </summary>
  public static class ProcessStatusHelper
  {
    /// <summary>
    /// Determines whether the given process has finished.
    /// On Linux systems, a process that reports its exit but still has an entry in /proc
    /// is considered finished only if it is in the 'Z' (Zombie) state.
    /// </summary>
    /// <param name="proc">The process </param>
    /// <returns>true if the process has finished, false otherwise</returns>
    public static bool HasProcessExited(Process proc)
    {
      // A null process counts as finished.
      var hasExited = (proc == null) || proc.HasExited;
      // On Unix, HasExited can be true while /proc still lists the process, so the state is read
      // from its stat file.
      if (hasExited && Environment.OSVersion.Platform == PlatformID.Unix && proc != null && File.Exists ("/proc/" + proc.Id + "/stat"))
      {
        try
        {
          var statcontents = File.ReadAllText ("/proc/" + proc.Id + "/stat");
          var processStatFields = statcontents.Substring (statcontents.LastIndexOf (')') + 1).Trim ().Split (' ');
          // The state letter follows the closing parenthesis of the command name; any state other than 'Z' makes this return false.
          hasExited = (processStatFields [0] == "Z");
        }
        catch (FileNotFoundException)
        {
          // In this catch, the process file was deleted by the time we got here.
          // Assume the process has exited
          hasExited = true;
        }
        // Do not catch other I/O exceptions
      }
      return hasExited;
    }
  }
}
