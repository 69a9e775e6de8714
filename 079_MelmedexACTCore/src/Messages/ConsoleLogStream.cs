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
      return Console.Out.ToString();
    }

    public string GetLastContent(int previousId, out bool cleared)
    {
      // The console keeps no positions, so every call reports a cleared log and returns the whole
      // text.
      cleared = true;
      return this.ToString();
    }

    #endregion
  }
}
