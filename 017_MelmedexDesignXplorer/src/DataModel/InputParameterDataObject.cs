using System;
using static Melmedex.Utilities.Table.Column;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using Melviren.TabularData;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.API;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Automation;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using DiscreteParam = Melmedex.DesignXplorer.ParameterManager.IDiscreteItf;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Registered under EntityType, with member applicability decided by a separate handler type.
    /// Besides the parameter base class it implements the tabular and sheet interfaces, so the same
    /// object can feed a table of levels or of distribution points.
    /// </summary>
    [DataEntity(InputParameterDataObject.EntityType, MemberApplicabilityHandler = typeof(InputParameterDataObjectMemberApplicabilityHandler), IsParameterizable = false, Exposure = ExposureLevel.Basic)]
    public class InputParameterDataObject : DXParameterDataObject, IDXTabularData, IDXSheetInfo
    {
        #region Public enums

        /// <summary>
        /// Kind of value a discrete parameter holds. The constructor switches to eString when the
        /// initial level is a string; otherwise it stays at the default, eInteger, the first
        /// member. Integer-specific handling throughout the class compares against eInteger, and
        /// the three aliases at the end share its value.
        /// </summary>
        public enum enumDiscreteType
        {
            eInteger,
            eString,
            eOptionString,
            eFileString,
            eIntegers = eInteger, // the spellings some callers use
            eDiscreteTypeDiscrete = eInteger,
            eDiscreteContinuous = eInteger
        }

        /// <summary>
        /// The option labels map to the first three members by position. The aliases after
        /// eNatureDiscrete share values with the two real natures, so text parsed with Enum.Parse,
        /// as in TransformReadToUserWritableProperties, may use any of those spellings, such as
        /// Range or DISCRETE.
        /// </summary>
        [Spec(OptionLabels = new[] { "Continuous", "Usability", "Discrete" })]
        public enum enumParameterNature
        {
            eNatureContinuous,
            [Obsolete("Instead of defining a usability parameter, define a continuous parameter with the UseManufacturableValues set to True.")]
            eNatureUsability,   // obsolete in V8
            eNatureDiscrete,
            eNatureContinu = eNatureContinuous, // the spelling a caller uses
            Continuous = eNatureContinuous, CONTINUOUS = eNatureContinuous, Range = eNatureContinuous, Default = eNatureContinuous, Discrete = eNatureDiscrete, DISCRETE = eNatureDiscrete
        }

        #endregion

        /// <summary>
        /// Input parameter entity id 
        /// </summary>
        public const string EntityType = "InputParameter";
        /// <summary>
        /// Key for the space-separated level string that GetUserWritableProperties writes and
        /// TransformReadToUserWritableProperties carries over when present.
        /// </summary>
        private const string LevelValues = "LevelValues";

        /// <summary>
        /// Represents whether Parameter is Enabled or Disabled
        /// </summary>
        [Spec(Label = "Enabled", Group = "Internal", Exposure = ExposureLevel.Basic)]
        public bool Enabled;

        /// <summary>
        /// This property decides whether the user can modify a certain input param 
        /// and when the Parameter type is "Uncertainty"
        /// </summary>
        [Spec(Label = "AllowUncertainty", Access = SpecAccess.ReadPrivateWritePrivate, Group = "Internal", Exposure = ExposureLevel.Engineering)]
        public bool AllowUncertainty;

        /// <summary>
        /// The IsEditable property decides whether the user can edit a certain parameter
        /// </summary>
        [Spec(Label = "IsEditable", Access = SpecAccess.ReadPrivateWritePrivate, Group = "Internal", Exposure = ExposureLevel.Engineering)]
        public bool IsEditable;

        /// <summary>
        /// Set once by the full constructor from the owning container type. When false, Nature
        /// writes are ignored, and a parameter whose intrinsic type is discrete is disabled and
        /// reported read-only.
        /// </summary>
        [Spec(Label = "CanBeNonContinous", Access = SpecAccess.ReadPrivateWritePrivate, Group = "Internal", Exposure = ExposureLevel.Engineering)]
        public bool CanBeNonContinous;

        /// <summary>
        /// Indicates if the Parameter is design variable or uncertainty variable
        /// </summary>
        [Spec(Label = "Type", Access = SpecAccess.ReadPrivateWritePrivate, OptionLabels = new[] { "Design Variable", "Uncertainty Variable" }, Exposure = ExposureLevel.Basic)]
        public API.Common.enumSimulationType Type;

        /// <summary>
        /// Specifies whether the Parameter is discrete or continuous
        /// </summary>
        [Spec(Label = "Classification", Exposure = ExposureLevel.Basic)]
        [WrapperMappingType(typeof(ParameterNature))]
        public enumParameterNature Nature;

        /// <summary>
        /// LowerBound value of the parameter
        /// </summary>
        [Spec(Label = "Lower Bound", Group = "Values", Exposure = ExposureLevel.Basic, ExpressionAllowed=false)]
        public double LowerBound;

        /// <summary>
        /// UpperBound value of the parameter
        /// </summary>
        [Spec(Label = "Upper Bound", Group = "Values", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double UpperBound;

        /// <summary>
        /// Value of the parameter when the "Nature" is "Constant"
        /// </summary>
        [Spec(Label = "Value", DeprecatedAlias = "InitialValue", Group = "Values", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public object ConstantValue;

        /// <summary>
        /// Holds current value to be used in cry copy 
        /// </summary>
        [Spec(Label = "Current Value", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Internal", Exposure = ExposureLevel.Engineering)]
        public object CurrentValue;

        /// <summary>
        /// Holds a boolean. Whether parameter is continuous and uses levels. This is a hidden data model property and not seen by the designxplorer automation api. There
        /// is an additional data model only property called Classification. If classification is Usability it maps to this value and Nature internal to COM gets
        /// set to continous. The set value is then next pushed to script api or API call that queries or sets this data.
        /// </summary>
        [Spec(Label = "Use Manufacturable Values", Access = SpecAccess.ReadOnly, Group = "Values", Exposure = ExposureLevel.Basic)]
        public bool UseManufacturableValues;

        /// <summary>
        /// Retreives/holds value of NumberOfLevels i.e. Number of discrete values
        /// </summary>
        [Spec(Label = "Number Of Levels", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Values", Exposure = ExposureLevel.Basic)]
        public int NumberOfLevels;

        /// <summary>
        /// Indicates the DistributionType
        /// </summary>
        [Spec(Label = "Distribution Type", DeprecatedAlias = "DistType", Group = "Distribution",
              OptionLabels = new[] { "Uniform", "Triangular", "Normal", "Truncated Normal", "Lognormal", "Exponential", "Beta", "Weibull" }, Exposure = ExposureLevel.Basic)]
        public API.Common.enumDistributionType DistributionType;

        /// <summary>
        /// Read through GetDistributionLowerBound(true): the distribution's lower bound when a
        /// distribution is attached, otherwise the parameter's own lower bound; stored values below
        /// -1e99 come back as negative infinity.
        /// </summary>
        [Spec(Label = "Distribution Lower Bound", Group = "Distribution", Exposure = ExposureLevel.Basic)]
        public double DistributionLowerBound;

        /// <summary>
        /// Read through GetDistributionUpperBound(true), mirroring the lower bound; stored values
        /// above 1e99 come back as positive infinity.
        /// </summary>
        [Spec(Label = "Distribution Upper Bound", Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double DistributionUpperBound;

        /// <summary>
        /// Parameter Attribute value mapping to the attribute for Distribution Type of the parameter. 
        /// Such as, Attribute1 represents LowerBound of parameter if the Distribution Type is "Uniform".
        /// </summary>
        [Spec(Label = "Attribute1", Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double Attribute1;

        /// <summary>
        /// Meaning depends on the distribution type; GetAttribute2 and PutAttribute2 translate it,
        /// and Exponential, Uniform and Triangular have no second attribute.
        /// </summary>
        [Spec(Label = "Attribute2", Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double Attribute2;

        /// <summary>
        /// Not read from this field: a lookup refreshes the distribution helper if needed and
        /// evaluates the mean through GetMean, which gives 0 without a distribution.
        /// </summary>
        [Spec(Label = "Mean", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double Mean;

        /// <summary>
        /// Cached by UpdateDistributionValues and returned from this field by DoPropertyLookup.
        /// </summary>
        [Spec(Label = "Standard Deviation", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double StandardDeviation;

        /// <summary>
        /// Cached by UpdateDistributionValues; 0 when there is no distribution or the distribution
        /// is a truncated normal.
        /// </summary>
        [Spec(Label = "Skewness", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double Skewness;

        /// <summary>
        /// Cached by UpdateDistributionValues with the same zero rule as Skewness.
        /// </summary>
        [Spec(Label = "Kurtosis", Access = SpecAccess.ReadPrivateWritePrivate, Usage = SpecUsage.Runtime, Group = "Distribution", Exposure = ExposureLevel.Basic, ExpressionAllowed = false)]
        public double Kurtosis;

        /// <summary>
        /// Returned as is by lookups; writes to this name are accepted and ignored.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Engineering)]
        public DataReference DistributionChart;

        /// <summary>
        /// This is the type of the discrete parameter - integer, option or enum string
        /// </summary>
        [Spec(Access=SpecAccess.ReadPrivateWritePrivate, Exposure = ExposureLevel.Engineering)]
        public enumDiscreteType DiscreteType;

        /// <summary>
        /// Every discrete value
        /// </summary>
        [Spec(Label = "DiscreteLevels", Access = SpecAccess.ReadPrivateWritePrivate, Exposure = ExposureLevel.Basic)]
        [WrapperMappingType(typeof(DiscreteLevelDataObject))]
        public List<DataReference> DiscreteLevels = new List<DataReference>();

        /// <summary>
        /// Rebuilt from DiscreteLevels by RebuildDiscreteLevelValues, holding each distinct level
        /// value once in entity order. GetLevel, GetLevelsAsString, GetIndexOfLevel and the push to
        /// the discrete container all read this list.
        /// </summary>
        [Spec(Access = SpecAccess.ReadPrivateWritePrivate, Exposure = ExposureLevel.Engineering)]
        public List<object> DiscreteLevelValues = new List<object>();   // will be int, double or enum string

        /// <summary>
        /// Replaced with a new list, in data units, by SyncManufacturableValues from the continuous
        /// container's levels; the level-matching helpers scan it in order.
        /// </summary>
        [Spec(Access = SpecAccess.ReadPrivateWritePrivate, Exposure = ExposureLevel.Engineering)]
        public List<double> ManufacturableValues = new List<double>();

        /// <summary>
        /// Null until ResetCustomDefinitionListNoLock builds it; DisableCustomDefinitionListNoLock
        /// sets it back to null after disabling each entry.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWriteListItem, Usage = SpecUsage.ApiOnly, Exposure = ExposureLevel.Basic)]
        [WrapperMappingType(typeof(CustomParameterPropertiesDataObject))]
        public List<DataReference> CustomDefinitionList;

        #region Private members

        /// <summary>
        /// Column variables for the level and distribution tables. UpdateValues fills them and
        /// registers them with AddVariable; ClearSheetVariables drops the three level columns,
        /// while the quantile, CDF and PDF columns are kept and only their data replaced on the
        /// next rebuild.
        /// </summary>
        private InputParameterVariable<double> _manufacturableValuesVariable;
        private InputParameterVariable<string> _discreteLevelsVariable;
        private InputParameterVariable<string> _levelsNameVariable;
        private InputParameterVariable<double> _quantileVariable;
        private InputParameterVariable<double> _cdfVariable;
        private InputParameterVariable<double> _pdfVariable;

        /// <summary>
        /// A value of -1 marks an attribute the current distribution type has no slot for.
        /// SetAttributesIndicesNoLock fills both entries, and the copy constructor copies them from
        /// the source.
        /// </summary>
        private readonly int[] _attIdx = new[] { -1, -1 };     // index number of the distribution attributes
                                                                      // This array stores the index value of attribute 1 and attribute 2 of a particular distribution and is 
                                                                      // used to divert GetAttribute1/2 and PutAttribute1/2 to the appropriate attributes (i.e.  index)
        private IDXDistributionHelper _distribHelper = new DXDistributionHelper();
        /// <summary>
        /// Starts true so the first read of Mean, StandardDeviation, Skewness or Kurtosis
        /// initializes the distribution helper. Only UpdateDistributionValues changes it, setting
        /// it to false; later refreshes come from UpdateValues calling that method directly.
        /// </summary>
        private bool _distributionValuesAreOutOfDate = true;
        /// <summary>
        /// Null until an initial value is known. Persisted as NativeInitialValue, and written back
        /// into the continuous container's InitialValue after a nature change.
        /// </summary>
        private double? _constantValue = null; // stores constant value while a parameter is constant
        /// <summary>
        /// Ordered columns of the single sheet: the first entry is the primary variable, and the
        /// count is the table Width.
        /// </summary>
        private List<IVariableInfo> _variableInfos = new List<IVariableInfo>();

        #endregion

        /// <summary>
        /// Only forwards to the base; fields keep their declared defaults, so DiscreteType is
        /// eInteger and the level lists are empty.
        /// </summary>
        public InputParameterDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Builds the wrapper around a live parameter: derives CanBeNonContinous from the container
        /// type, caches the continuous initial value or detects string discrete levels, then syncs
        /// manufacturable values and builds the table columns. The allowUncertainty argument can be
        /// overridden to false below.
        /// </summary>
        public InputParameterDataObject(IParameterItf param, string name, string paramSetId, string dxcontextName, DataObjectContainer owningContainer, bool allowUncertainty)
            : base(param, name, paramSetId, dxcontextName, owningContainer)
        {
            AllowUncertainty = allowUncertainty;
            IsEditable = true;

            var containerType = owningContainer.GetTypeString();
            // DOE containers allow a non-continuous nature only when uncertainty is not allowed,
            // correlation containers never do, and every other container does. For example, a DOE
            // parameter created with allowUncertainty true gets CanBeNonContinous false.
            switch (containerType)
            {
                case "Melmedex.DesignXplorer.Commands.Addin:DOE":
                    CanBeNonContinous = !AllowUncertainty;
                    break;
                case "Melmedex.DesignXplorer.Commands.Addin:Correlation":
                    CanBeNonContinous = false;
                    break;
                default:
                    CanBeNonContinous = true;
                    break;
            }

            // Access to the adapted parameter and its value containers is serialized on
            // Addin.Locker throughout this class.
            lock (Addin.Locker)
            {
                // keep these in sync
                var continuousParam = param.ValueContainer as IContinuousItf;
                if (continuousParam != null)
                {
                    _constantValue = continuousParam.InitialValue; // for setting a constant value later
                }
                else
                {
                    var discreteParam = param.ValueContainer as IDiscreteItf;
                    if (discreteParam != null)
                    {
                        // get as object
                        var v = discreteParam.get_LevelByIndex(discreteParam.InitialValueIndex, true);
                        // Only a string initial level changes DiscreteType; any other value leaves
                        // the default eInteger in place.
                        if (v is string)
                        {
                            DiscreteType = enumDiscreteType.eString;
                        }
                    }
                }

                // A parameter whose intrinsic type is discrete, in a container that forbids
                // non-continuous natures, loses uncertainty and is disabled in the underlying
                // model; IsEnabledReadOnly reports the same case as read-only.
                if (IntrinsicType == ParameterNature.eNatureDiscrete && !CanBeNonContinous)
                {
                    AllowUncertainty = false;
                    AdaptedObject.Disabled = true;
                }
            }

            // Order matters: ManufacturableValues must be filled before UpdateValues, because
            // UpdateValues reads that list through GetLevelNames to decide whether to build level
            // columns.
            SyncManufacturableValues(false);
            UpdateValues();
        }

        // do a deep copy creating a new UnmanagedParameter too
        public InputParameterDataObject(InputParameterDataObject refparam, DataObjectContainer owningContainer) :
            base(refparam, owningContainer)
        {
            // Copies the distribution attribute slot indices so attribute reads on the copy behave
            // like the source before anything recomputes them.
            refparam._attIdx.CopyTo(_attIdx, 0);
            IsEditable = false; // if you copy or delete a named selection, the resulting design point params shouldn't be editable.

            // must sync constant values
            if (refparam.Nature == enumParameterNature.eNatureDiscrete)
            {
                // Discrete copies keep the value type; for other natures the constant value is
                // copied only when the source has one, and the cast requires ConstantValue to hold
                // a boxed double.
                DiscreteType = refparam.DiscreteType;
            }
            else if (refparam.ConstantValue != null)
            {
                _constantValue = (double)refparam.ConstantValue;
            }

            // Unlike the full constructor, UpdateValues is not called here, so a copy has no table
            // columns until something rebuilds them; IsEditable false also makes every property
            // write fail.
            SyncManufacturableValues(false);
        }

        /// <summary>
        /// True when the parameter has a finite value list, either discrete levels or
        /// manufacturable values on a continuous parameter.
        /// </summary>
        public bool IsDiscreteOrContinuousUsingLevels
        {
            get { return IsDiscrete || IsContinuousUsingLevels; }
        }

        /// <summary>
        /// These nature checks read the data-model fields Nature and UseManufacturableValues, not
        /// the adapted parameter, so they reflect the last values stored on this object.
        /// </summary>
        public bool IsContinuousUsingLevels
        {
            get { return (Nature == enumParameterNature.eNatureContinuous && UseManufacturableValues); }
        }

        public bool IsContinuousNotUsingLevels
        {
            get { return (Nature == enumParameterNature.eNatureContinuous && !UseManufacturableValues); }
        }

        public bool IsDiscrete
        {
            get { return (Nature == enumParameterNature.eNatureDiscrete); }
        }

        /// <summary>
        /// Read from an attribute of the adapted parameter, so it can differ from the Nature field;
        /// the constructor and IsEnabledReadOnly use it for the discrete-and-locked check.
        /// </summary>
        public ParameterNature IntrinsicType
        {
            get
            {
                return UnmanagedParameterHelper.GetIntrinsicTypeAttributeValue(AdaptedObject);
            }
        }

        // Given a design context, do not display editable values that are read-only in the context
        // This applies to existing files created pre V4.
        public bool IsEnabledReadOnly(IQueryContext context)
        {
            if (!IsEditable)    // for pre-V4 files
            {
                return true;
            }

            // Same condition under which the full constructor disabled the parameter.
            if (IntrinsicType == ParameterNature.eNatureDiscrete && !CanBeNonContinous)
            {
                return true;
            }

            // Parameters belonging to a ROM builder model, or to a DOE flagged as feeding one, are
            // read-only.
            if (IsParameterForRomBuilder(context))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves the model of the owning container and tries it first as a DOE model, whose
        /// IsDOEforRomBuilder flag decides, then as a ROM builder model, which always counts. Any
        /// other model type gives false.
        /// </summary>
        public bool IsParameterForRomBuilder(IQueryContext context)
        {
            DataReference mmaDR = Addin.GetMetaModelFromContainer(context, Container.ContainerReference);
            // The bindings happen under a read lock on the container; the model reference is
            // fetched before the lock is taken.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                var doeMma = context.Project.TryBind<DOEModelDataObject>(mmaDR);
                if (doeMma != null)
                    return doeMma.IsDOEforRomBuilder;

                var rbMma = context.Project.TryBind<RomBuilderModelDataObject>(mmaDR);
                if (rbMma != null)
                    return true;
            }
            return false;
        }

        #region Overrides

        /// <summary>
        /// Compared with PersistedVersion on load: below 2, discrete level entities are rebuilt
        /// from the underlying container, and ConvertDiscreteIntegerLevelValuesOnResume acts only
        /// at version 2 or higher.
        /// </summary>
        public override int Version
        {
            get
            {
                // 0 represents the state before versioning. Any number greater than that inidcates the serialized version.

                // 0 - Original
                // 1 - [Obsolete] Added ManufacturableValues serialization
                // 2 - Have data model hold discrete level values. DE model dosen't allow disabled non generic parameters.
                //     So for V4, move InitialValue to a separate data member NativeInitialValue avoiding the DE model check by name, when history is saved.
                return 2; 
            }
        }

        /// <summary>
        /// Adds the cached constant value under NativeInitialValue, only when one is cached;
        /// ProcessAugmentedPersistedData reads the same key back.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);

            if (_constantValue != null)
            {
                dataPairs.Add("NativeInitialValue", (double)_constantValue);
            }
        }

        /// <summary>
        /// Restores state after load: the cached constant value first, then, only when the entity
        /// loaded, the attribute indices, legacy discrete level entities, manufacturable values
        /// and, for editable parameters, the table columns. A failed load is reported to the model
        /// container instead.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            object value;
            if (dataPairs.TryGetValue("NativeInitialValue", out value))
            {
                // A missing key resets the cache to null rather than keeping a value from before
                // the reload.
                _constantValue = (double)value;
            }
            else
            {
                _constantValue = null;
            }

            if (IsLoaded)
            {
                // don't have to lock Addin as this is only called on project load and change
                lock(Addin.Locker)
                {
                    // Recomputes the attribute slot indices from the loaded distribution type
                    // before anything below reads attributes.
                    SetAttributesIndicesNoLock();
                }

                // Projects saved before version 2 have their discrete level entities rebuilt from
                // the values held by the underlying discrete container.
                if (PersistedVersion < 2)
                {
                    // set DiscreteLevel values for older projects
                    BuildDiscreteLevelEntitiesFromDiscreteContainer(context as IFullContext, true);
                }

                SyncManufacturableValues(false);

                // Non-editable parameters skip UpdateValues and so have no table columns after
                // load.
                if (IsEditable)
                {
                    UpdateValues();
                }
            }

            // Reports this entity as failing to load to the owning container, which is cast to
            // ModelContainer.
            if (!IsLoaded)
            {
                (Container as ModelContainer).RecordEntityFailingToLoad(GetDataReference());
            }
        }

        protected override void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // When any member changed and a custom definition list exists, the list is rebuilt
            // before the base processes the changes, so the custom property objects are recreated
            // for the edited parameter.
            if (propertyChanges.Count > 0 && CustomDefinitionList != null) {
                var writeContext = CurrentContext.AsWriteContext;
                ResetCustomDefinitionListNoLock();
            }
            base.ProcessMemberChanges(propertyChanges);
        }

        // Map names to property getters
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // Most values come from the adapted parameter, not the public fields, so reads reflect
            // the underlying state. Names not listed go to the base class; returning true means
            // the name was handled.
            switch (propertyName)
            {
                case "Enabled":
                    // Enabled is read from the adapted parameter's own state, not from the Enabled
                    // field.
                    propertyValue = UnmanagedParameterHelper.IsEnabled(AdaptedObject);
                    break;
                case "AllowUncertainty":
                    propertyValue = AllowUncertainty;
                    break;
                case "IsEditable":
                    propertyValue = IsEditable;
                    break;
                case "CanBeNonContinous":
                    propertyValue = CanBeNonContinous;
                    break;
                case "Type":
                    // Design versus uncertainty is not stored: it is derived from whether a
                    // distribution is attached.
                    propertyValue = (AdaptedObject.Distribution == null
                                         ? API.Common.enumSimulationType.eSimulationTypeDesignVariable
                                         : API.Common.enumSimulationType.eSimulationTypeUncertaintyVariable);
                    break;
                case "ConstantValue":   // this is used to store the constant value and it will be restored later
                    // Discrete: starts from a type-dependent default, 0 for integers, empty string
                    // for strings and null otherwise, which is returned only when there is no
                    // discrete interface; otherwise the underlying initial value replaces it.
                    if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
                    {
                        propertyValue = null;
                        if (DiscreteType == enumDiscreteType.eInteger)
                        {
                            propertyValue = 0;
                        }
                        else if (DiscreteType == enumDiscreteType.eString)
                        {
                            propertyValue = string.Empty;
                        }

                        var disc = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                        if (disc == null)
                        {
                            break;
                        }

                        propertyValue = UnmanagedParameterHelper.GetParameterInitialValue(AdaptedObject);
                    }
                    else
                    {
                        // Continuous: the underlying initial value is converted to user units; the
                        // first read also fills _constantValue when nothing is cached yet, and
                        // later reads do not overwrite it.
                        propertyValue = ConvertDataUnitAsUserUnit(Convert.ToDouble(UnmanagedParameterHelper.GetParameterInitialValue(AdaptedObject), CultureInfo.InvariantCulture), null);
                        if (_constantValue == null)
                        {
                            _constantValue = (double)Convert.ToDouble(propertyValue, CultureInfo.InvariantCulture);
                        }
                    }
                    break;
                case "LowerBound":
                    propertyValue = GetLowerBound(true);
                    break;
                case "UpperBound":
                    propertyValue = GetUpperBound(true);
                    break;
                case "DistributionLowerBound":
                    propertyValue = GetDistributionLowerBound(true);
                    break;
                case "DistributionUpperBound":
                    propertyValue = GetDistributionUpperBound(true);
                    break;
                case "CurrentValue":    
                    // Same fallback scheme as ConstantValue, but for the current value and without
                    // touching the cache.
                    if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
                    {
                        propertyValue = null;
                        if (DiscreteType == enumDiscreteType.eInteger)
                        {
                            propertyValue = 0;
                        }
                        else if (DiscreteType == enumDiscreteType.eString)
                        {
                            propertyValue = string.Empty;
                        }

                        var disc = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                        if (disc == null)
                        {
                            break;
                        }

                        propertyValue = UnmanagedParameterHelper.GetParameterValue(AdaptedObject);
                    }
                    else
                    {
                        propertyValue = ConvertDataUnitAsUserUnit(Convert.ToDouble(UnmanagedParameterHelper.GetParameterValue(AdaptedObject), CultureInfo.InvariantCulture), null);
                    }
                    break;
                case "Nature":
                    propertyValue = AdaptedObject.Nature;
                    break;
                case "NumberOfLevels":
                    // Counts discrete level entities for discrete parameters, manufacturable
                    // values for continuous parameters with levels, and 0 otherwise. For example,
                    // a continuous parameter with levels 1.0, 2.5 and 4.0 reports 3.
                    if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
                    {
                        propertyValue = DiscreteLevels.Count;
                    }
                    else if (AdaptedObject.Nature == ParameterNature.eNatureContinuous && AdaptedObject.UseLevels)
                    {
                        propertyValue = ManufacturableValues.Count;
                    }
                    else
                    {
                        propertyValue = 0;
                    }
                    break;

                case "DistributionType":
                    // Without a distribution Normal is reported, the same type attached when Type
                    // is first switched to uncertainty.
                    if (AdaptedObject.Distribution != null)
                        propertyValue = AdaptedObject.Distribution.Type;
                    else
                        propertyValue = API.Common.enumDistributionType.eDistributionTypeNormal;
                    break;

                case "Attribute1":
                    propertyValue = GetAttribute1();
                    break;

                case "Attribute2":
                    propertyValue = GetAttribute2();
                    break;

                case "Mean":
                    // The helper is initialized only while the flag is still set; after that the
                    // Mean is evaluated from the helper's current state and the other three
                    // statistics come from their cached fields.
                    if (_distributionValuesAreOutOfDate)
                        UpdateDistributionValues();
                    propertyValue = GetMean();
                    break;

                case "StandardDeviation":
                    if (_distributionValuesAreOutOfDate)
                        UpdateDistributionValues();
                    propertyValue = StandardDeviation;
                    break;

                case "Skewness":
                    if (_distributionValuesAreOutOfDate)
                        UpdateDistributionValues();
                    propertyValue = Skewness;
                    break;

                case "Kurtosis":
                    if (_distributionValuesAreOutOfDate)
                        UpdateDistributionValues();
                    propertyValue = Kurtosis;
                    break;

                case "DistributionChart":
                    propertyValue = DistributionChart;
                    break;

                case "DiscreteLevels":
                    propertyValue = DiscreteLevels;
                    break;

                case "DiscreteLevelValues":
                    propertyValue = DiscreteLevelValues;
                    break;

                case "DiscreteType":
                    propertyValue = DiscreteType;
                    break;

                case "ManufacturableValues":
                    // Reading ManufacturableValues resynchronizes from the underlying container
                    // first, without adjusting the initial value.
                    propertyValue = SyncManufacturableValues(false);
                    break;

                case "UseManufacturableValues":
                    propertyValue = AdaptedObject.UseLevels;
                    break;

                case "CustomDefinitionList":
                    propertyValue = CustomDefinitionList;
                    break;

                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }

            return true;
        }

        // Map names to property setters
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // Non-editable parameters reject every write, including names that would otherwise
            // reach the base class. Returning false signals the change was not applied; several
            // cases that do nothing, such as Type when AllowUncertainty is false, still return
            // true.
            if (!IsEditable)
            {
                return false;
            }

            switch (propertyName)
            {
                case "Enabled":
                    lock (Addin.Locker)
                    {
                        // Enabled is stored inverted on the adapted parameter as Disabled.
                        AdaptedObject.Disabled = !(bool)propertyValue;
                    }
                    if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
                    {
                        // Resync with updateInitialValue true: for a disabled parameter this moves
                        // an initial value that matches no manufacturable value to the closest
                        // one.
                        SyncManufacturableValues(true);
                    }
                    break;
                case "Type":
                    // Type changes are ignored unless uncertainty is allowed.
                    if (!AllowUncertainty)
                    {
                        break;
                    }

                    // Switching to a design variable detaches the distribution, then rebuilds the
                    // columns, which become level columns when the parameter has levels.
                    if ((API.Common.enumSimulationType)propertyValue == API.Common.enumSimulationType.eSimulationTypeDesignVariable)
                    {
                        lock (Addin.Locker)
                        {
                            AdaptedObject.DetachDistribution();
                        }
                        UpdateValues();
                        break;
                    }

                    lock (Addin.Locker)
                    {
                        // Switching to uncertainty attaches a new Normal distribution only when
                        // none exists, keeping DistributionType and the attribute slot indices in
                        // step with it; an existing distribution is left as it is.
                        if (AdaptedObject.Distribution == null)
                        {
                            var dmItf = new DistributionManagerItf();
                            var distItf = dmItf.AddDistribution();
                            distItf.Type = E_DistType.eDistType_Normal;
                            AdaptedObject.Distribution = distItf;
                            DistributionType = API.Common.enumDistributionType.eDistributionTypeNormal;
                            SetAttributesIndicesNoLock();
                        }
                    }
                    UpdateValues();
                    break;
                case "Nature":
                    // Nature writes are ignored where the container forbids non-continuous
                    // natures.
                    if (!CanBeNonContinous)
                    {
                        break;
                    }

                    // A refusal from DoPropertyChangeNature, such as a unit-carrying parameter
                    // made discrete, returns false.
                    if (!DoPropertyChangeNature((ParameterNature)propertyValue))
                    {
                        return false;
                    }

                    // call only after successful change of a type
                    if ((ParameterNature)propertyValue != ParameterNature.eNatureDiscrete)
                    {
                        UpdateValues();
                    }
                    break;
                case "LowerBound":
                    lock (Addin.Locker)
                    {
                        // Bounds are editable only on design variables: with a distribution
                        // attached the write returns false. On a continuous parameter the new
                        // value, compared in user units with the UpperBound field, is applied only
                        // when it stays below it; otherwise nothing is set and true is still
                        // returned.
                        var newvalue = ConvertUserUnitAsDataUnit((double)propertyValue, null);
                        IDistributionItf distItf = AdaptedObject.Distribution;
                        if (distItf != null)
                        {
                            return false;
                        }
                        if (AdaptedObject.Nature == ParameterNature.eNatureContinuous && (double)propertyValue < UpperBound)
                        {
                            UnmanagedParameterHelper.SetLowerBoundForContinuousInputParameter(AdaptedObject, newvalue);
                        }
                    }
                    // Manufacturable values are resynced after any lower-bound write on a
                    // continuous parameter, whether or not the bound changed.
                    if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
                    {
                        SyncManufacturableValues(true);
                    }
                    break;
                case "UpperBound":
                    lock (Addin.Locker)
                    {
                        // Mirror of LowerBound: on a continuous design variable the new value is
                        // applied only when it is above the LowerBound field.
                        var newvalue = ConvertUserUnitAsDataUnit((double)propertyValue, null);
                        IDistributionItf distItf = AdaptedObject.Distribution;
                        if (distItf != null)
                        {
                            return false;
                        }
                        if (AdaptedObject.Nature == ParameterNature.eNatureContinuous && (double)propertyValue > LowerBound)
                        {
                            UnmanagedParameterHelper.SetUpperBoundForContinuousInputParameter(AdaptedObject, newvalue);
                        }
                    }
                    if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
                    {
                        SyncManufacturableValues(true);
                    }
                    break;
                case "DistributionLowerBound":
                    lock (Addin.Locker)
                    {
                        // Writes the distribution's L attribute in data units through
                        // ChangeAttributeValue, which reports an invalid combination as an error
                        // event instead of throwing; without a distribution the write returns
                        // false.
                        var newvalue = ConvertUserUnitAsDataUnit((double)propertyValue, null);
                        IDistributionItf distItf = AdaptedObject.Distribution;
                        if (distItf != null)
                        {
                            // Change the lower bound of an attribute to new value
                            ChangeAttributeValue(AdaptedObject.Distribution.DistributionAttributes.get_DistributionAttributeByType(E_DistAttrType.eDistAttrType_L), newvalue);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    UpdateValues();
                    break;
                case "DistributionUpperBound":
                    lock (Addin.Locker)
                    {
                        // Writes the distribution's U attribute the same way as the lower bound;
                        // without a distribution the write returns false.
                        var newvalue = ConvertUserUnitAsDataUnit((double)propertyValue, null);
                        IDistributionItf distItf = AdaptedObject.Distribution;
                        if (distItf != null)
                        {
                            // Change the upper bound of an attribute to new value
                            ChangeAttributeValue(AdaptedObject.Distribution.DistributionAttributes.get_DistributionAttributeByType(E_DistAttrType.eDistAttrType_U), newvalue);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    UpdateValues();
                    break;
                case "CurrentValue":
                    // Only continuous parameters take a current value; for others the write is
                    // ignored.
                    if (AdaptedObject.Nature != ParameterNature.eNatureContinuous)
                    {
                        break;
                    }
                    lock (Addin.Locker)
                    {
                        UnmanagedParameterHelper.SetCurrentValueForContinuousInputParameter(AdaptedObject, ConvertUserUnitAsDataUnit((double)propertyValue, null));
                    }
                    break;
                case "ConstantValue":
                    // The constant value is written only while the Enabled field is false;
                    // otherwise the write is ignored.
                    if (Enabled)
                    {
                        break;
                    }
                    if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
                    {
                        var constantValue = Convert.ToDouble(propertyValue, CultureInfo.InvariantCulture);
                        // With manufacturable values on, the value must match one of them within
                        // the tolerance of ValueMatchesManufacturableValue, read in the
                        // parameter's Units; otherwise InvalidOperationException is thrown and
                        // nothing is written.
                        if (AdaptedObject.UseLevels && !ValueMatchesManufacturableValue(constantValue, Units))
                        {
                            throw new InvalidOperationException(Message.Format("The value does not match an existing manufacturable value. The parameter value is not set."));
                        }
                        lock (Addin.Locker)
                        {
                            UnmanagedParameterHelper.SetInitialValueForContinuousInputParameter(AdaptedObject, ConvertUserUnitAsDataUnit(constantValue, null));
                        }
                    }
                    else if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
                    {
                        object value;
                        // Discrete: the value is coerced to int for integer parameters and to its
                        // string form for any other type, and must already be one of the
                        // container's levels; its index becomes the initial index.
                        if (DiscreteType == enumDiscreteType.eInteger)
                        {
                            value = Convert.ToInt32(propertyValue);
                        }
                        else
                        {
                            value = propertyValue.ToString();
                        }

                        lock (Addin.Locker)
                        {
                            var discreteParam = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                            var index = discreteParam.get_IndexOfLevel(value);
                            if (index < 0)
                            {
                                throw new InvalidOperationException(Message.Format("The value does not match an existing discrete level. The parameter value is not set."));
                            }
                            discreteParam.InitialValueIndex = index;
                        }
                    }
                    break;
                case "DistributionType":
                    if (!AllowUncertainty)
                    {
                        break;
                    }
                    IDistributionItf typeDistItf;
                    lock (Addin.Locker)
                    {
                        typeDistItf = AdaptedObject.Distribution;
                        if (typeDistItf != null)
                        {
                            // The distribution object is detached and reassigned after its type is
                            // changed, then the attribute slot indices are recomputed for the new
                            // type.
                            typeDistItf.Type = (E_DistType)propertyValue;
                            AdaptedObject.DetachDistribution();
                            AdaptedObject.Distribution = typeDistItf;
                            SetAttributesIndicesNoLock();
                        }
                    }
                    // Columns are rebuilt only when a distribution existed to change.
                    if (typeDistItf != null)
                    { 
                        UpdateValues();
                    }
                    break;
                case "Attribute1":
                    if (!AllowUncertainty)
                    {
                        break;
                    }
                    IDistributionItf zdistItf;
                    lock (Addin.Locker)
                    {
                        // The distribution is only checked here; PutAttribute1 reads it again
                        // under its own lock, which is reentrant for the same thread.
                        zdistItf = AdaptedObject.Distribution;
                    }
                    if (zdistItf != null)
                    {
                        PutAttribute1((double)propertyValue);
                        UpdateValues();
                    }
                    break;
                case "Attribute2":
                    if (!AllowUncertainty)
                    {
                        break;
                    }
                    IDistributionItf distItf1;
                    lock (Addin.Locker)
                    {
                        distItf1 = AdaptedObject.Distribution;
                    }
                    if (distItf1 != null)
                    {
                        // Same flow as Attribute1, with PutAttribute2 doing the conversion and
                        // write.
                        PutAttribute2((double)propertyValue);
                        UpdateValues();
                    }
                    break;
                case "UseManufacturableValues":
                    // Only continuous parameters can toggle manufacturable values.
                    if (AdaptedObject.Nature != ParameterNature.eNatureContinuous)
                    {
                        break;
                    }
                    lock (Addin.Locker)
                    {
                        AdaptedObject.UseLevels = (bool)propertyValue;
                    }
                    // Resync with updateInitialValue true, so a disabled parameter's initial value
                    // moves to the closest level after levels are turned on.
                    SyncManufacturableValues(true);
                    UpdateValues();                     // it may be that due to the change in NumberOfLevels, there may also be
                    // a need to update the distrib chart
                    break;

                // Chart and custom definition list writes are accepted without any change.
                case "DistributionChart":
                    break;

                case "CustomDefinitionList":
                    break;

                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }

        #endregion

        public override void Dispose()
        {
            // Repeat calls return at once through the base's _isdisposed flag. Afterwards the
            // helper and the variable list are null, so members that use them must not be called
            // on a disposed object.
            if (_isdisposed)
                return;

            base.Dispose();

            _distribHelper = null;
            // The columns are cleared before the list is set to null; ClearSheetVariables
            // tolerates a null list either way.
            ClearTabularData();
            _variableInfos = null;
        }

        #region Private helpers

        private bool DoPropertyChangeNature(ParameterNature inputNature)
        {
            // Any non-empty DataUnits refuses a change to discrete, returning false with nothing
            // changed.
            if (!string.IsNullOrEmpty(DataUnits) && inputNature == ParameterNature.eNatureDiscrete)
            {
                return false;   // inconsistent
            }

            ParameterNature nature = inputNature;
            // Usability is applied as continuous; manufacturable values are switched on after the
            // lock is released.
            if (inputNature == ParameterNature.eNatureUsability)
            {
                nature = ParameterNature.eNatureContinuous;
            }

            lock (Addin.Locker)
            {
                AdaptedObject.ChangeNature(nature);
                var discOrContItf = AdaptedObject.ValueContainer;
                var contItf = discOrContItf as IContinuousItf;
                if (contItf != null && _constantValue != null)
                {
                    // The cached constant value is written into the new value container only when
                    // that container is continuous.
                    contItf.InitialValue = (double)_constantValue;
                }

                if (nature != ParameterNature.eNatureDiscrete)
                {
                    // For any non-discrete result the level entities are deleted and both level
                    // lists emptied; with no values left, the container push inside is skipped.
                    ClearDiscreteLevelsNoLock(CurrentContext.AsCommandContext);
                }
            }

            if (inputNature == ParameterNature.eNatureUsability)
            {
                // set to true in the data model. Normally, a data change event from the adapter changes this
                // as well, but in this case it does not as the underlying nature was set to continuous but not
                // by the DE property change way.
                SetProperty("UseManufacturableValues", true);
            }
            return true;
        }

        // Update a variety of things data related when the underlying parameter changes
        public void UpdateValues()
        {
            // Rebuilds every table column: the variable list is emptied and the level columns
            // dropped, then either the three distribution columns or the level columns are added.
            // Callers run it after any change that can alter the table's shape or data.
            ClearSheetVariables();

            IDistributionItf distItf;
            lock (Addin.Locker)
            {
                distItf = AdaptedObject.Distribution;           // get a ref so we don't lock long
            }
            if (distItf != null)
            {
                // Reinitializes the distribution helper and caches statistics before the PDF and
                // CDF below are evaluated through it.
                UpdateDistributionValues();

                lock (Addin.Locker)
                {
                    // Save the current bound type, so it can be restored after generating this data
                    E_BoundType boundTypeSaved = distItf.BoundType;               // save and restore when done

                    // Compute the Quantile table
                    distItf.BoundType = E_BoundType.eBound_Pdf;
                    // Only the even entries of PdfPoints are read, as the x coordinates in data
                    // units. For example, with three points the entries at 0, 2 and 4 become the
                    // quantile column and the odd entries are unused.
                    var pdfpoints = distItf.PdfPoints;
                    var nump = distItf.PdfPointsCount;
                    var quants = new List<double>(nump);
                    for (int i = 0; i < nump; i++)
                        quants.Add(pdfpoints[2 * i]);
                    // The quantile column keeps the quantity name and data units; it is created
                    // once and reused, only its data replaced.
                    if (_quantileVariable == null)
                        _quantileVariable = new InputParameterVariable<double>(Message.Format("Quantile"), QuantityName, DataUnits);
                    _quantileVariable.Data = quants;
                    _quantileVariable.IsReadOnly = true;
                    AddVariable(this, _quantileVariable);

                    // Compute the PDF column
                    var pdfs = new List<double>(nump);
                    for (int i = 0; i < nump; i++)
                    {
                        // The helper is evaluated at x converted to user units, because
                        // UpdateDistributionValues initialized it with user-unit attributes and
                        // bounds.
                        var xcoor = ConvertDataUnitAsUserUnit(pdfpoints[2 * i], null);
                        pdfs.Add(_distribHelper.EvalPdf(xcoor));
                    }
                    if (_pdfVariable == null)
                        _pdfVariable = new InputParameterVariable<double>(Message.Format("Probability Density Function"));
                    _pdfVariable.Data = pdfs;
                    _pdfVariable.IsReadOnly = true;
                    _pdfVariable.Dependent = true;
                    AddVariable(this, _pdfVariable);

                    // Compute the CDF column
                    var cdfs = new List<double>(nump);
                    for (int i = 0; i < nump; i++)
                    {
                        var xcoor = ConvertDataUnitAsUserUnit(pdfpoints[2 * i], null);
                        cdfs.Add(_distribHelper.EvalCdf(xcoor));
                    }
                    if (_cdfVariable == null)
                        _cdfVariable = new InputParameterVariable<double>(Message.Format("Cumulative Distribution Function"));
                    _cdfVariable.Data = cdfs;
                    _cdfVariable.IsReadOnly = true;
                    _cdfVariable.Dependent = true;
                    AddVariable(this, _cdfVariable);

                    distItf.BoundType = boundTypeSaved;     // back to where it was
                }
            }
            else
            {
                // Without a distribution the table lists levels: a Name column of Level 1 to Level
                // n and one value column, added only when there is at least one level.
                var levelNames = new List<string>(GetLevelNames());
                if (levelNames.Count > 0)
                {
                    lock (Addin.Locker)
                    {
                        _levelsNameVariable = new InputParameterVariable<string>(Message.Format("Name"));
                        _levelsNameVariable.IsReadOnly = true;
                        _levelsNameVariable.Data = levelNames;
                        AddVariable(this, _levelsNameVariable);

                        // Discrete levels are shown as invariant-culture strings, manufacturable
                        // values as doubles with the data units; both value columns are editable
                        // and dependent, unlike the read-only Name column.
                        if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
                        {
                            _discreteLevelsVariable = new InputParameterVariable<string>(Message.Format("Discrete Value"));
                            _discreteLevelsVariable.Data = new List<string>(GetLevelsAsString(CultureInfo.InvariantCulture));
                            _discreteLevelsVariable.IsReadOnly = false;
                            _discreteLevelsVariable.Dependent = true;
                            AddVariable(this, _discreteLevelsVariable);
                        }
                        else
                        {
                            _manufacturableValuesVariable = new InputParameterVariable<double>(Message.Format("Manufacturable Values"), QuantityName, DataUnits);
                            _manufacturableValuesVariable.Data = ManufacturableValues;
                            _manufacturableValuesVariable.IsReadOnly = false;
                            _manufacturableValuesVariable.Dependent = true;
                            AddVariable(this, _manufacturableValuesVariable);
                        }
                    }
                }
            }
        }

        // is done in ctor under a lock on the Addin 
        private void SetAttributesIndicesNoLock()
        {
            // Maps the distribution type to the DistributionAttributes slots holding attribute 1
            // and 2, with -1 for none. For example, Triangular uses slot 1 for its most likely
            // value and has no attribute 2, and Uniform has neither. The caller must hold
            // Addin.Locker; unlisted types leave the indices unchanged.
            if (AdaptedObject.Distribution == null)
                return;

            switch (AdaptedObject.Distribution.Type)
            {
                case E_DistType.eDistType_Truncated_Normal:
                case E_DistType.eDistType_Normal:
                case E_DistType.eDistType_Lognormal:
                case E_DistType.eDistType_Beta:
                case E_DistType.eDistType_Weibull:
                    _attIdx[0] = 0;
                    _attIdx[1] = 1;
                    break;

                case E_DistType.eDistType_Triangular:
                    _attIdx[0] = 1;
                    _attIdx[1] = (-1);
                    break;

                case E_DistType.eDistType_Uniform:
                    _attIdx[0] = (-1);
                    _attIdx[1] = (-1);
                    break;

                case E_DistType.eDistType_Exponential:
                    _attIdx[0] = 0;
                    _attIdx[1] = (-1);
                    break;
            }
        }

        /// <summary>
        /// Reads the distribution's lower bound with the bound type temporarily set to both, then
        /// restores it. Values below -1e99 mean unbounded and return negative infinity; otherwise
        /// the result is in user units. A distribution must be attached.
        /// </summary>
        private double GetDistLowerBound()
        {
            lock (Addin.Locker)
            {
                E_BoundType bt = E_BoundType.eBound_Pdf;     // save and restore when done

                IDistributionItf distItf = AdaptedObject.Distribution;
                bt = distItf.BoundType;
                distItf.BoundType = E_BoundType.eBound_Both;
                double lb = distItf.LowerBound;
                distItf.BoundType = bt; // put back to where it was
                if (lb < NEG_INVALID_DLIMIT)
                {
                    return double.NegativeInfinity;
                }

                return ConvertDataUnitAsUserUnit(lb);
            }
        }
        /// <summary>
        /// Threshold below which a stored distribution bound is treated as unbounded.
        /// </summary>
        private const double NEG_INVALID_DLIMIT = -1.0E+99;

        /// <summary>
        /// Mirror of GetDistLowerBound for the upper bound; values above 1e99 return positive
        /// infinity.
        /// </summary>
        private double GetDistUpperBound()
        {
            lock (Addin.Locker)
            {
                E_BoundType bt = E_BoundType.eBound_Pdf;     // save and restore when done

                IDistributionItf distItf = AdaptedObject.Distribution;
                bt = distItf.BoundType;
                distItf.BoundType = E_BoundType.eBound_Both;
                double lb = distItf.UpperBound;
                distItf.BoundType = bt; // put back to where it was
                if (lb > POS_INVALID_DLIMIT)
                {
                    return double.PositiveInfinity;
                }

                return ConvertDataUnitAsUserUnit(lb);
            }
        }

        /// <summary>
        /// Threshold above which a stored distribution bound is treated as unbounded.
        /// </summary>
        private const double POS_INVALID_DLIMIT = 1.0E+99;

        /// <summary>
        /// Evaluated by the distribution helper, which must have been initialized by
        /// UpdateDistributionValues; 0 without a distribution.
        /// </summary>
        private double GetMean()
        {
            lock (Addin.Locker)
            {
                if (AdaptedObject.Distribution == null)
                {
                    return 0d;
                }

                double mean = _distribHelper.EvalMean();
                return mean;
            }
        }

        /// <summary>
        /// Evaluated by the helper like GetMean; UpdateDistributionValues stores the result in
        /// StandardDeviation.
        /// </summary>
        private double GetStandardDeviation()
        {
            lock (Addin.Locker)
            {
                if (AdaptedObject.Distribution == null)
                {
                    return 0d;
                }

                return _distribHelper.EvalStdDev();
            }
        }

        /// <summary>
        /// A truncated normal reports 0 skewness and kurtosis instead of asking the helper.
        /// </summary>
        private double GetSkewness()
        {
            lock (Addin.Locker)
            {
                if (AdaptedObject.Distribution == null || AdaptedObject.Distribution.Type == E_DistType.eDistType_Truncated_Normal)
                {
                    return 0d;
                }

                return _distribHelper.EvalSkewness();
            }
        }

        private double GetKurtosis()
        {
            lock (Addin.Locker)
            {
                if (AdaptedObject.Distribution == null || AdaptedObject.Distribution.Type == E_DistType.eDistType_Truncated_Normal)
                {
                    return 0d;
                }

                return _distribHelper.EvalKurtosis();
            }
        }

        /// <summary>
        /// Returns attribute 1 in user-facing form: Beta and Weibull return the raw shape value,
        /// Normal, Truncated Normal and Triangular convert the stored value to user units,
        /// Exponential derives a decay parameter from the mean and lower bound, Lognormal converts
        /// in log space, and Uniform or any other type gives 0.
        /// </summary>
        private double GetAttribute1()
        {
            lock (Addin.Locker)
            {
                IDistributionItf distItf = AdaptedObject.Distribution;

                if (distItf == null)
                {
                    return 0d;
                }

                // Indices are recomputed on every call so they match the current distribution
                // type.
                SetAttributesIndicesNoLock();

                double result;

                // The stored E_DistType is cast straight to the API enum, so the cases match only
                // while both enums share numeric values.
                switch ((API.Common.enumDistributionType)distItf.Type)
                {
                    // Beta shape parameter r
                    case API.Common.enumDistributionType.eDistributionTypeBeta:
                    // Weibull exponent
                    case API.Common.enumDistributionType.eDistributionTypeWeibull:
                        result = distItf.DistributionAttributes[_attIdx[0]].Value;
                        break;

                    // Exponential decay parameter lambda
                    case API.Common.enumDistributionType.eDistributionTypeExponential:
                        {
                            // Decay parameter = 1 / (mean - lower bound), both in user units. For
                            // example, a lower bound of 2 and a mean of 2.5 give 1 / 0.5 = 2.
                            double lb = GetDistLowerBound();
                            double mean = distItf.Mean;
                            double mean1 = ConvertDataUnitAsUserUnit(mean);
                            result = 1.0d / (mean1 - lb);
                            break;
                        }

                    // Maximum likely value
                    case API.Common.enumDistributionType.eDistributionTypeTriangular:
                    // Mean parameter
                    case API.Common.enumDistributionType.eDistributionTypeNormal:
                    case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                        result = ConvertDataUnitAsUserUnit(distItf.DistributionAttributes[_attIdx[0]].Value);
                        break;

                    // Lognormal log mean
                    case API.Common.enumDistributionType.eDistributionTypeLognormal:
                        {
                            // The stored log mean is exponentiated to a data-unit magnitude,
                            // converted to user units and logged back. For example, a log mean of
                            // 0 is a magnitude of 1; if the conversion multiplies by 1000 the
                            // result is ln(1000), about 6.91.
                            double attr1 = distItf.DistributionAttributes[_attIdx[0]].Value;
                            double exp = Math.Exp(attr1);
                            var expo = ConvertDataUnitAsUserUnit(exp);
                            double log = Math.Log(expo);
                            result = log;
                        }
                        break;
                    default:
                        result = 0.0d;
                        break;
                }
                return result;
            }
        }

        private double GetAttribute2()
        {
            lock (Addin.Locker)
            {
                IDistributionItf distItf = AdaptedObject.Distribution;

                if (distItf == null)
                {
                    return 0d;
                }

                SetAttributesIndicesNoLock();


                double result;

                switch ((API.Common.enumDistributionType)distItf.Type)
                {                    // Beta: Second shape parameter t
                    case API.Common.enumDistributionType.eDistributionTypeBeta:
                        // Beta's second shape value is unitless and returned raw.
                        result = distItf.DistributionAttributes[_attIdx[1]].Value;
                        break;

                    // Normal: Standard deviation
                    // Truncated normal: Standard deviation
                    case API.Common.enumDistributionType.eDistributionTypeNormal:
                    case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                        {
                            // The standard deviation is converted as a difference, convert(mean +
                            // sd) - convert(mean), which also handles offset conversions. For
                            // example, mean 300 and sd 10 under a conversion that subtracts 273.15
                            // give 36.85 - 26.85 = 10.
                            var mean = distItf.Mean;
                            var mean1 = ConvertDataUnitAsUserUnit(mean);
                            var val = distItf.DistributionAttributes[_attIdx[1]].Value;
                            var val1 = ConvertDataUnitAsUserUnit(mean + val) - mean1;
                            result = val1;
                        }
                        break;

                    // Lognormal: Stdev of logarithm
                    case API.Common.enumDistributionType.eDistributionTypeLognormal:
                        {
                            // Uses the lognormal relation mean = exp(mu + sigma²/2), so sigma =
                            // sqrt(2 * (ln(mean) - mu)) with the mean in user units and mu from
                            // GetAttribute1. For example, a mean of e^1.5, about 4.48, and mu 1
                            // give sqrt(2 * 0.5) = 1.
                            double mean = distItf.Mean;
                            double exp = ConvertDataUnitAsUserUnit(mean);
                            double attr1 = GetAttribute1();
                            double sqrt = Math.Sqrt(2.0d * (Math.Log(exp) - attr1));
                            result = sqrt;
                        }
                        break;

                    // Weibull: Characteristic value
                    case API.Common.enumDistributionType.eDistributionTypeWeibull:
                        {
                            // Keeps the ratio r = (mean - lb) / (value - lb) computed in data
                            // units and returns lb + (mean - lb) / r in user units. For example,
                            // with an identity conversion, lb 0, mean 9 and a stored value of 10
                            // give r = 0.9 and a result of 9 / 0.9 = 10.
                            double mean1 = distItf.Mean;
                            double mean2 = GetDistLowerBound(); // user units
                            double lb = ConvertUserUnitAsDataUnit(mean2);
                            double val = distItf.DistributionAttributes[_attIdx[1]].Value;
                            double val1 = (mean1 - lb) / (val - lb);
                            double mean3 = ConvertDataUnitAsUserUnit(mean1);
                            double val2 = (mean3 - mean2) / val1 + mean2;
                            result = val2;
                        }
                        break;

                    case API.Common.enumDistributionType.eDistributionTypeExponential:
                    case API.Common.enumDistributionType.eDistributionTypeUniform:
                    case API.Common.enumDistributionType.eDistributionTypeTriangular:
                    default:
                        result = 0.0d;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Inverse of GetAttribute1: converts a user-facing value to the stored attribute and
        /// writes it through ChangeAttributeValue. Exponential and Lognormal accept only positive
        /// values and ignore others; Uniform has no attribute 1 and is not handled.
        /// </summary>
        private void PutAttribute1(double newvalue)
        {
            lock (Addin.Locker)
            {
                IDistributionItf distItf = AdaptedObject.Distribution;

                if (distItf == null)
                {
                    return;
                }

                SetAttributesIndicesNoLock();

                switch ((API.Common.enumDistributionType)distItf.Type)
                {
                    // Beta: Shape paramera va of range [0;10]
                    case API.Common.enumDistributionType.eDistributionTypeBeta:
                    // Weibull: Exponent k
                    case API.Common.enumDistributionType.eDistributionTypeWeibull:
                        ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[0]], newvalue);
                        break;

                    // Exponential: Decay parameter u
                    case API.Common.enumDistributionType.eDistributionTypeExponential:
                        // The mean implied by the new decay parameter, lb + 1 / lambda, is
                        // converted to data units, and the stored lambda is 1 / (mean - lb) there.
                        // For example, lb 2 and lambda 4 give a mean of 2.25, and with an identity
                        // conversion the stored value is 1 / 0.25 = 4.
                        if (newvalue > 0.0d)
                        {
                            double lb = GetDistLowerBound();
                            double val1 = lb + 1.0d / newvalue;
                            double val = ConvertUserUnitAsDataUnit(val1);
                            double lb1 = ConvertUserUnitAsDataUnit(lb);
                            double val2 = 1.0d / (val - lb1);
                            ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[0]], val2);
                        }
                        break;
                    // Normal: mean
                    // Triangular: Maximum likley value
                    // Truncated normal: mean
                    case API.Common.enumDistributionType.eDistributionTypeTriangular:
                    case API.Common.enumDistributionType.eDistributionTypeNormal:
                    case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                        ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[0]], ConvertUserUnitAsDataUnit(newvalue));
                        break;

                    // Lognormal log mean
                    case API.Common.enumDistributionType.eDistributionTypeLognormal:
                        // Reverses the log-space conversion of GetAttribute1. For example, a value
                        // of ln(1000) under a conversion that divides by 1000 stores a log mean of
                        // 0.
                        if (newvalue > 0.0d)
                        {
                            double exp = Math.Exp(newvalue);
                            var exp1 = ConvertUserUnitAsDataUnit(exp);
                            double log = Math.Log(exp1);
                            ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[0]], log);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Inverse of GetAttribute2 for Beta, Normal, Truncated Normal, Lognormal and Weibull;
        /// Exponential, Uniform and Triangular have no attribute 2 and ignore the value.
        /// </summary>
        private void PutAttribute2(double newvalue)
        {
            lock (Addin.Locker)
            {
                IDistributionItf distItf = AdaptedObject.Distribution;

                if (distItf == null)
                {
                    return;
                }

                SetAttributesIndicesNoLock();

                switch ((API.Common.enumDistributionType)distItf.Type)
                {
                    // Beta: Shape paramera va of range [0;10]
                    case API.Common.enumDistributionType.eDistributionTypeBeta:
                        ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[1]], newvalue);
                        break;

                    // Normal: Standard deviation
                    // Truncated normal: mean
                    case API.Common.enumDistributionType.eDistributionTypeNormal:
                    case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                        {
                            // The standard deviation is converted as a difference around the
                            // current mean: convert(userMean + sd) - dataMean, so offset
                            // conversions cancel out.
                            var mean = distItf.Mean;
                            var mean1 = ConvertDataUnitAsUserUnit(mean);
                            var val = ConvertUserUnitAsDataUnit(mean1 + newvalue) - mean;
                            ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[1]], val);
                            break;
                        }

                    // Lognormal: Standard deviation
                    case API.Common.enumDistributionType.eDistributionTypeLognormal:
                        {
                            // Keeps mu and derives the user-unit mean exp(mu + sigma²/2), converts
                            // it to data units, then stores sigma = sqrt(2 * (ln(dataMean) - mu))
                            // with the stored mu. With an identity conversion, mu 1 and sigma 1
                            // give a mean of e^1.5 and a stored sigma of sqrt(2 * 0.5) = 1.
                            double attr1 = GetAttribute1();
                            double exp = Math.Exp(attr1 + 0.5d * newvalue * newvalue);
                            var exp1 = ConvertUserUnitAsDataUnit(exp);
                            double attr = distItf.DistributionAttributes[_attIdx[0]].Value;
                            double val = Math.Sqrt(2.0d * (Math.Log(exp1) - attr));
                            ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[1]], val);
                            break;
                        }

                    // Weibull: Characteristic value
                    case API.Common.enumDistributionType.eDistributionTypeWeibull:
                        {
                            // Keeps the current ratio r, maps the new characteristic value to a
                            // user-unit mean lb + (value - lb) * r, converts that mean to data
                            // units and stores (mean - lb) / r + lb. For example, with an identity
                            // conversion, lb 0, r 0.9 and a new value of 20 give a mean of 18 and
                            // a stored 20.
                            double mean = distItf.Mean;
                            double lb = GetDistLowerBound();
                            double lb1 = ConvertUserUnitAsDataUnit(lb);
                            double val = distItf.DistributionAttributes[_attIdx[1]].Value;
                            double val1 = (mean - lb1) / (val - lb1);
                            double val2 = lb + (newvalue - lb) * val1;
                            mean = ConvertUserUnitAsDataUnit(val2);
                            double val3 = (mean - lb1) / val1 + lb1;
                            ChangeAttributeValue(distItf.DistributionAttributes[_attIdx[1]], val3);
                            break;
                        }
                    case API.Common.enumDistributionType.eDistributionTypeExponential:
                    case API.Common.enumDistributionType.eDistributionTypeUniform:
                    case API.Common.enumDistributionType.eDistributionTypeTriangular:
                        break;
                }
            }
        }
        // does not have to lock
        private void ChangeAttributeValue(IDistributionAttributeItf attribute, double value)
        {
            // Writes one distribution attribute. If the underlying object rejects the value, the
            // exception is traced and turned into a published error event naming the attribute; it
            // is not rethrown, so callers carry on as if the write succeeded.
            try {
                attribute.Value = value;
            }

            catch (Exception ex) {
                Melmedex.Utilities.TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                string attrName = string.Empty;
                switch (attribute.Type)
                {
                    case E_DistAttrType.eDistAttrType_L:
                        attrName = Message.Format("Lower Bound");
                        break;
                    case E_DistAttrType.eDistAttrType_U:
                        attrName = Message.Format("Upper Bound");
                        break;
                    case E_DistAttrType.eDistAttrType_Mean:
                        // Truncated normal mean and standard deviation get Non-Truncated labels,
                        // matching GetAttribute1Label and GetAttribute2Label.
                        if (DistributionType == API.Common.enumDistributionType.eDistributionTypeTruncatedNormal)
                            attrName = Message.Format("Non-Truncated Normal Mean");
                        else
                            attrName = Message.Format("Mean");
                        break;
                    case E_DistAttrType.eDistAttrType_Stddev:
                        if (DistributionType == API.Common.enumDistributionType.eDistributionTypeTruncatedNormal)
                            attrName = Message.Format("Non-Truncated Normal Standard Deviation");
                        else
                            attrName = Message.Format("Standard Deviation");
                        break;
                    case E_DistAttrType.eDistAttrType_Mode:
                        attrName = Message.Format("Maximum Likely Value");
                        break;
                    case E_DistAttrType.eDistAttrType_Logmean:
                        attrName = Message.Format("Log Mean");
                        break;
                    case E_DistAttrType.eDistAttrType_Logstddev:
                        attrName = Message.Format("Log Standard Deviation");
                        break;
                    case E_DistAttrType.eDistAttrType_Lambda:
                        attrName = Message.Format("Exponential Decay Parameter");
                        break;
                    case E_DistAttrType.eDistAttrType_r:
                        attrName = Message.Format("Beta Shape R");
                        break;
                    case E_DistAttrType.eDistAttrType_t:
                        attrName = Message.Format("Beta Shape T");
                        break;
                    case E_DistAttrType.eDistAttrType_weibullK:
                        attrName = Message.Format("Weibull Exponent");
                        break;
                    case E_DistAttrType.eDistAttrType_weibullLambda:
                        attrName = Message.Format("Weibull Characteristic Value");
                        break;
                    default:
                        break;
                }
                // The event message carries the rejected value and the attribute label, with the
                // full exception text passed as detail.
                EventManager.FrameworkInstance.PublishAndWait(new StandardErrorEvent("NOT_A_VALID_ATTRIBUTE_VALUE_COMBINATION",
                                                                                     "InputParameterdataObject.changeAttributeValue",
                                                                                     Message.Format("A value of {0} for attribute {1} will cause an invalid attribute combination.", value.ToString(), attrName),
                                                                                     null,
                                                                                     ex.ToString()));
            }

        }

        // does not have to lock
        private void UpdateDistributionValues()
        {
            // Rebuilds the distribution helper from user-unit attributes and bounds, then caches
            // standard deviation, skewness and kurtosis and clears the out-of-date flag. Returns
            // without changes when no distribution is attached. The type is read under the lock;
            // the attribute getters below take the lock themselves.
            API.Common.enumDistributionType distType;
            lock (Addin.Locker)
            {
                IDistributionItf distItf = AdaptedObject.Distribution;
                if (distItf == null)
                {
                    return;
                }
                distType = (API.Common.enumDistributionType)distItf.Type;
            }

            switch (distType)
            {
                case API.Common.enumDistributionType.eDistributionTypeBeta:
                    {
                        IDXSettings beta = new DXSettings();
                        // Each case builds a settings object keyed by attribute type names and
                        // passes it to Init; the keys depend on the type, for example Uniform
                        // needs only L and U while Truncated Normal needs mean, standard
                        // deviation, L and U.
                        beta.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeBeta);
                        beta.put_Setting(E_DistAttrType.eDistAttrType_r.ToString(), GetAttribute1());
                        beta.put_Setting(E_DistAttrType.eDistAttrType_t.ToString(), GetAttribute2());
                        beta.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        beta.put_Setting(E_DistAttrType.eDistAttrType_U.ToString(), GetDistUpperBound());
                        _distribHelper.Init(beta);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeExponential:
                    {
                        IDXSettings expo = new DXSettings();
                        expo.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeExponential);
                        expo.put_Setting(E_DistAttrType.eDistAttrType_Lambda.ToString(), GetAttribute1());
                        expo.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        _distribHelper.Init(expo);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeNormal:
                    {
                        IDXSettings normal = new DXSettings();
                        normal.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeNormal);
                        normal.put_Setting(E_DistAttrType.eDistAttrType_Mean.ToString(), GetAttribute1());
                        normal.put_Setting(E_DistAttrType.eDistAttrType_Stddev.ToString(), GetAttribute2());
                        _distribHelper.Init(normal);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeLognormal:
                    {
                        IDXSettings lgnormal = new DXSettings();
                        lgnormal.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeLognormal);
                        lgnormal.put_Setting(E_DistAttrType.eDistAttrType_Logmean.ToString(), GetAttribute1());
                        lgnormal.put_Setting(E_DistAttrType.eDistAttrType_Logstddev.ToString(), GetAttribute2());
                        _distribHelper.Init(lgnormal);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeTriangular:
                    {
                        IDXSettings trian = new DXSettings();
                        trian.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeTriangular);
                        trian.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        trian.put_Setting(E_DistAttrType.eDistAttrType_Mode.ToString(), GetAttribute1());
                        trian.put_Setting(E_DistAttrType.eDistAttrType_U.ToString(), GetDistUpperBound());
                        _distribHelper.Init(trian);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                    {
                        IDXSettings truncnormal = new DXSettings();
                        truncnormal.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeTruncatedNormal);
                        truncnormal.put_Setting(E_DistAttrType.eDistAttrType_Mean.ToString(), GetAttribute1());
                        truncnormal.put_Setting(E_DistAttrType.eDistAttrType_Stddev.ToString(), GetAttribute2());
                        truncnormal.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        truncnormal.put_Setting(E_DistAttrType.eDistAttrType_U.ToString(), GetDistUpperBound());
                        _distribHelper.Init(truncnormal);
                        break;
                    }

                case API.Common.enumDistributionType.eDistributionTypeUniform:
                    {
                        IDXSettings uniforms = new DXSettings();
                        uniforms.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeUniform);
                        uniforms.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        uniforms.put_Setting(E_DistAttrType.eDistAttrType_U.ToString(), GetDistUpperBound());
                        _distribHelper.Init(uniforms);
                        break;
                    }
                case API.Common.enumDistributionType.eDistributionTypeWeibull:
                    {
                        IDXSettings weibull = new DXSettings();
                        weibull.put_Setting("DistributionType", (int)API.Common.enumDistributionType.eDistributionTypeWeibull);
                        weibull.put_Setting(E_DistAttrType.eDistAttrType_weibullK.ToString(), GetAttribute1());
                        weibull.put_Setting(E_DistAttrType.eDistAttrType_weibullLambda.ToString(), GetAttribute2());
                        weibull.put_Setting(E_DistAttrType.eDistAttrType_L.ToString(), GetDistLowerBound());
                        _distribHelper.Init(weibull);
                        break;
                    }
            }

            // Statistics are read after Init so they reflect the new settings; a type not handled
            // above leaves the helper in its previous state.
            StandardDeviation = GetStandardDeviation();
            Skewness = GetSkewness();
            Kurtosis = GetKurtosis();
            _distributionValuesAreOutOfDate = false;
        }

        public static void RefreshTypeLabels()
        {
            // Relabels the Type options from the naming-convention preference; each recognized
            // value sets a two-label pair, and any other value leaves the labels as they are.
            var typeSpec = TypeSpecRepository.GetTypeSpecForType(typeof(InputParameterDataObject));
            if (typeSpec != null)
            {
                var spec = ((DataSpec)typeSpec).GetMember("Type") as EnumSpec<API.Common.enumSimulationType>;
                var type = (string)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ParameterNamingConvention");
                switch (type)
                {
                    case "TaguchiStyle":
                        spec.OptionLabels = new[] {
                            Message.Format("Control Variable"),
                            Message.Format("Noise Variable")
                        };
                        break;
                    case "UncertaintyManagementStyle":
                        spec.OptionLabels = new[] {
                            Message.Format("Design Variable"),
                            Message.Format("Uncertainty Variable")
                        };
                        break;
                    case "ReliabilityBasedOptimizationStyle":
                        spec.OptionLabels = new[] {
                            Message.Format("Design Variable"),
                            Message.Format("Random Variable")
                        };
                        break;
                }
            }
        }

        #endregion

        #region Shared methods

        // may be empty IEnumerator if values are continuous.
        private IEnumerable<string> GetLevelNames()
        {
            // Yields Level 1 to Level n, where n is the count of discrete level entities or
            // manufacturable values. As an iterator it reads the count only when enumeration
            // starts, and other natures yield nothing.
            if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
            {
                var num = DiscreteLevels.Count;
                for (int i = 1; i <= num; i++)
                {
                    yield return Message.Format("Level {0}", i.ToString());
                }
            }
            else if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
            {
                // handle uncertainty manufacturable
                var num = ManufacturableValues.Count;
                for (int i = 1; i <= num; i++)
                {
                    yield return Message.Format("Level {0}", i.ToString());
                }
            }

            // no else. return empty collection
        }

        public IEnumerable<string> GetLevelsAsString(IFormatProvider culture)
        {
            // Discrete values use their own ToString and ignore the culture; manufacturable values
            // are formatted as quantities in the data units using the given culture.
            if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
            {
                foreach (var v in DiscreteLevelValues)
                {
                    yield return v.ToString();
                }
            }
            else if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
            {
                foreach (var v in ManufacturableValues)
                {
                    var q = new Quantity(v,DataUnits);
                    yield return Convert.ToString(q, culture); 
                }
            }

            // no else. return empty string
        }

        /// <summary>
        /// Get level at the given index. 
        /// </summary>
        /// <param name="index">The index of the level to get</param>
        /// <returns>
        /// The value at the given index or null.  
        /// </returns>
        public string GetLevelAsString(int index, IFormatProvider culture)
        {
            // Returns the empty string for an index past the end or a nature without levels. Here
            // discrete values do use the culture, unlike GetLevelsAsString.
            string strValue = string.Empty;

            if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
            {
                if (index < DiscreteLevelValues.Count)
                {
                    strValue = Convert.ToString(DiscreteLevelValues[index], culture);
                }
            }
            else if (AdaptedObject.Nature == ParameterNature.eNatureContinuous && index < ManufacturableValues.Count)
            {
                var q = new Quantity(ManufacturableValues[index], DataUnits);
                strValue = Convert.ToString(q, culture); 
            }

            return strValue;
        }

        public object GetLevel(int index)
        {
            // Returns the raw level: an int, double or string for discrete parameters, a boxed
            // double in data units for manufacturable values, and null for an out-of-range index
            // or another nature.
            if (AdaptedObject.Nature == ParameterNature.eNatureDiscrete)
            {
                if (index <= -1 || index >= DiscreteLevelValues.Count)
                {
                    return null;
                }

                return DiscreteLevelValues[index];
            }
            
            if (AdaptedObject.Nature == ParameterNature.eNatureContinuous)
            {
                if (index <= -1 || index >= ManufacturableValues.Count)
                {
                    return null;
                }

                return ManufacturableValues[index];
            }
            
            return null;
        }

        public int GetIndexOfLevel(object value)
        {
            // Matches by invariant-culture string against GetLevelsAsString and returns the first
            // matching position or -1. For example, an int 5 matches a discrete level stored as 5.
            string sval = Convert.ToString(value, CultureInfo.InvariantCulture);
            int idx = 0;
            foreach (var localVal in GetLevelsAsString(CultureInfo.InvariantCulture)) // use invariant for string
            {
                if (sval == localVal)
                {
                    return idx;
                }
                idx++;
            }
            return -1;
        }

        /// <summary>
        /// Get all the levels as a single string (separated by spaces).
        /// </summary>
        /// <returns>
        /// A single string with all the levels.  
        /// </returns>
        public string GetLevelsAsCompoundString()
        {
            // Joins the levels with a space after each one, doubles in invariant culture. For
            // example, levels 1.5 and 2 give "1.5 2 " with a trailing space, and no levels give
            // the empty string. The Nature field decides which list is used.
            string levelString = string.Empty;

            IEnumerable<object> levellist;
            if (Nature == enumParameterNature.eNatureDiscrete)
            {
                levellist = DiscreteLevelValues;
            }
            else
            {
                levellist = new List<object>(ManufacturableValues.Cast<object>());
            }

            foreach (var v in levellist)
            {
                if (v is double)
                {
                    levelString += ((double)v).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    levelString += v.ToString();
                }
                levelString += " ";
            }


            return levelString;
        }

        public IEnumerable<double> GetIntegerDiscreteLevelsAsDouble()
        {
            // Yields nothing for non-discrete parameters; for string levels the exception is
            // thrown when enumeration starts, not when the method is called.
            if (AdaptedObject.Nature != ParameterNature.eNatureDiscrete)
            {
                yield break;
            }

            if (DiscreteType == enumDiscreteType.eString)
            {
                throw new InvalidDataTypeCastException("Cannot call GetIntegerDiscreteLevelsAsDouble() with string discrete levels.");
            }

            foreach (var v in DiscreteLevelValues)
            {
                yield return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
        }

        // Data Model Discrete Level administration methods allow DM Discrete Levels, Data Model Node, DM Parameter (class) and DE parameter to keep in sync
        // To be called on an COM API cmd execution, like new levels are added.

        // Calls SyncDiscreteLevels
        internal void InsertDiscreteLevel(IProtectedContext context, int index, DiscreteLevelDataObject discreteLevel)
        {
            //
            // Add level
            //
            if (DiscreteLevels.Count == 0)
            {
                // The first level always goes to index 0, whatever index was requested.
                DiscreteLevels.Add(discreteLevel.GetDataReference());
                discreteLevel.Index = 0;
            }
            else if (index == -1)
            {
                // An index of -1 appends at the end.
                DiscreteLevels.Add(discreteLevel.GetDataReference()); // insert at end
                discreteLevel.Index = DiscreteLevels.Count - 1;
            }
            else
            {
                // Insertion shifts the later entries, so their Index values are renumbered to
                // their new positions. For example, inserting X at 1 into A, B, C gives A, X, B,
                // C, with B and C renumbered 2 and 3.
                DiscreteLevels.Insert(index, discreteLevel.GetDataReference());
                discreteLevel.Index = index;

                // reindex all items after this insertion
                for (int i = index + 1; i < DiscreteLevels.Count; i++)
                {
                    var discreteLevelDataObject = context.Project.TryBind<DiscreteLevelDataObject>(DiscreteLevels[i]);
                    if (discreteLevelDataObject != null)
                    {
                        discreteLevelDataObject.Index = i;
                    }
                }
            }

            // The value list and the underlying container are then rebuilt from the whole entity
            // list.
            SyncDiscreteLevels(context);
        }

        // Calls SyncDiscreteLevels
        internal void DeleteDiscreteLevels(IProtectedContext context, IEnumerable<DataReference> discreteLevelsToDelete)
        {
            //
            // Remove level
            //
            foreach (var item in discreteLevelsToDelete)
            {
                // List.Remove drops the first equal reference for each item; references that are
                // not present are ignored.
                DiscreteLevels.Remove(item);
            }

            //
            // Re-index the remaining nodes
            //
            int i = 0;
            // Renumbers from 0 over the entities that still bind; references that fail to bind are
            // skipped and do not use up an index.
            foreach (var dr in DiscreteLevels)
            {
                var dataObj = context.Project.TryBind<DiscreteLevelDataObject>(dr);
                if (dataObj != null)
                {
                    dataObj.Index = i;
                    i++;
                }
            }


            SyncDiscreteLevels(context);
        }

        // Calls SyncDiscreteLevels
        internal void ClearDiscreteLevelsNoLock(IProtectedContext context)
        {
            // The entities are deleted from the container before the references are cleared.
            if (DiscreteLevels.Count > 0) // created when needed
            {
                Container.DeleteDataObjects(DiscreteLevels.Select(level => context.Project.TryBind<DiscreteLevelDataObject>(level)));
            }
            DiscreteLevels.Clear();
            DiscreteLevelValues.Clear();

            // With both lists empty, the sync below leaves the values empty and does not touch the
            // underlying container.
            SyncDiscreteLevels(context);
        }

        // Called after changing the DiscreteLevels set. Updates discrete values and underlying parameter, if disabled.
        internal void SyncDiscreteLevels(IProtectedContext context)
        {
            // Order matters: the values must be rebuilt from the entities before they are pushed
            // to the container.
            RebuildDiscreteLevelValues(context);
            PushDiscreteLevelsToDiscreteContainer();
        }

        private void RebuildDiscreteLevelValues(IProtectedContext context)
        {
            // With no entities the previous value list is kept rather than emptied. Duplicate
            // values are kept once, so two entities holding 5 yield a single 5 and the list can be
            // shorter than DiscreteLevels.
            var numLevels = DiscreteLevels.Count;
            if (numLevels > 0)
            {
                DiscreteLevelValues = new List<object>(numLevels);

                foreach (DataReference item in DiscreteLevels)
                {
                    var discreteLevelDataObject = context.Project.TryBind<DiscreteLevelDataObject>(item);
                    if (discreteLevelDataObject != null && !DiscreteLevelValues.Contains(discreteLevelDataObject.Value))
                    {
                        DiscreteLevelValues.Add(discreteLevelDataObject.Value);
                    }
                }
            }
        }

        // change parameter when not enabled
        private void PushDiscreteLevelsToDiscreteContainer()
        {
            // Only for editable parameters with at least one value: the container's levels are
            // replaced wholesale, and both the initial and current index are reset to the first
            // level, dropping the previous selection.
            if (IsEditable)
            {
                lock (Addin.Locker)
                {
                    var discrete = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                    if (discrete != null && DiscreteLevelValues.Count > 0)
                    {
                        discrete.ClearLevels();
                        foreach (var value in DiscreteLevelValues)
                        {
                            discrete.AddLevel(value);
                        }
                        discrete.InitialValueIndex = 0;
                        discrete.CurrentLevelIndex = 0;
                    }
                }
            }
        }

        // Needed for project history, copy/paste files and the RBF meta model parameters. Rebuild discrete levels from Values 
        // of 'disabled' underlying DE discrete parameter. These values are written on project copy or write. DiscreteLevels array
        // holds the data model nodes corresponding to the discrete level values.
        internal void BuildDiscreteLevelEntitiesFromDiscreteContainer(IFullContext context, bool lockContainer = true)
        {
            // Reads the container's levels under the addin lock, creates one level entity per
            // value under the container write lock unless lockContainer is false, and finally
            // restores the initial level index. Only discrete parameters are handled.
            if (AdaptedObject.Nature != (ParameterNature.eNatureDiscrete))
                return;
            int numLevels;
            DiscreteParam disc;
            List<object> values;
            int startingIndex;
            object initvalue;
            lock (Addin.Locker)
            {
                disc = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                if (disc == null)
                {
                    return;
                }
                // No levels means nothing is created and the method returns.
                numLevels = disc.get_NumberOfLevels(true);
                if (numLevels == 0)
                {
                    return;
                }
                initvalue = UnmanagedParameterHelper.GetParameterInitialValue(AdaptedObject);
                object valToMatch = null;
                // The initial value is coerced to the discrete type so it compares equal to the
                // stored levels; for other discrete types valToMatch stays null.
                if (DiscreteType == enumDiscreteType.eInteger)
                {
                    valToMatch = Convert.ToInt32(initvalue);
                }
                else if (DiscreteType == enumDiscreteType.eString)
                {
                    valToMatch = initvalue.ToString();
                }

                // For the parameter value entity, assume the value is there as it should
                // have been created as part of this handling already.
                startingIndex = disc.get_IndexOfLevel(valToMatch);
                if (startingIndex < 0)
                {
                    // this should not happen. if it does, add the initial value to the database as the last entry
                    disc.AddLevel(valToMatch);
                    startingIndex = disc.get_IndexOfLevel(valToMatch);
                    numLevels += 1;
                }

                // Get the levels as a copy locally to avoid re-entrancy on the Adapter. We add these naked to the underlying param for other objs
                values = new List<object>(numLevels);
                for (int i = 0; i < numLevels; i++)
                {
                    values.Add(disc.get_LevelByIndex(i, true));
                }
            }

            // 
            // add level for each
            using (lockContainer ? context.ContainerWriteLock(Container.ContainerReference) : null)
            {
                var owner = GetDataReference();
                for (int i = 0; i < numLevels; i++)
                {
                    // Entities are inserted at ascending indices, each insert resyncing the
                    // container, which rewrites its levels from the entity values and resets its
                    // initial index to 0.
                    var discreteLevel = new DiscreteLevelDataObject("Level", Container, owner, ID, values[i], i);
                    InsertDiscreteLevel(context, i, discreteLevel);
                }

                // do this afterwards, original values may be post corrections
                lock (Addin.Locker)
                {
                    disc = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                    if (disc == null)
                    {
                        return;
                    }
                    // Restores the initial selection that the per-insert resync reset to the first
                    // level.
                    disc.InitialValueIndex = startingIndex;
                }
            }
        }

        // DE bug work around. Discrete levels are strings during serialization
        internal void ConvertDiscreteIntegerLevelValuesOnResume(IFullContext context)
        {
            // Acts only for projects saved at version 2 or later, and only on integer discrete
            // parameters. Each entity value is converted to an int and the value list rebuilt from
            // them; for example, a stored "12" becomes 12 in both places. Unlike
            // RebuildDiscreteLevelValues, duplicates are not removed.
            if (PersistedVersion < 2)
                return;
            // Don't lock. Called from an event sink.
            // no need to change the nature. That has been conserved.
            if (Nature == enumParameterNature.eNatureDiscrete && (DiscreteType == enumDiscreteType.eInteger))
            {
                DiscreteLevelValues.Clear();
                foreach (var level in DiscreteLevels)
                {
                    var datObj = context.Project.TryBind<DiscreteLevelDataObject>(level);
                    if (datObj != null)
                    {
                        // Convert.ToInt32 throws FormatException for text that is not an integer.
                        datObj.Value = Convert.ToInt32(datObj.Value, CultureInfo.InvariantCulture.NumberFormat);
                        DiscreteLevelValues.Add(datObj.Value);
                    }
                }
            }
        }

        // the DE framework refuses to enable or disable these kind of parameters (at the DE level). So we
        // have to physically check to see if the a discrete value has been added to the DE parameters discrete
        // levels list. If not, add it. Do the same thing for manufacturable values. If discrete enumerated or manufactured
        // data are derived from Levels, they may or may not match the initial value.
        internal void MigrateConstantValueForDisabledDiscreteOrManufacturableParameter(IFullContext context)
        {
            // Only disabled parameters are migrated. For discrete ones the container's initial
            // level is looked up among the entities and added as a new entity when missing; for
            // continuous ones using levels, a missing initial value is added as a manufacturable
            // value.
            if(Enabled) return;

            if (IsDiscrete)
            {
                var discItf = UnmanagedParameterHelper.GetDiscreteItf(AdaptedObject);
                if (discItf == null)
                {
                    return;
                }

                var origValue = discItf.get_LevelByIndex(discItf.InitialValueIndex, true);
                var match = GetLevelEntity(context, origValue); // rebuilds entities
                if (match == null)
                {
                    // Value Mismatch. Add the initial value as another discrete level. The Design Scenario legends will later on
                    // reconcile the discrete level entities with their underlying value not from them.
                    object orig2Value = DiscreteType == enumDiscreteType.eInteger ? Convert.ToInt32(origValue, CultureInfo.InvariantCulture) : origValue;
                    // The new entity takes the last container index; InsertDiscreteLevel then
                    // resyncs, replacing the container's levels with the entity values.
                    var i = discItf.get_NumberOfLevels(true) - 1;
                    var dataObject = new DiscreteLevelDataObject("Level", Container, GetDataReference(), ID, orig2Value, i);
                    InsertDiscreteLevel(context, i, dataObject);
                    // The initial index is set after that resync, which would otherwise have left
                    // it at 0.
                    discItf.InitialValueIndex = i;
                    UpdateValues();
                }
            }
            else if (IsContinuousUsingLevels)
            {
                var contnItf = UnmanagedParameterHelper.GetContinuousItf(AdaptedObject);
                if (contnItf == null)
                {
                    return;
                }

                var origValue = UnmanagedParameterHelper.GetInitialValueForContinuousInputParameter(AdaptedObject);
                // Both values are in data units here, so no unit conversion is requested.
                if (!ValueMatchesManufacturableValue(origValue, null))
                {
                    // Value Mismatch. Add the initial value as another manufacturable value. The Design Scenario legends will later on
                    // reconcile the discrete level entities with their underlying value not from them.
                    AddManufacturableValues(new[] { origValue });
                }
            }
        }

        internal DataReference GetLevelEntity(IProtectedContext context, object value)
        {
            // Looks the value up by string match; on a miss the value list is rebuilt from the
            // entities once and the lookup retried. The matching position is used as an index into
            // DiscreteLevels, so the two lists must line up.
            var num = GetIndexOfLevel(value);
            if (num < 0)
            {
                RebuildDiscreteLevelValues(context);
                num = GetIndexOfLevel(value);
            }

            if (num >= 0)
            {
                return DiscreteLevels[num];
            }

            return null;
        }

        internal void AddManufacturableValues(IEnumerable<double> values)
        {
            // Adds each value as a level of the continuous container, skipping values the
            // container rejects, then resyncs without adjusting the initial value. Non-continuous
            // parameters are ignored.
            if (Nature == enumParameterNature.eNatureContinuous)
            {
                lock (Addin.Locker)
                {
                    var parm = UnmanagedParameterHelper.GetContinuousItf(AdaptedObject);
                    foreach (var v in values)
                    {
                        var val = (double)v;
                        try
                        {
                            parm.AddLevel(val);
                        }
                        catch
                        {
                            // Failed to add level
                        }
                    }
                }
                SyncManufacturableValues(false);
            }
        }

        internal void SetManufacturableValues(List<double> values)
        {
            // Replaces all levels: the container is cleared first, then the new values are added.
            if (Nature == enumParameterNature.eNatureContinuous)
            {
                lock (Addin.Locker)
                {
                    UnmanagedParameterHelper.GetContinuousItf(AdaptedObject).ClearLevels();
                }

                AddManufacturableValues(values);
            }
        }

        internal void DeleteManufacturableValues(List<int> indices)
        {
            if (Nature == enumParameterNature.eNatureContinuous)
            {
                lock (Addin.Locker)
                {
                    // Levels are removed from the highest index down so earlier removals do not
                    // shift later ones; for example, indices 1 and 3 remove 3 first. The caller's
                    // list is sorted and reversed in place, and failed removals are skipped.
                    indices.Sort();
                    indices.Reverse();

                    var parm = UnmanagedParameterHelper.GetContinuousItf(AdaptedObject);
                    foreach (var index in indices)
                    {
                        try
                        {
                            parm.RemoveLevel(index);
                        }
                        catch
                        {
                            // Error removing level
                        }
                    }
                }

                // Resync with updateInitialValue true so a disabled parameter's initial value
                // moves to a remaining level.
                SyncManufacturableValues(true);
            }
        }

        internal List<double> SyncManufacturableValues(bool updateInitialValue)
        {
            // Copies the continuous container's levels into a new ManufacturableValues list and
            // NumberOfLevels, refreshes the level columns when both exist, and, when asked and the
            // parameter is disabled, moves an unmatched initial value to the closest level.
            // Without a continuous interface the current list is returned unchanged.
            lock (Addin.Locker)
            {
                var cont = UnmanagedParameterHelper.GetContinuousItf(AdaptedObject);
                if (cont != null)
                {
                    int num = cont.NumberOfLevels;
                    ManufacturableValues = new List<double>(num);
                    for (int i = 0; i < num; i++)
                    {
                        ManufacturableValues.Add(cont.get_LevelByIndex(i));
                    }
                    NumberOfLevels = ManufacturableValues.Count;
                    // Refreshed only when both columns exist, which is after UpdateValues built
                    // the manufacturable value columns.
                    if (_levelsNameVariable != null && _manufacturableValuesVariable != null)
                    {
                        _levelsNameVariable.Data = new List<string>(GetLevelNames());
                        _manufacturableValuesVariable.Data = ManufacturableValues;
                    }

                    double initValue = UnmanagedParameterHelper.GetInitialValueForContinuousInputParameter(AdaptedObject);
                    if (AdaptedObject.Disabled)
                    {
                        // For example, levels 1, 2 and 4 with an initial value of 2.9 give no
                        // match, so the initial value becomes 2, the closest level.
                        if (updateInitialValue && num > 0 && !ValueMatchesManufacturableValue(initValue, null))
                        {
                            int index;
                            cont.InitialValue = FindClosestManufacturableValue(initValue, out index);
                        }
                    }
                }
            }
            return ManufacturableValues;
        }

        public double FindClosestManufacturableValue(double target, out int levelIndex)
        {
            // Scans ManufacturableValues in order and stops after the first value above the
            // target, so it expects the list ascending; ties keep the earlier value. For example,
            // values 1, 3, 5 and target 3.6 check 1, 3 and 5, stop at 5 and return 3 at index 1.
            // An empty list returns NaN with index 0.
            double closestValue = Double.MaxValue;
            double level = Double.NaN;
            int index = levelIndex = 0;
            foreach (double x in ManufacturableValues)
            {
                double val = (double)x;
                if (Math.Abs(target - val) < closestValue)
                {
                    level = val;
                    closestValue = Math.Abs(target - val);
                    levelIndex = index;
                }
                if (val > target)
                {
                    break;
                }

                index++;
            }
            return level;
        }

        public bool ValueMatchesManufacturableValue(double value, string userUnits)
        {
            double closestValue;
            int levelIndex;
            // Convenience overload that discards the closest value and its index.
            return ValueMatchesManufacturableValue(value, userUnits, out closestValue, out levelIndex);
        }

        public bool ValueMatchesManufacturableValue(double value, string userUnits, out double closestValue, out int levelIndex)
        {
            // A non-empty userUnits converts the value to data units first, and the closest level
            // back to userUnits; null or empty means the value is already in data units.
            double convertedValue = string.IsNullOrEmpty(userUnits) ? value : UnitsManager.ConvertUnit(value, userUnits, DataUnits, QuantityName);
            double lowLevel = FindClosestManufacturableValue(convertedValue, out levelIndex);
            closestValue = string.IsNullOrEmpty(userUnits) ? lowLevel : UnitsManager.ConvertUnit(lowLevel, DataUnits, userUnits, QuantityName);
            double lowBound, upBound;
            lock (Addin.Locker)
            {
                UnmanagedParameterHelper.GetParameterBounds(AdaptedObject, out lowBound, out upBound);
            }
            // Tolerance is one millionth of the parameter's range in data units. For example,
            // bounds 0 and 10 accept a difference below 1e-5. An empty level list gives NaN, which
            // never matches.
            bool matches = (Math.Abs(lowLevel - convertedValue) < (upBound - lowBound) * 1.0E-06);
            return matches;
        }

        #endregion

        #region File script string methods

        public Dictionary<string, object> GetUserWritableProperties(IProtectedContext context)
        {
            // Snapshots the script-visible properties through DoPropertyLookup under the addin
            // lock, plus the compound level string under LevelValues. Looking up the attributes
            // also recomputes the attribute slot indices.
            var props = new Dictionary<string, object>(10);
            object propVal;

            lock (Addin.Locker)
            {
                if (DoPropertyLookup("Enabled", out propVal))
                {
                    props["Enabled"] = propVal;
                }
                if (DoPropertyLookup("Attribute1", out propVal))
                {
                    props["Attribute1"] = propVal;
                }
                if (DoPropertyLookup("Attribute2", out propVal))
                {
                    props["Attribute2"] = propVal;
                }
                if (DoPropertyLookup("DistributionType", out propVal))
                {
                    props["DistributionType"] = propVal;
                }
                if (DoPropertyLookup("LowerBound", out propVal))
                {
                    props["LowerBound"] = propVal;
                }
                if (DoPropertyLookup("UpperBound", out propVal))
                {
                    props["UpperBound"] = propVal;
                }
                if (DoPropertyLookup("DistributionLowerBound", out propVal))
                {
                    props["DistributionLowerBound"] = propVal;
                }
                if (DoPropertyLookup("DistributionUpperBound", out propVal))
                {
                    props["DistributionUpperBound"] = propVal;
                }
                if (DoPropertyLookup("Type", out propVal))
                {
                    props["Type"] = propVal;
                }
                if (DoPropertyLookup("Nature", out propVal))
                {
                    props["Nature"] = propVal;
                }
                if (DoPropertyLookup("NumberOfLevels", out propVal))
                {
                    props["NumberOfLevels"] = propVal;
                }
                if (DoPropertyLookup("UseManufacturableValues", out propVal))
                {
                    props["UseManufacturableValues"] = propVal;
                }

                props[LevelValues] = GetLevelsAsCompoundString();
            }

            return props;
        }

        public static Dictionary<string, object> TransformUserWritablePropertiesForWrite(Dictionary<string, object> userProps)
        {
            // Copies the dictionary and replaces the three enum values with their integer codes;
            // each of those keys must be present or the indexer throws KeyNotFoundException.
            var props = new Dictionary<string, object>(userProps);
            props["DistributionType"] = Convert.ToInt32(userProps["DistributionType"]);
            props["Type"] = Convert.ToInt32(userProps["Type"]);
            props["Nature"] = Convert.ToInt32(userProps["Nature"]);
            return props;
        }

        public static Dictionary<string, object> TransformReadToUserWritableProperties(IDictionary<string, object> fromRead)
        {
            object levelVal;
            bool hasLevelVal = fromRead.TryGetValue(LevelValues, out levelVal);
            // Reverse of the write transform. Enabled, Attribute1, Attribute2, LowerBound,
            // UpperBound, NumberOfLevels, Type and Nature must be present; the optional keys are
            // copied only when found.
            var props = new Dictionary<string, object>(9 + (hasLevelVal ? 1 : 0));
            props["Enabled"] = fromRead["Enabled"];
            props["Attribute1"] = fromRead["Attribute1"];
            props["Attribute2"] = fromRead["Attribute2"];
            props["LowerBound"] = fromRead["LowerBound"];
            props["UpperBound"] = fromRead["UpperBound"];
            props["NumberOfLevels"] = fromRead["NumberOfLevels"];
            try
            {
                // A direct cast works only when the stored object is the boxed enum or its
                // underlying int; any other type, such as a string, fails and takes the parsing
                // path, where DistType is read as an alternative key.
                props["DistributionType"] = (API.Common.enumDistributionType)fromRead["DistributionType"];
                props["Type"] = (API.Common.enumSimulationType)fromRead["Type"];
                props["Nature"] = (enumParameterNature)fromRead["Nature"];
            }
            catch (Exception)
            {
                //Possibly reading in a .dsx file
                object distType;
                if (fromRead.TryGetValue("DistType", out distType))
                {
                    props["DistributionType"] = Enum.Parse(typeof(API.Common.enumDistributionType), distType.ToString());
                }
                
                props["Type"] = Enum.Parse(typeof(API.Common.enumSimulationType), fromRead["Type"].ToString());
                props["Nature"] = Enum.Parse(typeof(enumParameterNature), fromRead["Nature"].ToString());
            }

            if (hasLevelVal)
            {
                props[LevelValues] = levelVal;
            }
            object usemf;
            if (fromRead.TryGetValue("UseManufacturableValues", out usemf))
            {
                props["UseManufacturableValues"] = usemf;
            }
            object disttype;
            // Any DistributionType entry in the input then overwrites the converted value, so that
            // key keeps its form as read.
            if (fromRead.TryGetValue("DistributionType", out disttype))
            {
                props["DistributionType"] = disttype;
            }
            object distlb;
            if (fromRead.TryGetValue("DistributionLowerBound", out distlb))
            {
                props["DistributionLowerBound"] = distlb;
            }
            object distub;
            if (fromRead.TryGetValue("DistributionUpperBound", out distub))
            {
                props["DistributionUpperBound"] = distub;
            }


            return props;
        }

        #endregion

        #region Implement ITabularData

        public DataReference Entity
        {
            get
            {
                return GetDataReference();
            }
        }

        /// <summary>
        /// Uncertainty tables, which show distribution columns, are read-only and cannot add or
        /// remove rows; design variable tables can.
        /// </summary>
        public bool IsReadOnly
        {
            get { return Type != API.Common.enumSimulationType.eSimulationTypeDesignVariable; }
        }

        public bool AllowAddNewRow
        {
            get { return Type == API.Common.enumSimulationType.eSimulationTypeDesignVariable; }
        }

        public bool AllowRemoveRow
        {
            get { return Type == API.Common.enumSimulationType.eSimulationTypeDesignVariable; }
        }

        public string AllowAddNewRowLabel
        {
            get { return Message.Format("New Level"); }
        }

        /// <summary>
        /// Data count of the first column of the first sheet; 0 when there is no sheet or column,
        /// or when anything in the lookup throws.
        /// </summary>
        public int RowCount
        {
            get
            {
                try
                {
                    var sheet = Coerce.ToEnumerable(GetSheetInfoIter()).FirstOrDefault(); // has gone to the TDC and called this iface repeatedly
                    if (sheet != null)
                    {
                        var variable = GetPrimaryVariableInfo(sheet) as IDXVariableInfo;
                        return (variable == null ? 0 : variable.DataCount);
                    }
                }
                catch (Exception)
                {
                    // ignored
                }

                return 0;
            }
        }

        public ColumnSortingMethod SortingType
        {
            get
            {
                // Uncertainty tables sort descending and design variable tables ascending.
                if (Type != API.Common.enumSimulationType.eSimulationTypeDesignVariable)
                {
                    return ColumnSortingMethod.DescendingHighestToLowest;
                }

                return ColumnSortingMethod.AscendingLowestToHighest;
            }
        }

        public bool AllowPromoteRow
        {
            get { return false; }
        }

        public int Height
        {
            get { return RowCount; }
        }

        /// <summary>
        /// One column per registered variable, so it reflects the last UpdateValues.
        /// </summary>
        public int Width
        {
            get { return _variableInfos.Count; }
        }

        /// <summary>
        /// The provider is always this entity; the setter ignores its value.
        /// </summary>
        public DataReference Provider
        {
            get { return GetDataReference(); }
            set { }
        }

        string ITabularData.Name
        {
            get { return DisplayText; }
        }

        public string Description
        {
            get { return DisplayText; }
        }

        public IQualifierIter QualifierList
        {
            get { return null; }
        }
        
        #endregion

        #region ISheetIndexdInfo & ISheetInfo

        public ISheetInfoIter GetSheetInfoIter()
        {
            // Returns a one-sheet iterator holding this object, or an empty one, depending on the
            // container type and the parameter kind. For example, in a DOE container an editable
            // discrete parameter gets a sheet, a response surface container never gets one, and a
            // six sigma container always does.
            bool createSheet = false;

            var containerType = Container.GetTypeString();
            switch (containerType)
            {
                case "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface":
                    break;
                case "Melmedex.DesignXplorer.Commands.Addin:DOE":
                case "Melmedex.DesignXplorer.Commands.Addin:Optimization":
                    if (Type == API.Common.enumSimulationType.eSimulationTypeUncertaintyVariable || Nature == enumParameterNature.eNatureDiscrete ||
                        (Nature == enumParameterNature.eNatureContinuous && UseManufacturableValues))
                    {
                        createSheet = IsEditable;
                    }
                    break;
                case "Melmedex.DesignXplorer.Commands.Addin:SixSigma":
                    createSheet = true;
                    break;
                case "Melmedex.DesignXplorer.Commands.Addin:Correlation":
                    if (Nature == enumParameterNature.eNatureDiscrete || (Nature == enumParameterNature.eNatureContinuous && UseManufacturableValues))
                    {
                        createSheet = IsEditable;
                    }
                    break;
            }

            // The cmd framework uses a view package that uses the Design Point table data to fill the prop view. So they must implement
            // the method if the property is shown on the property view. The mechanism requires the ISheetInfor for the design point table.
            // Even if the table is not in play, the cmd framework needs an ISheet.

            // if we don't create the sheet, they kind of assume we read only the primary variable (resp surface, but that's ok) and we get into trouble.
            if (createSheet)
            {
                return new SheetInfoIter(new List<ISheetInfo> {this}.GetEnumerator());
            }
            return new SheetInfoIter(new List<ISheetInfo>().GetEnumerator());
        }

        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
        {
            // The sheet argument is ignored; the first registered column is primary, which is the
            // quantile column for distributions and the Name column for levels.
            if (_variableInfos.Count > 0)
            {
                return _variableInfos[0];
            }

            return null;
        }

        public IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
        {
            return new VariableInfoIter(_variableInfos.GetEnumerator());
        }

        public IVariableDataIter GetVariableDataIter(ISheetInfo sheet, IVariableInfo variable)
        {
            // since we're inheriting DataObject we already have an entity.

            var vi = variable as IDXVariableInfo;
            // Values are read through the column's own iterator, so the variable must be an
            // IDXVariableInfo.
            return vi.GetValueIterator();
        }

        // Implement IDXSheetIndexedInfo
        public int SheetCount
        {
            // Counts the sheets GetSheetInfoIter would return now, which is 0 or 1.
            get { return Coerce.ToEnumerable(GetSheetInfoIter()).Count(); }
        }

        /// <summary>
        /// Sheets are not stored; GetSheetInfoIter decides them on each call.
        /// </summary>
        public void AddSheet(ISheetInfo sheet)
        {

        }
        #endregion

        #region IDXSheetInfo
        
        public void AddVariable(ISheetInfo sheet, IVariableInfo var)
        {
            // Appends the column without checking for duplicates and ignores the sheet argument,
            // so callers clear the list first, as UpdateValues does.
            _variableInfos.Add(var);
        }

        public void ClearSheetVariables()
        {
            // The quantile, PDF and CDF column fields are kept for reuse by UpdateValues; only the
            // three level column fields are reset.
            if (_variableInfos != null)
            {
                _variableInfos.Clear();
            }
            _levelsNameVariable = null;
            _discreteLevelsVariable = null;
            _manufacturableValuesVariable = null;
        }

        public void ClearTabularData()
        {
            ClearSheetVariables();
        }

        public int GetVariableCount(ISheetInfo sheet)
        {
            return _variableInfos.Count;
        }
        #endregion

        #region Additional near-duplicate internal interface methods

        public override double GetLowerBound(bool convertedToUserUnits)
        {
            double retVal;
            lock (Addin.Locker)
            {
                // Requesting user units first refreshes the cached DataUnits and Units. A bound
                // not stored as a double reads as 0.
                if (convertedToUserUnits)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }

                object o = UnmanagedParameterHelper.GetParameterLowerBound(AdaptedObject);
                double lb = 0d;
                if (o is double)
                {
                    lb = (double)o;
                }
                retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(lb) : lb;
            }
            return retVal;
        }

        public override double GetUpperBound(bool convertedToUserUnits)
        {
            double retVal;
            lock (Addin.Locker)
            {
                if (convertedToUserUnits)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }

                object o = UnmanagedParameterHelper.GetParameterUpperBound(AdaptedObject);
                double ub = 0d;
                if (o is double)
                {
                    ub = (double)o;
                }
                retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(ub) : ub;
            }
            return retVal;
        }

        /// <summary>
        /// When a distribution is attached its lower bound is read with the bound type temporarily
        /// set to both, and values below -1e99 become negative infinity; otherwise the parameter's
        /// own lower bound is used. Either way the result is converted to user units on request.
        /// </summary>
        public double GetDistributionLowerBound(bool convertedToUserUnits)
        {
            double retVal;
            lock (Addin.Locker)
            {
                if (convertedToUserUnits)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }

                if (AdaptedObject.Distribution != null)
                {
                    E_BoundType boundTypeSaved = AdaptedObject.Distribution.BoundType;
                    AdaptedObject.Distribution.BoundType = E_BoundType.eBound_Both;
                    double lb = AdaptedObject.Distribution.LowerBound;
                    AdaptedObject.Distribution.BoundType = boundTypeSaved;
                    if (lb < NEG_INVALID_DLIMIT)
                    {
                        retVal = double.NegativeInfinity;
                    }
                    else
                    {
                        retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(lb) : lb;
                    }
                }
                else
                {
                    object o = UnmanagedParameterHelper.GetParameterLowerBound(AdaptedObject);
                    double dlb = 0d;
                    if (o is double)
                    {
                        dlb = (double)o;
                    }
                    retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(dlb) : dlb;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Mirror of GetDistributionLowerBound: values above 1e99 become positive infinity, and
        /// without a distribution the parameter's own upper bound is used.
        /// </summary>
        public double GetDistributionUpperBound(bool convertedToUserUnits)
        {
            double retVal;
            lock (Addin.Locker)
            {
                if (convertedToUserUnits)
                {
                    DataUnits = GetDataUnitsNoLock();
                    Units = GetUnitsNoLock();
                }

                if (AdaptedObject.Distribution != null)
                {
                    E_BoundType boundTypeSaved = AdaptedObject.Distribution.BoundType;               // save and restore when done
                    AdaptedObject.Distribution.BoundType = E_BoundType.eBound_Both;
                    double ub = AdaptedObject.Distribution.UpperBound;
                    AdaptedObject.Distribution.BoundType = boundTypeSaved; // put back to where it was
                    if (ub > POS_INVALID_DLIMIT)
                    {
                        retVal = double.PositiveInfinity;
                    }
                    else
                    {
                        retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(ub) : ub;
                    }
                }
                else
                {
                    object o = UnmanagedParameterHelper.GetParameterUpperBound(AdaptedObject);
                    double dub = 0d;
                    if (o is double)
                    {
                        dub = (double)o;
                    }
                    retVal = convertedToUserUnits ? ConvertDataUnitAsUserUnit(dub) : dub;
                }
            }
            return retVal;
        }
        #endregion

        #region Other stuff

        public string GetAttribute1Label()
        {
            // Uniform and any unlisted type return the unlocalized text Unknown.
            switch (this.DistributionType)
            {
                // Beta: Shape parameter r [0;10), postive real number with a default of 0.5.
                case API.Common.enumDistributionType.eDistributionTypeBeta:
                    return Message.Format("Beta Shape R");
                // Exponential: Decay parameter u [0;imf), positive real number with a default of 1.0. u is the reciprocal of lambda
                case API.Common.enumDistributionType.eDistributionTypeExponential:
                    return Message.Format("Exponential Decay Parameter");
                // Normal: Mean parameter [-inf;inf), real number with a default of 0.5 percent of the variable range position.
                // Truncated Normal: Mean parameter [-inf;inf), real number with a default of 0.5 percent of the variable range position.
                case API.Common.enumDistributionType.eDistributionTypeNormal:
                    return Message.Format("Mean");
                case API.Common.enumDistributionType.eDistributionTypeLognormal:
                    return Message.Format("Log Mean");
                // Triangular: Maximum likely value v [LB;UB], real number with a default of 0.5 percent of the variable range position.
                case API.Common.enumDistributionType.eDistributionTypeTriangular:
                    return Message.Format("Maximum Likely Value");
                case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                    return Message.Format("Non-Truncated Normal Mean");
                case API.Common.enumDistributionType.eDistributionTypeWeibull:
                    return Message.Format("Weibull Exponent");
                default:
                    return "Unknown";
            }
        }

        public string GetAttribute2Label()
        {
            // Exponential, Triangular and Uniform have no attribute 2 and get the unlocalized text
            // Unknown.
            switch (this.DistributionType)
            {
                // Beta: Shape parammeter t [0;10), positive real number with a default of 0.5.
                case API.Common.enumDistributionType.eDistributionTypeBeta:
                    return Message.Format("Beta Shape T");
                // Normal: Standard deviation [0;ìnf), positive real number with a default of 0.5 percent of the variable range.
                // Truncated Normal: Standard deviation [0;ìnf), positive real number with a default of 0.5 percent of the variable range.
                case API.Common.enumDistributionType.eDistributionTypeNormal:
                    return Message.Format("Standard Deviation");
                // Lognormal: Standard deviation of the logarithm (stdOfLog) (0;inf), postive real number with a default
                // of 0.5 percent of the variable range.
                case API.Common.enumDistributionType.eDistributionTypeLognormal:
                    return Message.Format("Log Standard Deviation");
                case API.Common.enumDistributionType.eDistributionTypeTruncatedNormal:
                    return Message.Format("Non-Truncated Normal Standard Deviation");
                case API.Common.enumDistributionType.eDistributionTypeWeibull:
                    return Message.Format("Weibull Characteristic Value");
                default:
                    return "Unknown";
            }
        }

        #endregion

        #region Custom definition

        public IApplicationObject GetApplicationObject()
        {
            // This parameter supplies no application object of its own.
            return null;
        }

        public void ResetCustomDefinitionListNoLock() {
            // Disables and drops the previous definitions, starts an empty list, and fills it only
            // when the container's model is an optimization using an external optimizer: one
            // custom property object per applicable extension definition, each refreshed to its
            // initial values.
            DisableCustomDefinitionListNoLock();
            var context = CurrentContext.AsQueryContext;
            CustomDefinitionList = new List<DataReference>(); {
                var doeDr = Addin.GetMetaModelFromContainerNoLock(context, this.Container.ContainerReference);
                var optMma = context.Project.TryBind<OptimizationModelDataObject>(doeDr);
                // Any other model leaves CustomDefinitionList as an empty list, not null.
                if (optMma == null || !optMma.IsExternalOptimizer())
                    return;

                var optMethod = (string)context.Project.GetProperty(doeDr, "MethodName");
                var optMethodDr = optMma.Method;
                var optMethodData = context.Project.TryBind<OptimizationMethodDataObject>(optMethodDr);
                var methodId = optMethodData.SimEntityId;
            
                var definition = new DXCustomDefinition(); {
                    definition.HostExtensionObject = new Automation.InputParameter(this);

                var optimizer = Addin.ExtensionMediator.GetOptimizer(methodId);
                    definition.ExtensionMethod = optimizer != null ? optimizer.UserEntity : null;
                }
                var userInputDef = new DXUserParameterCustomDefinition(null, definition);
            
                var appObject = new DXApplicationObject(this.Entity.ToString(), userInputDef,
                                                        EntityType);

                var critList = context.Project.GetDataReferencesByType(this.Container.ContainerReference, "OptimizationCriterion");
                // The matching criterion is found by parameter name; it is null when none has
                // this name.
                var critRef = (critList == null || critList.Count == 0) ? null : critList.FirstOrDefault(dr => dr.Name == this.Name);
                var crit = critRef != null ? context.Project.TryBind<OptimizationCriterionDataObject>(critRef) : null;

                var defs = Addin.ExtensionMediator.ObjectManager.GetApplicableExtensionObjectDefinitions(appObject);

                foreach (var def in defs) {
                    var defName = Addin.ExtensionMediator.ObjectManager.BuildFullNameDefinition(def);
                    var dataObj = Addin.CreateCustomPropertiesDataObjectNoLock(optMma, this, crit, optMethod, defName, "CustomParameterProperties", EntityType);
                    // Definitions for which no data object is created are skipped.
                    if (dataObj != null) {
                        CustomDefinitionList.Add(dataObj.GetDataReference());

                        // Sets attributes to their initial values
                        var props = dataObj as CustomParameterPropertiesDataObject;
                        props.RefreshAfterParameterEdited();
                    }
                }
            }
        }

        public void DisableCustomDefinitionListNoLock() {
            // Every listed custom property object is marked disabled before the list is set to
            // null; Bind expects each reference to resolve.
            var readContext = CurrentContext.AsQueryContext;
            if (CustomDefinitionList != null) {
                foreach (var definitionRef in CustomDefinitionList) {
                    var custDefinition = readContext.Project.Bind<CustomPropertiesBaseDataObject>(definitionRef);
                    custDefinition.IsEnabled = false;
                }
                CustomDefinitionList = null;
            }
        }

        // Pushes the custom definition information to the underlying input parameter
        public void PushCustomProperties(IQueryContext context)
        {
            // Get the model's object type attribute ID. It's the only attribute ID that should not be deleted on refresh.
            var doeDr = Addin.GetMetaModelFromContainer(context, Container.ContainerReference);
            // Replaces the parameter's attributes under the model id with the current custom
            // properties: old values are captured, those attributes removed, the writable
            // applicable members written back by value type, and a NewCustomProperties flag set to
            // 1 when the set differs from before, otherwise 0.
            var doeMma = context.Project.TryBind<ModelDataObject>(doeDr);
            var containerId = doeMma.ID;
                
            // Get the old property values for the input
            var oldProps = new Dictionary<string, object>();
            GetCustomAttributeValues(containerId, oldProps);
            
            // Remove the old custom attributes using the model's id
            AdaptedObject.RemoveAttribute(containerId);
            
            if (CustomDefinitionList != null)
            {
                foreach (var dref in CustomDefinitionList)
                {
                    var custProps =
                        context.Project.TryBind<CustomParameterPropertiesDataObject>(dref);
                    var applicableMembers = custProps.GetApplicableMembers(true); // get all

                    lock (Addin.Locker)
                    {
                        foreach (var r in custProps.GetProperties())
                        {
                            // DisplayText is skipped, and so are members with private access;
                            // option members write the first string of their selection array.
                            if (applicableMembers.Contains(r.Key) && !(r.Key == "DisplayText")) // don't want this
                            {
                                var typespec = dref.GetTypeSpec(context);
                                var member = ((DataSpec)typespec).GetMember(r.Key);
                                if (member.Access != SpecAccess.ReadPrivateWritePrivate)
                                {
                                    if (member is OptionSpec)
                                    {
                                        var sval = (r.Value as string[])[0];
                                        AdaptedObject.AddOrChangeStringAttribute(
                                            containerId,
                                            r.Key,
                                            sval);
                                    }
                                    else if (r.Value is int)
                                        AdaptedObject.AddOrChangeIntegerAttribute(containerId, r.Key,
                                                                                  Convert.ToInt32(r.Value,
                                                                                                  CultureInfo.
                                                                                                      InvariantCulture));
                                    else if (r.Value is double)
                                        AdaptedObject.AddOrChangeDoubleAttribute(containerId, r.Key,
                                                                                 Convert.ToDouble(r.Value,
                                                                                                  CultureInfo.
                                                                                                      InvariantCulture));
                                    else if (r.Value is string)
                                        AdaptedObject.AddOrChangeStringAttribute(containerId, r.Key, r.Value as string);
                                }
                            }
                        }
                    }
                }
            }

            // Get the new property values for the input
            lock (Addin.Locker)
            {
                var newProps = new Dictionary<string, object>();
                GetCustomAttributeValues(containerId, newProps);
                // Unchanged means the same count and every old name/value pair present in the new
                // set, with pairs compared through the values' Equals.
                bool unchanged = (oldProps.Count == newProps.Count) && (!oldProps.Except(newProps).Any());

                // IntegratedView.cs:IntegratedParametersView_EndAddRowNewCommand/IntegratedView_DesignPoint_CellChanged
                // use the "NewCustomProperties" attribute to update display columns
                AdaptedObject.AddOrChangeIntegerAttribute("NewCustomProperties", containerId, unchanged ? 0 : 1);
            }
        }

        private void GetCustomAttributeValues(string modelID, Dictionary<string, object> props)
        {
            // get the values out of the parameters
            lock (Addin.Locker)
            {
                // Collects double, integer and string attribute values filtered by model id into
                // props keyed by name; other value types are skipped, and Dictionary.Add throws if
                // two values share a name.
                var attributesCollectionItf = AdaptedObject.Attributes;
                
                // Collect attribute names and values in the following maps
                var attributeCollection = attributesCollectionItf.Filter(FilterFlags.eById, modelID, false);
                var count = attributeCollection.Count;

                for (int i = 0; i < count; i++)
                {
                    var attribute = attributeCollection[i];

                    var itemCount = attribute.Count;
                    for (int j = 0; j < itemCount; j++)
                    {
                        var attrValue = attribute.get_AttributeValue(j);

                        switch (attrValue.AttributeValueType)
                        {
                            case Types.eDouble:
                                props.Add(attrValue.Name, ((IDoubleTypeItf)attrValue.ValueContainer).DoubleValue);
                                break;

                            case Types.eInteger:
                                props.Add(attrValue.Name, ((IIntegerTypeItf)attrValue.ValueContainer).IntegerValue);
                                break;
                            case Types.eString:
                                props.Add(attrValue.Name, ((IStringTypeItf)attrValue.ValueContainer).StringValue);
                                break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
