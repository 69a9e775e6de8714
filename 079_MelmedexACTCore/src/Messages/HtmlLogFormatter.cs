/*
 * Renders log content as HTML fragments: a header that opens the page and defines CSS for the
 * error, stack and warning classes, a matching footer, and one div per entry whose class picks its
 * colour. Message, warning and single-text error entries all go through FormatEntry, which first
 * turns line breaks into br tags. The error-with-stack variant nests a second div inside the error
 * div. The pieces only form a complete page when a caller writes Header, then the entries, then
 * Footer, as Log.ToString does when asked to include them.
 */
namespace Melmedex.ACT.Core.Messages
{
  using System;
  using System.IO;

  public class HtmlLogFormatter : ILogFormatter
  {
    #region Properties

    #region Implementation of ILogFormatter

    /// <summary>
    /// Leaves the body element open so that entries written afterwards fall inside it; Footer
    /// closes body and html.
    /// </summary>
    public string Header
    {
      get
      {
        // StringWriter.WriteLine ends each line with Environment.NewLine, so the markup keeps one
        // tag per line.
        StringWriter stream = new StringWriter();
        stream.WriteLine("<html>");
        stream.WriteLine("  <head>");
        stream.WriteLine("      <meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\"/>");
        stream.WriteLine("      <style type=\"text/css\">");
        stream.WriteLine("          body { font-family: 'Courier New', Courier, monospace; font-size: 12px; }");
        stream.WriteLine("          .error {");
        stream.WriteLine("              color: red;");
        stream.WriteLine("          }");
        stream.WriteLine("          .stack {");
        stream.WriteLine("              color: red;");
        stream.WriteLine("              margin-left: 20px;");
        stream.WriteLine("              margin-bottom: 3px;");
        stream.WriteLine("              padding-left: 5px;");
        stream.WriteLine("              border-left: 1px solid red;");
        stream.WriteLine("          }");
        stream.WriteLine("          .warning {");
        stream.WriteLine("              color: #FF7400;");
        stream.WriteLine("          }");
        stream.WriteLine("      </style>");
        stream.WriteLine("  </head>");
        stream.WriteLine("  <body>");
        return stream.ToString();
      }
    }

    public string Footer
    {
      get
      {
        StringWriter stream = new StringWriter();
        stream.WriteLine("  </body>");
        stream.WriteLine("</html>");
        return stream.ToString();
      }
    }

    public string BlankLine
    {
      get
      {
        return "<br>";
      }
    }

    /// <summary>
    /// Writes a level-one heading with the text, then the current local time from DateTime.Now in
    /// its default string form, then a break and an empty line.
    /// </summary>
    public string FormatSession(string message)
    {
      StringWriter stream = new StringWriter();
      // The text is joined by concatenation rather than passed as a format argument, so any braces
      // in it are written as they are.
      stream.WriteLine("      <h1>" + message + "</h1>");
      stream.WriteLine("      <div>{0}</div>", DateTime.Now);
      stream.WriteLine("      <br>");
      stream.WriteLine();
      return stream.ToString();
    }

    /// <summary>
    /// The header defines no rule for the "message" class, so plain messages take the body's
    /// default font and colour.
    /// </summary>
    public string FormatMessage(string message)
    {
      return FormatEntry(message, "message");
    }

    public string FormatWarning(string warning)
    {
      return FormatEntry(warning, "warning");
    }

    public string FormatError(string error)
    {
      return FormatEntry(error, "error");
    }


    /// <summary>
    /// Both texts get their line breaks converted. The stack div sits inside the error div, so it
    /// picks up the red colour, the 20px indent and the left border.
    /// </summary>
    public string FormatError(string error, string stack)
    {
      StringWriter stream = new StringWriter();
      error = ReplaceNewLine(error);
      stack = ReplaceNewLine(stack);
      stream.WriteLine("      <div class=\"error\">");
      // The text is passed as the format argument, not as the format string, so braces inside it
      // are not read as format items.
      stream.WriteLine("          {0}", error);
      stream.WriteLine("          <div class=\"stack\">");
      stream.WriteLine("              {0}", stack);
      stream.WriteLine("          </div>");
      stream.WriteLine("      </div>");
      return stream.ToString();
    }

    /// <summary>
    /// The class name is written into the class attribute, so it must match a class defined in
    /// Header to get styling.
    /// </summary>
    private static string FormatEntry(string message, string className)
    {
      StringWriter stream = new StringWriter();
      message = ReplaceNewLine(message);
      stream.WriteLine("      <div class=\"{0}\">", className);
      stream.WriteLine("          {0}", message);
      stream.WriteLine("      </div>");
      return stream.ToString();
    }

    /// <summary>
    /// Example: "a\nb" becomes "a&lt;br/&gt;" followed by Environment.NewLine and then "b", so the
    /// HTML source keeps its line breaks next to the rendered ones.
    /// </summary>
    private static string ReplaceNewLine(string str)
    {
      // NewLine : "\n\r" -- take this into account first then if any part left, take "\n"
      return str.Replace("\n\r", "<br/>").Replace("\n", "<br/>").Replace("<br/>", "<br/>" + Environment.NewLine);
    }

    #endregion

    #endregion
  }
}
