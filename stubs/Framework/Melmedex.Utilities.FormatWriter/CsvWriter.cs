// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.FormatWriter
{
    /// <summary>A comma-separated values file.</summary>
    public class CsvWriter : DelimitedFormatWriter
    {
        public CsvWriter(string fileName, bool append) : base(fileName, append, ",") { }
    }
}
