/*
 * Abstract base that adapts an IDataVariable to the data-model property system, turning named
 * property reads and writes into calls on the adapted variable. Construction, or ReassignVariable
 * for an object built without a variable, registers the object with the add-in, records
 * field-variable usage for a FieldVariableClass, and subscribes to DataModified on a Variable;
 * Dispose and PrepareForDeletion undo these steps. VariableDataObject_DataModified forwards the
 * variable's change notifications as property signals unless SignalAdaptedObjectModification is
 * false or the object is being deleted. Subclasses decide what counts as a null variable by
 * overriding IsNullObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Data object that holds EngineeringData.ExpressionVariable
    /// </summary>
    [DataEntity("VariableData")]
    public abstract class VariableDataObject : TypedAdapterDataObject<IDataVariable>
    {
        /// <summary>
        /// None of these spec fields is persisted; DoPropertyLookup serves their values from the
        /// adapted variable.
        /// </summary>
        [Spec(Default = "default", IsPersistent = false)]
        public string TypeName;

        [Spec(Label = "Scale", Default = 1.0, IsPersistent = false)]
        public double Scale;

        [Spec(Label = "Offset", Default = "0.0 []", IsPersistent = false)]
        public Quantity Offset;

        /// <summary>
        /// Read back as the first datum plus the offset when the variable holds exactly one datum;
        /// see DoPropertyLookup.
        /// </summary>
        [Spec(Label = "ParameterValue", Default = null, IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public Quantity ParameterValue;

        [Spec(Default = false, IsPersistent = false, DeprecatedAlias = "Dependent")]
        public bool IsDependent;

        [Spec(IsPersistent = false)]
        public double LowerBoundValue;

        [Spec(IsPersistent = false)]
        public String LowerBoundUnit;

        [Spec(IsPersistent = false)]
        public double UpperBoundValue;

        [Spec(IsPersistent = false)]
        public String UpperBoundUnit;

        /// <summary>
        /// Lookups of DatumColl and UniqueData always return an empty set, whatever data the
        /// variable holds.
        /// </summary>
        [Spec(IsPersistent = false)]
        public DataReferenceSet DatumColl;

        [Spec(IsPersistent = false)]
        public DataReferenceSet UniqueData;

        /// <summary>
        /// DoPropertyChange has no case for MaxValue or MinValue, so writes to them are handed to
        /// the base class.
        /// </summary>
        [Spec(Label = "MaxValue", Default = 0.0, IsPersistent = false)]
        public double MaxValue;

        [Spec(Label = "MinValue", Default = 0.0, IsPersistent = false)]
        public double MinValue;

        [Spec(Label = "Unit", IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public string Unit;

        private DataObjectContainer _temporaryContainerStorage;

        /// <summary>
        /// Set by PrepareForDeletion and cleared by SetContainerInternally; while it is set,
        /// DataModified notifications are dropped.
        /// </summary>
        protected bool beingDeleted;

        /// <summary>
        /// Keeps the cleanup in Dispose(bool) from running a second time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Id of this VariableData
        /// </summary>
        [Spec(Label = "ID", Access = SpecAccess.ReadOnly, IsPersistent = false, Exposure = ExposureLevel.Basic)]
        public uint ID
        {
            get
            {
                // Read through AdaptedObject on each access, so it follows a variable supplied
                // later by ReassignVariable.
                return AdaptedObject.ID;
            }
        }


        /// <summary>
        /// Base constructor that handles both static and dynamic cases.  Dynamic cases should always pass
        /// false this constructor to prevent double notifications of interface construction when the
        /// Bind method is called.
        /// </summary>
        public VariableDataObject(IDataVariable variable, string name, DataObjectContainer owningContainer, bool assignDefaults,
            bool isPersistent)
            : base(variable, name, owningContainer, assignDefaults, isPersistent)
        {
            // The field has no initializer, so this makes forwarding of notifications the default
            // before the handler below is attached.
            _signalAdaptedObjectModification = true;

            _temporaryContainerStorage = owningContainer;

            // A null variable, as judged by IsNullObject, skips all registration; ReassignVariable
            // does it once a real variable is supplied.
            if (!IsNullObject(variable))
            {
                RefreshPropertyValues();

                FieldVariableClass fVariable = variable as FieldVariableClass;
                // Field-variable usage is recorded only when AddDataReference returns true and the
                // variable is a FieldVariableClass.
                if (Addin.AddDataReference(this) && fVariable != null)
                {
                    FieldVariableRegistry.Instance().AddVariableUsage(fVariable);
                    Addin.AddFieldVariableDataReference(GetDataReference(), fVariable, Container);
                }

                // Only a Variable raises DataModified; other IDataVariable types are adapted
                // without change notification.
                if (variable is Variable)
                {
                    ((variable as Variable) as EDBaseClass).DataModified += new EDBaseClass.DataModifiedHandler(VariableDataObject_DataModified);
                }

            }
        }

        protected bool _signalAdaptedObjectModification;

        /// <summary>
        /// The base shutdown runs first; Dispose then releases this object's add-in registrations.
        /// </summary>
        public override void ShutdownDataObject()
        {
            base.ShutdownDataObject();
            Dispose();
        }

        public override void Dispose()
        {
            // Own cleanup runs before base.Dispose, while the adapted variable can still be read.
            Dispose(true);
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            // An unloaded object skips cleanup, since every step reads AdaptedObject; _disposed is
            // still set below so a later call does nothing.
            if (!_disposed && IsLoaded)
            {
                // Each removal needs the reference found here; a failed step is only traced, and
                // the remaining steps still run.
                DataReference thisReference = Addin.GetVariableDataReference(AdaptedObject.ID);
                if (thisReference != null && !Addin.RemoveParentRelation(thisReference))
                {
                    TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove parent relationship for Variable:\t" + thisReference.DataIdentifier);
                }
                if (thisReference != null && !Addin.RemoveVariableDataReference(AdaptedObject.ID))
                {
                    TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove Variable:\t" + AdaptedObject.ID);
                }
                if (thisReference != null && !Addin.RemoveFieldVariableReference(thisReference))
                {
                    TraceWrapper.WriteLine("\nVariableDataObject::Dispose\tUnable to remove FieldVariableReference:\t" + AdaptedObject.ID);
                }
                // The handler is detached even when no reference was found.
                if (AdaptedObject is Variable)
                {
                    ((AdaptedObject as Variable) as EDBaseClass).DataModified -= this.VariableDataObject_DataModified;
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Subclasses widen this test; MaterialVariableDataObject also treats its shared null
        /// variable as null.
        /// </summary>
        protected virtual bool IsNullObject(IDataVariable variable)
        {
            return variable == null;
        }

        /// <summary>
        /// Only fills an object with no adapted variable. Unlike the constructor, it subscribes
        /// before RestoreAdaptedObject and does not call RefreshPropertyValues.
        /// </summary>
        public void ReassignVariable(IDataVariable variable)
        {
            // if not a Null -> return
            if (IsLoaded || variable == null)
                return;

            if (variable is Variable)
            {
                ((variable as Variable) as EDBaseClass).DataModified += this.VariableDataObject_DataModified;
            }
            RestoreAdaptedObject(variable);
            FieldVariableClass fVariable = variable as FieldVariableClass;
            if (Addin.AddDataReference(this) && fVariable != null)
            {
                FieldVariableRegistry.Instance().AddVariableUsage(fVariable);
                Addin.AddFieldVariableDataReference(GetDataReference(), fVariable, Container);
            }


        }



        /// <summary>
        /// Shows the TypeName spec field rather than the object name.
        /// </summary>
        public override string DisplayText
        {
            get
            {
                return TypeName;
            }
        }

        public bool SignalAdaptedObjectModification
        {
            get
            {
                return _signalAdaptedObjectModification;
            }
            set
            {
                _signalAdaptedObjectModification = value;
            }
        }

        /// <summary>
        /// Three outcomes: a listed UI-editable member signals only that member, Unit signals a
        /// read-only modification that never counts as underlying-data change, and anything else,
        /// including an empty SourceMember, signals a general modification that passes on
        /// args.IsUnderlyingDataModified. For example, SourceMember "Scale" becomes
        /// SignalPropertyChanges("Scale").
        /// </summary>
        public void VariableDataObject_DataModified(object sender, DataModifiedEventArgs args)
        {
            if (_signalAdaptedObjectModification && !beingDeleted)
            {
                // if modification was caused by UI, signal modification
                if (!String.IsNullOrEmpty(args.SourceMember) && (args.SourceMember == "ParameterValue"
                    || args.SourceMember == "Scale" || args.SourceMember == "Offset" || args.SourceMember == "IsDependent"
                    || args.SourceMember == "LowerBoundValue" || args.SourceMember == "LowerBoundUnit"
                    || args.SourceMember == "UpperBoundValue" || args.SourceMember == "UpperBoundUnit"
                    || args.SourceMember == "MaxValue" || args.SourceMember == "MinValue"))
                {
                    SignalPropertyChanges(args.SourceMember);
                }
                else if (!String.IsNullOrEmpty(args.SourceMember) && args.SourceMember == "Unit")
                {
                    var signalSourceMember = new List<String> { args.SourceMember };
                    // Unit is reported with read-only usage, matching its absence from
                    // DoPropertyChange.
                    var signalSourceDictionary = new Dictionary<String, SpecUsage> { [args.SourceMember] = SpecUsage.ReadOnly };
                    SignalModified(signalSourceMember, signalSourceDictionary, false);
                }
                else
                {
                    SignalModified(new List<String>(), null, args.IsUnderlyingDataModified);
                }
            }
        }

        /// <summary>
        /// Undoes the subscription and the field-variable registration. If the adapted object is
        /// not a Variable, the cast gives null and the unsubscribe throws before
        /// RemoveFieldVariable is reached; the exception is swallowed.
        /// </summary>
        public virtual void PrepareForDeletion(DataObjectContainer container)
        {
            beingDeleted = true;
            try
            {
                (AdaptedObject as Variable as EDBaseClass).DataModified -= VariableDataObject_DataModified;

                FieldVariableClass fVariable = AdaptedObject as FieldVariableClass;
                if (fVariable != null)
                {
                    Addin.RemoveFieldVariable(fVariable);
                }
            }
            catch (System.Exception)
            {
            }
        }

        protected override void SetContainerInternally(DataObjectContainer container)
        {
            beingDeleted = false;
            base.SetContainerInternally(container);
        }

        /// <summary>
        /// Handle property get requests
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "TypeName":
                    propertyValue = AdaptedObject.TypeName;
                    break;
                case "Scale":
                    propertyValue = AdaptedObject.Scale;
                    break;
                case "Offset":
                    // A new Quantity is built from the offset's value and unit on each lookup.
                    Quantity newOffset = new Quantity(AdaptedObject.Offset.Value, AdaptedObject.Offset.Unit);
                    propertyValue = newOffset;
                    break;
                case "ParameterValue":
                    if (AdaptedObject.Count() == 1)
                    {
                        // The first datum is converted into the offset's unit and the offset value
                        // is added; for example, a datum of 2 m with an offset of 0.5 mm gives
                        // 2000.5 mm.
                        double paramValue = AdaptedObject.GetConvertedDatum(0, AdaptedObject.Offset.Unit).Value + AdaptedObject.Offset.Value;
                        // With no offset unit, the result keeps the first datum's own unit.
                        if (String.IsNullOrEmpty(AdaptedObject.Offset.Unit))
                        {
                            propertyValue = new Quantity(paramValue, AdaptedObject.DatumColl.Get(0).Unit);
                        }
                        else
                        {
                            propertyValue = new Quantity(paramValue, AdaptedObject.Offset.Unit);
                        }
                    }
                    else
                        propertyValue = new Quantity(0, AdaptedObject.Unit);
                    break;
                case "IsDependent":
                    propertyValue = AdaptedObject.Dependent;
                    break;
                case "LowerBoundValue":
                    propertyValue = AdaptedObject.LowerBound.Value;
                    break;
                case "LowerBoundUnit":
                    propertyValue = AdaptedObject.LowerBound.Unit;
                    break;
                case "UpperBoundValue":
                    propertyValue = AdaptedObject.UpperBound.Value;
                    break;
                case "UpperBoundUnit":
                    propertyValue = AdaptedObject.UpperBound.Unit;
                    break;
                case "MaxValue":
                    propertyValue = AdaptedObject.MaxValue;
                    break;
                case "MinValue":
                    propertyValue = AdaptedObject.MinValue;
                    break;
                case "DatumColl":
                    propertyValue = new DataReferenceSet(new DataReference[0]);
                    break;
                case "UniqueData":
                    propertyValue = new DataReferenceSet(new DataReference[0]);
                    break;
                case "ValueList":
                    List<double> valueList = new List<double>();
                    List<string> unitList = new List<string>();
                    // Produces two parallel lists in datum order, values first and units second.
                    foreach (IDatum dataPoint in AdaptedObject.DatumColl)
                    {
                        valueList.Add(dataPoint.Value);
                        unitList.Add(dataPoint.Unit);
                    }

                    propertyValue = new object[2] { valueList, unitList };
                    break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Handle property set requests
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            // The caller's flag is saved and forced true for the change; every branch below
            // restores it before returning.
            bool invokeAdaptedModified = SignalAdaptedObjectModification;
            SignalAdaptedObjectModification = true;
            switch (propertyName)
            {
                case "TypeName":
                    AdaptedObject.TypeName = (string)propertyValue;
                    break;
                case "Scale":
                    AdaptedObject.Scale = (double)propertyValue;
                    break;
                case "Offset":
                    Quantity offsetQuantity = (Quantity)propertyValue;
                    {
                        // An offset given without a unit takes the variable's own unit.
                        if (offsetQuantity.Unit == null)
                        {
                            AdaptedObject.Offset = new DatumClass(offsetQuantity.Value, AdaptedObject.Unit);
                        }
                        else
                        {
                            AdaptedObject.Offset = new DatumClass(offsetQuantity.Value, offsetQuantity.Unit);
                        }
                    }
                    break;
                case "ParameterValue":
                    // Notifications are suppressed while the three writes below run, then
                    // re-enabled. Offset is reset to zero in the new unit and scale to 1 before
                    // the datum is set, so reading ParameterValue back returns exactly what was
                    // set: 5 K becomes offset 0 K, scale 1, datum 5 K, and the lookup gives 5 + 0
                    // = 5 K.
                    SignalAdaptedObjectModification = false;
                    Quantity parameterQuantity = (Quantity)propertyValue;

                    AdaptedObject.Offset = new DatumClass(0, parameterQuantity.Unit);
                    AdaptedObject.Scale = 1;
                    AdaptedObject.SetDatum(0, parameterQuantity.Value, parameterQuantity.Unit, true);
                    SignalAdaptedObjectModification = true;
                    break;
                case "IsDependent":
                    (AdaptedObject as Melviren.TabularData.IVariable).SetDependent((bool)propertyValue);
                    break;
                // These names take a whole IDatum; the separate bound value and unit spec names
                // fall to the default branch.
                case "LowerBound":
                    AdaptedObject.LowerBound = (IDatum)propertyValue;
                    break;
                case "UpperBound":
                    AdaptedObject.UpperBound = (IDatum)propertyValue;
                    break;
                default:
                    // Restored before the base call, so the base sees the caller's setting.
                    SignalAdaptedObjectModification = invokeAdaptedModified;
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            SignalAdaptedObjectModification = invokeAdaptedModified;
            return true;
        }

        /// <summary>
        /// Explicit exposure of adapted implementations.
        /// </summary>
        /// <typeparam name="TInterface"></typeparam>
        /// <returns></returns>
        public override TInterface Bind<TInterface>()
        {
            // For IVariableDataIter the variable's iterator is returned instead of the variable.
            // Otherwise the adapted variable is returned if it implements the interface, then this
            // object, and null if neither does.
            if (IsLoaded)
            {
                if (typeof(TInterface) == typeof(Melviren.TabularData.IVariableDataIter))
                    return AdaptedObject.Iterator as TInterface;
                else if (AdaptedObject is TInterface)
                    return AdaptedObject as TInterface;
            }
            if (this is TInterface)
                return this as TInterface;
            return null;
        }
    }
}
