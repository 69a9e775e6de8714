namespace Melmedex.MELMEDEX.DataModel.Tools
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Finds the scalar parameters a solver input file defines (NAME = value, or *SET,NAME,value).
    /// A constant gives the parameter its value; a parameter set from an expression starts at 0 and
    /// gets its value from the run. Names with a trailing underscore are hidden and left out.
    /// </summary>
    public class InputFileParser
    {
        private static readonly Regex Assignment = new Regex(@"^\s*([A-Za-z][A-Za-z0-9_]*)\s*=\s*(.+?)\s*$");
        private static readonly Regex SetCommand = new Regex(@"^\s*\*SET\s*,\s*([A-Za-z][A-Za-z0-9_]*)\s*,\s*(.+?)\s*$", RegexOptions.IgnoreCase);

        private readonly Dictionary<string, double> parameters = new Dictionary<string, double>();

        public Dictionary<string, double> Parameters
        {
            get { return parameters; }
        }

        public void ParseFile(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                int comment = line.IndexOf('!');
                string text = comment >= 0 ? line.Substring(0, comment) : line;
                Match match = Assignment.Match(text);
                if (!match.Success)
                {
                    match = SetCommand.Match(text);
                }
                if (!match.Success || match.Groups[1].Value.EndsWith("_"))
                {
                    continue;
                }
                double value;
                if (!double.TryParse(match.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    value = 0;
                }
                parameters[match.Groups[1].Value] = value;
            }
        }
    }
}
