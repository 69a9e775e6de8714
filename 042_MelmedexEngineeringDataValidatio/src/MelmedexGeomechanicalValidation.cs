using System;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Validation
{
    // The host's Melmedex.Math namespace would hide System.Math here.
    using Math = System.Math;

    /// <summary>
    /// Class to validate Geomechanical variables in a tabular data.
    /// </summary>
    public class MelmedexGeomechanicalValidation : IVariableValidation
    {
        /// <summary>
        /// Strict comparison: equal values count as a violation, used where the two variables must
        /// differ.
        /// </summary>
        private static readonly Func<double, double, bool> LessThan = (d1, d2) => d1 < d2;
        /// <summary>
        /// Non-strict comparison: equal values pass, used for residual and minimum values that may
        /// match their initial values.
        /// </summary>
        private static readonly Func<double, double, bool> LessThanEqual = (d1, d2) => d1 <= d2;

        /// <summary>
        /// A list of variables that must always be less than another
        /// </summary>
        private static readonly
            System.Collections.Generic.List<VariableCompareValidation> LessThanRelationships =
                new System.Collections.Generic.List<VariableCompareValidation>()
                {
                    new VariableCompareValidation(
                        "Dilatancy Angle",
                        "Initial Inner Friction Angle",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Dilatancy Angle",
                        "Inner Friction Angle",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Residual Inner Friction Angle",
                        "Initial Inner Friction Angle",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Residual Inner Friction Angle",
                        "Inner Friction Angle",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Residual Cohesion",
                        "Initial Cohesion",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Residual Tensile Strength",
                        "Initial Tensile Strength",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Uniaxial Compressive Strength",
                        "Biaxial Compressive Strength",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Uniaxial Tensile Strength",
                        "Uniaxial Compressive Strength",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Uniaxial Tensile Strength",
                        "Biaxial Compressive Strength",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Plastic Strain at Uniaxial Compressive Strength",
                        "Ultimate Effective Plastic Strain in Compression",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Plastic Strain at Uniaxial Compressive Strength",
                        "Plastic Strain at Transition from Power Law to Exponential Softening",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Residual Compressive Relative Stress",
                        "Residual Relative Stress at Transition from Power Law to Exponential Softening ",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Softening Plastic Strain Point 1",
                        "Softening Plastic Strain Point 2",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Softening Plastic Strain Point 2",
                        "Softening Plastic Strain Point 3",
                        LessThan,
                        Locale.VariableGreaterThanDependency),
                    new VariableCompareValidation(
                        "Minimum Size of Yield Surface",
                        "Initial Size of Yield Surface",
                        LessThanEqual,
                        Locale.VariableGreaterThanDependency)
                };

        /// <summary>
        /// Matches on the host table type name only, so the variable itself is checked inside
        /// Validate and by each compare rule.
        /// </summary>
        public bool CanValidate(
            IDataVariable variable,
            IVariableTable hostTable,
            ISortedVariableTable hostTableSorted,
            object host)
        {
            return hostTable.TypeName == "Yield Surface" ||
                hostTable.TypeName == "Tension Rankine Yield Surface" ||
                hostTable.TypeName == "Drucker-Prager Base" ||
                hostTable.TypeName == "Menetrey-Willam Base" ||
                hostTable.TypeName == "Dilatancy Angle" ||
                hostTable.TypeName == "Softening" ||
                hostTable.TypeName == "Dilatancy" ||
                hostTable.TypeName == "Failure Plane" ||
                hostTable.TypeName == "Orientation" ||
                hostTable.TypeName == "Tension Yield Surface" ||
                hostTable.TypeName == "Cam-Clay";
        }

        /// <summary>
        /// Runs the pairwise compare rules first and stops at the first rule that fails, so a table
        /// with several broken pairs reports only the first one in list order.
        /// </summary>
        public void Validate(
            IDataVariable variable,
            IVariableTable hostTable,
            ISortedVariableTable hostTableSorted,
            object host,
            out ValidationResult validationResult,
            out DataValidationResult dataValidationResult)
        {
            // Starts valid so that a variable matching no rule and no special check leaves the
            // results clean.
            validationResult = new ValidationResult(true, string.Empty, null);
            dataValidationResult = new DataValidationResult();

            foreach (var validation in LessThanRelationships)
            {
                // Each rule replaces both out results, so a passing rule resets what an earlier
                // one wrote; only a failing rule's results survive because of the return below.
                validation.Validate(variable, hostTable, hostTableSorted, hostTable, out validationResult, out dataValidationResult);
                if (!validationResult.IsValid)
                {
                    // skip other validation
                    return;
                }
            }

            // The dilatancy and Cam-Clay checks need the owning material to look up other
            // properties; without one they are skipped.
            var material = host as IMaterial;
            if (material is null)
            {
                return;
            }

            // Check the tangent of the dilatancy angle.
            IMaterialProperty propData = material.GetPropertyByType("Menetrey-Willam");
            // Only runs when the material also has a Menetrey-Willam property, since the bounds
            // come from its strength ratio.
            if (propData is object && hostTable.TypeName == "Dilatancy Angle")
            {
                IMaterialPropertyData stdMWMPD = propData.GetMaterialPropertyDataByType("Menetrey-Willam Base", string.Empty, string.Empty);
                if (stdMWMPD is null)
                {
                    return;
                }

                var mpd = hostTable as IMaterialPropertyData;
                IDataVariable dilVar = hostTable.GetVariableByType("Dilatancy Angle");
                if (dilVar is null)
                {
                    return;
                }

                string dilUnit = dilVar.Unit;

                // One check per distinct temperature, using the first row of each temperature
                // group.
                foreach (SortedRowSet uniqueRowSet in mpd.GetSortedRowSet("Temperature").UniqueSet)
                {
                    IDatum tempVal = uniqueRowSet.GetDatum(0, "Temperature", "C");
                    IDatum dilatancyDatum = uniqueRowSet.GetDatum(0, "Dilatancy Angle", dilUnit);
                    // Strengths are interpolated at this row's temperature and read in the same
                    // unit, so their ratio is unitless.
                    IDatum ucs = stdMWMPD.GetInterpolatedDatum(tempVal.Value, "C", "Uniaxial Compressive Strength", "Pa");
                    IDatum uts = stdMWMPD.GetInterpolatedDatum(tempVal.Value, "C", "Uniaxial Tensile Strength", "Pa");

                    // Tensile to compressive strength ratio; for example 3e6 / 30e6 gives k = 0.1.
                    double k = uts.Value / ucs.Value;
                    // Degrees are converted below; any other unit name is taken as radians as it
                    // stands.
                    double psiRad = dilatancyDatum.Value;

                    // Convert units if needed
                    if (dilUnit == "degree")
                    {
                        psiRad = psiRad * Math.PI / 180;
                    }

                    // 1/sqrt(2), about 0.7071, is both the upper limit on tan(psi) and the factor
                    // for the lower limit.
                    double lowerK = 1 / Math.Sqrt(2);
                    double lowerBound = k * lowerK;
                    double t = Math.Tan(psiRad);

                    // The lower limit is exclusive: with k = 0.1 the lower bound is about 0.0707,
                    // and tan(psi) must be above it and at most 0.7071.
                    bool lowerViolation = lowerBound >= t;
                    bool upperViolation = t > lowerK;

                    string errorMessage = null;
                    // The lower violation message takes precedence if both conditions hold.
                    if (lowerViolation)
                    {
                        errorMessage = Locale.TangentOfDilatancyAngleIsLessThanLowerLimit(lowerBound);
                    }
                    else if (upperViolation)
                    {
                        errorMessage = Locale.TangentOfDilatancyAngleIsGreaterThanUpperLimit(lowerK);
                    }

                    if (lowerViolation || upperViolation)
                    {
                        validationResult.IsValid = false;
                        validationResult.Message = errorMessage;
                        // Writes the result at the row's index in the unsorted table so the error
                        // marks the row the user edited.
                        uint idx = (uint)uniqueRowSet.GetOriginalIndex(0);
                        dataValidationResult.DataValidation[idx] = validationResult;
                    }
                }
            }

            // Check the plastic slope parameter of the cam-clay yield surface.
            if (hostTable.TypeName == "Cam-Clay" && variable.TypeName == "Plastic Slope Parameter")
            {
                // Cam-Clay compares against the swell index of Porous Elasticity, so a missing
                // property fails the whole table rather than being skipped.
                IMaterialProperty pemp = material.GetPropertyByType("Porous Elasticity");
                if (pemp is null)
                {
                    validationResult.IsValid = false;
                    validationResult.Message = Locale.MissingPorousElasticity();
                    return;
                }

                IMaterialPropertyData pedpd = pemp.GetMaterialPropertyDataByType("Porous Elasticity", string.Empty, string.Empty);
                if (pedpd is null)
                {
                    validationResult.IsValid = false;
                    validationResult.Message = Locale.MissingPorousElasticity();
                    return;
                }

                var mpd = hostTable as IMaterialPropertyData;
                foreach (SortedRowSet uniqueRowSet in mpd.GetSortedRowSet("Temperature").UniqueSet)
                {
                    IDatum tempVal = uniqueRowSet.GetDatum(0, "Temperature", "C");
                    IDatum slopeDatum = uniqueRowSet.GetDatum(0, "Plastic Slope Parameter", string.Empty);
                    IDatum swellIndex = pedpd.GetInterpolatedDatum(tempVal.Value, "C", "Swell Index", string.Empty);

                    // The swell index must be strictly less than the plastic slope; equal values
                    // are flagged.
                    if (swellIndex.Value >= slopeDatum.Value)
                    {
                        validationResult.IsValid = false;
                        validationResult.Message = Locale.VariableGreaterThanDependency("Swell Index", "Plastic Slope Parameter");
                        uint idx = (uint)uniqueRowSet.GetOriginalIndex(0);
                        dataValidationResult.DataValidation[idx] = validationResult;
                    }
                }
            }
        }
    }
}
