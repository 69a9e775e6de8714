/*
 * Customizes how Excel range and setup properties appear in a property table. IsPropertyAvailable
 * claims three members: ValueQuantityName and Value on MSExcelRange, and UnitSystemName on
 * MSExcelSetup. GetPropertyRecord builds records for these members and returns null for any other.
 * The quantity name becomes a single-choice list of the quantities valid for the range's unit, and
 * the unit system becomes a list that starts with a None entry. Value edits are not intercepted
 * here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Units.Queries;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.Core.Commands;

namespace Melmedex.MSExcel.GUI
{
    internal sealed class DataReferencePropertyTranslator : DataReferenceTableModel.IDataReferencePropertyTranslator
    {
        public PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string memberName, object memberValue, int position)
        {
            if (entity.Type == "MSExcelRange")
            {
                if (memberName == "ValueQuantityName")
                {
                    DataSpec spec;
                    string value = memberValue as string;

                    object specValue;
                    // Restrict a unit value to its reasonable values
                    string unit = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, entity, "Unit");
                    ReadOnlyCollection<string> quantities = GetQuantityNames(unit);
                    // Worked cases: a unit matching two quantities gives a drop-down. One quantity
                    // with an empty value also gives a drop-down, so the single choice can be
                    // picked. One quantity with a value already set, or a failed lookup (null),
                    // gives read-only text.
                    if (quantities != null && (quantities.Count > 1 || (quantities.Count == 1 && string.IsNullOrEmpty(value))))
                    {
                        OptionSpec optSpec = new OptionSpec();
                        optSpec.IsMultiSelect = false;
                        optSpec.OptionLabels = GetLocalizedStrings(quantities);
                        optSpec.Options = new List<string>(quantities).ToArray();
                        optSpec.Access = SpecAccess.Default;
                        // Option values are passed as a one-element string array holding the
                        // current selection.
                        specValue = new string[] { value };
                        spec = optSpec;
                    }
                    else
                    {
                        spec = new StringSpec();  // just as backup
                        spec.Access = SpecAccess.ReadOnly;
                        specValue = GetLocalizedString(value);
                    }
                    spec.Exposure = ExposureLevel.Basic;
                    spec.Label = Message.FormatWithContext("Melviren.MSExcel.Core", "Quantity Name");
                    return new PropertyRecord(entity, spec, memberName, specValue, false, position);
                }
                else if (memberName == "Value")
                {
                    // The type's Value spec is cloned so that marking it read-only affects only
                    // this record, not the spec held by the entity type.
                    QuantitySpec spec = (QuantitySpec)entity.GetTypeSpec(context).GetMember("Value").Clone();
                    spec.Access = SpecAccess.ReadOnly;
                    return new PropertyRecord(entity, spec, memberName, memberValue, false, position);
                }
            }
            else if (entity.Type == "MSExcelSetup")
            {
                if (memberName == "UnitSystemName")
                {
                    Output<ReadOnlyCollection<string>> outputNamesGetter = new Output<ReadOnlyCollection<string>>();
                    ReadOnlyCollection<string> values = GetUnitSystemsNamesQuery.InvokeAndWait(context, outputNamesGetter);
                    

                    // Internal value for none is an empty string "" so the display names and units are desisible 
                    // Add none to the list at 0 position
                    List<string> displayUnitSystemNames = new List<string>(GetLocalizedStrings(outputNamesGetter.Get()));
                    displayUnitSystemNames.Insert(0, Melmedex.Core.Locale.Message.Format("None"));

                    List<string> internalUnitSystemNames = new List<string>(values);
                    // An empty string is the stored value that stands for None.
                    internalUnitSystemNames.Insert(0, String.Empty);

                    OptionSpec spec = new OptionSpec();
                    spec.IsMultiSelect = false;
                    spec.OptionLabels = displayUnitSystemNames.ToArray();

                    spec.Options = internalUnitSystemNames.ToArray();
                    spec.Access = SpecAccess.Default;
                    spec.Label = Message.FormatWithContext("Melviren.MSExcel.Core", "Unit System Name");
                    spec.Group = Message.FormatWithContext("Melviren.MSExcel.Core", "Setup"); // This is common Setup group
                    // A null stored value becomes an empty string, which selects the None option.
                    return new PropertyRecord(entity, spec, memberName, new string[] { memberValue == null ? string.Empty : memberValue.ToString() }, false, position);
                }
            }
            return null;
        }

        public bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue)
        {
            if (entity.Type == "MSExcelRange")
            {
                if (memberName == "ValueQuantityName" ||
                   memberName == "Value")
                {
                    return true;
                }
            }
            else if (entity.Type == "MSExcelSetup")
            {
                if (memberName == "UnitSystemName")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for every member; setting values gets no special handling here.
        /// </summary>
        public bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue)
        {
            return false;
        }

        private static ReadOnlyCollection<string> GetQuantityNames(string unit)
        {
            ReadOnlyCollection<string> quantities = null;
            // A missing unit is treated as dimensionless, giving exactly one quantity.
            if (string.IsNullOrEmpty(unit))
            {
                quantities = new ReadOnlyCollection<string>(new List<string>(new string[] { "Dimensionless" }));
            }
            else
            {
                try
                {
                    quantities = Melmedex.Core.Units.UnitsManager.GetQuantityNamesForUnit(unit);
                }
                catch
                {
                }
            }
            return quantities;
        }

        private static string[] GetLocalizedStrings(IEnumerable<string> values)
        {
            // A null input gives an empty array rather than null.
            if (values == null)
            {
                return new string[0];
            }
            List<string> localizedValues = new List<string>();
            foreach (string value in values)
            {
                localizedValues.Add(GetLocalizedString(value));
            }
            return localizedValues.ToArray();
        }

        private static string GetLocalizedString(string value)
        {
            // Empty or null names map to an empty string; other names are localized in the units
            // GUI context.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            string result = Message.FormatWithContext("Melviren.Units.GUI", value);
            return result;
        }
    }
}
