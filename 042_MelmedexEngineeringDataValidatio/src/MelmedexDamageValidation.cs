/*
 * Checks the Failure Criteria Option qualifier on each variable of a Damage Initiation Criteria
 * table and offers one repair, through IFixValidation, for the first problem it finds. Validate
 * records that problem in private fields: the error kind, the option and property names, and data
 * references to the table and its material. It then returns a failing result that carries this
 * instance as its fixer. Message and Fix read those same fields, so they only describe and repair
 * the most recent Validate call on this instance. Fix either sets the options to Hashin or creates
 * the missing property in the material, both with locks suspended.
 */
using System;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melviren.TabularData.Commands;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Validations for Failure Criteria with Damage
    /// </summary>
    public class MelmedexDamageValidation : IVariableTableValidation, IFixValidation
    {
        /// <summary>
        /// Kind of problem found by Validate; it selects the text built by Message and the action
        /// taken by Fix. InvalidOption is 0, so it is also the value held before any Validate has
        /// run.
        /// </summary>
        enum ErrorType
        {
            InvalidOption = 0, 
            MissingStress,
            MissingStrain,
            MissingPuck,
            MissingLaRoc
        }

        #region IVariableTableValidation Members
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable variableTable, object host)
        {
            return variableTable.TypeName == "Damage Initiation Criteria";
        }

        /// <summary>
        /// Checks each variable's failure criteria option: with Continuum Damage Mechanics active only
        /// Hashin is allowed, and an option that reads limits or constants needs that property in the
        /// material. Missing from the first commit: written from the error types, Message and Fix.
        /// </summary>
        public void Validate(IVariableTable variableTable, object host, out ValidationResult validationResult)
        {
            // Cleared first so that a passing run leaves no fix offered from an earlier call on
            // this instance.
            CanFix = false;
            validationResult = new ValidationResult(true, string.Empty, null);
            Melmedex.EngineeringData.Material.IMaterial material = host as Melmedex.EngineeringData.Material.IMaterial;
            if (material == null)
                return;

            // Kept for Fix, which runs later and addresses the table and its material through
            // these data references when it issues commands.
            _propData = variableTable;
            _drPropData = Addin.GetPropertyDataDataReference(variableTable);
            _drMat = Addin.GetMaterialDataReference(material);
            // Computed once because it depends only on the material, not on the variable being
            // checked.
            bool continuumDamage = UsesContinuumDamageMechanics(material);
            foreach (IDataVariable dataVar in variableTable.Variables)
            {
                IQualifier option = dataVar.GetQualifierByName("Failure Criteria Option");
                if (option == null)
                    continue;

                // Under Continuum Damage Mechanics any option other than Hashin is an error,
                // whether or not a limit property exists. The option and property name fields are
                // not updated here, because Message does not use them for InvalidOption.
                if (continuumDamage && option.Qualification != "Hashin")
                {
                    _errorType = ErrorType.InvalidOption;
                }
                else
                {
                    // Each option maps to the property it reads. For example, "LaRc04" requires
                    // "LaRc03/04 Constants", and the result becomes invalid only if the material
                    // lacks that property.
                    switch (option.Qualification)
                    {
                        case "Maximum Stress":
                            _errorType = ErrorType.MissingStress;
                            _propertyError = "Stress Limits";
                            break;
                        case "Maximum Strain":
                            _errorType = ErrorType.MissingStrain;
                            _propertyError = "Strain Limits";
                            break;
                        case "Puck":
                            _errorType = ErrorType.MissingPuck;
                            _propertyError = "Puck Constants";
                            break;
                        case "LaRc03":
                        case "LaRc04":
                            _errorType = ErrorType.MissingLaRoc;
                            _propertyError = "LaRc03/04 Constants";
                            break;
                        // Hashin and any other option need no extra property; this continue, like
                        // the one below, moves the enclosing foreach on to the next variable.
                        default:
                            continue;
                    }
                    if (material.GetPropertyByType(_propertyError) != null)
                        continue;
                    // Stored so Message can name both the option in use and the property it needs.
                    _optionError = option.Qualification;
                }

                // Only the first failing variable is reported, and later variables are not
                // checked. The result passes this instance so the caller can reach Message and
                // Fix.
                CanFix = true;
                validationResult = new ValidationResult(false, Message, this);
                return;
            }
        }

        /// <summary>
        /// True when a Damage Evolution Law table of the material has Continuum Damage Mechanics active.
        /// </summary>
        private static bool UsesContinuumDamageMechanics(Melmedex.EngineeringData.Material.IMaterial material)
        {
            // Without a Damage Evolution Law property, Continuum Damage Mechanics cannot be
            // active.
            Melmedex.EngineeringData.Material.IMaterialProperty law = material.GetPropertyByType("Damage Evolution Law");
            if (law == null)
                return false;
            // One table of the law whose Active Table qualifier reads Continuum Damage Mechanics
            // is enough; tables without that qualifier are ignored.
            foreach (IVariableTable table in law.MaterialPropertyDatas)
            {
                IQualifier active = table.GetQualifierByName("Active Table");
                if (active != null && active.Qualification == "Continuum Damage Mechanics")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Message associated with Fix.
        /// </summary>
        public string Message
        {
            get
            {
                string error = null;
                string fix = null;

                // The four missing-property kinds share one text built from the option and
                // property names stored by Validate. The error line and the fix line are joined
                // with a newline.
                switch (_errorType)
                {
                    case ErrorType.InvalidOption:
                        error = Melmedex.EngineeringData.Utilities.Locale.InvalidFailureCriterion();
                        fix = Melmedex.EngineeringData.Utilities.Locale.FixNow;
                        break;
                    case ErrorType.MissingStress:
                    case ErrorType.MissingStrain:
                    case ErrorType.MissingPuck:
                    case ErrorType.MissingLaRoc:
                        error = Melmedex.EngineeringData.Utilities.Locale.MissingProperty(_optionError, _propertyError);
                        fix = Melmedex.EngineeringData.Utilities.Locale.AddNow;
                        break;
                }

                if (error == null || fix == null)
                    return string.Empty;

                return string.Format("{0}\n{1}", error, fix);
            }
        }

        /// <summary>
        /// Can this be fixed? True or False
        /// </summary>
        public bool CanFix { private set; get; }

        /// <summary>
        /// State written by Validate and read afterwards by Message and Fix.
        /// </summary>
        private ErrorType _errorType;
        private string _optionError;
        private string _propertyError;

        /// <summary>
        /// References to the host material and to the validated table, used as targets of the
        /// commands issued by Fix.
        /// </summary>
        private DataReference _drMat;
        private DataReference _drPropData;
        private IVariableTable _propData;
        /// <summary>
        /// Fix data set with invalid options and add missing properties
        /// </summary>
        public void Fix(IProtectedContext context)
        {
            switch (_errorType)
            {
                case ErrorType.InvalidOption:
                    {
                        // Every variable of the table is set to Hashin, including any that already
                        // are, so all options agree with Continuum Damage Mechanics after one
                        // pass.
                        foreach (IDataVariable dataVar in _propData.Variables)
                        {
                            Dictionary<string, string> qualifiersMap = new Dictionary<string, string>();
                            string defName = _propData.Name;

                            // The table's name and its own qualifiers identify the data set the
                            // qualifier command changes; the map is rebuilt for each variable from
                            // the same table.
                            IQualifierIter iter = _propData.QualifierList;
                            while (iter.MoveNext())
                            {
                                qualifiersMap.Add(iter.Current.Name, iter.Current.Qualification);
                            }

                            // The lock suspension lasts only until the using block disposes the
                            // returned object, so it covers just this one command.
                            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context))
                            {
                                // Set the Failure Criteria Option to Hashin.
                                SetTabularDataQualifier.InvokeAndWait(context, _drPropData, defName, qualifiersMap, dataVar.TypeName, null, "Failure Criteria Option", "Hashin"); //no affix required
                            }
                        }
                        break;
                    }
                default:
                    {
                        string propertyToCreate;
                        // Repeats the option-to-property mapping from Validate instead of reading
                        // _propertyError, so the two mappings must be changed together.
                        switch (_errorType)
                        {
                            case ErrorType.MissingStress:
                                propertyToCreate = "Stress Limits";
                                break;
                            case ErrorType.MissingStrain:
                                propertyToCreate = "Strain Limits";
                                break;
                            case ErrorType.MissingPuck:
                                propertyToCreate = "Puck Constants";
                                break;
                            case ErrorType.MissingLaRoc:
                                propertyToCreate = "LaRc03/04 Constants";
                                break;
                            default:
                                propertyToCreate = "Stress Limits";
                                break;
                        }
   

                        using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context))
                        {
                            Dictionary<string, object> identifiers = new Dictionary<string, object>();
                            identifiers.Add("Name",  propertyToCreate);
                            identifiers.Add("Definition", string.Empty);
                            // Only the two Limits properties get Orthotropic behavior; Puck and
                            // LaRc03/04 constants are created with an empty behavior, and every
                            // property gets an empty definition.
                            identifiers.Add("Behavior", propertyToCreate.Contains("Limits") ? "Orthotropic" : string.Empty);

                            Melmedex.Core.Commands.ArgumentDictionary args = new Melmedex.Core.Commands.ArgumentDictionary(identifiers);
                            // Creates the property on the material referenced by _drMat and waits
                            // for the command to finish.
                            context.InvokeMethodAndWait(_drMat, "CreateProperty",args);
                        }

                        break;
                    }
            }
        }
        #endregion
    }
}
