/*
 * Works like StringLogStream when it is built without a delegate, keeping the text in a local
 * StringWriter with read positions tagged by Id. When it is built with a delegate, every Clear,
 * Write and read goes to that delegate instead, along with a SynchronizeAction and the current
 * Log.Status. Reads parse the returned id_cleared_content string through LogPartialInfo and adopt
 * its Id. The delegate constructor creates no local writer, and every method returns early while a
 * delegate is set.
 */
namespace Melmedex.ACT.Core.Messages
{

  using System;
  using System.IO;
  using System.Collections.Generic;

  /// <summary>
  /// A StreamLog with the capability to synchronize
  /// the treatment of input into the stream between
  /// 2 AppDomains.
  /// </summary>
  public class SynchronizedLogStream : ILogStream
  {
    #region Constructors

    public SynchronizedLogStream()
    {
      this.Id = 0;
      this._stream = new StringWriter();
    }

    public SynchronizedLogStream(Func<SynchronizeAction, LogStatus, string, string> synchronizeAction)
    {
      this.Id = 0;
      this.SynchronizeAction = synchronizeAction;
    }

    #endregion

    #region Private members

    private readonly StringWriter _stream;

    private Dictionary<int, int> _previousPosById = new Dictionary<int, int>();

    private int _clearId = 0;

    #endregion

    #region Properties

    public int Id
    {
      get;
      private set;
    }

    /// <summary>
    /// Takes the action, the log status and a text argument: the appended text for Append, an empty
    /// string for Clear, and a previous Id as a decimal string for Get. Its return value is only
    /// read for Get.
    /// </summary>
    public Func<SynchronizeAction, LogStatus, string, string> SynchronizeAction
    {
      get;
      private set;
    }

    #endregion

    #region Implementation of ILogStream

    public void Clear()
    {
      if (this.SynchronizeAction != null)
      {
        // With a delegate set, the clear is left to the delegate, and the local Id map and clear
        // marker are left untouched.
        this.SynchronizeAction(Melmedex.ACT.Core.Messages.SynchronizeAction.Clear, Log.Status, "");
        return;
      }

      this._clearId = this.Id;
      this._previousPosById.Clear();
      _stream.GetStringBuilder().Clear();
    }

    public void Write(string value)
    {
      if (this.SynchronizeAction != null)
      {
        this.SynchronizeAction(Melmedex.ACT.Core.Messages.SynchronizeAction.Append, Log.Status, value);
        return;
      }

      _stream.Write(value);
    }

    public override string ToString()
    {
      if (this.SynchronizeAction != null)
      {
        // Asks for content since Id 0. The cleared flag in the reply is ignored here because
        // ToString has no way to report it.
        string buffer = this.SynchronizeAction(Melmedex.ACT.Core.Messages.SynchronizeAction.Get, Log.Status, "0");
        LogPartialInfo partialInfo = new LogPartialInfo(buffer);
        this.Id = partialInfo.Id;
        return partialInfo.Content;
      }

      this.Id++;
      string content = _stream.ToString();
      this._previousPosById.Add(this.Id, content.Length);
      return content;
    }

    public string GetLastContent(int previousId, out bool cleared)
    {
      cleared = false;
      if (this.SynchronizeAction != null)
      {
        // The reply's Id becomes this stream's Id, so the next call can pass it back as
        // previousId.
        string buffer = this.SynchronizeAction(Melmedex.ACT.Core.Messages.SynchronizeAction.Get, Log.Status, previousId.ToString());
        LogPartialInfo partialInfo = new LogPartialInfo(buffer);
        this.Id = partialInfo.Id;
        cleared = partialInfo.Cleared;
        return partialInfo.Content;
      }

      // From here on the logic matches StringLogStream: a read at or before the last clear returns
      // everything, and any other read returns the suffix from the recorded position.
      if (this._clearId >= previousId)
      {
        cleared = true;
        return this.ToString();
      }

      int previousPos = 0;
      if (this._previousPosById.ContainsKey(previousId))
      {
        previousPos = this._previousPosById[previousId];
      }

      string content = _stream.ToString();
      this.Id++;
      this._previousPosById.Add(this.Id, content.Length);
      return content.Substring(previousPos);
    }

    #endregion
  }
}
