/*
 * Tracks whether a model can run and how that is shown, from three inputs: a set of detail flags,
 * an ordered list of cannot-run reasons and a list of warning reasons. DetermineState reduces them
 * to a single State, and UpdateQuickHelpId and UpdateQuickWarningId then choose the help and
 * notification strings. Each mutator marks the object dirty and calls BuildStateFromDetails, so
 * State and both ids are current after every effective change. CheckCannotRunReasons and
 * CheckWarningReasons turn positional data arrays into reasons, and an attached
 * IMethodStateServices gets the first say on cannot-run reasons. SaveToDictionary and
 * ResumeFromDictionary persist the state, and DetermineStateFromLegacy rebuilds it from the model
 * when no saved data was found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;


using Melmedex.ProjectSchematic;

using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Describes the state of a <see cref="ModelDataObject"/>.
    /// </summary>
    public class ModelState
    {
        #region Constants

        /// <summary>
        /// Gets a dummy value seted in the 'data' array in order to test <see cref="ModelState.CheckCannotRunReasons"/>
        /// and <see cref="ModelState.CheckWarningReasons"/> when CheckForCannotRun and CheckForWarning are called twice (meaning twice inside the same function :)  )
        /// </summary>
        public static string UnitTestString = "UnitTest";

        /// <summary>
        /// Written under the Version key by SaveToDictionary. ResumeFromDictionary reads the
        /// colon-separated reason strings only when the stored version is at least 5 and otherwise
        /// runs the old flag migrations, so raising this value needs matching read logic.
        /// </summary>
        private const int Version = 5;
        /// <summary>
        /// Inserted by BuildParagraph between warning messages when more than one is combined into
        /// the quick warning id.
        /// </summary>
        public const string paragraphSeparator = "\n\n";

        #endregion

        #region Private Fields

        /// <summary>
        /// Cannot-run reasons in the order they were added. SetCannotRunReason skips duplicates,
        /// DetermineState and UpdateQuickHelpId only test membership, and SaveToDictionary writes
        /// the entries in this order as integers. SetCannotRunReason and UnsetCannotRunReason keep
        /// the CannotRun detail flag in step with whether this list is empty.
        /// </summary>
        private readonly List<CannotRunReasons> _cannotRunReasonsList = new List<CannotRunReasons>();

        /// <summary>
        /// Warning reasons, deduplicated on add; they feed only the quick warning id, because
        /// DetermineState never reads them.
        /// </summary>
        private readonly List<WarningReasons> _warningReasonsList = new List<WarningReasons>();

        /// <summary>
        /// Either the last id chosen by UpdateQuickHelpId or the value restored by
        /// ResumeFromDictionary; it is read through QuickHelpId, which substitutes a default when
        /// the field is null or empty.
        /// </summary>
        private string _quickHelpId;

        /// <summary>
        /// Text built by UpdateQuickWarningId; it is empty when no warning reason is present, and
        /// QuickWarningId then returns the generic up-to-date id.
        /// </summary>
        private string _quickWarningId;

        // Services provided by the method
        private IMethodStateServices _methodStateServices;

        /// <summary>
        /// The model.
        /// </summary>
        private readonly ModelDataObject _model;

        /// <summary>
        /// Flag telling if the state is dirty.
        /// </summary>
        private bool _dirty;

        #endregion

        #region Constructor(s)

        public ModelState(ModelDataObject model)
        {
            ResumedFromLegacy = false;

            // The model must be stored before ResetDetails runs, because the rebuild at the end of
            // that call reads _model.HasParent and _model.Nature to compute State and the quick
            // help id. A null model is accepted and is treated as having no parent and an unknown
            // nature.
            _model = model;
            // Leaves StateDetails at None and both lists empty, so the first rebuild yields
            // State.UpToDate together with the up-to-date help id for the model's nature.
            ResetDetails();

            _cannotRunReasonsList.Clear();
            _warningReasonsList.Clear();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The state of the model.
        /// </summary>
        public State State { get; private set; }

        /// <summary>
        /// The details of that state.
        /// </summary>
        public ModelStateDetails StateDetails { get; private set; }

        /// <summary>
        /// Gets the number of cannot run reasons.
        /// </summary>
        public int CannotRunReasonsCount
        {
            get
            {
                // Counts entries rather than distinct reasons; adds through SetCannotRunReason
                // deduplicate, but ResumeFromDictionary appends parsed values without that check.
                return _cannotRunReasonsList.Count;
            }
        }

        /// <summary>
        /// Gets the list of cannot run reasons.
        /// </summary>
        public IEnumerable<CannotRunReasons> CannotRunReasonsList
        {
            get
            {
                // Returns the live list typed as IEnumerable. Enumerating it while a Check, Set or
                // Unset call changes it throws InvalidOperationException, so copy it first if the
                // loop body can change the state.
                return _cannotRunReasonsList;
            }
        }

        /// <summary>
        /// Gets the number of warning reasons.
        /// </summary>
        public int WarningReasonsCount
        {
            get
            {
                return _warningReasonsList.Count;
            }
        }

        public IEnumerable<WarningReasons> WarningReasonsList {
            get
            {
                return _warningReasonsList;
            }
        }

        /// <summary>
        /// Gets a unique identifier of the quick help which should be displayed
        /// to the user to indicate why this model can't be refreshed.
        /// </summary>
        public string QuickHelpId
        {
            get
            {
                // A null or empty field falls back to the generic up-to-date id; a null field can
                // come from a null QuickHelpId entry restored by ResumeFromDictionary.
                if (!String.IsNullOrEmpty(_quickHelpId))
                    return _quickHelpId;

                return "wb2qh_uptodate";
            }
        }

        /// <summary>
        /// Gets a unique identifier of the notification which will appear
        /// in the DXTitlePanel.
        /// </summary>
        public string QuickWarningId
        {
            get
            {
                // With no warning reason set, UpdateQuickWarningId leaves the field empty, so this
                // getter then returns the generic up-to-date id rather than an empty string.
                if (!String.IsNullOrEmpty(_quickWarningId))
                    return _quickWarningId;

                return "wb2qh_uptodate";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this state was resumed from legacy
        /// data, e.g. from before the project was updated to account for the
        /// separation of state into <see cref="State"/>, <see cref="StateDetails"/>
        /// and the capturing of <see cref="CannotRunReasons"/> and <see cref="WarningReasons"/>.
        /// </summary>
        public bool ResumedFromLegacy
        {
            // Set to true by ResumeFromDictionary only when it receives null or empty data. It is
            // cleared by the next resume and by the finally block of DetermineStateFromLegacy,
            // which does its work only while this is true.
            get;
            private set;
        }

        #endregion

        #region interface properties

        /// <summary>
        /// Sets a reference to objects and methods that provide services critical for the state of the model.
        /// </summary>
        public IMethodStateServices MethodStateServices
        {
            // Write-only. The attached services are consulted by CheckCannotRunReasons before its
            // own switch and by UpdateQuickHelpId as the last resort in the Attention case.
            set
            {
                // When a new method is specified, clear any cannot run reason that's relevant to the old method
                if (_methodStateServices != null)
                {
                    // Only the reasons the old services declare are removed, each through
                    // UnsetCannotRunReason, which clears CannotRun when the list empties and
                    // rebuilds State; other reasons stay. The new services are only stored, so
                    // their reasons appear after CheckCannotRunReasons is called again.
                    foreach (CannotRunReasons reason in _methodStateServices.CannotRunReasonsToCheck())
                    {
                        UnsetCannotRunReason(reason);
                    }
                }

                _methodStateServices = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the specified details.
        /// </summary>
        /// <param name="detail">The details we want to set.</param>
        public void Set(ModelStateDetails detail)
        {
            // Setting the IsEdited detail also ends that state
            ModelStateDetails value = StateDetails | detail;
            // detail may hold several flags; if IsEdited is among them, IsRetained is dropped from
            // the result. Example: StateDetails = IsRetained | IsNotSolved and Set(IsEdited) gives
            // IsNotSolved | IsEdited.
            if (detail.HasFlag(ModelStateDetails.IsEdited))
            {
                value &= ~ModelStateDetails.IsRetained;
            }

            // Nothing is rebuilt when the flags do not change, for instance when setting a flag
            // that is already set, so repeated calls leave State and the ids untouched.
            if (StateDetails != value)
            {
                StateDetails = value;
                _dirty = true;
                // Recomputes State and both quick ids at once, so the caller sees the new State
                // when this returns.
                BuildStateFromDetails();
            }
        }

        /// <summary>
        /// Sets the specified detail if <paramref name="newState"/> is true or unsets the specified detail if <paramref name="newState"/> is false.
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="newState"></param>
        public void Set(ModelStateDetails detail, bool newState)
        {
            // Lets a caller pass a boolean result straight through, as DetermineStateFromLegacy
            // does with goalChecker.EditedGoals.
            if (newState)
            {
                Set(detail);
            }
            else
            {
                Unset(detail);
            }
        }

        /// <summary>
        /// Unsets the specified details.
        /// </summary>
        /// <param name="detail">The details we want to unset.</param>
        public void Unset(ModelStateDetails detail)
        {
            // Clears every bit of detail. Unsetting a flag that is not set leaves value equal,
            // which skips the rebuild. Unlike Set, there is no special handling of IsEdited or
            // IsRetained.
            ModelStateDetails value = StateDetails & ~detail;

            if (StateDetails != value)
            {
                StateDetails = value;
                _dirty = true;
                BuildStateFromDetails();
            }
        }

        /// <summary>
        /// Check if the specified <paramref name="detail"/> is true.
        /// </summary>
        /// <param name="detail">The detail to test.</param>
        /// <returns>Whether the detail is true or not.</returns>
        public bool IsTrue(ModelStateDetails detail)
        {
            // HasFlag is true only when every bit of detail is set, so passing a combination asks
            // whether all of its flags hold, not whether any of them does.
            return StateDetails.HasFlag(detail);
        }

        /// <summary>
        /// Check if the specified <paramref name="detail"/> is false.
        /// </summary>
        /// <param name="detail">The detail to test.</param>
        /// <returns>Whether the detail is false or not.</returns>
        public bool IsFalse(ModelStateDetails detail)
        {
            // The negation of IsTrue: for a combination it is true as soon as one of its bits is
            // missing.
            return !IsTrue(detail);
        }

        /// <summary>
        /// Output the state's details as a string IEnumerable.
        /// </summary>
        /// <returns>An IEnumerable of the state's details.</returns>
        public IEnumerable<string> DetailsStrings()
        {
            // Walks every defined ModelStateDetails value in the order Enum.GetValues returns,
            // which is sorted by value, and keeps those that IsTrue accepts. The sequence is lazy,
            // so StateDetails is read when the caller enumerates it, not when this method returns.
            return Enum.GetValues(typeof(ModelStateDetails)).Cast<ModelStateDetails>().Where(detail => IsTrue(detail)).Select(detail => detail.ToString());
        }

        /// <summary>
        /// Reset the state's details.
        /// </summary>
        public void ResetDetails()
        {
            // Assigned directly rather than through Unset. The reset calls below each end with a
            // rebuild, and raising _dirty here keeps the first of those rebuilds from being
            // skipped.
            StateDetails = ModelStateDetails.None;
            _dirty = true;

            // Each reset ends with its own rebuild, and the details are already None, so
            // afterwards State is UpToDate and the quick ids match that.
            ResetCannotRunReasons();
            ResetWarningReasons();
        }

        /// <summary>
        /// Outputs the state's cannot run reasons as a string.
        /// </summary>
        /// <returns>A string of the state's cannot run reasons.</returns>
        public string CannotRunReasonStrings()
        {
            // An empty list yields the literal None rather than an empty string.
            if (_cannotRunReasonsList.Count == 0)
                return "None";

            bool first = true;
            string cannotRunReasonsInString = String.Empty;
            // Names follow the enum's value order, not the order in which reasons were added, and
            // a reason listed twice appears once. Values in the list that are not defined members
            // are skipped, so a list holding only such values returns an empty string. Example: a
            // list {HasInvalidInputRange, NoInput} gives both names joined by a comma and a space,
            // in enum value order.
            foreach (CannotRunReasons reason in Enum.GetValues(typeof(CannotRunReasons)).Cast<CannotRunReasons>().Where(reasons => CannotRunReason(reasons)))
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    // The separator goes before every name except the first, so the string never
                    // ends with a comma.
                    cannotRunReasonsInString += ", ";
                }

                cannotRunReasonsInString += reason.ToString();
            }

            return cannotRunReasonsInString;
        }

        /// <summary>
        /// Outputs the state's warning reasons as a string.
        /// </summary>
        /// <returns>A string of the state's warning reasons.</returns>
        public string WarningReasonStrings()
        {
            if (_warningReasonsList.Count == 0)
                return "None";

            bool first = true;
            string warningReasonsInString = String.Empty;
            // Same scheme as CannotRunReasonStrings: enum value order, one entry per defined
            // reason, and a comma and space between names.
            foreach (WarningReasons reason in Enum.GetValues(typeof(WarningReasons)).Cast<WarningReasons>().Where(reasons => WarningReason(reasons)))
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    warningReasonsInString += ", ";
                }

                warningReasonsInString += reason.ToString();
            }

            return warningReasonsInString;
        }

        /// <summary>
        /// Check the cannot run reason.
        /// </summary>
        /// <param name="reason">The reason to check.</param>
        /// <param name="data">Sets of data needed for the check.</param>
        /// <returns>Whether this reason was checked or not.</returns>
        public bool CheckCannotRunReasons(CannotRunReasons reason, params object[] data)
        {
            // Set before use either by the services' out value or by IsUnitTest, and then replaced
            // by the switch below when the unit-test marker is absent.
            bool value = false;

            // if method provides custom checks, invoke these first and return so that this common logic does NOT happen
            if (_methodStateServices != null && _methodStateServices.CheckCannotRunReasons(reason, data, out value))
            {
                // The services' result is applied as given and the switch below is skipped. A
                // method can therefore decide reasons that the switch does not handle and can also
                // override the common rule for reasons that it does handle.
                SetCannotRunReason(reason, value);
                return true;
            }

            // else, invoke machinery to perform common logic

            if (!IsUnitTest(data, out value))
            {
                // A data array that starts with UnitTestString bypasses this switch and takes its
                // value from data[1]. Otherwise each case unboxes entries by position, so callers
                // must pass exactly the boxed types the case expects (int, bool or the named enum)
                // in that order. A wrong type, such as a long where an int is expected, throws
                // InvalidCastException, and a shorter array throws IndexOutOfRangeException.
                switch (reason)
                {
                    case CannotRunReasons.NoInput:
                        {
                            // In this case and in NoDirectOutput, OPT_NoDesignVariable,
                            // DOE_InfoFileDoesNotExist and NoSelectableFieldEnabled, the argument
                            // says whether the required thing exists, so it is negated: passing
                            // false sets the reason.
                            value = !(bool)data[0];
                        }
                        break;

                    case CannotRunReasons.NoDirectOutput:
                        {
                            value = !(bool)data[0];
                        }
                        break;

                    case CannotRunReasons.HasInvalidInputRange:
                        {
                            // This case and the other single-bool cases pass the flag through
                            // unchanged: true sets the reason and false clears it.
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.HasParameterWithErrorMessage:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.HasUsabilityWithFewerThanTwoLevels:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete:
                        {
                            bool hasDisabledInput = (bool)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            // Set only when some input is disabled and the DOE type is sparse
                            // grid; any other type clears the reason whatever data[0] holds.
                            value = hasDisabledInput && DOEType == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_SPARSEGRID;
                        }
                        break;

                    case CannotRunReasons.DOE_CustomDOEPlusSamplingHasNotEnoughSamples:
                        {
                            int numberOfDesignPoints = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            // Example: a CUSTOM_OSFD DOE with 0 design points sets the reason; 1
                            // or more points, or any other DOE type, clears it.
                            value = (numberOfDesignPoints < 1 && DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_CUSTOM_OSFD == DOEType);
                        }
                        break;

                    case CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples:
                        {
                            int tmpILimitToTest = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType eTypeToTest = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            enumNumSampType eSampTypeToTest = (enumNumSampType)data[2];
                            int tmpNumberOfEnabledInputs = (int)data[3];
                            // Set for an OSFD DOE with a user-defined sample count whose limit is
                            // not greater than the number of enabled inputs. Example: a limit of 5
                            // with 5 enabled inputs gives !(5 > 5) = true, so the reason is set; a
                            // limit of 6 clears it.
                            value = (eTypeToTest == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_OSFD &&
                                     eSampTypeToTest == enumNumSampType.enumNumSampType_UserDefined &&
                                     !(tmpILimitToTest > tmpNumberOfEnabledInputs));
                        }
                        break;

                    case CannotRunReasons.DOE_BBDTooManyInputParameters:
                        {
                            int numEnabled = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            // The limit is 12 enabled inputs: a BBD type with 12 inputs clears the
                            // reason and with 13 sets it.
                            value = numEnabled > 12 && DOEType == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_BBD;
                        }
                        break;

                    case CannotRunReasons.DOE_CCDTooManyInputParameters:
                        {
                            int numEnabled = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            // Same pattern with a limit of 20 for CCD: 21 enabled inputs set the
                            // reason.
                            value = numEnabled > 20 && DOEType == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_CCD;
                        }
                        break;

                    case CannotRunReasons.DOE_LHSCCDTooManyInputParameters:
                        {
                            int numEnabled = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            enumNumSampType eSampType = (enumNumSampType)data[2];
                            // The LHS and OSFD variants add a third condition, a CCD sampling
                            // type, so 21 inputs with any other sampling type clear the reason.
                            value = numEnabled > 20 && DOEType == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_LHS && eSampType == enumNumSampType.enumNumSampType_CCD;
                        }
                        break;

                    case CannotRunReasons.DOE_OSFCCDTooManyInputParameters:
                        {
                            int numEnabled = (int)data[0];
                            DOEModelDataObject.enumDesignOfExperimentsType DOEType = (DOEModelDataObject.enumDesignOfExperimentsType)data[1];
                            enumNumSampType sampType = (enumNumSampType)data[2];
                            value = numEnabled > 20 && DOEType == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_OSFD && sampType == enumNumSampType.enumNumSampType_CCD;
                        }
                        break;

                    case CannotRunReasons.DOE_MatrixIsEmpty:
                        {
                            int numTemplates = (int)data[0];
                            int numVirtual = (int)data[1];
                            int totalNumSamp = (int)data[2];
                            DOEModelDataObject.enumDesignOfExperimentsType type = (DOEModelDataObject.enumDesignOfExperimentsType)data[3];
                            // Set only for a USER-type DOE when both counts are zero. Example:
                            // counts 0 and 0 with the USER type set the reason; any nonzero count
                            // or any other type clears it.
                            value = (numTemplates == 0 && numVirtual == 0 && type == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_USER);

                            // See GARS-11920: when User defined OSF then no warning
                            if (type == DOEModelDataObject.enumDesignOfExperimentsType.eDOETYPE_CUSTOM_OSFD && totalNumSamp > 0)
                                value = false;
                        }
                        break;

                    case CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs:
                        {
                            bool isEmpty = (bool)data[0];
                            // Only data[0] is read; callers may append more entries, as
                            // DetermineStateFromLegacy does with the DOE type.
                            value = isEmpty;
                        }
                        break;

                    case CannotRunReasons.RS_SparseGridRequiresDOESparseGrid:
                        {
                            enumFittingType response = (enumFittingType)data[0];
                            enumDOEType doe = (enumDOEType)data[1];
                            // Set when the fit is sparse grid but the DOE is not; a sparse-grid
                            // DOE, or any other fit, clears the reason.
                            value = (doe != enumDOEType.DOESPARSEGRID && response == enumFittingType.enumFittingType_SparseGrid);
                        }
                        break;

                    case CannotRunReasons.RS_QRSNotEnoughSamples:
                        {
                            enumFittingType algo = (enumFittingType)data[0];
                            enumDOEType doe = (enumDOEType)data[1];
                            int numEnabled = (int)data[2];
                            int totalNumSamp = (int)data[3];
                            // With n enabled inputs, a response-surface fit needs more than 2n +
                            // n(n-1)/2 + 2 samples, unless the DOE is custom or n is 0. Example: n
                            // = 3 gives 6 + 3 + 2 = 11, so 11 samples set the reason and 12 clear
                            // it. n(n-1) is always even, so the integer division is exact.
                            value = (doe != enumDOEType.DOECUSTOM && numEnabled > 0 &&
                                     algo == enumFittingType.enumFittingType_ResponseSurface &&
                                     !(totalNumSamp > 2 * numEnabled + numEnabled * (numEnabled - 1) / 2 + 2));
                        }
                        break;

                    case CannotRunReasons.RS_NotEnoughSamples:
                        {
                            enumFittingType algo = (enumFittingType)data[0];
                            enumDOEType doe = (enumDOEType)data[1];
                            int numEnabled = (int)data[2];
                            int totalNumSamp = (int)data[3];
                            // A fit other than response surface needs at least as many samples as
                            // enabled inputs: 4 inputs with 3 samples set the reason and with 4
                            // samples clear it. Custom DOEs and zero inputs never set it.
                            value = (doe != enumDOEType.DOECUSTOM && numEnabled > 0 && algo != enumFittingType.enumFittingType_ResponseSurface && totalNumSamp < numEnabled);
                        }
                        break;

                    case CannotRunReasons.RS_DOEWithFixedInputParameter:
                        {
                            enumDOEType DOEType = (enumDOEType)data[0];
                            bool hasDOEWithFixedInputParameter = (bool)data[1];
                            // Set only when the DOE type is one of the three listed types and a
                            // DOE with a fixed input parameter is reported.
                            value = ((DOEType == enumDOEType.DOERANDOMPERTURBATION) || (DOEType == enumDOEType.DOESYSTEMMATRIX) || (DOEType == enumDOEType.DOEEXTERNALDATA)) && hasDOEWithFixedInputParameter;
                        }
                        break;

                    case CannotRunReasons.RS_RefinementDoesNotSupportDiscrete:
                        {
                            enumFittingType fit = (enumFittingType)data[0];
                            ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType refType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)data[1];
                            bool hasDiscrete = (bool)data[2];
                            // All three conditions are required: a Kriging or SigniOptimizer fit,
                            // automatic refinement and at least one discrete parameter.
                            value = (fit == enumFittingType.enumFittingType_Kriging || fit == enumFittingType.enumFittingType_SigniOptimizer) && refType == ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_AUTO && hasDiscrete;
                        }
                        break;

                    case CannotRunReasons.RS_SparseGridDoesNotSupportDiscrete:
                        {
                            enumFittingType fit = (enumFittingType)data[0];
                            bool hasDiscrete = (bool)data[1];
                            value = (fit == enumFittingType.enumFittingType_SparseGrid) && hasDiscrete;
                        }
                        break;

                    case CannotRunReasons.RS_RefinementHasUnfilledEditableOutputs:
                        {
                            bool hasEditable = (bool)data[0];
                            ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType refType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)data[1];
                            // Any refinement type other than manual counts here, so editable
                            // outputs under automatic refinement set the reason.
                            value = (hasEditable && refType != ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL);
                        }
                        break;

                    case CannotRunReasons.OPT_NoDesignVariable:
                        {
                            value = !(bool)data[0];
                        }
                        break;

                    case CannotRunReasons.OPT_InconsistentConstraint:
                        {
                            int numInconsistent = (int)data[0];
                            // A count becomes a flag: one or more inconsistencies set the reason
                            // and zero clears it. The next two cases follow the same rule.
                            value = numInconsistent > 0;
                        }
                        break;

                    case CannotRunReasons.OPT_InconsistentInsideBoundsValues:
                        {
                            int numInconsistent = (int)data[0];
                            value = numInconsistent > 0;
                        }
                        break;

                    case CannotRunReasons.OPT_InconsistentGoalVSConstraint:
                        {
                            int numInconsistent = (int)data[0];
                            value = numInconsistent > 0;
                        }
                        break;

                    case CannotRunReasons.SSA_NotEnoughSamples:
                        {
                            int DOESamples = (int)data[0];
                            int nbStatisticsSamples = (int)data[1];
                            // The comparison is inclusive: 10 DOE samples against 10 statistics
                            // samples already set the reason, and 11 clear it.
                            value = DOESamples <= nbStatisticsSamples;
                        }
                        break;

                    case CannotRunReasons.SSA_NotEnoughRandomVariable:
                        {
                            bool hasRandomVariable = (bool)data[0];
                            value = !hasRandomVariable;
                        }
                        break;

                    case CannotRunReasons.COR_DoesNotSupportDiscrete:
                        {
                            bool corr_with_discrete = (bool)data[0];
                            value = corr_with_discrete;
                        }
                        break;

                    case CannotRunReasons.COR_DoesNotSupportUsability:
                        {
                            bool corr_with_usability = (bool)data[0];
                            value = corr_with_usability;
                        }
                        break;

                    case CannotRunReasons.COR_NotEnoughSamples:
                        {
                            int nbSamples = (int)data[0];
                            int nbParameters = (int)data[1];
                            // The comparison is strict: 5 parameters with 5 samples clear the
                            // reason, and 6 parameters set it.
                            value = nbParameters > nbSamples;
                        }
                        break;

                    case CannotRunReasons.COR_NotEnoughSamplesForConvCheck:
                        {
                            CorrelationModelDataObject.enumCorrelationAutoStopType autoStopType = (CorrelationModelDataObject.enumCorrelationAutoStopType)data[0];
                            int nbDesingPoints = (int)data[1];
                            int convergenceCheckFrequency = (int)data[2];

                            // Set when auto-stop is enabled and data[1] is at least data[2].
                            // Example: with auto-stop on, 50 and a frequency of 50 set the reason
                            // and 49 clears it; with auto-stop off the reason is always cleared.
                            value = autoStopType == CorrelationModelDataObject.enumCorrelationAutoStopType.eEnableAutoStop && nbDesingPoints >= convergenceCheckFrequency;
                        }
                        break;

                    case CannotRunReasons.HasParameterRelationshipWithError:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.HasUndefinedParameterRelationship:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.PartialUpdateNotSupported:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.DOE_InconsistentDistributionAttributes:
                        {
                            value = (bool)data[0];
                        }
                        break;

                    case CannotRunReasons.HasUndefinedTolerance:
                        {
                            var algo = (enumFittingType)data[0];
                            var toleranceTest = (bool)data[1];
                            // Only a SigniOptimizer fit is subject to this check; any other fit
                            // clears the reason even when the tolerance test is true.
                            value = algo == enumFittingType.enumFittingType_SigniOptimizer && toleranceTest;
                        }
                        break;

                    case CannotRunReasons.DOE_InfoFileDoesNotExist:
                        {
                            value = !(bool)data[0];
                        }
                        break;

                    case CannotRunReasons.NoSelectableFieldEnabled:
                        {
                            value = !(bool)data[0];
                        }
                        break;

                    case CannotRunReasons.RB_RequestedModesNbExceedsSnapshotsCount:
                        {
                            var constructionType = (RomBuilderModelDataObject.enumConstructionType)data[0];
                            var requestedModesNb = (int)data[1];
                            var snapshotsCount = (int)data[2];
                            // Set when the construction type is FixedNumber and data[2] is greater
                            // than data[1]. Example: 10 snapshots with 8 requested modes set the
                            // reason; 8 snapshots with 10 modes clear it.
                            value = constructionType == RomBuilderModelDataObject.enumConstructionType.FixedNumber && snapshotsCount > requestedModesNb;
                        }
                        break;

                    case CannotRunReasons.OPT_HasUndefinedGridInterval:
                        // These two cases have no braces but follow the pass-through rule: the
                        // bool sets or clears the reason.
                        value = (bool)data[0];
                        break;

                    case CannotRunReasons.OPT_BoundOutsideGrid:
                        value = (bool)data[0];
                        break;

                    default:
                        {
                            // An unknown reason returns false before SetCannotRunReason runs, so
                            // the list and State stay as they were; the return value tells callers
                            // whether the reason is handled here.
                            return false;
                        }
                }
            }

            // Reached for every handled reason, including the unit-test path. A false value
            // removes an earlier occurrence of the reason, so each check both adds and clears.
            SetCannotRunReason(reason, value);
            return true;
        }

        /// <summary>
        /// Check the warning reason.
        /// </summary>
        /// <param name="reason">The reason to check.</param>
        /// <param name="data">Sets of data needed for the check.</param>
        /// <returns>Whether this reason was checked or not.</returns>
        public bool CheckWarningReasons(WarningReasons reason, params object[] data)
        {
            // Unlike CheckCannotRunReasons, this method has no method-services hook; only
            // IsUnitTest and the switch below decide.
            bool value = false;

            if (!IsUnitTest(data, out value))
            {
                switch (reason)
                {
                    case WarningReasons.ImportantNumberOfInput:
                        {
                            value = false;
                            OptimizationModelDataObject optimModel = data[1] as OptimizationModelDataObject;
                            // data[1] is the model object itself. The warning applies to DOE
                            // models, to response-surface models, and to optimization models that
                            // use one of the two listed method names and have no parent. Any other
                            // object clears the warning.
                            if (data[1] is DOEModelDataObject
                                || data[1] is ResponseSurfaceModelDataObject
                                || (optimModel != null
                                    && (optimModel.MethodName == "MELMEDEX_ASO" || optimModel.MethodName == "MELMEDEX_AMO")
                                    && !optimModel.HasParent))
                            {
                                int numEnabled = (int)data[0];
                                // The limit is 20 enabled inputs: 21 set the warning and 20 clear
                                // it.
                                value = numEnabled > 20;
                            }
                        }
                        break;

                    case WarningReasons.GeneratedDataApproved:
                        {
                            value = false;
                            // Without a model the warning is cleared. Otherwise a query, run
                            // synchronously in the current context against the model's container,
                            // reports whether approved generated data exists.
                            if (_model != null)
                            {
                                value = Queries.ContainsApprovedGeneratedDataQuery.InvokeAndWait(
                                    CurrentContext.AsQueryContext,
                                    _model.Container.ContainerReference);
                            }
                        }
                        break;

                    default:
                        {
                            // As in CheckCannotRunReasons, an unknown reason changes nothing and
                            // returns false.
                            return false;
                        }
                }
            }

            // DetermineState ignores warnings, so this changes only the quick warning id, even
            // though the rebuild recomputes State as well.
            SetWarningReason(reason, value);
            return true;
        }

        /// <summary>
        /// Save the state to a dictionary.
        /// </summary>
        /// <returns>A dictionary containing the data of this state.</returns>
        public Dictionary<string, object> SaveToDictionary()
        {
            // Each reason is written as its integer value followed by a colon, in list order.
            // Example: reasons with values 3 and 7 give "3:7:", and an empty list gives an empty
            // string; ResumeFromDictionary skips the empty piece after the last colon.
            string cannotRunReasonsString = _cannotRunReasonsList.Aggregate(string.Empty, (current, reason) => current + ((int)reason) + ":");

            // Warnings use the same colon format. State and Details are stored as ints and the
            // quick ids as the raw fields, which may be empty; the getters' fallbacks are not
            // applied when saving.
            string warningReasonsString = _warningReasonsList.Aggregate(string.Empty, (current, reason) => current + ((int)reason) + ":");            

            // Creates a dictionary
            return new Dictionary<string, object>
                {
                    { "Version", Version },
                    { "State", (int)State },
                    { "Details", (int)StateDetails },
                    { "SerializedCannotRunReasons", cannotRunReasonsString },
                    { "SerializedWarningReasons" , warningReasonsString },
                    { "QuickHelpId", _quickHelpId },
                    { "QuickWarningId", _quickWarningId },
                };
        }

        /// <summary>
        /// Restores what SaveToDictionary wrote, in this or an older format. Returns false when
        /// data is null, empty or has no Version entry. The state is reset first, so every return
        /// leaves it either reset or freshly loaded. nature is used only to replace a saved generic
        /// up-to-date id with the nature-specific one.
        /// </summary>
        public bool ResumeFromDictionary(Dictionary<string, object> data, MetaModelManager.enumMetaModelNature nature)
        {
            ResetDetails();
            // Cleared on every call, so a later DetermineStateFromLegacy acts only when this
            // resume found no data.
            ResumedFromLegacy = false;

            // No data, no resume!
            if (data == null || data.Count == 0)
            {
                // Set legacy, to update the quickhelpid and state after check for cannotruns
                ResumedFromLegacy = true;
                // DetermineStateFromLegacy, called later with a context, then rebuilds the details
                // and reasons from the model itself.
                return false;
            }

            object value;

            // No version data, no resume
            if (!data.TryGetValue("Version", out value))
                return false;

            // Unboxed as int, so the stored value must be a boxed int. A missing Version returns
            // false above without setting the legacy flag, which leaves a reset state that
            // DetermineStateFromLegacy will not rebuild.
            int version = (int)value;

            // Start with the state (we might need this in case CannotRunReasons need it between setting and re-determining
            if (data.TryGetValue("State", out value))
            {
                // State and Details are assigned directly, bypassing Set, so no rebuild runs here.
                // The CannotRun flag comes from the saved Details, not from the reason list loaded
                // below.
                State = (State)value;
            }

            // Same for state details, other things need these flags, expecially for cannotruns
            if (data.TryGetValue("Details", out value))
            {
                StateDetails = (ModelStateDetails)value;
            }

            _cannotRunReasonsList.Clear();

            int output;
            // Version 5 and later store reasons as colon-separated integers; earlier versions
            // store a single flags value under a different key.
            if (version >= 5)
            {
                if (data.TryGetValue("SerializedCannotRunReasons", out value))
                {
                    string reasons = value as string;
                    if (!String.IsNullOrEmpty(reasons))
                    {
                        string[] splitreasons = reasons.Split(':');
                        foreach (string temp in splitreasons)
                        {
                            // Skips pieces that do not parse, such as the empty piece after the
                            // trailing colon. Parsed values are cast without checking that they
                            // are defined members and without deduplication.
                            if (!int.TryParse(temp, out output))
                                continue;

                            _cannotRunReasonsList.Add((CannotRunReasons)output);
                        }
                    }
                }
            }
            else
            {
                if (data.TryGetValue("CannotRunReasons", out value))
                {
                    // Type of the saved enum depends on the version
                    CannotRunReasonFlagsVersion4 reasonFlags;
                    // From version 2 the value is a boxed flags enum. For older versions
                    // Convert.ToUInt64 turns the stored number, or a numeric string, into the flag
                    // bits using the invariant culture.
                    if (version >= 2)
                    {
                        reasonFlags = (CannotRunReasonFlagsVersion4)value;
                    }
                    else
                    {
                        reasonFlags = (CannotRunReasonFlagsVersion4)Convert.ToUInt64(value, CultureInfo.InvariantCulture);
                    }

                    if (version < 3)
                    {
                        ulong reasonFlagsUlong = (ulong)reasonFlags;
                        ulong reasonsToDelete = 0;
                        ulong reasonsToAdd = 0;
                        // Each call tests a bit of the original value, not the partly remapped
                        // one, so chained remaps do not cascade. Example: with only bit 22 set, 22
                        // is queued for removal and 25 for addition; with bits 22 and 25 both set,
                        // each is removed and then added back by the other's entry, so both stay
                        // set.
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 22, 1UL << 25, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 23, 1UL << 26, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 24, 1UL << 40, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 25, 1UL << 22, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 26, 1UL << 24, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 27, 1UL << 41, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 28, 1UL << 42, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 29, 1UL << 27, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 32, 1UL << 25, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 38, 1UL << 32, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 39, 1UL << 28, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 40, 1UL << 38, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 41, 1UL << 39, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 42, 1UL << 43, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 43, 1UL << 44, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 44, 1UL << 25, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 45, 1UL << 25, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 46, 1UL << 25, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 47, 1UL << 27, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 48, 1UL << 27, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 49, 1UL << 28, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 50, 1UL << 29, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 51, 1UL << 23, ref reasonsToDelete, ref reasonsToAdd);
                        // All removals are applied before all additions, which is what keeps a bit
                        // that is both a source and a target, as in the example above.
                        reasonFlagsUlong &= ~reasonsToDelete;
                        reasonFlagsUlong |= reasonsToAdd;
                        reasonFlags = (CannotRunReasonFlagsVersion4)reasonFlagsUlong;
                    }

                    // After version increase 3, we changed a few things again
                    if (version < 4)
                    {
                        ulong reasonFlagsUlong = (ulong)reasonFlags;
                        ulong reasonsToDelete = 0;
                        ulong reasonsToAdd = 0;
                        // Runs on the output of the step above, so data older than version 3 goes
                        // through both remaps. Example: original bit 27 becomes 41 in the first
                        // remap and then 40 here.
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 41, 1UL << 40, ref reasonsToDelete, ref reasonsToAdd);
                        MigrateReasonFlags(reasonFlagsUlong, 1UL << 43, 1UL << 40, ref reasonsToDelete, ref reasonsToAdd);
                        reasonFlagsUlong &= ~reasonsToDelete;
                        reasonFlagsUlong |= reasonsToAdd;
                        reasonFlags = (CannotRunReasonFlagsVersion4)reasonFlagsUlong;
                    }

                    // First set the boolean flags (implying setting their details first along the way)
                    SetCannotRunReasonsFromV4Flags(reasonFlags);
                }
            }
            // Warning reasons follow the same version rule: a colon-separated list from version 5
            // on, otherwise a single flags value.
            _warningReasonsList.Clear();
            if (version >= 5)
            {
                if (data.TryGetValue("SerializedWarningReasons", out value))
                {
                    string reasons = value as string;
                    if (!String.IsNullOrEmpty(reasons))
                    {
                        string[] splitreasons = reasons.Split(':');
                        foreach (string temp in splitreasons)
                        {
                            if (!int.TryParse(temp, out output))
                                continue;

                            _warningReasonsList.Add((WarningReasons)output);
                        }
                    }
                }
            } 
            else  // previous versions
            {
                // The legacy value is unboxed as ulong, so it must be a boxed ulong; only its
                // lowest bit is read, and it maps to ImportantNumberOfInput.
                if (data.TryGetValue("WarningReasons", out value))
                {
                    // One WarningReasons has been saved in the Version 4
                    if (((ulong)value & 1) == 1)
                    {
                        _warningReasonsList.Add(WarningReasons.ImportantNumberOfInput);
                    }
                }
            }

            // Quick Help id
            if (data.TryGetValue("QuickHelpId", out value))
            {
                // Replaces the id computed during ResetDetails. A missing key keeps that computed
                // id, while a stored null makes the field null, which the getter turns into the
                // generic id.
                _quickHelpId = (string)value;

                // Update Quick help Id for the case __saved__ as up to date, as up to date now depends on the model type
                if (_quickHelpId == "wb2qh_uptodate")
                {
                    // Example: a DOE model saved with the generic up-to-date id comes back with
                    // the DOE-specific id from UpToDateId.
                    _quickHelpId = UpToDateId(nature);
                }
            }

            // Quick Warning Id
            if (data.TryGetValue("QuickWarningId", out value))
            {
                _quickWarningId = (string)value;

                // See above
                if (_quickWarningId == "wb2qh_uptodate")
                {
                    _quickWarningId = UpToDateId(nature);
                }
            }

            // We now have all the flags and details set, determine the proper state again
            BuildStateFromDetails();

            // True means a versioned dictionary was read, even if every optional key was missing.
            return true;
        }

        /// <summary>
        /// Determines the ModelState from legacy data.
        /// </summary>
        /// <param name="context">The <see cref="IFullContext"/> in which this operation is being performed.</param>
        public void DetermineStateFromLegacy(IFullContext context)
        {
            // Returns at once unless the last ResumeFromDictionary received no data, and also when
            // there is no model to inspect.
            if (!ResumedFromLegacy)
                return;

            if (_model == null)
                return;

            try
            {
                // Starts from a blank state. Every Set and Check call below rebuilds State as it
                // goes, so State is current after each step.
                ResetDetails();

                // Refreshes state
                _model.RefreshState_ProcessSolveStatusChanges();
                _model.RefreshState_ProcessUnmanagedDataChanges(context);

                // The parametric context entity is looked up from the model's container and bound
                // to a data object. Its ParameterDataCache supplies the input counts and flags
                // used by the checks below.
                DataReference reference = Commands.Addin.GetSourceEntity(context, _model.Container.ContainerReference, "ParametricContext");
                ParametricContextDataObject dataObject = context.Project.TryBind<ParametricContextDataObject>(reference);

                // IsEdited
                if (_model.Edited)
                {
                    Set(ModelStateDetails.IsEdited);
                }

                bool parameterSetOutOfDate = dataObject.ParameterSetIsOutOfDate;

                // IsNotSynchronizedWithParameterSet / HasMoreRecentParent
                if (_model.HasParent && parameterSetOutOfDate != false)
                {
                    // A child model whose parameter set is out of date is marked not synchronized.
                    // Otherwise, an up-to-date child whose parent has a newer time stamp gets
                    // HasMoreRecentParent. A model without a parent gets neither flag.
                    Set(ModelStateDetails.IsNotSynchronizedWithParameterSet);
                }
                else if (_model.SolveStatus == MetaModelManager.enumMMSolveStatus.UpToDate && _model.HasParent)
                {
                    if (_model.AdaptedObject.Parent.TimeStamp > _model.AdaptedObject.TimeStamp)
                    {
                        Set(ModelStateDetails.HasMoreRecentParent);
                    }
                }

                // Cannot Run Reason - HasInput
                // Cannot Run Reason - HasDirectOutput
                ParameterDataCache tempDataCache = dataObject.ParameterDataCache;
                // The data arrays are still positional: NoInput and NoDirectOutput negate their
                // single boolean, so a cache reporting no input sets the reason.
                CheckCannotRunReasons(CannotRunReasons.NoInput, new object[] { tempDataCache.HasInput });
                CheckCannotRunReasons(CannotRunReasons.NoDirectOutput, new object[] { tempDataCache.HasDirectOutput });

                // Cannot Run Reason - HasInputWithInvalidRange
                // Cannot Run Reason - HasUsabilityWithFewerThanTwoLevels
                if (!_model.HasParent)
                {
                    // These checks run only for models without a parent. The optimization branch
                    // below runs HasInvalidInputRange again with the goal checker's value, and
                    // that later result replaces this one.
                    CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, new object[] { tempDataCache.HasInputWithInvalidRange });
                    CheckCannotRunReasons(CannotRunReasons.HasUsabilityWithFewerThanTwoLevels, new object[] { tempDataCache.HasUsabilityWithFewerThanTwoLevels });
                }

                #region Specifics on nature of the metamodel

                MetaModelManager.enumMetaModelNature metaModelNature = _model.Nature;
                // Each nature runs its own checks; a nature not listed here, such as ROM Builder,
                // gets only the generic checks above.
                switch (metaModelNature)
                {
                    case MetaModelManager.enumMetaModelNature.enumMetaModelNature_DOE:
                        {
                            DOEModelDataObject doeModel = _model as DOEModelDataObject;
                            bool unSolvedEditableDPs = false;
                            bool distributionAttributeInconsistent = false;
                            int numErrDps, numDps;
                            // The settings and the design-set query are read under the shared
                            // lock; the checks that use them run after the lock is released.
                            lock (Addin.Locker)
                            {
                                unSolvedEditableDPs = (bool)doeModel.AdaptedObject.get_Setting("ID_HAS_UNSOLVED_EDITABLE_DPS");
                                distributionAttributeInconsistent = (bool)doeModel.AdaptedObject.get_Setting("ID_InconsistentDistributionAttributes");

                                IDXContext idxContext = dataObject.AdaptedObject;
                                // The arguments are passed as given. The query fills numDps and
                                // numErrDps, which DOE_MatrixIsEmpty reads as data[1] and data[0].
                                idxContext.DesignSetManager.GetUnSolvedDesignPointsCount(doeModel.AdaptedObject, 255,
                                                                 /*CleanDataForUnusableValuesAlso=*/ false, out numDps, out numErrDps);
                            }
                            // The enabled-input count for the size limits is continuous plus
                            // usability plus random-variable inputs. Example: 15 continuous, 4
                            // usability and 2 random give 21, which is over the CCD limit of 20.
                            int nEnabledInputs = tempDataCache.EnabledContinuousCount + tempDataCache.EnabledUsabilityCount + tempDataCache.EnabledRandomVariableCount;
                            CheckCannotRunReasons(CannotRunReasons.DOE_BBDTooManyInputParameters, new object[] { nEnabledInputs, doeModel.DOEType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_CCDTooManyInputParameters, new object[] { nEnabledInputs, doeModel.DOEType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_LHSCCDTooManyInputParameters, new object[] { nEnabledInputs, doeModel.DOEType, doeModel.SampType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_OSFCCDTooManyInputParameters, new object[] { nEnabledInputs, doeModel.DOEType, doeModel.SampType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs, new object[] { unSolvedEditableDPs, doeModel.DOEType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_CustomDOEPlusSamplingHasNotEnoughSamples, new object[] { doeModel.TotalNumSamp, doeModel.DOEType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_MatrixIsEmpty, new object[] { numErrDps, numDps, doeModel.TotalNumSamp, doeModel.DOEType });
                            CheckCannotRunReasons(CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete, new object[] { tempDataCache.HasDisabledInput, doeModel.DOEType });                            
                            // The warning check receives the model object itself as data[1] so
                            // that it can test the model type.
                            CheckWarningReasons(WarningReasons.ImportantNumberOfInput, new object[] { tempDataCache.EnabledInputCount, doeModel });
                            CheckCannotRunReasons(CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples, new object[] { doeModel.NumSamp, doeModel.DOEType, doeModel.SampType, tempDataCache.EnabledInputCount });

                            // When partial design-point update is enabled,
                            // PartialUpdateNotSupported is set, and DetermineState maps it to
                            // Attention; the same check runs for response surface, optimization
                            // and correlation models.
                            bool isPartialUpdateEnabled = DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(context);
                            CheckCannotRunReasons(CannotRunReasons.PartialUpdateNotSupported, new object[] { isPartialUpdateEnabled });
                            CheckCannotRunReasons(CannotRunReasons.DOE_InconsistentDistributionAttributes, new object[] { distributionAttributeInconsistent });
                        }
                        break;

                    case MetaModelManager.enumMetaModelNature.enumMetaModelNature_ResponseSurface:
                        {
                            ResponseSurfaceModelDataObject rsModel = _model as ResponseSurfaceModelDataObject;

                            DOEModelDataObject rsParent = rsModel.Parent as DOEModelDataObject;
                            int nEnabledInputs = (tempDataCache.EnabledContinuousCount + tempDataCache.EnabledUsabilityCount + tempDataCache.EnabledRandomVariableCount);
                            int minDPsPerSet;
                            bool hasDOEWithFixedInputParameter;
                            lock (Addin.Locker)
                            {
                                minDPsPerSet = (int)rsModel.AdaptedObject.get_Setting("ID_MinDPsPerSurface");
                                hasDOEWithFixedInputParameter = (bool)rsModel.AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
                            }
                            // Both sample checks receive minDPsPerSet in the data[3] sample-count
                            // slot. One check requires the response-surface fit and the other
                            // excludes it, so at most one of them can be set.
                            CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, new object[] { rsModel.FittingType, rsParent.DOEType, nEnabledInputs, minDPsPerSet });
                            CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, new object[] { rsModel.FittingType, rsParent.DOEType, nEnabledInputs, minDPsPerSet });
                            CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, new object[] { rsParent.DOEType, hasDOEWithFixedInputParameter });
                            CheckCannotRunReasons(CannotRunReasons.RS_RefinementDoesNotSupportDiscrete, new object[] { rsModel.FittingType, rsModel.RefinementType, tempDataCache.HasDiscrete });

                            CheckCannotRunReasons(CannotRunReasons.RS_SparseGridDoesNotSupportDiscrete, new object[] { rsModel.FittingType, tempDataCache.HasDiscrete });
                            CheckCannotRunReasons(CannotRunReasons.RS_SparseGridRequiresDOESparseGrid, new object[] { rsModel.FittingType, rsParent.DOEType });

                            bool isPartialUpdateEnabled = DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(context);
                            CheckCannotRunReasons(CannotRunReasons.PartialUpdateNotSupported, new object[] { isPartialUpdateEnabled });
                        }
                        break;

                    case MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization:
                        {
                            OptimizationModelDataObject optimModel = _model as OptimizationModelDataObject;
                            IDXSettings goalSet = (IDXSettings)optimModel.AdaptedObject.get_Setting("ID_GoalSet");
                            GoalSetChecker goalChecker = new GoalSetChecker(goalSet, optimModel.Method);
                            // Edited goals feed refreshRequired in DetermineState, which can move
                            // State to Update or Attention.
                            Set(ModelStateDetails.HasEditedGoals, goalChecker.EditedGoals);

                            // let method perform custom logic if applicable
                            if (optimModel.Method != null)
                            {
                                // Reasons declared by the optimization's method are checked with
                                // the data cache and goal checker as data. CheckCannotRunReasons
                                // hands them to _methodStateServices first, when services are
                                // attached.
                                IMethodStateServices methodStateServices = context.Project.TryBind<IMethodStateServices>(optimModel.Method);

                                foreach (CannotRunReasons cannotrunreason in methodStateServices.CannotRunReasonsToCheck())
                                {
                                    CheckCannotRunReasons(cannotrunreason, new object[] { tempDataCache, goalChecker });
                                }
                            }

                            CheckCannotRunReasons(CannotRunReasons.OPT_NoDesignVariable, new object[] { tempDataCache.HasDesignVariable });
                            CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentConstraint, new object[] { goalChecker.NumInconsistentGoals });
                            CheckCannotRunReasons(CannotRunReasons.OPT_InconsistentGoalVSConstraint, new object[] { goalChecker.NumInconsistentGoalsVsConstraints });
                            CheckCannotRunReasons(CannotRunReasons.HasInvalidInputRange, new object[] { goalChecker.HasInputWithInvalidRange });
                            bool isPartialUpdateEnabled = DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(context);
                            CheckCannotRunReasons(CannotRunReasons.PartialUpdateNotSupported, new object[] { isPartialUpdateEnabled });
                        }
                        break;

                    case MetaModelManager.enumMetaModelNature.enumMetaModelNature_Correlation:
                        {
                            CorrelationModelDataObject correlationModel = _model as CorrelationModelDataObject;

                            CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportDiscrete, new object[] { tempDataCache.HasDiscrete });
                            CheckCannotRunReasons(CannotRunReasons.COR_DoesNotSupportUsability, new object[] { tempDataCache.HasContinuousWithManufacturableValues });
                            // The correlation checks compare the sample count with the number of
                            // enabled parameters, and the enabled-input count with the
                            // convergence-check frequency.
                            CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamples, new object[] { correlationModel.NumberSamples, tempDataCache.EnabledParameterCount });
                            CheckCannotRunReasons(CannotRunReasons.COR_NotEnoughSamplesForConvCheck, new object[] { correlationModel.AutoStopType, tempDataCache.EnabledInputCount, correlationModel.ConvergenceCheckFrequency });
                            bool isPartialUpdateEnabled = DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(context);
                            CheckCannotRunReasons(CannotRunReasons.PartialUpdateNotSupported, new object[] { isPartialUpdateEnabled });
                        }
                        break;

                    case MetaModelManager.enumMetaModelNature.enumMetaModelNature_SixSigmaSolver:
                        {
                            SixSigmaModelDataObject sssModel = _model as SixSigmaModelDataObject;

                            CheckCannotRunReasons(CannotRunReasons.SSA_NotEnoughRandomVariable, new object[] { tempDataCache.HasRandomVariable });
                            // NumSamp is passed as the DOE sample count and is compared
                            // inclusively with the enabled parameter count.
                            CheckCannotRunReasons(CannotRunReasons.SSA_NotEnoughSamples, new object[] { sssModel.NumSamp, tempDataCache.EnabledParameterCount });
                        }
                        break;
                }

                #endregion
            }
            catch (Exception err)
            {
                // An exception ends the checks early and is not rethrown; the details and reasons
                // set before it stay in place.
                TraceWriter.WriteLine(err.ToString());
            }
            finally
            {
                // Cleared in finally, so the legacy rebuild runs at most once after an empty
                // resume, even when a check throws.
                ResumedFromLegacy = false;
            }

            // Runs after the finally block as well, but it recomputes only if the state is still
            // marked dirty.
            BuildStateFromDetails();
        }

        #endregion

        #region Private Methods

        #region State Determination

        /// <summary>
        /// Build the state from the details.
        /// </summary>
        private void BuildStateFromDetails()
        {
            // The _dirty gate makes repeated calls cheap: callers raise it after any change to
            // details or reasons, and it is cleared only once State and both ids have been
            // recomputed.
            if (_dirty)
            {
                // A missing model counts as having no parent, which lets the not-synchronized
                // flags produce OutOfDate.
                bool modelHasParent = _model != null && _model.HasParent;
                State = DetermineState(modelHasParent);

                // Make sure the QuickHelpId and QuickWarningId's are up-to-date
                UpdateQuickHelpId();
                // Both ids depend on State, so they must be updated after DetermineState;
                // UpdateQuickHelpId's switch reads the State just assigned.
                UpdateQuickWarningId();

                _dirty = false;
            }
        }

        /// <summary>
        /// Tests run in a fixed priority and the first match wins: no details, running, not
        /// synchronized without a parent, blocking reasons, attention reasons, preview, not solved
        /// or newer parent, failed run, then refresh. Example: IsEdited alone gives Update;
        /// IsEdited with CannotRun and reason OPT_NoDesignVariable gives Attention; CannotRun with
        /// that reason and no refresh flag gives UpToDate.
        /// </summary>
        private State DetermineState(bool modelHasParent)
        {
            if (StateDetails == ModelStateDetails.None)
                return State.UpToDate;

            if (IsTrue(ModelStateDetails.IsRunning))
                return State.Update;

            // && binds tighter than ||, so each flag counts only when the model has no parent; for
            // a child model these flags fall through to the later tests.
            if (IsTrue(ModelStateDetails.IsNotSynchronizedWithParameterSet) && !modelHasParent ||
                IsTrue(ModelStateDetails.IsNotSynchronizedWithInfoFile) && !modelHasParent)
                return State.OutOfDate;

            if (IsTrue(ModelStateDetails.CannotRun))
            {
                // So this reason/state component is more important then the request for Refresh or an out-of-date
                if (CannotRunReason(CannotRunReasons.NoInput) || CannotRunReason(CannotRunReasons.NoDirectOutput) ||
                    CannotRunReason(CannotRunReasons.HasParameterWithErrorMessage) ||
                    CannotRunReason(CannotRunReasons.DOE_InfoFileDoesNotExist) ||
                    CannotRunReason(CannotRunReasons.NoSelectableFieldEnabled))
                {
                    return State.ActionRequired;
                }
            }

            if (IsTrue(ModelStateDetails.CannotRun))
            {
                // These reasons do indicate that the solution is out of date, but that's a bit obvious so we favor Attention here over the Out of Date
                if (CannotRunReason(CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs) ||
                    CannotRunReason(CannotRunReasons.RS_RefinementHasUnfilledEditableOutputs) ||
                    CannotRunReason(CannotRunReasons.HasInvalidInputRange) ||
                    CannotRunReason(CannotRunReasons.DOE_InconsistentDistributionAttributes) ||
                    CannotRunReason(CannotRunReasons.PartialUpdateNotSupported))
                {
                    return State.Attention;
                }
            }

            // Any of these flags means the results need a refresh; canRun then decides between
            // Update and Attention.
            bool refreshRequired = IsTrue(ModelStateDetails.IsEdited) ||
                                   IsTrue(ModelStateDetails.HasEditedDesignPoints) ||
                                   IsTrue(ModelStateDetails.HasEditedGoals) ||
                                   IsTrue(ModelStateDetails.HasUnsolvedDesignPoints) ||
                                   IsTrue(ModelStateDetails.DoesNotHaveEnoughVerificationPoints) ||
                                   IsTrue(ModelStateDetails.HasOutOfDateMinMaxSearch);
                                   
            bool canRun = IsFalse(ModelStateDetails.CannotRun);

            // Preview outranks the not-solved, failed and refresh states, but not the blocking
            // cannot-run reasons handled above.
            if (IsTrue(ModelStateDetails.IsPreviewed))
                return State.Preview;

            // Example: IsNotSolved with CannotRun clear gives Update; with CannotRun set it gives
            // Attention.
            if (IsTrue(ModelStateDetails.IsNotSolved) || IsTrue(ModelStateDetails.HasMoreRecentParent))
                return canRun
                           ? State.Update
                           : State.Attention;

            // A failed run is reported as Error only when the model is not marked unsolved and has
            // no newer parent, because those cases returned above.
            if (IsTrue(ModelStateDetails.RunHasFailed))
                return State.Error;

            if (canRun)
            {
                if (refreshRequired)
                    return State.Update;
            }

            // Reaching the final return with refreshRequired true means CannotRun is set.
            if (!refreshRequired)
                return State.UpToDate;

            // At the very end so more actionable states are favored
            return State.Attention;
        }

        private void UpdateQuickHelpId()
        {
            // Cleared first so that the fallbacks below can tell whether any branch chose an id.
            _quickHelpId = String.Empty;

            // A missing model maps to the unknown nature, which gets the generic ids.
            MetaModelManager.enumMetaModelNature tempNature = _model == null ? MetaModelManager.enumMetaModelNature.eNatureUnknown : _model.Nature;

            switch (State)
            {
                case State.Attention:
                    // The first reason in this chain that is present decides the id, so earlier
                    // reasons take precedence when several apply. Some branches store full message
                    // text or HTML rather than an id; callers receive whichever string was chosen.
                    if (CannotRunReason(CannotRunReasons.NoInput))
                    {
                        _quickHelpId = "wb2qh_allcomp_inpara";
                    }
                    else if (CannotRunReason(CannotRunReasons.NoDirectOutput))
                    {
                        _quickHelpId = "wb2qh_allcomp_directoutpara";
                    }
                    else if (CannotRunReason(CannotRunReasons.HasInvalidInputRange))
                    {
                        _quickHelpId = "wb2qh_allcomp_inputinvalidrange";
                    }
                    else if (CannotRunReason(CannotRunReasons.HasUsabilityWithFewerThanTwoLevels))
                    {
                        _quickHelpId = "wb2qh_DXDOEusapara";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustom";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_RefinementHasUnfilledEditableOutputs))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustom";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete))
                    {
                        _quickHelpId = "wb2qh_DXDOEdisparaSpGrid";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_SparseGridRequiresDOESparseGrid))
                    {
                        _quickHelpId = "wb2qh_DXRSsparse";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_CustomDOEPlusSamplingHasNotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustomsamp";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_MatrixIsEmpty))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustommatrix";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_BBDTooManyInputParameters))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustombb";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_CCDTooManyInputParameters))
                    {
                        _quickHelpId = QuickHelpIds.DOE_CCDTooManyInputParameters;
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_LHSCCDTooManyInputParameters))
                    {
                        _quickHelpId = QuickHelpIds.DOE_LHSCCDTooManyInputParameters;
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_OSFCCDTooManyInputParameters))
                    {
                        _quickHelpId = QuickHelpIds.DOE_OSFCCDTooManyInputParameters;
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXDOEcustomosf";
                    }
                    else if (CannotRunReason(CannotRunReasons.COR_NotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXCORnosamp";
                    }
                    else if (CannotRunReason(CannotRunReasons.SSA_NotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXSSAsamples";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_QRSNotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXRSqrs";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_NotEnoughSamples))
                    {
                        _quickHelpId = "wb2qh_DXRSccd";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_DOEWithFixedInputParameter))
                    {
                        _quickHelpId = "wb2qh_DXRS_noinputvariation";
                    }
                    else if (CannotRunReason(CannotRunReasons.RS_RefinementDoesNotSupportDiscrete))
                    {
                        _quickHelpId = "wb2qh_DXRSkriging";
                    }
                    else if (CannotRunReason(CannotRunReasons.COR_DoesNotSupportDiscrete))
                    {
                        _quickHelpId = "wb2qh_DXCORdispar";
                    }
                    else if (CannotRunReason(CannotRunReasons.COR_DoesNotSupportUsability))
                    {
                        _quickHelpId = "wb2qh_DXCORusapar";
                    }
                    else if (CannotRunReason(CannotRunReasons.COR_NotEnoughSamplesForConvCheck))
                    {
                        _quickHelpId = "wb2qh_DXCORconvck";
                    }
                    else if (CannotRunReason(CannotRunReasons.SSA_NotEnoughRandomVariable))
                    {
                        _quickHelpId = "wb2qh_DXSSAvaridef";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_NoDesignVariable))
                    {
                        _quickHelpId = "wb2qh_DXOPTuncert";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_InconsistentConstraint))
                    {
                        _quickHelpId = "wb2qh_DXGDOoptconflict";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_InconsistentGoalVSConstraint))
                    {
                        _quickHelpId = "wb2qh_DXOPTobjconflict";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_InconsistentInsideBoundsValues))
                    {
                        _quickHelpId = "wb2qh_DXOPTinsidebounds";
                    }
                    else if (CannotRunReason(CannotRunReasons.HasUndefinedParameterRelationship))
                    {
                        _quickHelpId = "wb2qh_DXOPT_ParamRelExpNotDef";
                    }
                    else if (CannotRunReason(CannotRunReasons.HasParameterRelationshipWithError))
                    {
                        _quickHelpId = "wb2qh_DXOPT_ParamRelNotValid";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_InconsistentDistributionAttributes))
                    {
                        _quickHelpId = "wb2qh_DXSSDOE_Distrib";
                    }
                    else if (CannotRunReason(CannotRunReasons.HasUndefinedTolerance))
                    {
                        _quickHelpId = "wb2qh_GARS_ToleranceUndefined";
                    }
                    else if (CannotRunReason(CannotRunReasons.RB_RequestedModesNbExceedsSnapshotsCount))
                    {
                        _quickHelpId = "The number of modes for ROM construction cannot be greater than the number of Design Points of Design of Experiments. You can either switch to \"Fixed Accuracy\", add more Design Points or lower the number of modes.";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_HasUndefinedGridInterval))
                    {
                        _quickHelpId = "wb2qh_DXOPT_GridIntervalNotDefined";
                    }
                    else if (CannotRunReason(CannotRunReasons.OPT_BoundOutsideGrid))
                    {
                        _quickHelpId = "wb2qh_DXOPT_BoundOutsideGrid";
                    }
                    // Custom support provided by the method
                    else if (_methodStateServices != null)
                    {
                        // Consulted only when none of the reasons above matched. It receives the
                        // whole reason list, and an empty or null result is handled by the
                        // fallback below.
                        _quickHelpId = _methodStateServices.UpdateQuickHelpId(_cannotRunReasonsList);
                    }

                    // Handle being OK with the above, and not CannotRun explicitly, e.g. Out of date SolveStatus when pulled from the UpToDate link
                    if (string.IsNullOrEmpty(_quickHelpId))
                    {
                        // For optimizations the fallback order is the external-optimizer message,
                        // then partial update, then a generic optimization id. Other natures fall
                        // back only for partial update and otherwise reach the final fallback
                        // after the switch.
                        if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization)
                        {
                            var optim = _model as OptimizationModelDataObject;

                            if (optim.IsExternalOptimizer() && optim.Method != null)
                            {
                                _quickHelpId = Message.Format("The check of the input properties for the external optimizer returns that the optimization can not be run with the current values.");
                            }
                            else if (CannotRunReason(CannotRunReasons.PartialUpdateNotSupported))
                            {
                                _quickHelpId = "wb2qh_DX_nopartialupdate";
                            }
                            else
                            {
                                _quickHelpId = "wb2qh_DXOPTer";
                            }
                        }
                        else if (CannotRunReason(CannotRunReasons.PartialUpdateNotSupported))
                        {
                            _quickHelpId = "wb2qh_DX_nopartialupdate";
                        }
                    }

                    break;

                case State.ActionRequired:
                    // ActionRequired arises only from the reasons in DetermineState's first list.
                    // NoInput, NoDirectOutput and NoSelectableFieldEnabled are not matched here,
                    // so they get the nature's generic id, or the final fallback for other
                    // natures.
                    if (CannotRunReason(CannotRunReasons.HasParameterWithErrorMessage))
                    {
                        _quickHelpId = "wb2qh_allcomp_derivederror";
                    }
                    else if (CannotRunReason(CannotRunReasons.DOE_InfoFileDoesNotExist))
                    {
                        _quickHelpId = "<font face='tahoma'>\r\n<p>The ROM setup step is not completed. Open the Fluent editor to setup the ROM feature.</p>\r\n</font>";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_DOE || tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ResponseSurface || tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization || tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_SixSigmaSolver || tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ROMBuilder)
                    {
                        _quickHelpId = "wb2qh_DXDOEunf";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Correlation)
                    {
                        _quickHelpId = "wb2qh_DXCORunf";
                    }

                    break;

                case State.OutOfDate:
                    // Each nature has its own out-of-date id; an unknown nature leaves the field
                    // empty for the final fallback.
                    if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_DOE)
                    {
                        _quickHelpId = "wb2qh_DXDOEmood";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Correlation)
                    {
                        _quickHelpId = "wb2qh_DXCORmood";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization)
                    {
                        _quickHelpId = "wb2qh_DXOPTmood";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ResponseSurface)
                    {
                        _quickHelpId = "wb2qh_DXRSood";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_SixSigmaSolver)
                    {
                        _quickHelpId = "wb2qh_DXSSAood";
                    }
                    else if (tempNature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ROMBuilder)
                    {
                        _quickHelpId = "<font face='tahoma'>\r\n   <p>Either no ROM database has been generated, or the ROM Builder is out of date. You\r\n      can either generate a new ROM database or update the one that exists.</p>\r\n         <p>Right-click the <b>ROM Builder</b> cell and select <b>Update</b>.</p>\r\n            </font>";
                    }

                    break;

                case State.Update:
                case State.Preview:
                    // A pending update overrides the nature's out-of-date id for both Update and
                    // Preview.
                    if (IsTrue(ModelStateDetails.IsPending))
                    {
                        _quickHelpId = "wb2qh_PendUDP";
                    }
                    else
                    {
                        // OutOfDateId returns an empty string for an unknown nature, which the
                        // fallback below replaces with the generic up-to-date id.
                        _quickHelpId = OutOfDateId(tempNature);
                    }
                    break;

                case State.UpToDate:
                    _quickHelpId = UpToDateId(tempNature);
                    break;
            }

            // Handle the options where we don't use the else-if, but no quickhelp was set anyway
            if (String.IsNullOrEmpty(_quickHelpId))
            {
                // Error has no case of its own, so an Error state always ends here with the
                // nature's up-to-date id.
                _quickHelpId = UpToDateId(tempNature);
            }
        }

        private static string BuildParagraph(string message, bool addSeparation)
        {
            // Example: with addSeparation true, message M becomes paragraphSeparator followed by
            // M; with false, M is returned unchanged.
            return addSeparation ? paragraphSeparator + message : message;
        }

        private void UpdateQuickWarningId()
        {
            // Rebuilt from scratch on every state rebuild, so a removed warning disappears from
            // the text.
            _quickWarningId = string.Empty;

            bool showGeneratedDataApprovedMessage = WarningReason(WarningReasons.GeneratedDataApproved);
            bool hasImportantNumberOfInputs = WarningReason(WarningReasons.ImportantNumberOfInput);

            if (showGeneratedDataApprovedMessage)
                _quickWarningId = QuickHelpIds.GeneratedDataApproved;
            // The approved-data message comes first; the input-count message is appended after a
            // blank line only when the first message is present. Example: both warnings give
            // GeneratedDataApproved, two newlines, then ImportantNumberOfInput; only the second
            // warning gives ImportantNumberOfInput alone; neither warning leaves an empty string.
            if (hasImportantNumberOfInputs)
                _quickWarningId += BuildParagraph(QuickHelpIds.ImportantNumberOfInput, showGeneratedDataApprovedMessage);
            
        }

        /// <summary>
        /// Maps a nature to its up-to-date id. ROM Builder gets an inline HTML message and every
        /// unlisted nature gets the generic id, so the result is never empty, which the fallbacks
        /// in UpdateQuickHelpId rely on.
        /// </summary>
        private static string UpToDateId(MetaModelManager.enumMetaModelNature nature)
        {
            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_DOE)
            {
                return "wb2qh_DXDOEutd";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Correlation)
            {
                return "wb2qh_DXCORutd";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization)
            {
                return "wb2qh_DXOPTutd";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ResponseSurface)
            {
                return "wb2qh_DXRSutd";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_SixSigmaSolver)
            {
                return "wb2qh_DXSSAutd";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ROMBuilder)
            {
                return "<font face='tahoma'>\r\n   <p>The ROM Builder has been successfully updated.</p>\r\n         <p>Right-click the <b>ROM Builder</b> cell and select\r\n        <b>Open in ROM Viewer</b> to view the results or <b>Edit</b> to make changes.</p>\r\n</font>";
            }

            return "wb2qh_uptodate";
        }

        /// <summary>
        /// Mirrors UpToDateId for the out-of-date case but returns an empty string for unlisted
        /// natures, so the caller's fallback then picks the up-to-date id.
        /// </summary>
        private static string OutOfDateId(MetaModelManager.enumMetaModelNature nature)
        {
            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_DOE)
            {
                return "wb2qh_DXDOEood";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Correlation)
            {
                return "wb2qh_DXCORood";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_Optimization)
            {
                return "wb2qh_DXOPTood";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ResponseSurface)
            {
                return "wb2qh_DXRSood";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_SixSigmaSolver)
            {
                return "wb2qh_DXSSAood";
            }

            if (nature == MetaModelManager.enumMetaModelNature.enumMetaModelNature_ROMBuilder)
            {
                return "<font face='tahoma'>\r\n   <p>Either no ROM database has been generated, or the ROM Builder is out of date. You\r\n      can either generate a new ROM database or update the one that exists.</p>\r\n         <p>Right-click the <b>ROM Builder</b> cell and select <b>Update</b>.</p>\r\n            </font>";
            }

            return string.Empty;
        }

        #endregion

        #region Reasons

        /// <summary>
        /// Set the specified cannot run reason.
        /// </summary>
        /// <param name="reason">The reason we want to set.</param>
        protected void SetCannotRunReason(CannotRunReasons reason)
        {
            // Only if not already in list
            if (_cannotRunReasonsList.Contains(reason))
                return;

            // Insertion order is kept and matters only to SaveToDictionary; every other reader
            // tests membership.
            _cannotRunReasonsList.Add(reason);

            // Set overall Cannot Run flag and make state get rebuilt
            Set(ModelStateDetails.CannotRun);
            // Set(CannotRun) rebuilds only when the flag was not already set. Raising _dirty again
            // and rebuilding refreshes the quick help id, which depends on the exact reasons, when
            // a second reason joins an existing one.
            _dirty = true;

            BuildStateFromDetails();
        }

        /// <summary>
        /// Set the specified warning reason.
        /// </summary>
        /// <param name="reason">The reason we want to set.</param>
        private void SetWarningReason(WarningReasons reason)
        {
            // Only if not already in list
            if (_warningReasonsList.Contains(reason))
                return;

            _warningReasonsList.Add(reason);
            // Warnings have no detail flag, so the rebuild is forced here to refresh the quick
            // warning id.
            _dirty = true;

            BuildStateFromDetails();
        }

        /// <summary>
        /// Set the specified <paramref name="reason"/> if <paramref name="newState"/> is true or unset the specified <paramref name="reason"/> if <paramref name="newState"/> is false.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="newState"></param>
        private void SetCannotRunReason(CannotRunReasons reason, bool newState)
        {
            // CheckCannotRunReasons routes every result through here, so a false result removes an
            // earlier occurrence of the reason.
            if (newState)
            {
                SetCannotRunReason(reason);
            }
            else
            {
                UnsetCannotRunReason(reason);
            }
        }

        /// <summary>
        /// Set the specified <paramref name="reason"/> if <paramref name="newState"/> is true or unset the specified <paramref name="reason"/> if <paramref name="newState"/> is false.
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="newState"></param>
        private void SetWarningReason(WarningReasons reason, bool newState)
        {
            // The same add-or-remove dispatch for warnings, used by CheckWarningReasons.
            if (newState)
            {
                SetWarningReason(reason);
            }
            else
            {
                UnsetWarningReason(reason);
            }
        }

        /// <summary>
        /// Unset the specified cannot run reason.
        /// </summary>
        /// <param name="reason">The reason we want to unset.</param>
        private void UnsetCannotRunReason(CannotRunReasons reason)
        {
            // Only if found in the list
            if (_cannotRunReasonsList.Remove(reason))
            {
                // Unset overall Cannot Run flag if no more reasons
                if (_cannotRunReasonsList.Count > 0)
                {
                    // Remove drops only one occurrence. If the list still holds any entry,
                    // including a duplicate restored by ResumeFromDictionary, CannotRun stays set;
                    // setting it again is a no-op when it is already present.
                    Set(ModelStateDetails.CannotRun);
                }
                else
                {
                    // Removing the last reason clears CannotRun, which takes DetermineState off
                    // the ActionRequired and Attention paths for reasons.
                    Unset(ModelStateDetails.CannotRun);
                }

                // Forced as in SetCannotRunReason, so the quick help id is recomputed even when
                // the flag did not change.
                _dirty = true;

                BuildStateFromDetails();
            }
        }

        /// <summary>
        /// Unset the specified warning reasons.
        /// </summary>
        /// <param name="reason">The reason we want to unset.</param>
        private void UnsetWarningReason(WarningReasons reason)
        {
            // Only if found in the list
            if (_warningReasonsList.Remove(reason))
            {
                _dirty = true;

                BuildStateFromDetails();
            }
        }

        private bool CannotRunReason(CannotRunReasons reason)
        {
            // The membership test used throughout DetermineState and UpdateQuickHelpId; unlike
            // WarningReason, it is private.
            return _cannotRunReasonsList.Contains(reason);
        }

        /// <summary>
        /// Check whether the specified reason is in the warning reason list.
        /// </summary>
        /// <param name="reason">The warning reason to check.</param>
        /// <returns>Whether the warning reason is in the list.</returns>
        public bool WarningReason(WarningReasons reason)
        {
            // Public so that callers can test a single warning, as UpdateQuickWarningId does.
            return _warningReasonsList.Contains(reason);
        }

        /// <summary>
        /// Reset all the cannot run reasons.
        /// </summary>
        private void ResetCannotRunReasons()
        {
            _cannotRunReasonsList.Clear();

            // Unset rebuilds only if CannotRun was set; raising _dirty afterwards makes sure the
            // ids are recomputed for the emptied list in either case.
            Unset(ModelStateDetails.CannotRun);
            _dirty = true;

            BuildStateFromDetails();
        }

        /// <summary>
        /// Reset all the warning reasons.
        /// </summary>
        private void ResetWarningReasons()
        {
            // Warnings do not touch StateDetails, so only this forced rebuild refreshes the quick
            // warning id.
            _warningReasonsList.Clear();
            _dirty = true;

            BuildStateFromDetails();
        }

        #endregion

        #region Migration

        /// <summary>
        /// Records one remap: if every bit of reason is present in currentReasons, that bit is
        /// queued for deletion and newreason for addition. currentReasons is never modified, so
        /// callers must apply both masks afterwards, deletion first.
        /// </summary>
        private static void MigrateReasonFlags(
            ulong currentReasons,
            ulong reason,
            ulong newreason,
            ref ulong reasonsToDelete,
            ref ulong reasonsToAdd)
        {
            if ((currentReasons & reason) == reason)
            {
                reasonsToDelete = reasonsToDelete | reason;
                reasonsToAdd = reasonsToAdd | newreason;
            }
        }

        private void SetCannotRunReasonsFromV4Flags(CannotRunReasonFlagsVersion4 reasonFlags)
        {
            // Rebuilds the reason list from scratch. StateDetails is not touched, so the CannotRun
            // flag keeps whatever the saved Details held.
            _cannotRunReasonsList.Clear();

            // Each defined flag is tested with HasFlag. Every set flag is converted and added
            // once, in enum value order, and flags that convert to None are skipped.
            foreach (CannotRunReasonFlagsVersion4 flag in Enum.GetValues(typeof(CannotRunReasonFlagsVersion4)))
            {
                if (reasonFlags.HasFlag(flag))
                {
                    CannotRunReasons reason = ConvertCannotRunReasonV4toV5(flag);
                    if (reason != CannotRunReasons.None)
                    {
                        _cannotRunReasonsList.Add(reason);
                    }
                }
            }
        }

        private static CannotRunReasons ConvertCannotRunReasonV4toV5(CannotRunReasonFlagsVersion4 flag)
        {
            // The mapping is one-to-one by name, except that the discrete-parameter flag for
            // specific DOE schemes becomes DOE_SparseGridDoesNotSupportDiscrete.
            // CannotRunReason_None and any flag without a case map to None, which the caller
            // drops.
            switch (flag)
            {
                case CannotRunReasonFlagsVersion4.CannotRunReason_None:
                    return CannotRunReasons.None;

                case CannotRunReasonFlagsVersion4.CannotRunReason_NoDirectOutput:
                    return CannotRunReasons.NoDirectOutput;

                case CannotRunReasonFlagsVersion4.CannotRunReason_DiscreteParamForDOESpecificSchemes:
                    return CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete;

                case CannotRunReasonFlagsVersion4.DOE_UserDefinedOSFHasNotEnoughSamples:
                    return CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples;

                case CannotRunReasonFlagsVersion4.DOE_CustomDOEHasUnfilledEditableOutputs:
                    return CannotRunReasons.DOE_CustomDOEHasUnfilledEditableOutputs;

                case CannotRunReasonFlagsVersion4.DOE_CustomDOEPlusSamplingHasNotEnoughSamples:
                    return CannotRunReasons.DOE_CustomDOEPlusSamplingHasNotEnoughSamples;

                case CannotRunReasonFlagsVersion4.DOE_MatrixIsEmpty:
                    return CannotRunReasons.DOE_MatrixIsEmpty;

                case CannotRunReasonFlagsVersion4.DOE_BBDTooManyInputParameters:
                    return CannotRunReasons.DOE_BBDTooManyInputParameters;

                case CannotRunReasonFlagsVersion4.RS_SparseGridRequiresDOESparseGrid:
                    return CannotRunReasons.RS_SparseGridRequiresDOESparseGrid;

                case CannotRunReasonFlagsVersion4.RS_SparseGridDoesNotSupportDiscrete:
                    return CannotRunReasons.RS_SparseGridDoesNotSupportDiscrete;

                case CannotRunReasonFlagsVersion4.RS_QRSNotEnoughSamples:
                    return CannotRunReasons.RS_QRSNotEnoughSamples;

                case CannotRunReasonFlagsVersion4.RS_NotEnoughSamples:
                    return CannotRunReasons.RS_NotEnoughSamples;

                case CannotRunReasonFlagsVersion4.RS_RefinementDoesNotSupportDiscrete:
                    return CannotRunReasons.RS_RefinementDoesNotSupportDiscrete;

                case CannotRunReasonFlagsVersion4.COR_DoesNotSupportDiscrete:
                    return CannotRunReasons.COR_DoesNotSupportDiscrete;

                case CannotRunReasonFlagsVersion4.COR_DoesNotSupportUsability:
                    return CannotRunReasons.COR_DoesNotSupportUsability;

                case CannotRunReasonFlagsVersion4.COR_NotEnoughSamplesForConvCheck:
                    return CannotRunReasons.COR_NotEnoughSamplesForConvCheck;

                case CannotRunReasonFlagsVersion4.COR_NotEnoughSamples:
                    return CannotRunReasons.COR_NotEnoughSamples;

                case CannotRunReasonFlagsVersion4.SSA_NotEnoughRandomVariable:
                    return CannotRunReasons.SSA_NotEnoughRandomVariable;

                case CannotRunReasonFlagsVersion4.SSA_NotEnoughSamples:
                    return CannotRunReasons.SSA_NotEnoughSamples;

                case CannotRunReasonFlagsVersion4.OPT_NoDesignVariable:
                    return CannotRunReasons.OPT_NoDesignVariable;

                case CannotRunReasonFlagsVersion4.OPT_DoesNotSupportDiscreteValues:
                    return CannotRunReasons.OPT_DoesNotSupportDiscreteValues;

                case CannotRunReasonFlagsVersion4.OPT_DoesNotSupportDiscreteOrManufacturableValues:
                    return CannotRunReasons.OPT_DoesNotSupportDiscreteOrManufacturableValues;

                case CannotRunReasonFlagsVersion4.OPT_NoGoal:
                    return CannotRunReasons.OPT_NoGoal;

                case CannotRunReasonFlagsVersion4.OPT_NoGoalOrConstraint:
                    return CannotRunReasons.OPT_NoGoalOrConstraint;

                case CannotRunReasonFlagsVersion4.OPT_TooManyGoalsDefined:
                    return CannotRunReasons.OPT_TooManyGoalsDefined;

                case CannotRunReasonFlagsVersion4.OPT_InitialValueOutOfRange:
                    return CannotRunReasons.OPT_InitialValueOutOfRange;

                case CannotRunReasonFlagsVersion4.OPT_InitialValueOutOfConstraints:
                    return CannotRunReasons.OPT_InitialValueOutOfConstraints;

                case CannotRunReasonFlagsVersion4.RS_RefinementHasUnfilledEditableOutputs:
                    return CannotRunReasons.RS_RefinementHasUnfilledEditableOutputs;

                case CannotRunReasonFlagsVersion4.HasInvalidInputRange:
                    return CannotRunReasons.HasInvalidInputRange;

                case CannotRunReasonFlagsVersion4.OPT_InconsistentConstraint:
                    return CannotRunReasons.OPT_InconsistentConstraint;

                case CannotRunReasonFlagsVersion4.HasParameterWithErrorMessage:
                    return CannotRunReasons.HasParameterWithErrorMessage;

                case CannotRunReasonFlagsVersion4.OPT_InsideBoundsConstraintNotSupported:
                    return CannotRunReasons.OPT_InsideBoundsConstraintNotSupported;

                case CannotRunReasonFlagsVersion4.DOE_CCDTooManyInputParameters:
                    return CannotRunReasons.DOE_CCDTooManyInputParameters;

                case CannotRunReasonFlagsVersion4.ParameterRelationshipNotSupported:
                    return CannotRunReasons.ParameterRelationshipNotSupported;

                case CannotRunReasonFlagsVersion4.HasParameterRelationshipWithError:
                    return CannotRunReasons.HasParameterRelationshipWithError;

                case CannotRunReasonFlagsVersion4.OPT_InconsistentInsideBoundsValues:
                    return CannotRunReasons.OPT_InconsistentInsideBoundsValues;

                case CannotRunReasonFlagsVersion4.OPT_InconsistentGoalVSConstraint:
                    return CannotRunReasons.OPT_InconsistentGoalVSConstraint;

                case CannotRunReasonFlagsVersion4.OPT_NotEnoughSamples:
                    return CannotRunReasons.OPT_NotEnoughSamples;

                case CannotRunReasonFlagsVersion4.OPT_ObjectiveOnInputNotSupported:
                    return CannotRunReasons.OPT_ObjectiveOnInputNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_MOGATooManySamplesPerIteration:
                    return CannotRunReasons.OPT_MOGATooManySamplesPerIteration;

                case CannotRunReasonFlagsVersion4.OPT_ConstraintOnInputNotSupported:
                    return CannotRunReasons.OPT_ConstraintOnInputNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_AMOTooManySamplesPerIteration:
                    return CannotRunReasons.OPT_AMOTooManySamplesPerIteration;

                case CannotRunReasonFlagsVersion4.OPT_NoOptimizer:
                    return CannotRunReasons.OPT_NoOptimizer;

                case CannotRunReasonFlagsVersion4.OPT_DoesNotSupportContinuousValues:
                    return CannotRunReasons.OPT_DoesNotSupportContinuousValues;

                case CannotRunReasonFlagsVersion4.OPT_TooManyInputs:
                    return CannotRunReasons.OPT_TooManyInputs;

                case CannotRunReasonFlagsVersion4.OPT_TooManyContinuousInputs:
                    return CannotRunReasons.OPT_TooManyContinuousInputs;

                case CannotRunReasonFlagsVersion4.OPT_TooManyUsabilityInputs:
                    return CannotRunReasons.OPT_TooManyUsabilityInputs;

                case CannotRunReasonFlagsVersion4.OPT_TooManyDiscreteInputs:
                    return CannotRunReasons.OPT_TooManyDiscreteInputs;

                case CannotRunReasonFlagsVersion4.OPT_InconsistentSettings:
                    return CannotRunReasons.OPT_InconsistentSettings;

                case CannotRunReasonFlagsVersion4.OPT_DoesNotSupportManufacturableValues:
                    return CannotRunReasons.OPT_DoesNotSupportManufacturableValues;

                case CannotRunReasonFlagsVersion4.OPT_NoConstraint:
                    return CannotRunReasons.OPT_NoConstraint;

                case CannotRunReasonFlagsVersion4.OPT_NotEnoughGoals:
                    return CannotRunReasons.OPT_NotEnoughGoals;

                case CannotRunReasonFlagsVersion4.OPT_NotEnoughConstraints:
                    return CannotRunReasons.OPT_NotEnoughConstraints;

                case CannotRunReasonFlagsVersion4.OPT_TooManyConstraints:
                    return CannotRunReasons.OPT_TooManyConstraints;

                case CannotRunReasonFlagsVersion4.OPT_MininimizeObjectiveNotSupported:
                    return CannotRunReasons.OPT_MininimizeObjectiveNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_MaxinimizeObjectiveNotSupported:
                    return CannotRunReasons.OPT_MaxinimizeObjectiveNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_SeekObjectiveNotSupported:
                    return CannotRunReasons.OPT_SeekObjectiveNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_LessThanConstraintNotSupported:
                    return CannotRunReasons.OPT_LessThanConstraintNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_GreaterThanConstraintNotSupported:
                    return CannotRunReasons.OPT_GreaterThanConstraintNotSupported;

                case CannotRunReasonFlagsVersion4.OPT_EqualToConstraintNotSupported:
                    return CannotRunReasons.OPT_EqualToConstraintNotSupported;

                default:
                    return CannotRunReasons.None;
            }
        }

        #endregion

        private static bool IsUnitTest(object[] data, out bool value)
        {
            // Recognized only when data[0] is a string equal to UnitTestString. The result then
            // comes from data[1] as a bool, or is false when there is no second entry, and the
            // caller still sets or clears the reason. Example: UnitTestString with true sets the
            // reason; UnitTestString alone clears it.
            if (data != null && data.Length > 0 && data[0] is string && (string)data[0] == UnitTestString)
            {
                value = (data.Length > 1 && (bool)data[1]);
                return true;
            }
            // For ordinary data the out value is false, and the caller's switch computes the real
            // one.
            value = false;
            return false;
        }

        #endregion
    }
}
