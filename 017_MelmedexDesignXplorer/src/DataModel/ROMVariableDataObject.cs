using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.DesignXplorer;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using _DXMatrix2DClass = Melmedex.DesignXplorer.Utils._DXMatrix2DClass;
namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A data object that refers to a 
    /// <see cref="IDXParameter">DesignXplorer parameter</see>.
    /// </summary>
    [DataEntity("ROMVariable", ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", JournalVariableName = "romparameter", Exposure = ExposureLevel.IntegratorSet)]
    public class ROMVariableDataObject : DXParameterDataObject
    {
        /// <summary>
        /// The data type of this data object.
        /// </summary>
        public const string EntityType = "ROMVariable";

        /// <summary>
        /// This parameter's value.
        /// </summary>
        [Spec(Label = "Value", Group = "Values", Exposure = ExposureLevel.User)]
        public Quantity Value;

        /// <summary>
        /// This parameter's lower bound.
        /// </summary>
        /// <remarks>
        /// Only used when this parameter is an input parameter.
        /// </remarks>
        [Spec(Label = "Lower Bound", Group = "Values", Exposure = ExposureLevel.User, Access = SpecAccess.Read,
            IsParameterizable = false, Context = "Input == True")]
        public Quantity LowerBound;

        /// <summary>
        /// This parameter's upper bound.
        /// </summary>
        /// <remarks>
        /// Only used when this parameter is an input parameter.
        /// </remarks>
        [Spec(Label = "Upper Bound", Group = "Values", Exposure = ExposureLevel.User, Access = SpecAccess.Read,
            IsParameterizable = false, Context = "Input == True")]
        public Quantity UpperBound;

        /// <summary>
        /// Indicates whether or not the derived parameter is published to the DX library.
        /// </summary>
        [Spec(Label = "Published", Access = SpecAccess.Modify, Usage = SpecUsage.Input, Exposure = ExposureLevel.Library)]
        public bool IsPublished;

        /// <summary>
        /// Initializes a ROM variable data object (used by Melmedex.Core.DataModel.DataObjectFactory).
        /// </summary>
        /// <param name="name">The DataObject name</param>
        /// <param name="owningContainer">The <see cref="DataObjectContainer"/> this DataObject belongs to.</param>
        public ROMVariableDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ROMVariableDataObject"/> class.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="name"></param>
        /// <param name="paramSetId"></param>
        /// <param name="dxcontextName"></param>
        /// <param name="owningContainer"></param>
        public ROMVariableDataObject(IParameterItf param, string name, 
            string paramSetId, string dxcontextName, DataObjectContainer owningContainer)
            : base(param, name, paramSetId, dxcontextName, owningContainer)
        {
            // Value, LowerBound and UpperBound are all built in data units inside one Addin.Locker
            // section, so the three quantities share the same unit string. GetLowerBound(false)
            // and GetUpperBound(false) skip the conversion to user units for that reason.
            string valueUnits;
            double value;
            lock (Addin.Locker)
            {
                valueUnits = GetDataUnitsNoLock();
                value = 0.0;
                // Output parameters keep a Value of 0.0. Only an input parameter takes its initial
                // value from the parameter.
                if (Input)
                {
                    value = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetInitialValueForContinuousInputParameter(param);
                }
                this.Value = new Quantity(value, valueUnits);
                this.LowerBound = new Quantity(GetLowerBound(false), valueUnits);
                this.UpperBound = new Quantity(GetUpperBound(false), valueUnits);
            }
            // ProjectDisplayText is set by the base constructor, so DisplayText is copied only
            // after base construction has finished.
            this.DisplayText = this.ProjectDisplayText;
        }

        /// <summary>
        /// Performs property lookups for unique properties of ROM variable objects.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="propertyValue">Property value.</param>
        /// <returns>
        /// True if this ROM variable has an entry for the given property name,
        /// false otherwise.
        /// </returns>
        protected override bool DoPropertyLookup(string propertyName,
            out object propertyValue)
        {
            switch (propertyName)
            {
                case "IsPublished":
                    propertyValue = IsPublished;
                    break;
                case "Value":
                    propertyValue = Value;
                    break;
                case "LowerBound":
                    propertyValue = LowerBound;
                    break;
                case "UpperBound":
                    propertyValue = UpperBound;
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Sets property values for unique properties of ROM variable objects.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <param name="propertyValue">Property value.</param>
        /// <returns>
        /// True if this ROM variable has an entry for the given property name,
        /// false otherwise.
        /// </returns>
        protected override bool DoPropertyChange(string propertyName,
            object propertyValue)
        {
            // Only IsPublished and Value are writable here. LowerBound and UpperBound fall through
            // to the base, which matches their read-only Spec access.
            switch (propertyName)
            {
                case "IsPublished":
                    // Unboxing to bool throws if propertyValue is null or of another type.
                    IsPublished = (bool)propertyValue;
                    break;
                case "Value":
                    Value = (Quantity)propertyValue;
                    break;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Used only when base.Load sets the flag isLoaded to false. That means DesignXplorer
        /// could not be able to retrieve the associated IDXParameter (from passed attributes).
        /// </summary>
        /// <param name="dataPairs"></param>	
        /// <param name="context"></param>
        public override void ProcessAugmentedPersistedData(Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Re-bind the ROM parameter
            object valueObj;
            
            // Rebinding happens only when the persisted data holds a DXParameterID and the
            // session's parameter set ID matches this object's ParameterSetID. Otherwise the
            // object stays unbound, and if IsLoaded is still false the block below records it as
            // failing to load.
            if (dataPairs.TryGetValue("DXParameterID", out valueObj))
            {
                string paramId = (string)valueObj;
                IDXContext dxcontext = Addin.SessionManager.Item(DXContextName);
                if (dxcontext.ParameterSet.ID == this.ParameterSetID)
                {
                    IParameterItf param = dxcontext.ParameterSet[paramId];
                    this.RestoreAdaptedObject(param);
                    lock (Addin.Locker)
                    {
                        // The display text is refreshed under Addin.Locker, like every other read
                        // of parameter data in this class.
                        this.ProjectDisplayText = Addin.GetParamProjectDisplayTextFromIParameterItf(param);
                    }
                }
            }

            // If the project failed to load, record the data ref
            // so we can figure out what failed.
            if (IsLoaded == false)
            {
                ModelContainer ownerContainer = Container as ModelContainer;
                ownerContainer.RecordEntityFailingToLoad(GetDataReference());
            }
        }

        /// <summary>
        /// Gets the lower bound of this parameter.
        /// </summary>
        /// <param name="convertedToUserUnits">
        /// True if the lower bound is in user units, false otherwise.
        /// </param>
        /// <returns>
        /// The lower bound of this parameter.
        /// </returns>
        public override double GetLowerBound(bool convertedToUserUnits)
        {
            double lowerBound;
            lock (Addin.Locker)
            {
                // The cached DataUnits and Units are refreshed before converting, so
                // ConvertDataUnitAsUserUnit works from the parameter's current units.
                if (convertedToUserUnits)
                {
                    this.DataUnits = GetDataUnitsNoLock();
                    this.Units = GetUnitsNoLock();
                }
                // always get the value in data units. We'll convert if necessary afterwards
                object lowerBoundValue = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetParameterLowerBound(AdaptedObject);
                lowerBound = 0.0;
                // Any result that is not a double, including null, gives a lower bound of 0.0
                // instead of throwing.
                if (lowerBoundValue is double)
                {
                    lowerBound = (double)lowerBoundValue;
                }
                lowerBound = convertedToUserUnits ? ConvertDataUnitAsUserUnit(lowerBound, null) : lowerBound;
            }
            return lowerBound;
        }

        /// <summary>
        /// Gets the upper bound of this parameter.
        /// </summary>
        /// <param name="convertedToUserUnits">
        /// True if the upper bound is in user units, false otherwise.
        /// </param>
        /// <returns>
        /// The upper bound of this parameter.
        /// </returns>
        public override double GetUpperBound(bool convertedToUserUnits)
        {
            double upperBound;
            lock (Addin.Locker)
            {
                if (convertedToUserUnits)
                {
                    // Make sure the Data unit retrieval has been cached already.
                    this.DataUnits = GetDataUnitsNoLock();
                    this.Units = GetUnitsNoLock();
                }
                // always get the value in data units. We'll convert if necessary afterwards
                object upperBoundValue = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetParameterUpperBound(AdaptedObject);
                upperBound = 0.0;
                // Same rule as the lower bound: any result that is not a double, including null,
                // becomes 0.0.
                if (upperBoundValue is double)
                {
                    upperBound = (double)upperBoundValue;
                }
                upperBound = convertedToUserUnits ? ConvertDataUnitAsUserUnit(upperBound, null) : upperBound;
            }
            return upperBound;
        }
    }
}
