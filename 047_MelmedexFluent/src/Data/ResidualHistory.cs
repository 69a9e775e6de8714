/*
 * Reads a solver transcript's residual table into a list of column names and a list of rows, each
 * an iteration number with one value per column, skipping every line that does not fit. Read loads
 * the whole file at once and returns an empty history when the path is null, empty or missing.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Data
{
    /// <summary>
    /// The residual history a solver transcript holds: a heading line "iter  continuity  x-velocity ..."
    /// followed by lines of the iteration number and one value per heading.
    /// </summary>
    public class ResidualHistory
    {
        public ResidualHistory()
        {
            Columns = new List<string>();
            Rows = new List<KeyValuePair<int, double[]>>();
        }

        /// <summary>The residuals' names, in the transcript's order.</summary>
        public List<string> Columns { get; private set; }

        /// <summary>The iterations and their residuals, one value per column.</summary>
        public List<KeyValuePair<int, double[]>> Rows { get; private set; }

        public static ResidualHistory Read(string transcript)
        {
            ResidualHistory history = new ResidualHistory();
            if (string.IsNullOrEmpty(transcript) || !File.Exists(transcript)) return history;
            string[] lines;
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing.
            using (FileStream stream = new FileStream(transcript, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                lines = reader.ReadToEnd().Split('\n');
            }
            foreach (string line in lines)
            {
                string[] words = line.Split(new[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2) continue;
                // A later "iter" heading replaces the columns, so the rows after it are read
                // against the newest heading.
                if (words[0] == "iter")
                {
                    history.Columns.Clear();
                    history.Columns.AddRange(words.Skip(1));
                    continue;
                }
                int iteration;
                // A row needs a heading before it, an integer first word and at least one word per
                // column, and any extra words are ignored. For example, under "iter continuity
                // x-velocity", the line "12 1.0e-03 2.5e-04 0:00:05 488" gives iteration 12 with
                // values [0.001, 0.00025].
                if (history.Columns.Count == 0 || words.Length < history.Columns.Count + 1 || !int.TryParse(words[0], out iteration)) continue;
                double[] values = new double[history.Columns.Count];
                bool numbers = true;
                for (int i = 0; i < values.Length && numbers; i++)
                {
                    numbers = double.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
                }
                // A single value that fails to parse drops the whole row.
                if (numbers) history.Rows.Add(new KeyValuePair<int, double[]>(iteration, values));
            }
            return history;
        }
    }
}
