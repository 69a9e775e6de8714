/*
 * Holds three settable strings, Input, Output and Error. The constructor sets each one to an empty
 * string when it is omitted.
 */
namespace Melmedex.ACT.Core.Messages
{
  using Melmedex.ACT.Interfaces.Common;

  public class IOStream : IIOStream
  {
    #region Constructors

    public IOStream(string input = "", string output = "", string error = "")
    {
      this.Input = input;
      this.Output = output;
      this.Error = error;
    }

    #endregion

    #region Implementation of IIOStream

    public string Input { get; set; }

    public string Output { get; set; }

    public string Error { get; set; }

    #endregion
  }
}
