// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Melmedex.Utilities.FormatWriter
{
    /// <summary>Writes lines of fields to a text file, separated by a delimiter; comment lines start with '#'.</summary>
    public partial class DelimitedFormatWriter : IDisposable
    {
        private readonly TextWriter _writer;

        public DelimitedFormatWriter(string fileName, bool append, string delimiter)
        {
            _writer = new StreamWriter(fileName, append);
            Delimiter = delimiter;
        }

        public string Delimiter { get; }

        public void WriteCommentedLine(string text)
        {
            _writer.WriteLine("# " + text);
        }

        public void WriteLineFields(LineFields fields)
        {
            // A null line separates blocks of lines (017's chart exports): an empty line.
            if (fields == null) { _writer.WriteLine(); return; }
            string line = string.Join(Delimiter, fields.Select(Format));
            _writer.WriteLine(fields is CommentedLineFields ? "# " + line : line);
        }

        private string Format(object field)
        {
            string text = field is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : field?.ToString() ?? "";
            if (text.Contains(Delimiter) || text.Contains("\"") || text.Contains("\n"))
                text = "\"" + text.Replace("\"", "\"\"") + "\"";
            return text;
        }

        public void Dispose()
        {
            _writer.Dispose();
        }
    }
}
