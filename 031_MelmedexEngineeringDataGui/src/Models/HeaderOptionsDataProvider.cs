/*
 * Supplies a header cell for an option panel, showing the localized name of the qualifier that
 * Property selects on the wrapped variable.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Class for Header option panel data
    /// </summary>
    class HeaderOptionsDataProvider : OptionDataProvider
    {
        public HeaderOptionsDataProvider(IDataVariable variable, string property) : base(variable, property)
        {
        }

        public override TableCellInfo GetCellInfo()
        {
            // Reads the qualifier's Name rather than its Qualification, so the header labels the
            // option instead of showing its current value.
            var headerText = Variable.GetQualifierByName(Property).Name;
            return new TableCellInfo(Gui.Locale.LocalizeQualifier(headerText), false);
        }
    }
}
