/*
 * Builds a boolean table cell from the wrapped variable's qualifier named by Property, parsing
 * that qualifier's Qualification text into the cell value.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Bool option panel
    /// </summary>
    class BoolOptionDataProvider : OptionDataProvider
    {
        public BoolOptionDataProvider(IDataVariable variable, string property) : base(variable, property)
        {
        }

        public override TableCellInfo GetCellInfo()
        {
            // bool.Parse accepts only "True" or "False" in any case, ignoring surrounding
            // whitespace; any other text throws FormatException.
            var choice = bool.Parse(Variable.GetQualifierByName(Property.ToString()).Qualification);
            return new TableCellInfo(choice,false);
        }
    }
}
