/*
 * Supplies a table cell that holds the raw Qualification text of the qualifier named by Property,
 * passing it through unchanged with no parsing or localization, unlike the boolean and header
 * providers.
 */
using Melmedex.EngineeringData.Core;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Text option panel data provider
    /// </summary>
    internal class TextOptionsDataProvider : OptionDataProvider
    {
        public TextOptionsDataProvider(IDataVariable variable, string property) : base(variable, property)
        {
        }

        public override TableCellInfo GetCellInfo()
        {
            var msg = Variable.GetQualifierByName(Property).Qualification;
            return new TableCellInfo(msg, false);
        }
    }
}
