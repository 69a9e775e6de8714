/*
 * Builds localized display names for material properties and variable tables by joining a type
 * name with an optional definition method and behavior, each placed before or after the type name
 * according to its affix. The two object overloads gather those strings and affixes from a
 * variable table, from qualifier-matched property data, or from the property itself. They then
 * pass them to the string overload, which validates the affixes, orders the words and localizes
 * the joined text.
 */
using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Utilities
{
    public static class LocaleHelper
    {
        /// <summary>
        /// The behavior is always placed as a prefix, while the definition method goes where the
        /// table's own DefinitionAffix puts it.
        /// </summary>
        public static string GetFullDisplayNameForVariableTable(IVariableTable varTable)
        {
            return GetFullDisplayNameForMaterialProperty(varTable.TypeName, varTable.DefinitionMethod, varTable.DefinitionAffix, varTable.Behavior, "prefix");
        }

        public static string GetFullDisplayNameForMaterialProperty(IMaterialProperty matProp, bool displaySymbol = false)
        {
            // Property data is looked up by the property's own type name and qualifiers. When none
            // matches, the property's fields are used with an affix derived by UtilHelper, and
            // displaySymbol has no effect on that path.
            IMaterialPropertyData matPropData = matProp.GetMaterialPropertyDataByQualifier(matProp.TypeName, matProp.QualifierColl);
            if (matPropData == null)
            {
                // This is only used for display purpose; however, if we do not have the matdata and
                // the matprop, it does not necessarily mean the definition method should be null.
                string defAffix = UtilHelper.GetDefinitionAffixForMaterialProperty(matProp);
                return GetFullDisplayNameForMaterialProperty(matProp.TypeName, matProp.DefinitionMethod, defAffix, matProp.Behavior, "prefix");
            }
            else
            {
                if (!displaySymbol)
                {
                    return GetFullDisplayNameForMaterialProperty(matPropData.TypeName, matPropData.DefinitionMethod, matPropData.DefinitionAffix, matPropData.Behavior, "prefix");
                }
                else
                {
                    // In symbol mode the symbol travels in the definition-method slot, so the
                    // result reads as the localized type name, a comma and the symbol.
                    return GetFullDisplayNameForMaterialProperty(matPropData.TypeName, matPropData.Symbol(), matPropData.DefinitionAffix, matPropData.Behavior, "prefix", displaySymbol);
                }
            }
        }

        public static string GetFullDisplayNameForMaterialProperty(string typeName, string defMethod, string defAffix, string behavior, string behaviorAffix = "prefix", bool displaySymbol = false)
        {
            // Null collapses to String.Empty so later checks and concatenations only need
            // IsNullOrEmpty.
            defMethod = String.IsNullOrEmpty(defMethod) ? String.Empty : defMethod;
            behavior = String.IsNullOrEmpty(behavior) ? String.Empty : behavior;

            // Symbol mode returns before any validation, so an empty type name or an invalid affix
            // does not throw on this path.
            if (displaySymbol)
            {
                return Locale.LocalizeString(typeName) + (String.IsNullOrEmpty(defMethod) ? String.Empty : ", " + defMethod);
            }

            if (String.IsNullOrEmpty(typeName))
            {
                throw new ArgumentNullException("TypeName can not be null or empty.");
            }

            // An affix is validated only when its part is present; an empty definition method or
            // behavior never has its affix checked.
            if (!String.IsNullOrEmpty(defMethod) && !UtilHelper.IsValidAffix(defAffix))
            {
                throw new ArgumentNullException("defAffix", "Invalid definition affix of : " + defAffix + ", For : " + typeName + " " + defMethod + " " + behavior);
            }
            if (!String.IsNullOrEmpty(behavior) && !UtilHelper.IsValidAffix(behaviorAffix))
            {
                throw new ArgumentNullException("behaviorAffix", "Invalid behavior affix of : " + behaviorAffix + ", For : " + typeName + " " + defMethod + " " + behavior);
            }

            // A missing part drops its affix, and a none or hide affix is cleared too, so from
            // here an empty affix means that side sets no placement.
            defAffix = String.IsNullOrEmpty(defMethod) ? String.Empty : defAffix;
            behaviorAffix = String.IsNullOrEmpty(behavior) ? String.Empty : behaviorAffix;

            defAffix =  UtilHelper.IsNoneOrHide(defAffix) ? String.Empty : defAffix;
            behaviorAffix = UtilHelper.IsNoneOrHide(behaviorAffix) ? String.Empty : behaviorAffix;

            // With no affix left, the name comes from GetDisplayMaterialPropertyName instead of
            // LocalizeString, and no method or behavior text is added.
            if (String.IsNullOrEmpty(behaviorAffix) && String.IsNullOrEmpty(defAffix))
            {
                return Locale.GetDisplayMaterialPropertyName(typeName);
            }

            String rslt = String.Empty;
            
            // With behavior B, method M and type T, both affixes prefix gives "B M T", and both
            // postfix or suffix gives "T B M".
            if (UtilHelper.AreAffixSame(behaviorAffix, defAffix))
            {
                if (UtilHelper.IsPrefix(behaviorAffix))
                {
                    rslt = (String.IsNullOrEmpty(behavior) ? String.Empty : behavior + " ") +
                               (String.IsNullOrEmpty(defMethod) ? String.Empty : defMethod + " ") +
                               typeName;
                    return Locale.LocalizeString(rslt);
                }
                else if (UtilHelper.IsPostfixOrSuffix(behaviorAffix))
                {
                    // This result is not returned here but falls through to the shared
                    // LocalizeString call at the end.
                    rslt = typeName +
                               (String.IsNullOrEmpty(behavior) ? String.Empty : " " + behavior) +
                               (String.IsNullOrEmpty(defMethod) ? String.Empty : " " + defMethod);
                }
                else
                {
                    throw new Exception("Invalid affix case.  This should never happen.");
                }
            }
            else
            {
                // Mixed placements for B, M and T: behavior prefix with method postfix gives "B T
                // M", and behavior postfix with method prefix gives "M T B". An empty affix fits
                // either pattern, and the first test wins when both could apply.
                if ((String.IsNullOrEmpty(behaviorAffix) || UtilHelper.IsPrefix(behaviorAffix)) &&
                    (UtilHelper.IsPostfixOrSuffix(defAffix) || String.IsNullOrEmpty(defAffix)
                )) {
                    rslt = (String.IsNullOrEmpty(behavior) ? String.Empty : behavior + " ") +
                    typeName +
                    (String.IsNullOrEmpty(defMethod) ? String.Empty : " " + defMethod);
                }
                else if ((String.IsNullOrEmpty(behaviorAffix) || UtilHelper.IsPostfixOrSuffix(behaviorAffix)) &&
                    (UtilHelper.IsPrefix(defAffix) || String.IsNullOrEmpty(defAffix)
                )) {
                    rslt = (String.IsNullOrEmpty(defMethod) ? String.Empty : defMethod + " ") +
                    typeName +
                    (String.IsNullOrEmpty(behavior) ? String.Empty : " " + behavior);
                }
                else
                {
                    throw new Exception("Invalid affix case.  This should never happen.");
                }
            }

            return Locale.LocalizeString(rslt);
        }
    }
}
