/*
 * Exposes the static Log as ILog. Each call forwards to the one-argument Log method of the same
 * name, which logs at Always visibility.
 */
namespace Melmedex.ACT.Core.Messages
{
  using Melmedex.ACT.Interfaces.Common;

  /// <summary>
  /// Extends log interface.
  /// </summary>
  class LogWrapper: ILog
  {
    public void WriteMessage(string message)
    {
      Log.WriteMessage(message);
    }

    public void WriteWarning(string message)
    {
      Log.WriteWarning(message);
    }

    public void WriteError(string message)
    {
      Log.WriteError(message);
    }
  }
}
