namespace Melmedex.ACT.Core.Messages
{
  using System;

  /// <summary>
  /// Writes straight to the console; it keeps no history, so Clear does nothing and Id stays 0.
  /// </summary>
  public class ConsoleLogStream : ILogStream
  {
    #region Constructors

    public ConsoleLogStream()
    {
      this.Id = 0;
    }

    #endregion

    #region Implementation of ILogStream

    public int Id { get; private set; }

    public void Clear()
    {
    }

    public void Write(string value)
    {
      Console.Write(value);
    }

    public override string ToString()
    {
      return string.Empty;
    }

    public string GetLastContent(int previousId, out bool cleared)
    {
      // The console keeps no positions or history, so every call reports a cleared log and returns
      // empty text.
      cleared = true;
      return this.ToString();
    }

    #endregion
  }
}
