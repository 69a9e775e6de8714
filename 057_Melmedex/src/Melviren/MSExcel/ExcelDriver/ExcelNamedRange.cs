using System;

namespace Melviren.MSExcel.ExcelDriver
{
    /// <summary>
    /// Class that defines the information needed by an Excel Named Range Filter.
    /// </summary>
    public class ExcelNamedRange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelNamedRange"/> class.
        /// </summary>
        /// <param name="name">The name of the range, eg RangeFilterName</param>
        /// <param name="address">The address of the range, eg [Book.xlsx]Sheet1!RangeFilterName.</param>
        /// <param name="state">The initial state must be Enabled or Disabled.</param>
        public ExcelNamedRange(string name, string address, FilterState state)
        {
            Name = name;
            // An empty address refers to the local workbook or worksheet.
            Address = address;
            State = state;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelNamedRange"/> class.
        /// </summary>
        /// <param name="name">The name of the range, eg RangeFilterName</param>
        /// <param name="state">The initial state must be Enabled or Disabled.</param>
        public ExcelNamedRange(string name, FilterState state) : this(name, string.Empty, state)
        {
        }


        /// <summary>
        /// Gets the name of the range, eg RangeFilterName.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the address of the range, eg [Book.xlsx]Sheet1!RangeFilterName.
        /// Use empty string to map to local/current workbook or worksheet.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Gets or sets the state of the named range filter.
        /// </summary>
        /// <value>The state of the named range filter.</value>
        public FilterState State { get; set; }
    }
}
