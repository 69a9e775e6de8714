/*
 * Keeps the log text in memory and lets readers fetch only the text added since their last read.
 * Each ToString or GetLastContent call increments Id and records the current text length under it.
 * A reader that passes that Id back later gets only the text after that point. Clear empties the
 * text and marks every Id up to the current one as cleared.
 */
namespace Melmedex.ACT.Core.Messages
{
  using System.IO;
  using System.Collections.Generic;

  public class StringLogStream : ILogStream
  {
    #region Constructors

    public StringLogStream()
    {
      this.Id = 0;
      this._stream = new StringWriter();
    }

    #endregion

    #region Private members

    private readonly StringWriter _stream;
    private Dictionary<int, int> _previousPosById = new Dictionary<int, int>();
    private int _clearId = 0;

    #endregion

    #region Implementation of ILogStream

    public int Id { get; private set; }

    public void Clear()
    {
      this._clearId = this.Id;
      this._previousPosById.Clear();
      _stream.GetStringBuilder().Clear();
    }

    public void Write(string value)
    {
      _stream.Write(value);
    }

    public override string ToString()
    {
      this.Id++;
      string content = _stream.ToString();
      // Id only grows and Clear empties the map, so this key is never already present and Add does
      // not collide.
      this._previousPosById.Add(this.Id, content.Length);
      return content;
    }

    public string GetLastContent(int previousId, out bool cleared)
    {
      cleared = false;
      // Example: after a Clear at Id 3, a reader passing 3 or less gets cleared set to true and
      // the whole current text.
      if (this._clearId >= previousId)
      {
        cleared = true;
        return this.ToString();
      }

      int previousPos = 0;
      // An unknown Id falls back to position 0, which returns all of the current text.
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
