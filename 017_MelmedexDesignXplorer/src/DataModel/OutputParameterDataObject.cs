using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ACT.Core.Math;
using System.Collections;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity("OutputParameter",
                MemberApplicabilityHandler = typeof(DXOutputParameterDataObjectMemberApplicabilityHandler),
                IsParameterizable = false,
                ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:Correlation,Melmedex.DesignXplorer.Commands.Addin:DOE,Melmedex.DesignXplorer.Commands.Addin:Optimization,Melmedex.DesignXplorer.Commands.Addin:ResponseSurface,Melmedex.DesignXplorer.Commands.Addin:RomBuilder,Melmedex.DesignXplorer.Commands.Addin:SixSigma")]
    public class OutputParameterDataObject : DXParameterDataObject
    {
        /// <summary>
        /// The entity type for this data object.
        /// </summary>
        public const string EntityType = "OutputParameter";

        /// <summary>
        /// OutputParameter Transformation Type enum
        /// </summary>
        [SpecAttribute(OptionLabels = new string[] { "None", "Box-Cox", "Yeo-Johnson" })]
        public enum enumTransformationType
        {
            /// <summary>
            /// Transformation Type None
            /// </summary>
            eTransTypeNone = 0,
            /// <summary>
            /// Transformation Type Box-Cox
            /// </summary>
            eTransTypeBox = 7,
            /// <summary>
            /// Transformation Type Yeo-Johnson
            /// </summary>
            eTransTypeYeo = 9
        };

        /// <summary>
        /// The LowerBound data member.
        /// </summary>
        [Spec(Label = "Calculated Minimum", Access = SpecAccess.ReadOnly, Usage = SpecUsage.ReadOnly, Group = "Values", ExpressionAllowed = false)]
        public double LowerBound;

        /// <summary>
        /// The CurrentValue data member.
        /// </summary>
        [SpecAttribute(Label = "Current Value", Access = SpecAccess.ReadOnly, Group = "Values", Exposure = ExposureLevel.Internal)]
        public double CurrentValue;

        /// <summary>
        /// The UpperBound data member.
        /// </summary>
        [Spec(Label = "Calculated Maximum", Access = SpecAccess.ReadOnly, Usage = SpecUsage.ReadOnly, Group = "Values", ExpressionAllowed = false)]
        public double UpperBound;

        /// <summary>
        /// The MaximumPredictedError data member.
        /// </summary>
        [Spec(Label = "Maximum Predicted Error", Access = SpecAccess.ReadOnly, Usage = SpecUsage.ReadOnly, Group = "Values", ExpressionAllowed = false)]
        public double MaximumPredictedError;

        /// <summary>
        /// The InheritFromModelSettings data member.
        /// </summary>
        [SpecAttribute(Label = "Inherit From Model Settings", Default = true, Group="Refinement")]
        public bool InheritFromModelSettings;

        /// <summary>
        /// The MaxPredictedRelativeError data member.
        /// </summary>
        [Spec(Label = "Maximum Predicted Relative Error (%)", Default = 5.0, Min = 0.001, Group= "Refinement")]
        public double MaxPredictedRelativeError;

        /// <summary>
        /// The PredictedRelativeError data member
        /// </summary>
        [Spec(Label = "Predicted Relative Error (%)", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Required, Group="Refinement")]
        public double PredictedRelativeError;

        /// <summary>
        /// The EnableAutoRefinement data member.
        /// </summary>
        [Spec(Label = "Refinement", Default = false, Group = "Refinement")]
        public bool EnableAutoRefinement;

        /// <summary>
        /// The Tolerance data member for the targeted tolerance
        /// when Refinement is checked
        /// </summary>
        [Spec(Label = "Tolerance", Min = 0, Group = "Refinement")]
        public double? Tolerance;
        #region Output Settings DataMembers

        /// <summary>
        /// The TransformationType data member.
        /// </summary>
        [Spec(Label = "Transformation Type", Default = enumTransformationType.eTransTypeYeo, Group = "Output Settings")]
        public enumTransformationType TransformationType;

        /// <summary>
        /// Enables/Disables F-Test filtering in transformation
        /// </summary>
        [Spec(Label = "F-Test Filtering", Default = true, Feature = "DesignXplorer.FTestFiltering", Group = "Output Settings")]
        public bool FTestFiltering;
        #endregion
        #region Correlation DataMembers
        /// <summary>
        /// The IgnoreForFiltering data member.
        /// </summary>
        [SpecAttribute(Label = "Ignore for filtering", Default = false, Group = "Correlation")]
        public bool IgnoreForFiltering;
        #endregion

        #region Internal Data Members
        /// <summary>
        /// The CalculatedExtremum data member.
        /// </summary>
        [SpecAttribute(Label = "Calculated Extremum", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool CalculatedExtremum;

        /// <summary>
        /// The IsDerived data member.
        /// </summary>
        [Spec(Label = "Is Derived", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool IsDerived;

        /// <summary>
        /// The IsDerivedDependentFromOutput data member.
        /// </summary>
        [Spec(Label = "Derived Dependent from an Output", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal, IsPersistent = false)]
        public bool IsDerivedDependentFromOutput;

        #endregion
        private double _lowerbound;
        private double _upperbound;

        private bool _initializeMaxPredRelErr = true;

        /// <summary>
        /// Constructs a new OutputParameterDataObject
        /// </summary>
        /// <param name="name">The name for the data object</param>
        /// <param name="owningContainer">The owning container for the data object</param>
        public OutputParameterDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Constructs a new OutputParameterDataObject based on the IParameter supplied. The
        /// OutputParameter data object will wrap the supplied IParameter object and will reflect
        /// its property values.
        /// </summary>
        /// <param name="param">The IParameter object to wrap</param>
        /// <param name="name">The name for the data object</param>
        /// <param name="paramSetId">The systemId of the parameter set which owns the parameter</param>
        /// <param name="dxcontextName">The DX context name for which the data object is being created</param>
        /// <param name="owningContainer">The owning container for the data object</param>
        public OutputParameterDataObject(IParameterItf param, string name, string paramSetId, string dxcontextName, DataObjectContainer owningContainer)
          : base(param, name, paramSetId, dxcontextName, owningContainer)
        {
            // Arms the one-time seeding of the maximum predicted relative error that the first
            // InheritFromModelSettings change performs.
            _initializeMaxPredRelErr = true;
            this.CalculatedExtremum = false;
            // Property values are refreshed before the change signal so that listeners see values
            // read from the wrapped parameter rather than field defaults.
            RefreshPropertyValues();

            // Sub-classes typically want to perform some initialization when the data object is
            // first created by calling SignalPropertyChanges and passing the full list of
            // persistent data members. Do this here if required.
            SignalPropertyChanges("InheritFromModelSettings", "IgnoreForFiltering", "MaxPredictedRelativeError",
                                    "PredictedRelativeError", "MaximumPredictedError", "EnableAutoRefinement",
                                    "Tolerance", "CalculatedExtremum", "CurrentValue", "FTestFiltering", "IsDerived",
                                    "IsDerivedDependentFromOutput", "LowerBound", "TransformationType", "UpperBound");
        }

        /// <summary>
        /// Constructs a new OutputParameterDataObject which is a deep copy of the supplied OutputParameterDataObject object
        /// </summary>
        /// <param name="refparam">The OutputParameterDataObject to copy</param>
        /// <param name="owningContainer">The owning container for the data object</param>
        public OutputParameterDataObject(OutputParameterDataObject refparam, DataObjectContainer owningContainer)
            : base(refparam, owningContainer)
        {
        }

        /// <summary>
        /// Augments the safe list of dependent data pairs for a Delegated Data Model that needs to be added to the persisted data model state.
        /// </summary>
        /// <param name="dataPairs">
        /// The safe names and corresponding values of augmented dependent data members
        /// </param>
        /// <param name="context">The protected context</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            // The raw bounds are kept in data units. The public LowerBound and UpperBound fields
            // hold converted values, so only these private fields survive persistence unchanged.
            dataPairs.Add("_lowerbound", _lowerbound);
            dataPairs.Add("_upperbound", _upperbound);
        }

        /// <summary>
        /// Processes the safe list of dependent data pairs for a Delegated Data Model that was added to the persisted state to regenerate the dependent data members.
        /// </summary>
        /// <param name="dataPairs">
        /// The safe names and corresponding values of augmented dependent data members
        /// </param>
        /// <param name="context">The protected context</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            object val;
            // Each key is optional: a state saved without bounds leaves the field at its current
            // value. A present value must be a boxed double, or the cast throws.
            if (dataPairs.TryGetValue("_lowerbound", out val))
            {
                _lowerbound = (double)val;
            }
            if (dataPairs.TryGetValue("_upperbound", out val))
            {
                _upperbound = (double)val;
            }
        }

        /// <summary>
        /// Returns the value of "use in correlation filter" check mark. 
        /// This function should be called in a container read locked region.
        /// </summary>
        private bool GetIgnoreForFilteringNoLock()
        {
            object val = null;
            // When the container reference is missing or no longer alive, no attribute is read and
            // the default below applies.
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                val = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "IgnoreForFiltering");
            }
            // The attribute is stored as an int flag, and only 1 means ignored. A missing
            // attribute reads as false.
            return ((val != null) && ((int)val == 1));
        }

        /// <summary>
        /// Returns the value of "Inherit From Model Settings" check mark.
        /// This function should be called in a container read locked region.
        /// </summary>
        private bool GetInheritFromModelSettingsNoLock()
        {
            object val = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                val = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "InheritFromModelSettings");
            }
            // Unlike the other flags, a missing attribute reads as true, which matches the data
            // member's default of true.
            return (val == null || ((int)val == 1));
        }

        /// <summary>
        /// Gets Max Pred Rel Err for this output.
        /// This function should be called in a container read locked region.
        /// </summary>
        /// <returns>Max Pred Rel Err</returns>
        private double GetMaxPredRelErrNoLock()
        {
            object maxPredRelErrAttributeValue = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                maxPredRelErrAttributeValue = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "MaximumPredictedRelativeErrorOutput");
            }

            if (maxPredRelErrAttributeValue == null)
            {
                // 5.0 matches the Spec default of MaxPredictedRelativeError, so an output with no
                // stored value shows the same number as a new one.
                return 5.0;
            }

            return (double)maxPredRelErrAttributeValue;
        }

        /// <summary>
        /// Gets Current Pred Rel err for this output.
        /// This function should be called in a container read locked region.
        /// </summary>
        /// <returns>Current Pred Rel Err</returns>
        private double GetCurrentPredRelErrNoLock()
        {
            object currentPredRelErrAttributeValue = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                currentPredRelErrAttributeValue = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "CurrentPredictedRelativeErrorOutput");
            }

            if (currentPredRelErrAttributeValue == null)
            {
                // -1.0 means no error has been computed yet. Applicability only shows
                // PredictedRelativeError when the value is above zero, so this hides it.
                return -1.0;
            }

            return (double)currentPredRelErrAttributeValue;
        }

        /// <summary>
        /// Sets the "use in correlation filter" check mark.
        /// This function should be called in a container read locked region.
        /// </summary>
        private void SetIgnoreForFilteringNoLock()
        {
            SetAttributeValueByNameAndValueTypeNameNoLock<int>(this.Container.Name,
                                                        "IgnoreForFiltering",
                                                        IgnoreForFiltering ? 1 : 0);
        }

        /// <summary>
        /// Sets the "Inherit From Model Settings" check mark.
        /// This function should be called in a container read locked region.
        /// </summary>
        private void SetInheritFromModelSettingsNoLock()
        {
            SetAttributeValueByNameAndValueTypeNameNoLock<int>(this.Container.Name,
                                                        "InheritFromModelSettings",
                                                        InheritFromModelSettings ? 1 : 0);
        }

        /// <summary>
        /// Sets Max Pred Rel Err for this output.
        /// This function should be called in a container read locked region.
        /// </summary>
        private void SetMaxPredRelErrNoLock(double maxPredRelErr)
        {
            SetAttributeValueByNameAndValueTypeNameNoLock<double>(this.Container.Name,
                                                        "MaximumPredictedRelativeErrorOutput",
                                                        maxPredRelErr);
        }

        /// <summary>
        /// Gets Max Predicted Error of this output.
        /// This function should be called in a container read locked region.
        /// </summary>
        /// <returns>Max Pred Error in User unit</returns>
        private double GetMaxPredErrNoLock()
        {
            object maxPredErrAttributeValue = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                maxPredErrAttributeValue = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "MaximumPredictedErrorOutput");
            }

            if (maxPredErrAttributeValue == null)
            {
                // -1.0 means no value yet. Applicability shows MaximumPredictedError only when it
                // is positive.
                return -1.0;
            }

            double maxbPredErrInDataUnits = (double)maxPredErrAttributeValue;
            DataUnits = GetDataUnitsNoLock();
            Units = GetUnitsNoLock();
            // The error is a difference of values, so it is converted as a tolerance, without any
            // offset. For example, 1 K of error stays 1 °C, although 300 K would become 26.85 °C.
            double maxbPredErrInDisplayUnits = ConvertDataToleranceUnitAsUserToleranceUnit(maxbPredErrInDataUnits);

            return maxbPredErrInDisplayUnits;
        }

        /// <summary>
        /// Returns the value of enable autorefinement check mark.
        /// This function should be called in a container read locked region.
        /// </summary>
        private bool GetEnableAutoRefinementNoLock()
        {
            object val = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                val = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "EnableRefinement");
            }
            // A missing EnableRefinement attribute reads as off, which matches the Spec default of
            // false.
            return ((val != null) && ((int)val == 1));
        }

        /// <summary>
        /// Sets enable autorefinement check mark.
        /// This function should be called in a container read locked region.
        /// </summary>
        private void SetEnableAutoRefinementNoLock()
        {
            SetAttributeValueByNameAndValueTypeNameNoLock<int>(this.Container.Name,
                                                        "EnableRefinement",
                                                        EnableAutoRefinement ? 1 : 0);
        }

        /// <summary>
        /// Gets Targeted Tolerance 
        /// This function should be called in a container read locked region.
        /// </summary>
        /// <returns>Targeted Toleranc in User unit</returns>
        private double? GetToleranceNoLock()
        {
            object tolAttributeValue = null;
            if (this.Container.ContainerReference != null && this.Container.ContainerReference.IsAlive)
            {
                tolAttributeValue = GetAttributeValueByNameAndValueTypeNameNoLock(this.Container.Name, "TargetedTolerance");
            }

            if (tolAttributeValue == null)
            {
                // Null means no targeted tolerance has been stored. The Tolerance member is
                // nullable so it can hold this case.
                return null;
            }

            double tolInDataUnits = (double)tolAttributeValue;

            // The units are refreshed before each conversion because they can change on the
            // wrapped parameter between calls.
            DataUnits = GetDataUnitsNoLock();
            Units = GetUnitsNoLock();
            double tolInDisplayUnits = ConvertDataToleranceUnitAsUserToleranceUnit(tolInDataUnits);

            return tolInDisplayUnits;
        }

        /// <summary>
        /// Sets the targeted tolerance.
        /// This function should be called in a container read locked region.
        /// </summary>
        private void SetToleranceNoLock(double toleranceInUserUnits)
        {
            // The user value is converted back to data units before storing, so the stored
            // attribute does not depend on the display unit.
            DataUnits = GetDataUnitsNoLock();
            Units = GetUnitsNoLock();
            double tolInDataUnits = ConvertUserToleranceUnitAsDataToleranceUnit(toleranceInUserUnits);
            SetAttributeValueByNameAndValueTypeNameNoLock<double>(this.Container.Name,
                                                        "TargetedTolerance",
                                                        tolInDataUnits);
        }

        /// <summary>
        /// Performs a property value lookup.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property for which a value is to be looked up.
        /// </param>
        /// <param name="propertyValue">
        /// Return argument for the property value.
        /// </param>
        /// <returns>
        /// True if the property was indentified and the value computed and set, false otherwise.
        /// </returns>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "LowerBound":

                    // Lookups return the bound converted to user units, while the private fields
                    // stay in data units.
                    propertyValue = this.GetLowerBound(true);
                    return true;

                case "UpperBound":

                    propertyValue = this.GetUpperBound(true);
                    return true;

                case "CurrentValue":

                    // The current value is always read live from the wrapped parameter and never
                    // from the field.
                    propertyValue = UnmanagedParameterHelper.GetParameterValue(AdaptedObject);
                    return true;

                case "InheritFromModelSettings":

                    propertyValue = this.GetInheritFromModelSettingsNoLock();
                    return true;

                case "IgnoreForFiltering":

                    propertyValue = this.GetIgnoreForFilteringNoLock();
                    return true;

                case "MaxPredictedRelativeError":

                    propertyValue = this.GetMaxPredRelErrNoLock();
                    return true;

                case "PredictedRelativeError":

                    propertyValue = this.GetCurrentPredRelErrNoLock();
                    return true;

                case "TransformationType":

                    // TransformationType and FTestFiltering live only in this object's fields and
                    // are not backed by parameter attributes.
                    propertyValue = this.TransformationType;
                    return true;

                case "CalculatedExtremum":

                    propertyValue = this.CalculatedExtremum;
                    return true;

                case "IsDerived":

                    // Derived status comes from the wrapped parameter. The applicability handler
                    // uses it to hide all fitting-specific refinement members.
                    propertyValue = UnmanagedParameterHelper.IsDerived(AdaptedObject);
                    return true;

                case "IsDerivedDependentFromOutput":
                    string propertyStringValue = UnmanagedParameterHelper.GetStringAttributeByName(AdaptedObject, "DerivedDependsFromOutput", String.Empty);
                    // The attribute is a string. Only an exact match with bool.TrueString ("True")
                    // gives true; an empty or missing value gives false.
                    propertyValue = !string.IsNullOrEmpty(propertyStringValue) ? propertyStringValue == bool.TrueString : false;
                    return true;

                case "FTestFiltering":

                    propertyValue = this.FTestFiltering;
                    return true;

                case "MaximumPredictedError":

                    propertyValue = this.GetMaxPredErrNoLock();
                    return true;

                case "EnableAutoRefinement":

                    propertyValue = this.GetEnableAutoRefinementNoLock();
                    return true;

                case "Tolerance":

                    propertyValue = this.GetToleranceNoLock();
                    return true;

                default:

                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
        }

        /// <summary>
        /// Performs a property value change.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property for which a value is to be set.
        /// </param>
        /// <param name="propertyValue">
        /// The value for the property.
        /// </param>
        /// <returns>
        /// True if the property was indentified and the value set as applicable, false otherwise.
        /// </returns>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                case "InheritFromModelSettings":

                    // All attribute writes go through the add-in-wide Locker because the NoLock
                    // helpers take no lock of their own.
                    var lockObj1 = Melmedex.DesignXplorer.Commands.Addin.Locker;
                    lock (lockObj1)
                    {
                        SetInheritFromModelSettingsNoLock();
                        if (_initializeMaxPredRelErr)
                        {
                            SetMaxPredRelErrNoLock(this.MaxPredictedRelativeError);
                            _initializeMaxPredRelErr = false;
                        }
                    }

                    break;

                case "IgnoreForFiltering":

                    // The new value is the one written to the parameter (the field still holds the old one here).
                    IgnoreForFiltering = (bool)propertyValue;
                    var lockObj2 = Melmedex.DesignXplorer.Commands.Addin.Locker;
                    lock (lockObj2)
                    {
                        SetIgnoreForFilteringNoLock();
                    }

                    break;

                case "MaxPredictedRelativeError":

                    var lockObj3 = Melmedex.DesignXplorer.Commands.Addin.Locker;
                    lock (lockObj3)
                    {
                        SetMaxPredRelErrNoLock((double)propertyValue);
                    }

                    break;

                case "TransformationType":

                    this.TransformationType = (enumTransformationType)propertyValue;
                    break;

                case "LowerBound":

                    // The incoming value is taken as data units. The public field is then set to
                    // its user-unit form, so a caller passing a user-unit value gets it converted
                    // a second time.
                    this._lowerbound = (double)propertyValue;
                    LowerBound = GetLowerBound(true);
                    break;

                case "UpperBound":

                    this._upperbound = (double)propertyValue;
                    UpperBound = GetUpperBound(true);
                    break;

                case "CalculatedExtremum":

                    this.CalculatedExtremum = (bool)propertyValue;
                    break;

                case "FTestFiltering":

                    this.FTestFiltering = (bool)propertyValue;
                    break;

                case "EnableAutoRefinement":

                    EnableAutoRefinement = (bool)propertyValue;
                    var lockObj4 = Melmedex.DesignXplorer.Commands.Addin.Locker;
                    lock (lockObj4)
                    {
                        SetEnableAutoRefinementNoLock();
                    }

                    break;

                case "Tolerance":

                    var lockObj5 = Melmedex.DesignXplorer.Commands.Addin.Locker;
                    lock (lockObj5)
                    {
                        if (propertyValue != null && (double)propertyValue > 0)
                        {
                            SetToleranceNoLock((double)propertyValue);
                        }
                    }

                    break;

                case "PredictedRelativeError":
                // These values are computed outside this object, so a set request is accepted and
                // ignored.
                case "MaximumPredictedError":

                    break;

                default:
                    // Unhandled names fall through to the base, and its result is returned as is.
                    // Every name handled above reports true.
                    return base.DoPropertyChange(propertyName, propertyValue);
            }

            return true;
        }

        /// <summary>
        /// Gets LowerBound for this output
        /// </summary>
        /// <param name="convertedToUserUnits">
        /// when true, the pred vs obs min is converted to user units before being returned.
        /// </param>
        /// <returns>
        /// LowerBound
        /// </returns>
        public override double GetLowerBound(bool convertedToUserUnits)
        {
            if (convertedToUserUnits)
            {
                // Only the user-unit path takes the lock, because it reads the unit settings from
                // the parameter.
                var lockObj = Melmedex.DesignXplorer.Commands.Addin.Locker;
                lock (lockObj)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }
                // A null second argument is passed to the conversion here.
                return ConvertDataUnitAsUserUnit(_lowerbound, null);
            }
            return _lowerbound;
        }

        /// <summary>
        /// Gets UpperBound for this output
        /// </summary>
        /// <param name="convertedToUserUnits">
        /// when true, the pred vs obs max is converted to user units before being returned.
        /// </param>
        /// <returns>
        /// Upper Bound
        /// </returns>
        public override double GetUpperBound(bool convertedToUserUnits)
        {
            if (convertedToUserUnits)
            {
                var lockObj = Melmedex.DesignXplorer.Commands.Addin.Locker;
                lock (lockObj)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }
                return ConvertDataUnitAsUserUnit(_upperbound, null);
            }
            return _upperbound;
        }

        /// <summary>
        /// Checks for the existance of "DirectCustom" attribute on the parameter.
        /// </summary>
        public bool IsDirectCustom
        {
            get
            {
                // The attribute check on the wrapped parameter is made under the shared add-in
                // lock.
                var lockObj = Melmedex.DesignXplorer.Commands.Addin.Locker;
                lock (lockObj)
                {
                    return this.AdaptedObject.HasAttribute("DirectCustom");
                }
            }
        }

    }

    /// <summary>
    /// Handles member applicability for OutputParameterDataObject, used in RomBuilder.
    /// </summary>
    public static class DXOutputParameterDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Gets an array of MutableDataReferences that are the applicable members of a given object.
        /// </summary>
        /// <param name="typeSpec">The spec of the object whose applicable members are to be determined.</param>
        /// <param name="obj">The object whose applicable members are to be determined.</param>
        /// <param name="data">The data of the object after property retrieval has been performed.</param>
        /// <param name="context">The protected context.</param>
        /// <returns>
        /// The array of MutableDataReferences that are the applicable members of a given object.
        /// </returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The applicable members start from the base parameter list, and this handler only
            // appends to it.
            List<string> ret = DXParameterDataObject.GetApplicableMembers(typeSpec, obj, data, context);

            // The data dictionary must hold CalculatedExtremum, IsDerived and the other keys read
            // below. A missing key throws, and a value of the wrong type fails its cast.
            if ((bool)data["CalculatedExtremum"])
            {
                ret.Add("LowerBound");
                ret.Add("UpperBound");
            }

            DataReference thisRef = (DataReference)obj;

            // Derived outputs get none of the fitting-specific refinement or transformation
            // members.
            if (!(bool)data["IsDerived"])
            {
                string contType = context.Project.GetContainerType(thisRef.Container);

                if (contType == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")
                {

                    DataReference meta = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context, thisRef.Container);

                    // The model's FittingType and RefinementType are read under a read lock on the
                    // meta-model's container, not on this output's container.
                    using (context.ContainerReadLock(meta.Container))
                    {
                        var fittingType = (Melmedex.DesignXplorer.Utils.enumFittingType)context.Project.GetProperty(meta, "FittingType");

                        if (fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.eFITTING_RBF)
                        {
                            var rsmType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)context.Project.GetProperty(meta, "RefinementType");

                            // For RBF fitting, the per-output relative-error settings apply only
                            // with automatic refinement. MaxPredictedRelativeError is offered only
                            // when the output overrides the model settings.
                            if (rsmType == ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
                            {
                                ret.Add("InheritFromModelSettings");
                                if (!(bool)data["InheritFromModelSettings"])
                                    ret.Add("MaxPredictedRelativeError");
                                if ((double)data["PredictedRelativeError"] > 0)
                                    ret.Add("PredictedRelativeError");
                            }
                        }
                        else if (fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.ePOLYNOMIAL)
                        {
                            // TransformationType is shown for polynomial fitting only.
                            // FTestFiltering also requires its feature flag to be enabled.
                            ret.Add("TransformationType");

                            if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.FTestFiltering").IsEnabled)
                                ret.Add("FTestFiltering");
                        }
                        else if (fittingType == Melmedex.DesignXplorer.Utils.enumFittingType.eFITTING_GPR)
                        {
                            var gprRefinementTpeType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)context.Project.GetProperty(meta, "RefinementType");

                            // For GPR fitting, the predicted error is shown once a positive value
                            // exists. Tolerance is shown only while refinement is enabled.
                            if ((double)data["MaximumPredictedError"] > 0)
                                ret.Add("MaximumPredictedError");

                            ret.Add("EnableAutoRefinement");
                            if ((bool)data["EnableAutoRefinement"])
                            {
                                ret.Add("Tolerance");
                            }
                        }

                    }
                }

            }

            // IgnoreForFiltering applies in Correlation containers whether or not the output is
            // derived.
            if (context.Project.GetContainerType(thisRef.Container) == "Melmedex.DesignXplorer.Commands.Addin:Correlation")
                ret.Add("IgnoreForFiltering");

            return ret.ToArray();
        }
    }
}
