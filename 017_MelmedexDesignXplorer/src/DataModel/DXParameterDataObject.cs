/*
 * Wraps a parameter (IParameterItf) as a data entity for design exploration, caching its
 * identifiers, display text, quantity and units when built from a live parameter. Quantity and
 * units come from the parameter's "WB2Quantity" and "WB2Units" string attributes. The NoLock
 * helpers read these attributes without locking themselves, so the constructor holds
 * Commands.Addin.Locker around those reads, as RefreshPropertyValues does around the base refresh.
 * Persistence stores only the parameter ID. On load the parameter is looked up again in the
 * session context named by DXContextName and reattached, and the entity is reported to the model
 * container if that fails. Conversion helpers move values between the user-facing Units and the
 * parameter's DataUnits, and derived classes supply the bounds.
 */
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Parameter Data object that exposes the underlying IParameterItf object as an adapter.
    /// 
    /// Each parameter, e.g. input parameter,  output parameters, and subclasses intended to store
    /// different values for the same underlying IParameterItf (such as reference and maximum values
    /// for an output parameter), which require these delegated properties.
    /// 
    /// Simple operations delegated
    /// 
    /// Properties:
    /// - DisplayText - the parameter's Caption.
    /// - Input
    /// - GetQuantityNoLock : UnmanagedParameterHelper.GetStringAttributeByName(iParam, "WB2Quantity");
    /// - GetDataUnitsNoLock: UnmanagedParameterHelper.GetStringAttributeByName(iParam, "WB2Units");
    /// </summary>    
    [Melmedex.Core.DataSpecs.DataEntityAttribute]
    public abstract class DXParameterDataObject : TypedAdapterDataObject<IParameterItf>, IBoundsProvider
    {
        /// <summary>
        /// Set after the first Dispose so a repeated call returns before base.Dispose runs again.
        /// </summary>
        protected bool _isdisposed = false;

        [Spec(Label = "ID", Access = SpecAccess.Internal, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public string ID;

        /// <summary>
        /// Holds the constructor's name argument and, after a successful load, the immutable ID
        /// reported by the add-in; not persisted.
        /// </summary>
        [Spec(Label = "IMID", Access = SpecAccess.Internal, Group = "Internal", Exposure = ExposureLevel.Internal, IsPersistent = false)]
        public string IMID;


        [Spec(Label = "ProjectDisplayText", Access = SpecAccess.Internal, Group = "Internal", Exposure = ExposureLevel.Internal, IsPersistent = false)]
        public string ProjectDisplayText;

        [Spec(Label = "Input", Access = SpecAccess.Internal, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool Input;

        [Spec(Label = "ParameterSetID", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public string ParameterSetID;

        [Spec(Label = "DXContextName", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public string DXContextName;

        [Spec(Label = "Quantity Name", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public string QuantityName;

        /// <summary>
        /// Cached user-facing unit from GetUnitsNoLock; lookups recompute it, but the conversion
        /// methods use this cached field.
        /// </summary>
        [Spec(Label = "Units", Access = SpecAccess.Internal, Exposure = ExposureLevel.PlatformAndEditable)]
        public string Units;

        /// <summary>
        /// Raw "WB2Units" attribute, the unit the parameter's data is expressed in, and the source
        /// unit for ConvertDataUnitAsUserUnit.
        /// </summary>
        [Spec(Label = "DataUnits", Access = SpecAccess.ReadOnly, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public string DataUnits;



        public abstract double GetLowerBound(bool convertedToUserUnits);
        public abstract double GetUpperBound(bool convertedToUserUnits);

        /// <summary>
        /// Starts with no adapted parameter and none of the cached fields set;
        /// ProcessAugmentedPersistedData is where this class attaches one.
        /// </summary>
        protected DXParameterDataObject(string name, DataObjectContainer owningContainer)
            : base(null, name, owningContainer)
        {
            // ModifyTypeSpec is virtual and called from this base constructor, so a derived
            // override runs before the derived constructor's body and cannot rely on fields that
            // body sets.
            ModifyTypeSpec();
        }

        protected DXParameterDataObject(IParameterItf param, string name, string paramSetId, string dxcontextName, DataObjectContainer owningContainer)
            : base(param, name, owningContainer)
        {
            ParameterSetID = paramSetId;
            DXContextName = dxcontextName;
            DisplayText = param.Caption;
            ID = param.ID;
            IMID = name;
            // The add-in lookup and the three attribute reads happen together under the add-in's
            // shared lock, which the NoLock getters do not take themselves.
            lock (Commands.Addin.Locker)
            {
                ProjectDisplayText = Commands.Addin.GetParamProjectDisplayTextFromIParameterItf(param);
                QuantityName = GetQuantityNoLock();
                Units = GetUnitsNoLock();
                DataUnits = GetDataUnitsNoLock();
            }
            Input = UnmanagedParameterHelper.IsInput(param);
            ModifyTypeSpec();
        }
        /// <summary>
        /// Re-runs the full constructor on the same adapted parameter, so both objects wrap one
        /// IParameterItf; DisplayText is then copied so refparam's caption replaces param.Caption.
        /// </summary>
        protected DXParameterDataObject(DXParameterDataObject refparam, DataObjectContainer owningContainer)
            : this(refparam.AdaptedObject, refparam.Name, refparam.ParameterSetID, refparam.DXContextName, owningContainer)
        {
            DisplayText = refparam.DisplayText;
        }
        public override void Dispose()
        {
            if (_isdisposed)
                return;
            base.Dispose();
            _isdisposed = true;
        }

        protected override void RefreshPropertyValues()
        {
            lock (Commands.Addin.Locker)
                base.RefreshPropertyValues();
        }

        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // Identity fields return their cached values, but QuantityName, Units and DataUnits
            // are re-read from attributes on each lookup, so they can differ from the cached
            // fields if the attributes change; no lock is taken here.
            switch (propertyName)
            {
                case "ID":
                    propertyValue = ID;
                    break;
                case "Input":
                    propertyValue = Input;
                    break;
                case "ParameterSetID":
                    propertyValue = ParameterSetID;
                    break;
                case "IMID":
                    propertyValue = IMID;
                    break;
                case "ProjectDisplayText":
                    propertyValue = ProjectDisplayText;
                    break;
                case "DXContextName":
                    propertyValue = DXContextName;
                    break;
                case "QuantityName":
                    propertyValue = GetQuantityNoLock();
                    break;
                case "Units":
                    propertyValue = GetUnitsNoLock();
                    break;
                case "DataUnits":
                    propertyValue = GetDataUnitsNoLock();
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                // Writes to Units and QuantityName are accepted and dropped, since lookups read
                // both from the attributes.
                case "Units":
                case "QuantityName":
                    return true;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);

            }
        }
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // Only the parameter's ID is saved; the other fields are rebuilt from the live
            // parameter on load.
            dataPairs.Add("DXParameterID", AdaptedObject.ID);
        }
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            object obj;
            if (dataPairs.TryGetValue("DXParameterID", out obj))
            {
                string dxparamid = (string)obj;
                // The parameter is restored only if the session context named by DXContextName
                // exists and holds the parameter set this object was built with.
                var ctx = Commands.Addin.SessionManager.Item(DXContextName);
                if (ctx != null && ctx.ParameterSet.ID == this.ParameterSetID)
                {
                    var param = ctx.ParameterSet[dxparamid];
                    RestoreAdaptedObject(param);
                    lock (Commands.Addin.Locker)
                    {
                        // IMID switches from the constructor name to the add-in's immutable ID for
                        // the restored parameter.
                        IMID = Commands.Addin.GetParamImmutableIdFromIParameterItf(param);
                        ProjectDisplayText = Commands.Addin.GetParamProjectDisplayTextFromIParameterItf(param);
                    }
                }
            }
            // Also reached when the key is missing or the context or set does not match; the
            // failure is reported to the owning ModelContainer by data reference.
            if (!IsLoaded)
            {
                var mc = Container as ModelContainer;
                mc.RecordEntityFailingToLoad(this.GetDataReference());
            }

        }
        public static List<string> GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Ignores its arguments and offers only Units.
            return new List<string>() { "Units" };
        }

        protected string GetAttributeStringValueByNameNoLock(string name)
        {
            // Returns null when no parameter is loaded; callers here test results with
            // string.IsNullOrEmpty, so null and empty are handled alike.
            if (!IsLoaded)
                return null;
            return UnmanagedParameterHelper.GetStringAttributeByName(AdaptedObject, name, string.Empty);
        }


        protected object GetAttributeValueByNameAndValueTypeNameNoLock(string attName, string attValueTypeName)
        {
            if (!IsLoaded)
                return null;
            var att = AdaptedObject.GetAttributeValue(attName, attValueTypeName);
            return att;
        }

        protected void SetAttributeValueByNameAndValueTypeNameNoLock<T>(string attName, string attValueTypeName, T newValue) where T : System.IConvertible
        {
            // Does nothing while no parameter is loaded.
            if (IsLoaded)
            {
                UnmanagedParameterHelper.AddOrChangeAttribute(AdaptedObject, attName, attValueTypeName, newValue);
            }
        }

        protected string GetUnitsNoLock()
        {
            // With project units on, a known quantity maps to that quantity's user unit. Otherwise
            // a raw unit is mapped through ToUserUnit, and a null or empty unit is returned as is.
            // Example: no quantity and an empty "WB2Units" return that empty value, so
            // GetDisplayNameWithUnit adds no suffix.
            if (Commands.Addin.UseProjectUnit)
            {
                var quant = GetAttributeStringValueByNameNoLock("WB2Quantity");
                if (string.IsNullOrEmpty(quant))
                {
                    var unit = GetAttributeStringValueByNameNoLock("WB2Units");
                    if (!string.IsNullOrEmpty(unit))
                        return UnitsManager.ToUserUnit(unit);
                    return unit;
                }
                else
                    return UnitsManager.GetUserUnitForQuantity(quant);

            }
            else
                return GetAttributeStringValueByNameNoLock("WB2Units");
        }

        protected string GetDataUnitsNoLock()
        {
            return GetAttributeStringValueByNameNoLock("WB2Units");
        }

        protected string GetQuantityNoLock()
        {
            return GetAttributeStringValueByNameNoLock("WB2Quantity");
        }

        public double ConvertUserUnitAsDataUnit(double value, string quantityName = null)
        {
            // If either unit is missing there is nothing to convert, so e.g. 5.0 stays 5.0; the
            // cached Units and DataUnits fields are used, not fresh attribute reads, and an
            // explicit quantityName overrides QuantityName.
            if (string.IsNullOrEmpty(DataUnits) || string.IsNullOrEmpty(Units))
                return value;
            return UnitsManager.ConvertUnit(value, Units, DataUnits, quantityName ?? QuantityName);
        }
        public double ConvertDataUnitAsUserUnit(double value, string quantityName = null)
        {
            if (string.IsNullOrEmpty(DataUnits) || string.IsNullOrEmpty(Units))
                return value;
            return UnitsManager.ConvertUnit(value, DataUnits, Units, quantityName ?? QuantityName);
        }

        public double ConvertUserToleranceUnitAsDataToleranceUnit(double value)
        {
            // A tolerance is a span, so for temperatures the conversion uses "Temperature
            // Difference": a 10 °C tolerance should become 10 K, not 283.15 K.
            return ConvertUserUnitAsDataUnit(value, QuantityName == "Temperature" ? "Temperature Difference" : null);
        }
        public double ConvertDataToleranceUnitAsUserToleranceUnit(double value)
        {
            return ConvertDataUnitAsUserUnit(value, QuantityName == "Temperature" ? "Temperature Difference" : null);
        }

        protected virtual void ModifyTypeSpec()
        {
            // DisplayText is taken from the parameter, so it is made read-only; derived overrides
            // can add further spec changes.
            TypeSpec.GetMember("DisplayText").Access = SpecAccess.ReadOnly;
        }

        public string GetDisplayName(bool fullName = false)
        {
            // Full names apply only when loaded, e.g. IMID "P1" with ProjectDisplayText "Length"
            // gives "P1 - Length". Without project text the parameter caption is used, and in
            // every other case the result is just IMID.
            if (fullName && IsLoaded)
            {
                if (string.IsNullOrEmpty(ProjectDisplayText))
                    return AdaptedObject.Caption;
                else
                    return IMID + " - " + ProjectDisplayText;
            }
            else
                return IMID;
        }

        /// <summary>
        /// For example "P1 (mm) ", with a trailing space after the unit; withCR puts the unit on a line of its own.
        /// </summary>
        public string GetDisplayNameWithUnit(bool fullName = false, bool withCR = false)
        {
            var name = GetDisplayName(fullName);
            // Without units, no parentheses or trailing space are added.
            if (string.IsNullOrEmpty(Units))
                return name;
            else
                return name + (withCR ? "\n(" : " (") + Units + ") ";
        }
    }
}
