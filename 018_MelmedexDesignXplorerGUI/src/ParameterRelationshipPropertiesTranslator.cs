/*
 * Turns one property of a data object into the spec that the property display uses, and may
 * rewrite the shown value and set an invalid-value tooltip. GetTranslatedSpecAndValue takes a
 * container read lock and hands off to GetTranslatedSpecAndValueNoLock. That method handles
 * ParameterRelationship objects case by case on the property name and otherwise returns a clone of
 * the type's member spec. The operator choice is built from the optimizer definition bound from
 * the model's Method property, and quantity-name properties go through
 * BuildSpecQuantityNameOption. Shared labels are resolved once in the static constructor.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;

using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    internal class ParameterRelationshipPropertiesTranslator
    {
        #region Declarations
        /// <summary>
        /// Shown to the user as operator labels beside the enum names used as option values; unlike
        /// the other labels, these are not localized.
        /// </summary>
        private const string _strLessThanOrEqualOperator = "<=";
        private const string _strGreaterThanOrEqualOperator = ">=";

        /// <summary>
        /// Assigned only in the static constructor, so each holds the text Format returned at that
        /// time for the life of the process.
        /// </summary>
        private static readonly string _strName;
        private static readonly string _strLeftExpressionValue;
        private static readonly string _strRightExpressionValue;
        private static readonly string _strPExpressionValuesGroup;
        private static readonly string _strExpressionUndefined;
        private static readonly string _strExpressionQuantityUndefined;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs once before the type is first used, which fills every readonly label before any
        /// translation method can read it.
        /// </summary>
        static ParameterRelationshipPropertiesTranslator()
        {
            _strName = Melmedex.Core.Locale.Message.Format("Name");
            _strLeftExpressionValue = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Left Expression");
            _strRightExpressionValue = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Right Expression");
            _strPExpressionValuesGroup = Melmedex.Core.Locale.Message.Format("Values");
            _strExpressionUndefined = Melmedex.Core.Locale.Message.Format("Expression Undefined");
            _strExpressionQuantityUndefined = Melmedex.Core.Locale.Message.Format("Expression Quantity Name Undefined");
        }
        #endregion

        #region Internal methods
        
        /// <summary>
        /// The out tooltip is cleared before the null check because an out parameter must be
        /// assigned on every path. The read lock on the object's container is held for the whole
        /// translation and released by the using block even if it throws.
        /// </summary>
        internal DataSpec GetTranslatedSpecAndValue(DataObject obj, string propertyName, ref object propertyValue, out string invalidValueTooltip)
        {
            invalidValueTooltip = string.Empty;
            if (obj == null)
                return null;

            // obj.Container is dereferenced here, so a non-null object must belong to a container.
            using (Melmedex.Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(obj.Container.ContainerReference))
            {
                return GetTranslatedSpecAndValueNoLock(obj, propertyName, ref propertyValue, out invalidValueTooltip);
            }
        }

        /// <summary>
        /// Does the same translation as GetTranslatedSpecAndValue without taking the container read
        /// lock; that method calls it while holding the lock.
        /// </summary>
        internal DataSpec GetTranslatedSpecAndValueNoLock(DataObject obj, string propertyName, ref object propertyValue, out string invalidValueTooltip)
        {
            invalidValueTooltip = string.Empty;
            if (obj == null)
                return null;

            // Matched by exact type string. Any other type skips every special case and reaches
            // the type-spec fallback at the end.
            string DataObjectType = obj.GetDataIdentifier().Type;
            if (DataObjectType == "ParameterRelationship")
            {
                // An empty expression only sets the tooltip and does not return. LeftExpression
                // and RightExpression match no later branch, so their spec still comes from the
                // fallback.
                if ((propertyName == "LeftExpression") && (((propertyValue == null) || string.IsNullOrEmpty(propertyValue.ToString()))))
                    invalidValueTooltip = _strExpressionUndefined;
                if ((propertyName == "RightExpression") && (((propertyValue == null) || string.IsNullOrEmpty(propertyValue.ToString()))))
                    invalidValueTooltip = _strExpressionUndefined;
                // Returns null unless the object is a ParameterRelationshipDataObject held in a
                // ModelContainer.
                if (propertyName == "RelationshipType")
                {
                    ParameterRelationshipDataObject parameterRelationship = obj as ParameterRelationshipDataObject;
                    ModelContainer owner = obj.Container as ModelContainer;
                    if ((owner == null) || (parameterRelationship == null))
                        return null;
                    // The optimizer definition comes from the model's Method reference. It decides
                    // which operators are offered and whether the choice is editable.
                    var metaModel = Commands.Addin.GetMetaModelFromContainerNoLock(Melmedex.Core.Commands.CurrentContext.AsQueryContext, obj.Container.ContainerReference);
                    var optMethod = (Melmedex.Core.DataModel.DataReference)Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetProperty(metaModel, "Method");
                    var optMethodFeature = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.Bind<IOptimizationMethodFeature>(optMethod);
                    var operatorType = BuildSpecOperatorOption(parameterRelationship, optMethodFeature.GetOptimizerDefinition());
                    // The option spec takes its selection as a one-element string array, so the
                    // scalar enum value is wrapped.
                    propertyValue = new string[] { propertyValue.ToString() };
                    return operatorType;
                }
                if (propertyName == "LeftExpressionQuantityName")
                {
                    ParameterRelationshipDataObject parameterRelationship = obj as ParameterRelationshipDataObject;
                    if (parameterRelationship == null)
                        return null;
                    // A missing quantity name is flagged only when a unit is set. With no unit, an
                    // empty quantity name raises no tooltip.
                    if (string.IsNullOrEmpty(parameterRelationship.LeftExpressionUnitName) == false)
                    {
                        if ((propertyValue == null) || string.IsNullOrEmpty(propertyValue.ToString()))
                            invalidValueTooltip = _strExpressionQuantityUndefined;
                    }
                    string label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Left Expression Quantity Name");
                    // propertyValue is passed by ref because the helper replaces it with either an
                    // array selection or a localized string.
                    DataSpec quantity = BuildSpecQuantityNameOption(ref propertyValue, label, parameterRelationship.LeftExpressionQuantityName, parameterRelationship.LeftExpressionUnitName);
                    return quantity;
                }
                if (propertyName == "RightExpressionQuantityName")
                {
                    ParameterRelationshipDataObject parameterRelationship = obj as ParameterRelationshipDataObject;
                    if (parameterRelationship == null)
                        return null;
                    if (string.IsNullOrEmpty(parameterRelationship.RightExpressionUnitName) == false)
                    {
                        if ((propertyValue == null) || string.IsNullOrEmpty(propertyValue.ToString()))
                            invalidValueTooltip = _strExpressionQuantityUndefined;
                    }
                    string label = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Right Expression Quantity Name");
                    DataSpec quantity = BuildSpecQuantityNameOption(ref propertyValue, label, parameterRelationship.RightExpressionQuantityName, parameterRelationship.RightExpressionUnitName);
                    return quantity;
                }
                // DisplayText is shown as a plain string labelled with the localized Name, and no
                // access level is set here.
                if (propertyName == "DisplayText")
                {
                    StringSpec stringSpec = new StringSpec()
                    {
                        Label = _strName
                    };
                    return stringSpec;
                }
                // If the stored text parses as a Quantity, it is shown through GetDisplayString,
                // converted first to the user unit of the chosen quantity name when one is set.
                // Text that does not parse is shown as stored.
                if (propertyName == "LeftExpressionValue")
                {
                    ParameterRelationshipDataObject parameter = obj as ParameterRelationshipDataObject;
                    // When the cast fails, propertyValue is left untouched but the labelled spec
                    // is still returned.
                    if (parameter != null)
                    {
                        Quantity quantity;
                        if (Quantity.TryParse(parameter.LeftExpressionValue, out quantity) == false)
                            propertyValue = parameter.LeftExpressionValue;
                        else
                        {
                            if (string.IsNullOrEmpty(parameter.LeftExpressionQuantityName))
                                propertyValue = Commands.Addin.GetDisplayString(quantity);
                            else
                                propertyValue = Commands.Addin.GetDisplayString(quantity.ConvertToUserUnit(parameter.LeftExpressionQuantityName));
                        }
                    }
                    StringSpec spec = new StringSpec()
                    {
                        Label = _strLeftExpressionValue,
                        Group = _strPExpressionValuesGroup
                    };
                    return spec;
                }
                // Same handling as LeftExpressionValue, using the right-side value and quantity
                // name.
                if (propertyName == "RightExpressionValue")
                {
                    ParameterRelationshipDataObject parameter = obj as ParameterRelationshipDataObject;
                    if (parameter != null)
                    {
                        Quantity quantity;
                        if (Quantity.TryParse(parameter.RightExpressionValue, out quantity) == false)
                            propertyValue = parameter.RightExpressionValue;
                        else
                        {
                            if (string.IsNullOrEmpty(parameter.RightExpressionQuantityName))
                                propertyValue = Commands.Addin.GetDisplayString(quantity);
                            else
                                propertyValue = Commands.Addin.GetDisplayString(quantity.ConvertToUserUnit(parameter.RightExpressionQuantityName));
                        }
                    }
                    StringSpec spec = new StringSpec()
                    {
                        Label = _strRightExpressionValue,
                        Group = _strPExpressionValuesGroup
                    };
                    return spec;
                }
            }
            // Fallback for every other property and object type.
            return obj.TypeSpec.GetMember(propertyName).Clone();
        }
         #endregion

        #region Private methods
        /// <summary>
        /// The choice depends on how many quantity names the unit maps to. With two or more names,
        /// or exactly one name while no quantity name is stored yet, it returns an editable
        /// single-select list. With one name already chosen, or no names at all, it returns a
        /// read-only string. For example, one mapped name plus a stored quantity name gives the
        /// read-only string.
        /// </summary>
        private DataSpec BuildSpecQuantityNameOption(ref object propertyValue, string label, string valueQuantityName, string valueUnitName)
        {
            string[] values = ListOperations.GetArray(UnitsManager.GetQuantityNamesForUnit(valueUnitName));
            DataSpec spec = null;
            if ((values != null) && ((values.Length > 1) || ((values.Length == 1) && (string.IsNullOrEmpty(valueQuantityName)))))
            {
                OptionSpec quantitySpec = new OptionSpec()
                {
                    IsMultiSelect = false,
                    OptionLabels = GetLocalizedStrings(values),
                    Options = values,
                    Access = SpecAccess.Editable,
                    Label = label
                };
                spec = quantitySpec;
                // A null value becomes a one-element array holding an empty string, so the option
                // spec always receives a selection array.
                if (propertyValue != null)
                    propertyValue = new string[] { propertyValue.ToString() };
                else
                    propertyValue = new string[] { string.Empty };
                
            }
            else
            {
                spec = new StringSpec
                {
                    Access = SpecAccess.Read,
                    Label = label
                };
                if (propertyValue != null)
                    propertyValue = GetLocalizedStrings(new string[] { (string)propertyValue })[0];
            }
            return spec;
        }

        /// <summary>
        /// An operator is listed if the relationship already uses it or the method supports it, so
        /// a current value stays displayable. For example, with no method definition and
        /// LessThanOutput set, the result is a single read-only "&lt;=" option.
        /// </summary>
        private OptionSpec BuildSpecOperatorOption(ParameterRelationshipDataObject relationship, BaseOptimizerDefinition methodDefinition)
        {
            string operatorName = Melmedex.Core.Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", "Operator");
            var optionLabelValuePairs = new Dictionary<string, string>();
            if (relationship.RelationshipType == enumParameterRelationshipType.LessThanOutput ||
                IsSupportedOperator(enumParameterRelationshipType.LessThanOutput, methodDefinition))
            {
                optionLabelValuePairs.Add(enumParameterRelationshipType.LessThanOutput.ToString(),
                    _strLessThanOrEqualOperator);
            }

            if (relationship.RelationshipType == enumParameterRelationshipType.GreaterThanOutput ||
                IsSupportedOperator(enumParameterRelationshipType.GreaterThanOutput, methodDefinition))
            {
                optionLabelValuePairs.Add(enumParameterRelationshipType.GreaterThanOutput.ToString(),
                    _strGreaterThanOrEqualOperator);
            }
            
            var optionSpec = new OptionSpec
            {
                IsMultiSelect = false,
                Access = (methodDefinition != null ? SpecAccess.Editable : SpecAccess.Read),
                Options = new string[optionLabelValuePairs.Count],
                OptionLabels = new string[optionLabelValuePairs.Count],
                Label = operatorName
            };

            // Dictionary Keys and Values enumerate in matching order, so Options[i] always pairs
            // with OptionLabels[i].
            optionLabelValuePairs.Keys.CopyTo(optionSpec.Options, 0);
            optionLabelValuePairs.Values.CopyTo(optionSpec.OptionLabels, 0);

            return optionSpec;
        }

        /// <summary>
        /// Returns false when there is no definition or it does not support parameter relationships
        /// at all. Otherwise it asks the matching less-than or greater-than check, and any other
        /// relationship type counts as supported.
        /// </summary>
        private bool IsSupportedOperator(enumParameterRelationshipType relationshipType, BaseOptimizerDefinition methodDefinition)
        {
            if (methodDefinition == null)
                return false;

            if (!methodDefinition.ParameterRelationshipSupported())
                return false;

            switch (relationshipType)
            {
                case enumParameterRelationshipType.LessThanOutput:
                    return methodDefinition.LessThanConstraintSupported();
                case enumParameterRelationshipType.GreaterThanOutput:
                    return methodDefinition.GreaterThanConstraintSupported();
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns null for null input. Otherwise the output has the same length and order as the
        /// input, which the paired Options and OptionLabels arrays and the [0] lookup rely on.
        /// </summary>
        private string[] GetLocalizedStrings(string[] values)
        {
            if (values == null)
                return null;
            List<string> strValues = new List<string>();
            foreach (string value in values)
            {
                strValues.Add(Melmedex.Core.Locale.Message.FormatWithContext("Melviren.Units.GUI", value));
            }
            return strValues.ToArray();
        }
        #endregion
    }
}
