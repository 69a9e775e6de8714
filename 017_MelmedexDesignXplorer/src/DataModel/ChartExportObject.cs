/*
 * Holds the parts of an exported chart as line collections and flattens them into one sequence in
 * file order.
 */
using System.Collections.Generic;
using Melmedex.Utilities.FormatWriter;

namespace Melmedex.DesignXplorer.DataModel
{
    public class ChartExportObject
    {
        // property: ChartDescription
        public List<CommentedLineFields> ChartDescription { get { return _chartDescriptions; } }
        /// <summary>
        /// The properties expose these readonly instances, so callers fill descriptions and rows by
        /// adding to them rather than replacing them.
        /// </summary>
        private readonly List<CommentedLineFields> _chartDescriptions = new List<CommentedLineFields>();

        // property: ParamDescription
        public CommentedLineFields ParamDescription { get { return _paramDescription; } }
        private readonly CommentedLineFields _paramDescription = new CommentedLineFields();

        // property: DataHeader
        public LineFields DataHeader { get { return _dataHeader; } }
        private readonly LineFields _dataHeader = new LineFields();

        // property: Rows
        public List<LineFields> Rows { get { return _rows; } }
        private readonly List<LineFields> _rows = new List<LineFields>();

        /// <summary>
        /// Lines are yielded lazily in a fixed order: each chart description line, then the
        /// parameter description, then the data header, then each data row. The lists are read when
        /// the sequence is enumerated, not when this method is called.
        /// </summary>
        public IEnumerable<LineFields> ConvertToLineFields()
        {
            foreach (CommentedLineFields commentedLineFields in _chartDescriptions)
                yield return commentedLineFields;
            yield return _paramDescription;
            yield return _dataHeader;
            foreach (LineFields lineFields in _rows)
                yield return lineFields;
        }
    }
}
