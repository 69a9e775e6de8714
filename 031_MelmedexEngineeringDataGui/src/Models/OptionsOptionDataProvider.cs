/*
 * Builds a single-select option cell from the qualifier named by Property: its
 * QualificationOptions become both the choices and their labels, and its current Qualification is
 * passed as the selected value.
 */
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Models
{
    class OptionsOptionDataProvider : OptionDataProvider
    {
        public OptionsOptionDataProvider(IDataVariable variable, string property) : base(variable, property)
        {
        }

        public override TableCellInfo GetCellInfo()
        {

            // Both lists are filled identically in the same order, so each label equals its option
            // text; options "a" and "b" get labels "a" and "b".
            var options = new List<string>();
            var subOptions = new List<string>();
            var qua = Variable.GetQualifierByName(Property);

            foreach (string item in qua.QualificationOptions)
            {
                subOptions.Add(item);
                options.Add(item);
            }

            // IsMultiSelect is false, so the cell offers exactly one choice out of the qualifier's
            // options.
            var optionSpec = new OptionSpec
            {                
                IsMultiSelect = false,
                Access = SpecAccess.None,
                Options = options.ToArray(),
                OptionLabels = subOptions.ToArray()
            };
            

            return new TableCellInfo(optionSpec, qua.Qualification);
        }
    }

}
