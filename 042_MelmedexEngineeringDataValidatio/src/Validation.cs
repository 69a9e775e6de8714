/*
 * Builds the user-facing text for validation failures in engineering material data and defines the
 * objects that carry validation outcomes. Locale localizes variable and property names and places
 * them into fixed message templates through Melmedex.Core.Locale.Message.Format, returning
 * finished strings to its callers. ValidationResult pairs a validity flag and a message with an
 * optional fix object, which it keeps only when that object reports it can fix the problem.
 * DataValidationResult keys ValidationResult objects by row index for one variable. Rows are added
 * through its exposed dictionary, and its accessors only read or update rows already present.
 * VariableValidation is a plain record holding a flag, a message and per-index child messages.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Static-only holder of message builders; almost every builder localizes its name arguments
    /// through LocalizeString before filling the template.
    /// </summary>
    internal sealed class Locale
    {
        /// <summary>
        /// One shared single-element argument array, passed to Format for templates that have no
        /// placeholders; the same instance is reused on every call.
        /// </summary>
        static readonly object[] EmptyArgArray = new object[] { System.String.Empty };

        /// <summary>
        /// The private constructor stops instances from being created, since every member is
        /// static.
        /// </summary>
        private Locale() { }

        /// <summary>
        /// Example: a name such as "Limit {Max}" is turned into "Limit {{Max}}" before it is handed
        /// to Format as the message key.
        /// </summary>
        internal static string LocalizeString(string name)
        {
            // The name is used as the message key itself, so the text passed in must match a
            // translatable entry for it to be localized.
            // Braces in the name are escaped so they are not read as placeholders.
            return Melmedex.Core.Locale.Message.Format(name.Replace("{", "{{").Replace("}", "}}"), Locale.EmptyArgArray);
        }

        internal static string DuplicateIndependentValues
        {
            // This template has no placeholders, so the shared argument array is passed only to
            // satisfy the Format call.
            get { return Melmedex.Core.Locale.Message.Format("Independent variables require unique value sets.", Locale.EmptyArgArray); }
        }

        internal static string NoVariableExist(IVariableTable PropertyData, string TypeName)
        {
            // The table's display name comes from LocaleHelper, while the missing variable's name
            // goes through LocalizeString; the two are resolved in different ways.
            string Name = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForVariableTable(PropertyData);
            string vn = LocalizeString(TypeName);
            return Melmedex.Core.Locale.Message.Format("Unable to validate \"{0}\", because the variable \"{1}\" does not exist.", Name, vn);
        }

        internal static string NoPropertyExist(IVariableTable PropertyData, string TypeName)
        {
            string Name = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForVariableTable(PropertyData);
            // Unlike NoVariableExist, TypeName is inserted as given and is not passed through
            // LocalizeString.
            return Melmedex.Core.Locale.Message.Format("Unable to validate \"{0}\", because the property \"{1}\" does not exist.", Name, TypeName);
        }

        internal static string PropertysDoNotExist(IVariableTable PropertyData, string propList)
        {
            string Name = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForVariableTable(PropertyData);
            // propList is inserted verbatim, so the caller must supply the finished,
            // already-joined list of property names.
            return Melmedex.Core.Locale.Message.Format("Unable to validate \"{0}\", please add one of the following properties: {1}", Name, propList);
        }

        internal static string UndefinedValue(string name)
        {
            string vn = LocalizeString(name);
            return Melmedex.Core.Locale.Message.Format("{0} has undefined value(s).", vn);
        }

        internal static string InvalidValue(string name)
        {
            string vn = LocalizeString(name);
            return Melmedex.Core.Locale.Message.Format("{0} has invalid values.", vn);
        }


        internal static string HyperInvalid(string PropertyName)
        {
            string vn = LocalizeString(PropertyName);
            // The template states the reason (all coefficients zero), and only the localized
            // property name is inserted.
            return Melmedex.Core.Locale.Message.Format("{0} has invalid values. All of the coefficients have a zero value.", vn);
        }

        internal static string InvalidCurve(string PropertyName, double threshold)
        {
            string vn = LocalizeString(PropertyName);
            // threshold fills {1} and is rendered by Format. The message says every segment's
            // slope must be below it.
            return Melmedex.Core.Locale.Message.Format("{0} has an invalid slope.  The slope of all segments of the curve must be smaller than {1}", vn, threshold);
        }

        internal static string VariableRange(string VariableName, double lower, double upper)
        {
            string vn = LocalizeString(VariableName);
            // lower and upper fill {1} and {2}. For example, a name with bounds -1 and 0.5 reads
            // "...outside of the range of -1 to 0.5." after the name is localized.
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} are outside of the range of {1} to {2}.", vn, lower, upper);
        }

        internal static string VariablePositive(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must be postive.", vn);
        }

        internal static string VariablePositiveOrZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must be greater than or equal to zero.", vn);
        }

        internal static string VariableGreaterThanZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must be greater than zero.", vn);
        }

        internal static string VariableNegative(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must be negative.", vn);
        }

        internal static string VariableNegativeOrZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must be less than or equal to zero.", vn);
        }

        internal static string VariableNotZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The value(s) for {0} must not be 0.", vn);
        }

        internal static string VariablePositiveNonZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            // This wording requires only at least one positive value, whereas VariablePositive
            // speaks of the values for the variable as a whole.
            return Melmedex.Core.Locale.Message.Format("At least one value(s) for {0} must be positive.", vn);
        }

        internal static string PositiveDefinite(string PropertyName, double value)
        {
            string vn = LocalizeString(PropertyName);
            // value fills {1} and is shown as the result of the quoted expression. The template
            // itself contains the literal formula, with "**" and line breaks.
            return Melmedex.Core.Locale.Message.Format("{0} requires the stress-strain matrix to be positive definite. Positive definite requires that the equation:\n (1.0 - PRXY**2*EY/EX - PRYZ**2*EZ/EY - PRXZ**2*EZ/EX - 2.0*PRXY*PRYZ*PRXZ*EZ/EX) calculates to a positive value, but it is equal to {1}.\nYou should consider reducing the Poisson's Ratios values.", vn, value);
        }

        internal static string AnisotropicNonPositivePivotTerm(string PropertyName, int pivotLocation, double detValue)
        {
            string vn = LocalizeString(PropertyName);
            // pivotLocation fills both {1} slots, so a value of 3 yields "D[3,3]", and detValue
            // fills {2}.
            return Melmedex.Core.Locale.Message.Format("{0} is required to be positive definite.\nThe determinate pivot term D[{1},{1}] has a non-positive value of {2}.", vn,pivotLocation,detValue);
        }

        internal static string HasNoData(string PropertyName)
        {
            string vn = LocalizeString(PropertyName);
            return Melmedex.Core.Locale.Message.Format("{0} has no data available.", vn);
        }

        internal static string FirstDatumMustBeZero(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("{0}'s first datum must be zero.", vn);
        }

        internal static string ValueMustBeZero(string VariableName1, string VariableName2)
        {
            string vn1 = LocalizeString(VariableName1);
            string vn2 = LocalizeString(VariableName2);
            // Both names are localized separately. The first one ({0}) is the variable reported as
            // zero, and the second is the one that must also be zero, so argument order matters.
            return Melmedex.Core.Locale.Message.Format("{0} has a zero value and {1} must have a corresponding zero value.", vn1, vn2);
        }

        internal static string PositiveSlope(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("{0} must have a positive slope.", vn);
        }

        internal static string VariableGreaterThanDependency(string VariableNameLeft, string VariableNameRight)
        {
            string vn = LocalizeString(VariableNameLeft);
            string vn1 = LocalizeString(VariableNameRight);
            // The text says the left variable's value must be less than the right one's, so
            // callers must pass the arguments in that order, whatever the method name suggests.
            return Melmedex.Core.Locale.Message.Format("The value for {0} must be less than that of {1}.", vn,vn1);
        }

        internal static string VariableMinOccurrences(string VariableName, int minEntries)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("{0} must have a minimum of {1} entries.", vn, minEntries);
        }

        internal static string VariableMaxOccurrences(string VariableName, int maxEntries)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("{0} exceeds the maximum of {1} entries.", vn, maxEntries);
        }

        internal static string RequiresAdditionalData(string PropertyDataName, int minEntries)
        {
            string Name = LocalizeString(PropertyDataName);
            // minEntries fills {1}. For example, 3 gives "requires a minimum of 3 data points."
            return Melmedex.Core.Locale.Message.Format("{0} requires a minimum of {1} data points.", Name, minEntries);
        }

        internal static string RelativePermWithBH()
        {
            // No arguments are given and the template has no placeholders; the text is fixed.
            return Melmedex.Core.Locale.Message.Format("The use of Relative Permeability (Orthotropic) with a B-H Curve requires the use of the B-H Curve.  One of the Relative Permeability (Orthotropic) variables must have a zero value or delete the B-H Curve.");
        }

        internal static string UniqueValuesAcrossDataSets(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            return Melmedex.Core.Locale.Message.Format("The {0} values across Data Sets must be unique.", vn);
        }

        internal static string TooManyTemperaturesForNumberOfKinematicModels(string PropertyName)
        {
            string vn = LocalizeString(PropertyName);
            return Melmedex.Core.Locale.Message.Format("{0} material has too many temperatures defined.", vn);
        }

        internal static string TooManyPointsForNumberOfKinematicModels(string PropertyName, int max)
        {
            string vn = LocalizeString(PropertyName);
            return Melmedex.Core.Locale.Message.Format("{0} material has too many data points per temperature. Each temperature can have a maximum of {1} data points.", vn, max);
        }

        internal static string TooManyIncompressabilityParametersForResponseFunction(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            // The limit on points is spelled out in the template only; no counts are inserted,
            // just the localized variable name.
            return Melmedex.Core.Locale.Message.Format("{0} has too many points defined.\nMax points = Number of Temperatures * (Total number of incompressibility parameters + 2).\nWhich must be less than 1000.", vn);
        }

        internal static string StrengthProperties(string propertyname)
        {
            string vn = LocalizeString(propertyname);
            // The message names only the one property whose temperature values differ and does not
            // list the others.
            return Melmedex.Core.Locale.Message.Format("{0} does not have the same temperature values as other strength limits properties.", vn);
        }

        internal static string NonUniqueConstantValue(string propertyDataName)
        {
            string vn = LocalizeString(propertyDataName);
            return Melmedex.Core.Locale.Message.Format("{0} contains constant variables with more than one value.", vn);
        }

        internal static string DataPointCountMismatch(string propertyDataName)
        {
            String vn = LocalizeString(propertyDataName);
            return Melmedex.Core.Locale.Message.Format("{0} requires that the number of data entries be the same, across the independent variable sets.", vn);
        }

        internal static string MullinsEffectInvalid(string propertyDataName)
        {
            string varName = LocalizeString(propertyDataName);
            return Melmedex.Core.Locale.Message.Format("{0} must be used in conjunction with a hyperelastic material model.", varName);
        }

        internal static string VariableCriticalEnergyRateNonZeroPositive(string propertyname)
        {
            string vn = LocalizeString(propertyname);
            return Melmedex.Core.Locale.Message.Format("At least one Critical Energy-Release Rate value for {0} must be positive.", vn);
        }

        internal static string PropertyIsSuppressed(IVariableTable PropertyData, string TypeName)
        {
            string Name = Melmedex.EngineeringData.Utilities.LocaleHelper.GetFullDisplayNameForVariableTable(PropertyData);
            // This has the same shape as NoPropertyExist, but for a property that exists and is
            // suppressed. TypeName is again inserted unlocalized.
            return Melmedex.Core.Locale.Message.Format("Unable to validate \"{0}\", because the property \"{1}\" is suppressed.", Name, TypeName);
        }


        internal static string TooManyTemperaturesWithNumberofTerms(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            // The constraint is stated only in the template text; no term or temperature counts
            // are passed in.
            return Melmedex.Core.Locale.Message.Format("{0} has too many temperatures defined with specified Number of Terms.\nNumber of Terms * 2 * Number of Temperatures < 1000.\nNumber of Terms and number of temperatures should satisfy above condition.", vn);
        }

        internal static string NumberofTermsOutofRange(string VariableName)
        {
            string vn = LocalizeString(VariableName);
            // The range 1 to 100 is fixed in the template, not supplied by the caller.
            return Melmedex.Core.Locale.Message.Format("Number of Terms for {0} is outside of the range of 1 and 100.", vn);
        }

        internal static string TooManyFieldVariables(int count)
        {
            // The message reports how many variables exceed the nine allowed. For example, count
            // 12 inserts 3, giving "3 field variables must be removed".
            return Melmedex.Core.Locale.Message.Format("An analysis can have at most nine unique field variables across all materials. {0} field variables must be removed", count - 9);
        }

        internal static string MissingPorousElasticity()
        {
            return Melmedex.Core.Locale.Message.Format("Porous Elasticity must be used in conjunction with a Cam-Clay material model.");
        }

        internal static string TangentOfDilatancyAngleIsLessThanLowerLimit(double lowerLimit)
        {
            // "Dilatancy Angle" is passed as a literal argument for {0} rather than going through
            // LocalizeString; lowerLimit fills {1}.
            return Melmedex.Core.Locale.Message.Format("The tangent value of the {0} must be greater than {1}. \n\nPlease see the documentation for details.", "Dilatancy Angle", lowerLimit);
        }

        internal static string TangentOfDilatancyAngleIsGreaterThanUpperLimit(double upperLimit)
        {
            // This mirrors the lower-limit message but says "less than or equal to", so the upper
            // bound itself is acceptable.
            return Melmedex.Core.Locale.Message.Format("The tangent value of the {0} must be less than or equal to {1}. \n\nPlease see the documentation for details.", "Dilatancy Angle", upperLimit);
        }

        internal static string PerforatedMedia(string displayName)
        {
            // displayName is inserted without localization, and "Resistance" and "Reactance" are
            // literal arguments for {1} and {2}.
            return Melmedex.Core.Locale.Message.Format("{0} requires that either {1} or {2} have a non-zero value.", displayName, "Resistance", "Reactance");
        }

        internal static string NeedTemperatureVariationForLinearMultivariateInterpolation()
        {
            return Melmedex.Core.Locale.Message.Format("Linear multivariate interpolation algorithm requires field variables to span a (n+1) grid, where n is the number of field variables.\nIf there is no variation in temperature, then delete the temperature column.");
        }

        internal static string NeedFieldVariableVariationForLinearMultivariateInterpolation(string variableName)
        {
            // variableName fills {0} as given; unlike most builders here, it is not passed through
            // LocalizeString.
            return Melmedex.Core.Locale.Message.Format("Linear multivariate interpolation algorithm requires field variables to span a (n+1) grid, where n is the number of field variables. Either add more values for {0}, or use a different interpolation algorithm (e.g. Nearest Neighbor).", variableName);
        }
    }

    /// <summary>
    /// A plain record with public fields and no behaviour; nothing in this class keeps message and
    /// isValid consistent.
    /// </summary>
    public class VariableValidation
    {
        public bool isValid;
        public string message;                             //has a message if the return is false
        /// <summary>
        /// This field is not initialized here, so it stays null until a caller assigns a
        /// dictionary.
        /// </summary>
        public Dictionary<int, string> childValidation;
    }

    /// <summary>
    /// Object for maintaining Validation results
    /// </summary>
    public class ValidationResult
    {
        // private fields
        private bool _valid;
        private string _message;
        /// <summary>
        /// This field holds a fix only if that fix reported CanFix when it was assigned; otherwise
        /// it stays null.
        /// </summary>
        private IFixValidation _fix;

        /// <summary>
        /// Constructor  for ValidationResult
        /// </summary>
        /// <param name="isValid"></param>
        /// <param name="message"></param>
        public ValidationResult(bool isValid, string message, IFixValidation fix = null)
        {
            _valid = isValid;
            _message = message;
            // The fix is assigned through the Fix property so its filtering applies; a null or
            // non-fixable fix leaves _fix null.
            this.Fix = fix;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="validationResult"></param>
        public ValidationResult(ValidationResult validationResult)
        {
            _valid = validationResult.IsValid;
            _message = validationResult.Message;
            // The fix reference goes through the Fix setter, so a source fix is carried over only
            // if it reports CanFix at copy time.
            this.Fix = validationResult.Fix;
        }

        /// <summary>
        /// Validity indicator
        /// </summary>
        public bool IsValid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        /// <summary>
        /// Message to identify validation issues
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Fix is an object that maintains the necessary information to
        /// fix the validation error.
        /// </summary>
        public IFixValidation Fix
        {
            get { return _fix; }
            set
            {
                // Null and non-fixable values are ignored rather than stored. Assigning null
                // therefore cannot clear an existing fix, and assigning a non-fixable fix keeps
                // the previous one.
                if (value != null)
                {
                    if (value.CanFix)
                    {
                        _fix = value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maintains Validation results for the a particular variable
    /// </summary>
    public class DataValidationResult
    {
        /// <summary>
        /// There is one entry per row index; the uint key is the row of this variable's data.
        /// </summary>
        private Dictionary<uint, ValidationResult> _dataValidation;

        /// <summary>
        /// Constructor
        /// </summary>
        public DataValidationResult()
        {
            // The dictionary starts empty; rows appear only when callers add them through
            // DataValidation.
            _dataValidation = new Dictionary<uint, ValidationResult>();
        }

        /// <summary>
        /// Dictionary of results for each row of data for a particular variable
        /// </summary>
        public Dictionary<uint, ValidationResult> DataValidation
        {
            // This returns the live dictionary, not a copy. It is the only way rows get added, and
            // changes made by callers are seen by every accessor.
            get { return _dataValidation; }
        }

        /// <summary>
        /// Method to check variable validity
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool isValid(uint index)
        {
            // returns false if there is no entry at that index
            return ((_dataValidation.ContainsKey(index)) && (_dataValidation[index].IsValid));
        }

        /// <summary>
        /// Set the message value for a particular row of variable data
        /// </summary>
        /// <param name="index">uint index for row of data</param>
        /// <param name="message">string message</param>
        public void setMessage(uint index, string message)
        {
            // A missing index creates no entry, so the call does nothing; a row must already exist
            // for its message to be set.
            if (_dataValidation.ContainsKey(index))
            {
                // This updates the message of the existing ValidationResult in place; its validity
                // flag and fix are left untouched.
                _dataValidation[index].Message = message;
            }
        }

        /// <summary>
        /// Get the message for validation at a particular row
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string getMessage(uint index)
        {
            if (_dataValidation.ContainsKey(index))
            {
                return _dataValidation[index].Message;
            }
            // A missing row yields this text with the index rather than null, so callers cannot tell an
            // absent row from a stored message by a null check; use isValid or
            // DataValidation.ContainsKey instead.
            return "No information available at variableIndex: " + index;
        }

        /// <summary>
        /// Get the validation Fix object
        /// </summary>
        /// <param name="index"></param>
        public IFixValidation getFix(uint index)
        {
            if (_dataValidation.ContainsKey(index))
            {
                return _dataValidation[index].Fix;
            }

            // Null comes back both for a missing row and for a row whose result holds no fix, so
            // the two cases look the same here.
            return null;
        }
    }
}
