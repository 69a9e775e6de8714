/*
 * Carries a read position Id, a cleared flag and content text, and passes them through one string
 * of the form id_cleared_content.
 */
namespace Melmedex.ACT.Core.Messages
{
  public class LogPartialInfo
  {
    public int Id;
    public bool Cleared;
    public string Content = "";

    public LogPartialInfo(int id, bool cleared, string content)
    {
      this.Id = id;
      this.Cleared = cleared;
      this.Content = content;
    }

    /// <summary>
    /// Splitting into at most three parts keeps underscores inside the content. For example,
    /// "5_False_a_b" gives Id 5, Cleared false and Content "a_b".
    /// </summary>
    public LogPartialInfo(string buffer)
    {
      string[] sepBuffer = buffer.Split(new char[] {'_'}, 3);
      this.Id = int.Parse(sepBuffer[0]);
      this.Cleared = bool.Parse(sepBuffer[1]);
      this.Content = sepBuffer[2];
    }

    public override string ToString()
    {
      return string.Format("{0}_{1}_{2}", this.Id, this.Cleared, this.Content);
    }
  }
}
