/*
 * Keeps one design point's parameter values: input values keyed by parameter reference, plus one
 * set of output values for each OutputSource. Each set is filled from an attached design set
 * wrapped in a DesignSetWrapper. AttachDesignSet is the single entry that fills InputValues,
 * OutputValues and ParameterRelationshipValues, and both SetupNewDesignSet (new sets in the
 * session) and PostLoad (persisted sets) go through it. SetInputParameterValue writes edits into
 * the local maps and into every attached design set, while the getters, CalculateVariations and
 * the persistence overrides only read these maps. Access to session objects is serialized with
 * Addin.Locker, and project properties are read under container read locks.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Expressions;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melmedex.DesignXplorer.DataModel
{
        /// <summary>
        /// Abstract base for design points. Every wrapper in DesignSetWrappers has exactly one
        /// OutputValues entry under its OutputSource, and AttachDesignSet refuses a second wrapper
        /// with an already used Id or OutputSource. So a point holds at most one design set per
        /// source, and each lookup by source finds at most one wrapper.
        /// </summary>
        [DataEntity]
        public abstract class PointDataObject : DataObject, IPostLoadableEntity
        {
                #region Fields

                /// <summary>
                /// Not persisted and read-only for users. RefreshTimeStampNoLock fills it through
                /// SetProperty with the text form of a design set's TimeStamp, so it stays empty
                /// until an input edit or an output refresh.
                /// </summary>
                [Spec(Label = "TimeStamp", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Read, IsPersistent = false)]
                public string TimeStamp;

                #endregion Fields

                /// <summary>
                /// Starts with no design sets, no inputs and no outputs. Editable keeps its default
                /// of false, so SetInputParameterValue returns false until a derived class sets
                /// Editable.
                /// </summary>
                protected PointDataObject(string name, DataObjectContainer owningContainer)
                        : base(name, owningContainer)
                {
                        // Ordered by attach order, so index 0 is always the first attached
                        // wrapper. AttachDesignSet uses it as the master id, and
                        // SetInputParameterValue reads its timestamp.
                        DesignSetWrappers = new OrderedDictionary<string, DesignSetWrapper>();
                        InputValues = new OrderedDictionary<DataReference, IParameterValue>();
                        OutputValues = new Dictionary<OutputSource, OrderedDictionary<DataReference, IParameterValue>>();
                }

                #region Methods

                /// <summary>
                /// Only a source that has an attached design set can become the reference. In that
                /// case all existing variations on this point are cleared before the source is
                /// recorded. When no design set is attached for the source, it returns false and
                /// leaves state untouched.
                /// </summary>
                public bool SetAsVariationReference(OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        if (TryGetDesignSet(source, out designSetWrapper))
                        {
                                ClearVariations();
                                _isVariationReference = source;
                                return true;
                        }
                        return false;
                }

                /// <summary>
                /// False whenever no reference has been set, or after ClearVariations has reset the
                /// marker.
                /// </summary>
                public bool IsVariationReference(OutputSource source)
                {
                        return _isVariationReference != null && _isVariationReference.Value == source;
                }

                /// <summary>
                /// Compares this point against referencePoint. Inputs are compared key by key. Then
                /// every output source held by this point is compared with the reference point's
                /// outputs for referenceSource. Example: reference A has up-to-date Simulation
                /// outputs, and this point B holds ResponseSurface and Simulation; both of B's
                /// output sets then get variations against A's Simulation values. When the point is
                /// its own reference, its inputs are not compared, and only its other sources are
                /// compared against referenceSource.
                /// </summary>
                public void CalculateVariations(IQueryContext context, PointDataObject referencePoint, OutputSource referenceSource)
                {
                        // Variations from an earlier comparison are wiped only when comparing
                        // against another point; when this point is the reference, its existing
                        // variations stay.
                        if (referencePoint != this)
                        {
                                ClearVariations();
                        }

                        // With no inputs there is nothing to compare. This return also keeps
                        // First() on the next line from running on an empty map.
                        if (InputValues.Count == 0)
                                return;

                        // The read lock is taken on the container of the first input key and held
                        // for every project property read below.
                        DataContainerReference container = InputValues.First().Key.Container;
                        using (context.ContainerReadLock(container))
                        {
                                if (referencePoint != this)
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in referencePoint.InputValues)
                                        {
                                                // Units and QuantityName are read from the project
                                                // for each parameter, so
                                                // CalculateVariationToReference knows how to
                                                // interpret both values.
                                                var unitString = context.Project.GetProperty(pair.Key, "Units") as string;
                                                var quantityNameString = context.Project.GetProperty(pair.Key, "QuantityName") as string;
                                                // Indexes this point's InputValues with every key of
                                                // the reference point, so both points are expected
                                                // to hold the same input keys.
                                                InputValues[pair.Key].CalculateVariationToReference(pair.Value, unitString, quantityNameString);
                                        }
                                }

                                // When the reference source is missing or not up to date, the
                                // method stops here. Input variations are already set, but output
                                // variations are left as cleared.
                                if (!referencePoint.GetUpToDateOutputValuesSource().Contains(referenceSource))
                                        return;

                                OrderedDictionary<DataReference, IParameterValue> outputValues;
                                if (referencePoint.OutputValues.TryGetValue(referenceSource, out outputValues))
                                {
                                        foreach (KeyValuePair<OutputSource, OrderedDictionary<DataReference, IParameterValue>> outerPair in OutputValues)
                                        {
                                                // A point that is its own reference does not compare
                                                // its reference source with itself.
                                                if (referencePoint == this && referenceSource == outerPair.Key)
                                                        continue;
                                                foreach (KeyValuePair<DataReference, IParameterValue> innerPair in outputValues)
                                                {
                                                        var unitString = context.Project.GetProperty(innerPair.Key, "Units") as string;
                                                        var quantityNameString = context.Project.GetProperty(innerPair.Key, "QuantityName") as string;
                                                        // Indexes each of this point's output maps with
                                                        // every output key of the reference source, so all
                                                        // output sets are expected to share the reference's
                                                        // keys.
                                                        outerPair.Value[innerPair.Key].CalculateVariationToReference(innerPair.Value, unitString, quantityNameString);
                                                }
                                        }
                                }
                        }
                }

                /// <summary>
                /// Recomputes the relationship values from the current InputValues. It does nothing
                /// when the point is not held in an EvaluationContainer.
                /// </summary>
                public void ExtractMethod(IProtectedContext context)
                {
                        var container = Container as EvaluationContainer;
                        if (container == null)
                                return;

                        ParameterRelationshipValues = ExtractParameterRelationshipValues(context, container, InputValues);
                }

                /// <summary>
                /// Wraps designSet and, when neither its Id nor its OutputSource is attached yet,
                /// records its inputs (first time only), relationships and outputs. Returns null
                /// for a null design set or when the point has no EvaluationContainer. When the Id
                /// or source is already attached, it still returns a new wrapper, but that wrapper
                /// is not stored and no values change.
                /// </summary>
                public DesignSetWrapper AttachDesignSet(IProtectedContext context, IDesignSet designSet, DesignSetOwnership ownership)
                {
                        if (designSet == null) return null;

                        var container = Container as EvaluationContainer;
                        if (container == null)
                                return null;

                        // Only the first attachment decides ResponseSurfaceOptimizationContext,
                        // from the model's HasParent property read under the model container's
                        // read lock. GetDisplayText uses it for Simulation text.
                        if (DesignSetWrappers.Count == 0)
                        {
                                using (context.ContainerReadLock(container.Model.Container))
                                {
                                        ResponseSurfaceOptimizationContext = (bool)context.Project.GetProperty(container.Model, "HasParent");
                                }
                        }

                        // The wrapper is built before the duplicate check, so the Id and
                        // OutputSource used in that check come from the wrapper itself.
                        var designSetWrapper = new DesignSetWrapper(designSet, ownership);


                        // Custom candidate points mark each design set they attach with the
                        // CustomCandidatePoint tag. The HasTag check keeps the tag from being
                        // added twice.
                        if (GetDataReference().Type == "CustomCandidatePoint" && !designSet.HasTag("CustomCandidatePoint"))
                        {
                                designSet.AddTag("CustomCandidatePoint", true);
                        }


                        // Enforces the rule of one wrapper per Id and per OutputSource. Without
                        // the source check, OutputValues.Add below would meet a key that is
                        // already present.
                        if (!DesignSetWrappers.ContainsKey(designSetWrapper.Id) && !OutputValues.ContainsKey(designSetWrapper.OutputSource))
                        {
                                // Inputs come only from the first design set that fills an empty
                                // map. Later design sets share those inputs, and SetupNewDesignSet
                                // seeds them with the same values.
                                if (InputValues.Count == 0)
                                {
                                        InputValues = ExtractInputValues(context, container, designSet);
                                }

                                // Relationship values are recomputed on every successful attach,
                                // even when the inputs were already present.
                                ParameterRelationshipValues = ExtractParameterRelationshipValues(context, container, InputValues);

                                OrderedDictionary<DataReference, IParameterValue> outputValues = ExtractOutputValues(context, container, designSet);

                                OutputValues.Add(designSetWrapper.OutputSource, outputValues);
                                DesignSetWrappers.Add(designSetWrapper.Id, designSetWrapper);
                                // The second and every later design set is tagged with the Id of
                                // the first wrapper, unless it already has a MasterDesignSetID
                                // tag. Example: attach Simulation, then ResponseSurface; the
                                // ResponseSurface set gets MasterDesignSetID equal to the
                                // Simulation wrapper's Id.
                                if (DesignSetWrappers.Count > 1 && !designSetWrapper.DesignSet.HasTag("MasterDesignSetID"))
                                {
                                        designSetWrapper.DesignSet.AddTag("MasterDesignSetID", DesignSetWrappers[0].Id);
                                }
                        }

                        return designSetWrapper;
                }

                /// <summary>
                /// Creates a design set for source in the session's DesignSetManager and attaches
                /// it as owned by this point. Returns null when the source already has a design
                /// set, when the container, metamodel or session cannot be resolved, or when the
                /// manager inserts nothing.
                /// </summary>
                public DesignSetWrapper SetupNewDesignSet(IFullContext context, OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        if (TryGetDesignSet(source, out designSetWrapper)) return null;

                        var container = Container as EvaluationContainer;
                        if (container == null)
                                return null;

                        IDXMetaModel metamodel = context.Project.Bind<IDXMetaModel>(container.Model);
                        if (metamodel == null) return null;

                        IDXContext session = metamodel.Context as IDXContext;
                        if (session == null)
                                return null;

                        // Like AttachDesignSet, only the first design set sets
                        // ResponseSurfaceOptimizationContext, here from whether the metamodel has
                        // a Parent.
                        if (DesignSetWrappers.Count == 0)
                        {
                                ResponseSurfaceOptimizationContext = metamodel.Parent != null;
                        }

                        ParameterManager.IParameterSetItf parameterSet;

                        // ResponseSurface maps to DesignOfExperiment, Simulation maps to
                        // OneShotSimulation, and any other source, such as UserEdited, maps to
                        // Undefined.
                        enumDesignGroupType designGroupMode = source == OutputSource.ResponseSurface ? enumDesignGroupType.DesignOfExperiment :
                                                                source == OutputSource.Simulation ? enumDesignGroupType.OneShotSimulation :
                                                                enumDesignGroupType.Undefined;


                        IDesignSet result;
                        // Reading the parameter set, inserting the design set and seeding it all
                        // happen under Addin.Locker. The early return inside releases the lock, as
                        // every exit from a lock block does.
                        lock (Addin.Locker)
                        {
                                parameterSet = session.ParameterSet;

                                result = session.DesignSetManager.InsertDesignSet(
                                                                parameterSet, designGroupMode, metamodel, true);

                                if (result == null)
                                {
                                        return null;
                                }

                                // Initialize inputs with the local InputValues
                                if (DesignSetWrappers.Count > 0 && InputValues.Count > 0)
                                {
                                        // Seeding only runs when another design set is already
                                        // attached and inputs exist, so a second source starts
                                        // from the point's current inputs. The very first design
                                        // set keeps the values InsertDesignSet gave it, and
                                        // AttachDesignSet then reads the inputs from it.
                                        using (context.ContainerReadLock(container.Model.Container))
                                        {
                                                // Inputs that are disabled, that don't bind to an
                                                // InputParameterDataObject, or that are absent from
                                                // InputValues keep whatever value the new design set
                                                // already has.
                                                foreach (var input in Addin.GetInputsFromContainerNoLock(context, container.Model.Container))
                                                {
                                                        var inputParameter = context.Project.TryBind<InputParameterDataObject>(input);
                                                        if (inputParameter != null && inputParameter.Enabled)
                                                        {
                                                                IParameterValue parameterValue;
                                                                if (InputValues.TryGetValue(input, out parameterValue))
                                                                {
                                                                        // Discrete values are passed as stored. A continuous
                                                                        // Quantity with a unit is converted into the
                                                                        // parameter's DataUnits. A unitless Quantity passes
                                                                        // its bare number, and any other value is passed
                                                                        // unchanged. Example: a stored 0.2 with unit "m" and
                                                                        // DataUnits "mm" is sent as the number ConvertUnit
                                                                        // returns for that pair, which is 200 for the usual
                                                                        // length conversion.
                                                                        if (inputParameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                                                                        {
                                                                                result.SetParameterValue(inputParameter.AdaptedObject.ID, parameterValue.GetValue());
                                                                        }
                                                                        else
                                                                        {
                                                                                var rawParamValue = parameterValue.GetValue() as Quantity;
                                                                                if (rawParamValue != null)
                                                                                {
                                                                                        double inputValue;
                                                                                        if (string.IsNullOrEmpty(rawParamValue.Unit))
                                                                                                inputValue = rawParamValue.Value;
                                                                                        else
                                                                                                inputValue = UnitsManager.ConvertUnit(rawParamValue.Value, rawParamValue.Unit, inputParameter.DataUnits, inputParameter.QuantityName);

                                                                                        result.SetParameterValue(inputParameter.AdaptedObject.ID, inputValue);
                                                                                }
                                                                                else
                                                                                {
                                                                                        result.SetParameterValue(inputParameter.AdaptedObject.ID, parameterValue.GetValue());
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                }
                                        }
                                }
                        }

                        // Attaching happens after the lock is released. Ownership PointDataObject
                        // marks the design set as created here, so DetachAll later removes it from
                        // the session's DesignSetManager.
                        designSetWrapper = AttachDesignSet(context, result, DesignSetOwnership.PointDataObject);

                        return designSetWrapper;
                }

                /// <summary>
                /// Removes the design sets this point created from the session's manager, then
                /// empties inputs, outputs and wrappers. Design sets with other ownership are only
                /// dropped locally. When point-owned sets exist but the container, metamodel or
                /// session cannot be resolved, the method returns before clearing anything.
                /// </summary>
                public void DetachAll(IProtectedContext context)
                {
                        bool isPointDataObjectInitiated = false;
                        // The first pass only finds out whether any wrapper is point-owned.
                        // Without one, the session is never resolved and the method goes straight
                        // to clearing.
                        foreach (var wrapper in DesignSetWrappers.Values)
                        {
                                if (wrapper.Ownership == DesignSetOwnership.PointDataObject)
                                {
                                        isPointDataObjectInitiated = true;
                                        break;
                                }
                        }
                        if (isPointDataObjectInitiated)
                        {
                                #region Remove Points which are created by PointDataObject from the DesignSetManager

                                var container = Container as EvaluationContainer;
                                if (container == null)
                                        return;

                                IDXMetaModel metamodel = context.Project.Bind<IDXMetaModel>(container.Model);
                                if (metamodel == null) return;

                                IDXContext session = metamodel.Context as IDXContext;
                                if (session == null)
                                        return;

                                lock (Addin.Locker)
                                {
                                        foreach (var wrapper in DesignSetWrappers.Values)
                                        {
                                                if (wrapper.Ownership == DesignSetOwnership.PointDataObject)
                                                {
                                                        // Each point-owned design set is removed against the
                                                        // session's SimulationDataRepository while
                                                        // Addin.Locker is held.
                                                        session.DesignSetManager.RemoveDesignSet(session.SimulationDataRepository, wrapper.DesignSet);
                                                }
                                        }
                                }

                                #endregion Remove Points which are created by PointDataObject from the DesignSetManager
                        }

                        // If Points are created by MetaModel, do not need Detach, because Point itself is managed in container

                        InputValues.Clear();
                        // Clearing both maps here, together with the wrappers below, keeps the
                        // one-entry-per-source rule between OutputValues and DesignSetWrappers.
                        OutputValues.Clear();

                        foreach (var wrapper in DesignSetWrappers.Values)
                        {
                                // Each wrapper is cleared before the dictionary drops it.
                                wrapper.Clear();
                        }

                        DesignSetWrappers.Clear();
                }

                /// <summary>
                /// Re-reads the outputs of the design set attached for source and replaces the
                /// stored map for that source. It then refreshes the wrapper's state and copies the
                /// design set's timestamp into TimeStamp. It does nothing when no design set is
                /// attached for the source.
                /// </summary>
                public void RefreshOutputValues(IProtectedContext context, OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        if (TryGetDesignSet(source, out designSetWrapper) && OutputValues.ContainsKey(designSetWrapper.OutputSource))
                        {
                                EvaluationContainer container = Container as EvaluationContainer;
                                OutputValues[designSetWrapper.OutputSource] = ExtractOutputValues(context, container, designSetWrapper.DesignSet);
                                designSetWrapper.RefreshState();
                                RefreshTimeStampNoLock(designSetWrapper);
                        }
                }

                /// <summary>
                /// Writes one input edit into InputValues and into every attached design set, then
                /// recomputes relationship values and TimeStamp. Returns false when the point is
                /// not Editable, when the reference is not an InputParameter, when the point holds
                /// no value for it, or when a discrete value matches no level. It throws
                /// ArgumentException when a continuous value with levels matches no manufacturable
                /// value.
                /// </summary>
                public bool SetInputParameterValue(IProtectedContext context, DataReference parameter, object value)
                {
                        if (!Editable)
                                return false;

                        if (parameter.Type != "InputParameter")
                                return false;

                        IParameterValue parameterValue;
                        if (InputValues.TryGetValue(parameter, out parameterValue))
                        {
                                // Addin.Locker is taken before the parameter container's read
                                // lock, the same order SetupNewDesignSet uses for its own nested
                                // lock.
                                lock (Addin.Locker)
                                {
                                        using (context.ContainerReadLock(parameter.Container))
                                        {
                                                double doubleValue;
                                                var dxInputValue = context.Project.Bind<InputParameterDataObject>(parameter);
                                                // A discrete value is first mapped to a level
                                                // reference with GetLevelEntity. The stored value
                                                // carries the level's value, index and reference,
                                                // and design sets receive the level's value.
                                                if (dxInputValue.IsDiscrete)
                                                {
                                                        var levelReference = dxInputValue.GetLevelEntity(context, value);

                                                        var discreteLevel = context.Project.Bind<DiscreteLevelDataObject>(levelReference);
                                                        if (discreteLevel == null)
                                                                return false;

                                                        // DiscreteType decides whether the level's Value is
                                                        // cast to int or to string.
                                                        if (dxInputValue.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                                                        {
                                                                parameterValue = new DiscreteIntegerInputParameterValue((int)discreteLevel.Value, discreteLevel.Index, levelReference);
                                                        }
                                                        else
                                                        {
                                                                parameterValue = new DiscreteStringInputParameterValue((string)discreteLevel.Value, discreteLevel.Index, levelReference);
                                                        }

                                                        InputValues[parameter] = parameterValue;

                                                        foreach (DesignSetWrapper designSetWrapper in DesignSetWrappers.Values)
                                                        {
                                                                designSetWrapper.DesignSet.SetParameterValue(dxInputValue.AdaptedObject.ID, parameterValue.GetValue());
                                                                designSetWrapper.RefreshState();
                                                        }
                                                }
                                                else
                                                {
                                                        // A continuous value may arrive as a Quantity, as a
                                                        // string that parses into one, or as a bare value.
                                                        // Parsing uses the invariant culture, so "0.2 mm" is
                                                        // read the same way on every machine.
                                                        Quantity quantityInput = value as Quantity;

                                                        if (quantityInput == null)
                                                        {
                                                                // If it is a string in a format like "0.2 mm" we do
                                                                // have to convert it to a quantity
                                                                string strValue = value as string;
                                                                if(strValue != null)
                                                                {
                                                                        Quantity strWithUnits;
                                                                        if(Quantity.TryParse(Convert.ToString(strValue, CultureInfo.InvariantCulture), out strWithUnits))
                                                                        {
                                                                                quantityInput = strWithUnits;
                                                                        }
                                                                }
                                                        }

                                                        // Three cases: with no Quantity, the raw value is
                                                        // converted from the parameter's user settings; with
                                                        // a unitless Quantity, its number is converted the
                                                        // same way; with a unit, the number is converted
                                                        // into DataUnits. In the first two cases the stored
                                                        // quantity is rebuilt in DataUnits. In the third,
                                                        // quantityInput keeps the caller's unit while
                                                        // doubleValue holds the DataUnits number. Example:
                                                        // "0.2 mm" with DataUnits "m" stores 0.2 mm locally
                                                        // and sends ConvertUnit's result to the design sets.
                                                        if (quantityInput == null)
                                                        {

                                                                // User value (defined in the properties of the param)
                                                                doubleValue = Addin.ConvertUserValueToDataValue(context, parameter, value);
                                                                // Wrap value
                                                                quantityInput = new Quantity(doubleValue, dxInputValue.DataUnits);
                                                        }
                                                        else if (string.IsNullOrEmpty(quantityInput.Unit))
                                                        {
                                                                // Unitless, same conversion as above
                                                                doubleValue = Addin.ConvertUserValueToDataValue(context, parameter, quantityInput.Value);
                                                                // Wrap value
                                                                quantityInput = new Quantity(doubleValue, dxInputValue.DataUnits);
                                                        }
                                                        else
                                                        {
                                                                // It comes with unit so convert to from current to defined unit
                                                                doubleValue = UnitsManager.ConvertUnit(quantityInput.Value, quantityInput.Unit, dxInputValue.DataUnits, dxInputValue.QuantityName);
                                                        }

                                                        // For continuous parameters with levels, doubleValue
                                                        // is already in DataUnits here and is checked with
                                                        // an empty unit string. The level index found by the
                                                        // check goes into the stored value.
                                                        if (dxInputValue.IsContinuousUsingLevels)
                                                        {
                                                                double deltaValue;
                                                                int level;
                                                                if (!dxInputValue.ValueMatchesManufacturableValue(doubleValue, string.Empty, out deltaValue, out level))
                                                                {
                                                                        // Throwing here leaves InputValues and the design
                                                                        // sets unchanged, because they are written only
                                                                        // after this check. The using and lock blocks
                                                                        // release their locks as the exception leaves them.
                                                                        throw new ArgumentException(Message.Format("At least one value does not match an existing manufacturable value. The parameter values are not set."), "InputParameterValues");
                                                                }

                                                                // Creating the new hybrid parameter value coming from user edit
                                                                parameterValue = new ManufacturableInputParameterValue(quantityInput, level);
                                                        }
                                                        else
                                                        {
                                                                parameterValue = new QuantityInputParameterValue(quantityInput);
                                                        }

                                                        // The stored value may keep the caller's unit, while
                                                        // every design set receives doubleValue in
                                                        // DataUnits.
                                                        InputValues[parameter] = parameterValue;

                                                        foreach (DesignSetWrapper designSetWrapper in DesignSetWrappers.Values)
                                                        {
                                                                designSetWrapper.DesignSet.SetParameterValue(dxInputValue.AdaptedObject.ID, doubleValue);
                                                                designSetWrapper.RefreshState();
                                                        }
                                                }
                                        }
                                }

                                // Relationship values are rebuilt from the updated inputs outside
                                // Addin.Locker, which ExtractParameterRelationshipValues takes
                                // itself. TimeStamp follows the first attached wrapper.
                                EvaluationContainer container = Container as EvaluationContainer;
                                ParameterRelationshipValues = ExtractParameterRelationshipValues(context, container, InputValues);
                                RefreshTimeStampNoLock(DesignSetWrappers[0]);

                                return true;
                        }

                        return false;
                }

                public void SetOutputParameterValue(IProtectedContext context, DataReference parameter, object value, OutputSource source)
                {
                        if (!Editable)
                                return;
                }

                /// <summary>
                /// The reference's Type chooses the lookup. Anything other than "InputParameter"
                /// goes to the output lookup, which also requires "OutputParameter", so other types
                /// give null.
                /// </summary>
                public IParameterValue GetParameterValue(DataReference parameter, OutputSource source)
                {
                        if (parameter.Type == "InputParameter")
                        {
                                return GetInputParameterValue(parameter);
                        }

                        return GetOutputParameterValue(parameter, source);
                }

                /// <summary>
                /// Returns either a standard .NET type e.g. string, double, int, or a unit aware type Quantity depending on the units
                /// of the input parameter. Units of "" and null will return the standard .NET type otherwise a Quantity type will
                /// be returned for a unit aware input e.g. "mm".
                /// </summary>
                /// <param name="parameterValueType">Specifies the type of the parameter values to be returned.</param>
                /// <returns>The set of parameter reference and value pairs.</returns>
                /// <remarks>
                /// Requirement that parameterValueType is set as an argument to create the dictionary remains as
                /// earlier versions throw exceptions for null values.
                /// </remarks>
                public ReadOnlyDictionary<DataReference, object> GetInputParameterValues(ParameterValueType parameterValueType)
                {
                        // Actual returns each value's GetValue. Any other type returns the
                        // variations set by the last CalculateVariations, which ClearVariations
                        // resets. The result is a separate dictionary, so inputs added or replaced
                        // later do not change it.
                        Dictionary<DataReference, object> result = new Dictionary<DataReference, object>(InputValues.Count);

                        if (parameterValueType == ParameterValueType.Actual)
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetValue());
                                }
                        }
                        else
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetVariationToReference());
                                }
                        }
                        
                        return new ReadOnlyDictionary<DataReference, object>(result);
                }

                /// <summary>
                /// Returns the left and right expression values for one relationship; either side
                /// may be null. Returns null when relationship values were never computed, when
                /// there are no relationships, or when dr is not among them.
                /// </summary>
                public Pair<object, object> GetRelationParameterValues(DataReference dr)
                {
                        if (ParameterRelationshipValues != null && ParameterRelationshipValues.ContainsKey(dr))
                        {
                                return ParameterRelationshipValues[dr];
                        }

                        return null;
                }

                /// <summary>
                /// Returns either a standard .NET type e.g. string, double, int, or a unit aware type Quantity depending on the units
                /// of the input parameter. Units of "" and null will return the standard .NET type otherwise a Quantity type will
                /// be returned for a unit aware input e.g. "mm".
                /// </summary>
                /// <param name="parameterValueType">Specifies the type of the parameter values to be returned.</param>
                /// <returns>The set of parameter reference and value pairs.</returns>
                /// <remarks>
                /// Requirement that parameterValueType is set as an argument to create the dictionary remains as
                /// earlier versions throw exceptions for null values.
                /// </remarks>
                public OrderedDictionary<DataReference, object> GetInputParameterValuesOrdered(ParameterValueType parameterValueType)
                {
                        // Same mapping as GetInputParameterValues, but it keeps the order of
                        // InputValues and returns a mutable ordered dictionary.
                        OrderedDictionary<DataReference, object> result = new OrderedDictionary<DataReference, object>(InputValues.Count);

                        if (parameterValueType == ParameterValueType.Actual)
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetValue());
                                }
                        }
                        else
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetVariationToReference());
                                }
                        }

                        return result;
                }

                /// <summary>
                /// Lists sources in the fixed order UserEdited, ResponseSurface, Simulation,
                /// whatever order the design sets were attached in.
                /// </summary>
                public List<OutputSource> GetAvailableOutputValuesSource()
                {
                        List<OutputSource> result = new List<OutputSource>();
                        DesignSetWrapper designSetWrapper;

                        if (TryGetDesignSet(OutputSource.UserEdited, out designSetWrapper))
                        {
                                result.Add(OutputSource.UserEdited);
                        }

                        if (TryGetDesignSet(OutputSource.ResponseSurface, out designSetWrapper))
                        {
                                result.Add(OutputSource.ResponseSurface);
                        }

                        if (TryGetDesignSet(OutputSource.Simulation, out designSetWrapper))
                        {
                                result.Add(OutputSource.Simulation);
                        }
                        return result;
                }

                /// <summary>
                /// Same fixed order, limited to sources whose wrapper is UpToDate.
                /// CalculateVariations uses this list to decide whether reference outputs can be
                /// compared.
                /// </summary>
                public List<OutputSource> GetUpToDateOutputValuesSource()
                {
                        List<OutputSource> result = new List<OutputSource>();
                        DesignSetWrapper designSetWrapper;

                        if (TryGetDesignSet(OutputSource.UserEdited, out designSetWrapper)
                                && designSetWrapper.State == UpdatableEntityState.UpToDate)
                        {
                                result.Add(OutputSource.UserEdited);
                        }

                        if (TryGetDesignSet(OutputSource.ResponseSurface, out designSetWrapper)
                                && designSetWrapper.State == UpdatableEntityState.UpToDate)
                        {
                                result.Add(OutputSource.ResponseSurface);
                        }

                        if (TryGetDesignSet(OutputSource.Simulation, out designSetWrapper)
                                && designSetWrapper.State == UpdatableEntityState.UpToDate)
                        {
                                result.Add(OutputSource.Simulation);
                        }
                        return result;
                }

                /// <summary>
                /// Returns a dictionary where the key is the parameter reference and the object is its value.
                /// The value type is either a standard .NET type e.g. string, double, int, or a unit aware
                /// type Quantity depending on the units of the output parameter. Units of "" and null
                /// will return the standard .NET type otherwise a Quantity type will be returned for a
                /// unit aware output e.g. "mm".
                /// </summary>
                /// <param name="source">Specifies the source of the output values to be returned.</param>
                /// <param name="parameterValueType">Specifies the type of the parameter values to be returned.</param>
                /// <returns>The set of parameter reference and value pairs.</returns>
                /// <remarks>
                /// Requirement that parameterValueType and source are set as arguments to create the dictionary remains as
                /// earlier versions throw exceptions for null values.
                /// </remarks>
                public ReadOnlyDictionary<DataReference, object> GetOutputParameterValues(OutputSource source, ParameterValueType parameterValueType)
                {
                        // Outputs are returned only when TryGetDesignSetWithValues accepts the
                        // source's wrapper state and a value map exists. In every other case the
                        // result is an empty read-only dictionary, never null.
                        DesignSetWrapper designSetWrapper;
                        OrderedDictionary<DataReference, IParameterValue> outputValue;
                        if (TryGetDesignSetWithValues(source, out designSetWrapper) && OutputValues.TryGetValue(source, out outputValue))
                        {
                                Dictionary<DataReference, object> result = new Dictionary<DataReference, object>(outputValue.Count);
                                if (parameterValueType == ParameterValueType.Actual)
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetValue());
                                        }
                                }
                                else
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetVariationToReference());
                                        }
                                }
                                return new ReadOnlyDictionary<DataReference, object>(result);
                        }

                        return new ReadOnlyDictionary<DataReference, object>(new Dictionary<DataReference, object>());
                }

                /// <summary>
                /// Retrieves an ordered dictionary where the key is the parameter reference and the object is its value.
                /// The value type is either a standard .NET type e.g. string, double, int, or a unit aware
                /// type Quantity depending on the units of the output parameter. Units of "" and null
                /// will return the standard .NET type otherwise a Quantity type will be returned for a
                /// unit aware output e.g. "mm".
                /// </summary>
                /// <param name="source">Specifies the source of the output values to be returned.</param>
                /// <param name="parameterValueType">Specifies the type of the parameter values to be returned.</param>
                /// <returns>The ordered set of parameter reference and value pairs.</returns>
                /// <remarks>
                /// Requirement that parameterValueType and source are set as arguments to create the dictionary remains as
                /// earlier versions throw exceptions for null values.
                /// </remarks>
                public OrderedDictionary<DataReference, object> GetOutputParameterValuesOrdered(OutputSource source, ParameterValueType parameterValueType)
                {
                        // Ordered variant of GetOutputParameterValues. It keeps the order
                        // ExtractOutputValues produced and returns an empty ordered dictionary
                        // instead of null.
                        DesignSetWrapper designSetWrapper;
                        OrderedDictionary<DataReference, IParameterValue> outputValue;
                        if (TryGetDesignSetWithValues(source, out designSetWrapper) && OutputValues.TryGetValue(source, out outputValue))
                        {
                                OrderedDictionary<DataReference, object> result = new OrderedDictionary<DataReference, object>(outputValue.Count);
                                if (parameterValueType == ParameterValueType.Actual)
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetValue());
                                        }
                                }
                                else
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetVariationToReference());
                                        }
                                }
                                return result;
                        }

                        return new OrderedDictionary<DataReference, object>();
                }

                public ReadOnlyDictionary<DataReference, object> GetAllParameterValues(OutputSource source, ParameterValueType parameterValueType)
                {
                        // Inputs and the outputs of source go into one dictionary. Dictionary.Add
                        // throws ArgumentException if an output key equals an input key. Outputs
                        // are left out unless the source's design set is UpToDate or
                        // RefreshRequired.
                        Dictionary<DataReference, object> result = new Dictionary<DataReference, object>(InputValues.Count);

                        if (parameterValueType == ParameterValueType.Actual)
                        {
                                foreach (var pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetValue());
                                }
                        }
                        else
                        {
                                foreach (var pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetVariationToReference());
                                }
                        }

                        DesignSetWrapper designSetWrapper;
                        OrderedDictionary<DataReference, IParameterValue> outputValue;
                        if (TryGetDesignSetWithValues(source, out designSetWrapper) && OutputValues.TryGetValue(source, out outputValue))
                        {
                                if (parameterValueType == ParameterValueType.Actual)
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetValue());
                                        }
                                }
                                else
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetVariationToReference());
                                        }
                                }
                        }
                        
                        return new ReadOnlyDictionary<DataReference, object>(result);
                }

                public OrderedDictionary<DataReference, object> GetAllParameterValuesOrdered(OutputSource source, ParameterValueType parameterValueType)
                {
                        // Unlike GetAllParameterValues, this returns an empty result when there
                        // are no inputs, even if outputs are stored.
                        if (InputValues.Count == 0)
                                return new OrderedDictionary<DataReference, object>();

                        OrderedDictionary<DataReference, object> result = new OrderedDictionary<DataReference, object>(InputValues.Count);
                        if (parameterValueType == ParameterValueType.Actual)
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetValue());
                                }
                        }
                        else
                        {
                                foreach (KeyValuePair<DataReference, IParameterValue> pair in InputValues)
                                {
                                        result.Add(pair.Key, pair.Value.GetVariationToReference());
                                }
                        }

                        DesignSetWrapper designSetWrapper;
                        OrderedDictionary<DataReference, IParameterValue> outputValue;
                        if (TryGetDesignSetWithValues(source, out designSetWrapper) && OutputValues.TryGetValue(source, out outputValue))
                        {
                                if (parameterValueType == ParameterValueType.Actual)
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetValue());
                                        }
                                }
                                else
                                {
                                        foreach (KeyValuePair<DataReference, IParameterValue> pair in outputValue)
                                        {
                                                result.Add(pair.Key, pair.Value.GetVariationToReference());
                                        }
                                }
                        }
                        
                        return result;
                }

                /// <summary>
                /// Gives Unknown when no design set is attached for source, and otherwise the
                /// wrapper's current state.
                /// </summary>
                public UpdatableEntityState GetOutputValuesState(OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        if (TryGetDesignSet(source, out designSetWrapper))
                        {
                                return designSetWrapper.State;
                        }
                        return UpdatableEntityState.Unknown;
                }

                /// <summary>
                /// Gives an empty string when no design set is attached, and otherwise whatever
                /// FailureMessage the design set reports.
                /// </summary>
                public string GetFailureMessage(OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        if (TryGetDesignSet(source, out designSetWrapper))
                        {
                                return designSetWrapper.DesignSet.FailureMessage;
                        }
                        return string.Empty;
                }

                #region DataObject Override

                /// <summary>
                /// Persists one pair per wrapper under "DesignSetIDs", mapping the source name to
                /// the wrapper Id. Example: {"Simulation": id}. Since AttachDesignSet allows one
                /// wrapper per source, no source name is added twice.
                /// </summary>
                public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
                {
                        Dictionary<string, object> designSetIds = new Dictionary<string, object>(DesignSetWrappers.Count);
                        foreach (var item in DesignSetWrappers)
                        {
                                designSetIds.Add(item.Value.OutputSource.ToString(), item.Key);
                        }
                        dataPairs.Add("DesignSetIDs", designSetIds);
                }

                /// <summary>
                /// Only the Ids are kept, and the source names are dropped. The stored value must
                /// be a Dictionary&lt;string, object&gt; with string values. The Ids wait in
                /// _persistedDesignSetIds until PostLoad reattaches them.
                /// </summary>
                public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
                {
                        object oPersistedDesignSetIds;
                        if (dataPairs.TryGetValue("DesignSetIDs", out oPersistedDesignSetIds))
                        {
                                Dictionary<string, object> persistedDesignSetIds = (Dictionary<string, object>)oPersistedDesignSetIds;
                                _persistedDesignSetIds = persistedDesignSetIds.Values.Cast<string>().ToArray();
                        }
                }

                #endregion DataObject Override

                #endregion Methods
                
                #region Internal and private members

                /// <summary>
                /// Builds the input map in the container's input order, keeping only enabled inputs
                /// that bind and have a non-null value in the design set. InputValues can therefore
                /// hold fewer keys than the container lists. Discrete values become level-backed
                /// values, continuous values with levels become manufacturable values, and the rest
                /// become quantities in DataUnits.
                /// </summary>
                private static OrderedDictionary<DataReference, IParameterValue> ExtractInputValues(IProtectedContext context, EvaluationContainer evalContainer, IDesignSet designSet)
                {
                        List<DataReference> ineputs = new List<DataReference>(Addin.GetInputsFromContainerNoLock(context, evalContainer.Model.Container));

                        OrderedDictionary<DataReference, IParameterValue> inputValues = new OrderedDictionary<DataReference, IParameterValue>(ineputs.Count);

                        lock (Addin.Locker)
                        {
                                foreach (DataReference dataRef in ineputs)
                                {
                                        // Binding and reading the design set happen under
                                        // Addin.Locker, which SetupNewDesignSet and
                                        // SetInputParameterValue also take around design set
                                        // access.
                                        var param = context.Project.Bind<InputParameterDataObject>(dataRef);
                                        if (param != null && param.Enabled)
                                        {
                                                object value = designSet.GetParameterValue(param.AdaptedObject.ID);
                                                if (value != null)
                                                {
                                                        if (param.IsDiscrete)
                                                        {
                                                                DataReference level = param.GetLevelEntity(context, value);
                                                                DiscreteLevelDataObject levelDataObject = context.Project.Bind<DiscreteLevelDataObject>(level);

                                                                if (param.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                                                                {
                                                                        inputValues.Add(dataRef, new DiscreteIntegerInputParameterValue((int)levelDataObject.Value, levelDataObject.Index, level));
                                                                }
                                                                else
                                                                {
                                                                        inputValues.Add(dataRef, new DiscreteStringInputParameterValue((string)levelDataObject.Value, levelDataObject.Index, level));
                                                                }
                                                        }
                                                        else if (param.IsContinuousUsingLevels)
                                                        {
                                                        int levelIndex;
                                                        // Only the level index found here is kept. The
                                                        // quantity stored on the next line still holds the
                                                        // design set's own number, not the closest
                                                        // manufacturable value.
                                                        param.FindClosestManufacturableValue((double)value, out levelIndex);

                                                                Quantity quantity = new Quantity((double)value, param.DataUnits);
                                                                inputValues.Add(dataRef, new ManufacturableInputParameterValue(quantity, levelIndex));
                                                        }
                                                        else
                                                        {
                                                                Quantity quantity = new Quantity((double)value, param.DataUnits);
                                                                inputValues.Add(dataRef, new QuantityInputParameterValue(quantity));
                                                        }
                                                }
                                        }
                                }
                        }

                        return inputValues;
                }

                /// <summary>
                /// Every output that binds gets an entry, so output maps list the same keys whether
                /// or not they are solved. A null value becomes an UnsolvedOutputParameterValue,
                /// and anything else is read as a double in DataUnits with the parameter's
                /// IsDerived flag.
                /// </summary>
                private static OrderedDictionary<DataReference, IParameterValue> ExtractOutputValues(IProtectedContext context, EvaluationContainer evalContainer, IDesignSet designSet)
                {
                        List<DataReference> outputs = new List<DataReference>(Addin.GetOutputsFromContainerNoLock(context, evalContainer.Model.Container));
                        OrderedDictionary<DataReference, IParameterValue> outputValue = new OrderedDictionary<DataReference, IParameterValue>(outputs.Count);

                        lock (Addin.Locker)
                        {
                                foreach (DataReference dataRef in outputs)
                                {
                                        var param = context.Project.Bind<OutputParameterDataObject>(dataRef);
                                        if (param != null)
                                        {
                                                object value = designSet.GetParameterValue(param.AdaptedObject.ID);
                                                if (value == null)
                                                {
                                                        outputValue.Add(dataRef, new UnsolvedOutputParameterValue());
                                                }
                                                else
                                                {
                                                        Quantity quantity = new Quantity((double)value, param.DataUnits);
                                                        OutputParameterValue<Quantity> modelParameterValue = new QuantityOutputParameterValue(quantity, param.IsDerived);
                                                        outputValue.Add(dataRef, modelParameterValue);
                                                }
                                        }
                                }
                        }

                        return outputValue;
                }

                /// <summary>
                /// Evaluates each parameter relationship's left and right expressions for this
                /// point. An ExpressionManager is loaded with every non-derived session parameter,
                /// and the point's own input values then override variables by name. Each
                /// expression is added as a fresh variable and read back.
                /// </summary>
                private static Dictionary<DataReference, Pair<object, object>> ExtractParameterRelationshipValues(IProtectedContext context, EvaluationContainer evalContainer, OrderedDictionary<DataReference, IParameterValue> inputValues)
                {
                        //Execute the query to initialize the data
                        DataReferenceSet result = Queries.GetParameterRelationshipsQuery.InvokeAndWait(context, evalContainer.Model, true);

                        // With no relationships the result is null, not an empty map.
                        // GetRelationParameterValues treats null as "no values".
                        if (result == null || result.Count == 0)
                                return null;

                        // Initialize the add-in calculator
                        Dictionary<DataReference, object> addInValues = new Dictionary<DataReference, object>(inputValues.Count);
                        // Takes each input's current GetValue, which may be a Quantity or a
                        // discrete value, to override the session values further down.
                        foreach (var pair in inputValues)
                        {
                                addInValues.Add(pair.Key, pair.Value.GetValue());
                        }

                        // The model's adapted metamodel supplies the session whose parameter set
                        // feeds the constants. Without an IDXContext session, no relationships are
                        // evaluated.
                        ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(evalContainer.Model);
                        var dxMetamodel = modelDataObject.AdaptedObject;
                        var contextSession = dxMetamodel.Context as IDXContext;
                        if (contextSession == null)
                                return null;

                        var paramSet = contextSession.ParameterSet;

                        ExpressionManager mgr = new ExpressionManager();
                        // Feed with all the parameters constants

                        lock (Addin.Locker)
                        {
                                // code where access needs to be synchronized accross Addins
                                var paramSetHelper = new DXParameterSetHelper() as IDXParameterSetHelper;
                                paramSetHelper.ParameterSet = paramSet;
                                // Walks the parameter set from First to Next until it returns
                                // null, with the filter value passed to First used as given. The
                                // walk runs under Addin.Locker.
                                ParameterManager.IParameterItf par = paramSetHelper.First(262146);
                                while (par != null)
                                {
                                        string paramId = Addin.GetParamImmutableIdFromIParameterItf(par);
                                        var units = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(par, "WB2Units");
                                        var quantityName = Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetStringAttributeByName(par, "WB2Quantity");

                                        // is not derived
                                        if (!Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsDerived(par))
                                        {
                                                // Enabled parameters contribute their current value,
                                                // and disabled ones their initial value.
                                                double rawValue;
                                                if (Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.IsEnabled(par))
                                                        rawValue = Convert.ToDouble(Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetParameterValue(par));
                                                else
                                                        rawValue = Convert.ToDouble(Melviren.ParameterManager.Unmanaged.UnmanagedParameterHelper.GetParameterInitialValue(par));

                                                // The value is written as a Quantity string with the
                                                // invariant culture, so the expression manager sees
                                                // a period as the decimal separator on any machine.
                                                Quantity qtyVal = new Quantity(rawValue, units);
                                                string value = Convert.ToString(qtyVal, CultureInfo.InvariantCulture);
                                                mgr.AddVariable(mgr.GlobalScope, paramId, value, quantityName, Variable.enumVariableType.Input);
                                        }

                                        par = paramSetHelper.Next();
                                }
                        }

                        // Feed with all the parameter variables
                        foreach (KeyValuePair<DataReference, object> pair in addInValues)
                        {
                                // The variable named by the input reference's Name is modified to
                                // the point's value in invariant culture, so the point's inputs
                                // replace the session values loaded above.
                                string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                                mgr.ModifyVariable(pair.Key.Name, value);
                        }

                        Dictionary<DataReference, Pair<object, object>> outputs = new Dictionary<DataReference, Pair<object, object>>(result.Count);

                        // Extract the relationship values

                        int propIndex = 1;
                        foreach (DataReference dataRef in result)
                        {
                                // Each relationship takes two consecutive variable names: the
                                // first gets PR1 and PR2, the second PR3 and PR4. The counter
                                // moves on even when an expression is empty, so a name always
                                // matches the relationship's position.
                                string leftExpressionItem = "PR" + propIndex.ToString();
                                propIndex++;

                                string rightExpressionItem = "PR" + propIndex.ToString();
                                propIndex++;

                                object leftValue = null;
                                object rightValue = null;

                                var parameter = context.Project.Bind<ParameterRelationshipDataObject>(dataRef);

                                if (!string.IsNullOrEmpty(parameter.LeftExpression))
                                {
                                        mgr.AddVariable(mgr.GlobalScope, leftExpressionItem, parameter.LeftExpression, parameter.LeftExpressionQuantityName, Variable.enumVariableType.Input);
                                        leftValue = mgr.GetCurrentVariableValue(mgr.GlobalScope, leftExpressionItem);
                                }

                                if (!string.IsNullOrEmpty(parameter.RightExpression))
                                {
                                        mgr.AddVariable(mgr.GlobalScope, rightExpressionItem, parameter.RightExpression, parameter.RightExpressionQuantityName, Variable.enumVariableType.Input);
                                        rightValue = mgr.GetCurrentVariableValue(mgr.GlobalScope, rightExpressionItem);
                                }

                                // Relationships where both sides are empty or both evaluate to
                                // null are left out of the result.
                                if (leftValue != null || rightValue != null)
                                {
                                        outputs.Add(dataRef, new Pair<object, object>(leftValue, rightValue));
                                }
                        }

                        return outputs;
                }

                /// <summary>
                /// Null until computed, and also null when the model has no relationships or no
                /// session.
                /// </summary>
                protected Dictionary<DataReference, Pair<object, object>> ParameterRelationshipValues { get; private set; }

                /// <summary>
                /// Replaced as a whole only when AttachDesignSet fills an empty map.
                /// SetInputParameterValue changes single entries, and DetachAll clears it.
                /// </summary>
                protected OrderedDictionary<DataReference, IParameterValue> InputValues { get; private set; }

                /// <summary>
                /// One ordered map per OutputSource, kept in step with DesignSetWrappers by
                /// AttachDesignSet and DetachAll.
                /// </summary>
                private Dictionary<OutputSource, OrderedDictionary<DataReference, IParameterValue>> OutputValues { get; set; }

                /// <summary>
                /// Keyed by wrapper Id in attach order. Lookups by source scan it with
                /// TryGetDesignSet.
                /// </summary>
                private OrderedDictionary<string, DesignSetWrapper> DesignSetWrappers { get; set; }

                /// <summary>
                /// Set only by the first attached design set, from the model's HasParent property
                /// or the metamodel's Parent. It adds the "(verified)" suffix in GetDisplayText.
                /// </summary>
                public bool ResponseSurfaceOptimizationContext { get; private set; }

                /// <summary>
                /// Derived classes can set it, but only this class reads it, as a guard in the edit
                /// methods.
                /// </summary>
                protected bool Editable { private get; set; }

                /// <summary>
                /// Holds design set Ids between ProcessAugmentedPersistedData and PostLoad. It is
                /// null at all other times.
                /// </summary>
                private string[] _persistedDesignSetIds;
                /// <summary>
                /// The source this point uses as variation reference, or null when none is set or
                /// after ClearVariations.
                /// </summary>
                private OutputSource? _isVariationReference = null;

                #region PostLoad

                /// <summary>
                /// Reattaches each persisted design set that Addin.GetObject still resolves, and
                /// skips missing ones silently. The Ids are then dropped, so a second PostLoad does
                /// nothing. HasParent is read once under the model container's read lock and used
                /// to choose the ownership of each design set.
                /// </summary>
                public void PostLoad(IFullContext context)
                {
                        if (_persistedDesignSetIds != null)
                        {
                                var container = Container as EvaluationContainer;
                                bool isDef;
                                using (context.ContainerReadLock(container.Model.Container))
                                {
                                        isDef = (bool)context.Project.GetProperty(container.Model, "HasParent");
                                }

                                foreach (string designSetId in _persistedDesignSetIds)
                                {
                                        IDesignSet designSet = Addin.GetObject<IDesignSet>(designSetId);

                                        if (designSet != null)
                                        {
                                                var ownership = DesignSetOwnership.UnmanagedMetaModel;
                                                var reference = GetDataReference();
                                                // Custom candidate points always own their design
                                                // sets. A CandidatePoint owns a set only when the
                                                // model has a parent and the set is not a
                                                // DesignOfExperiment group. Example: a
                                                // CandidatePoint with HasParent true and a
                                                // OneShotSimulation set gets PointDataObject
                                                // ownership, so DetachAll removes that set from the
                                                // manager; with HasParent false, it stays
                                                // UnmanagedMetaModel.
                                                if (reference.Type == "CustomCandidatePoint" || (reference.Type == "CandidatePoint" && isDef != false && enumDesignGroupType.DesignOfExperiment != designSet.DesignGroupType))
                                                {
                                                        ownership = DesignSetOwnership.PointDataObject;
                                                }
                                                AttachDesignSet(context, designSet, ownership);
                                        }

                                }

                                _persistedDesignSetIds = null;
                        }
                }
                #endregion
                #endregion
        
                #region Private member methods
        
                /// <summary>
                /// Returns null when the reference is not an InputParameter or the point holds no
                /// value for it.
                /// </summary>
                private IParameterValue GetInputParameterValue(DataReference parameter)
                {
                        IParameterValue value;
                        if (parameter.Type == "InputParameter" && InputValues.TryGetValue(parameter, out value))
                        {
                                return value;
                        }

                        return null;
                }

                /// <summary>
                /// Returns a value only for an OutputParameter reference whose source wrapper is
                /// UpToDate or RefreshRequired and whose map contains the key; otherwise it returns
                /// null.
                /// </summary>
                private IParameterValue GetOutputParameterValue(DataReference parameter, OutputSource source)
                {
                        DesignSetWrapper designSetWrapper;
                        OrderedDictionary<DataReference, IParameterValue> outputValue;
                        IParameterValue value;
                        if (parameter.Type == "OutputParameter"
                                && TryGetDesignSetWithValues(source, out designSetWrapper) && OutputValues.TryGetValue(source, out outputValue) && outputValue.TryGetValue(parameter, out value))
                        {
                                return value;
                        }

                        return null;
                }

                /// <summary>
                /// Takes no lock of its own. It skips a null wrapper or design set and otherwise
                /// writes the design set's TimeStamp text into the TimeStamp spec through
                /// SetProperty.
                /// </summary>
                private void RefreshTimeStampNoLock(DesignSetWrapper dsw)
                {
                        if (dsw != null && dsw.DesignSet != null)
                        {
                                this.SetProperty("TimeStamp", dsw.DesignSet.TimeStamp.ToString());
                        }
                }

                /// <summary>
                /// Returns the first wrapper, in attach order, whose OutputSource matches. Because
                /// AttachDesignSet allows one wrapper per source, there is at most one. When
                /// nothing matches, the out wrapper is null.
                /// </summary>
                public bool TryGetDesignSet(OutputSource source, out DesignSetWrapper designSetWrapper)
                {
                        designSetWrapper = null;
                        foreach (var pair in DesignSetWrappers.Where(p => p.Value.OutputSource == source))
                        {
                                designSetWrapper = pair.Value;
                                return true;
                        }
                        return false;
                }

                /// <summary>
                /// Looks only at the first wrapper for source. It returns true when that wrapper is
                /// UpToDate or RefreshRequired, so outputs stay readable while a refresh is
                /// pending. In any other state it returns false but still hands out the wrapper.
                /// </summary>
                private bool TryGetDesignSetWithValues(OutputSource source, out DesignSetWrapper designSetWrapper)
                {
                        designSetWrapper = null;
                        foreach (var pair in DesignSetWrappers.Where(p => p.Value.OutputSource == source))
                        {
                                designSetWrapper = pair.Value;
                                if (designSetWrapper.State == UpdatableEntityState.UpToDate || designSetWrapper.State == UpdatableEntityState.RefreshRequired)
                                {
                                        return true;
                                }
                                else
                                {
                                        return false;
                                }
                        }

                        return false;
                }

                /// <summary>
                /// Yields lazily, so the live maps are read as the caller iterates: input keys
                /// first, then the output keys of the first stored source.
                /// </summary>
                public IEnumerable<DataReference> GetParameters()
                {
                        foreach (DataReference inputRef in InputValues.Keys)
                        {
                                yield return inputRef;
                        }

                        // Every source holds the same output keys, so the first entry lists them.
                        if (OutputValues.Count > 0)
                        {
                                foreach (DataReference outputRef in OutputValues.Values.First().Keys)
                                {
                                        yield return outputRef;
                                }
                        }
                }

                /// <summary>
                /// Resets the reference marker and the stored variation on every input and on every
                /// output of every source.
                /// </summary>
                private void ClearVariations()
                {
                        _isVariationReference = null;
                        foreach (IParameterValue parameterValue in InputValues.Values)
                        {
                                parameterValue.ClearVariationToReference();
                        }
                        foreach (OrderedDictionary<DataReference, IParameterValue> outputValue in OutputValues.Values)
                        {
                                foreach (IParameterValue parameterValue in outputValue.Values)
                                {
                                        parameterValue.ClearVariationToReference();
                                }
                        }
                }


                /// <summary>
                /// Only Simulation can be updated, and only while its state is not UpToDate. That
                /// includes Unknown, when no Simulation design set is attached.
                /// </summary>
                public virtual bool CanUpdate(OutputSource source)
                {
                    return source == OutputSource.Simulation && GetOutputValuesState(source) != UpdatableEntityState.UpToDate;
                }

                /// <summary>
                /// Decides if the output source is Simulation and whether there is a newer attached design point than the generated data timestamp (baseline).
                /// </summary>
                /// <param name="context">mandatory to retrieve Simulation system containers from the model reference</param>
                /// <param name="source">specifies Output Source of PointDataObject</param>
                /// <returns></returns>
                public bool IsApproved(IQueryContext context, OutputSource source)
                {
                        // Search for the Simulation system of the point data object
                        var evaluationContainer = Container as EvaluationContainer;
                        // Without an evaluation container or its model, the point is never
                        // approved.
                        if(evaluationContainer == null || evaluationContainer.Model == null)
                        {
                                return false;
                        }
                        
                        ModelDataObject model = context.Project.Bind<ModelDataObject>(evaluationContainer.Model);
                        if (model == null)
                        {
                                return false;
                        }

                        // Access the parametric dataObject
                        long lastApprovedGeneratedDataTimeStamp = 0;
                        // The baseline stays 0 when the model has no parametric context, so a
                        // point then counts as approved only if its timestamp is below 0.
                        var parametricContextDataObject = model.ParametricContext;
                        if(parametricContextDataObject != null)
                        {
                                // The approved baseline timestamp is read as a long under a read
                                // lock on the parametric context's container.
                                using(var readLock = CurrentContext.AsQueryContext.ContainerReadLock(parametricContextDataObject.Container.ContainerReference))
                                {
                                        // Retrieve approved base line time stamp
                                        lastApprovedGeneratedDataTimeStamp = (long)CurrentContext.AsQueryContext.Project.GetProperty(parametricContextDataObject.GetDataReference(), "ApprovedGeneratedDataTimeStamp");
                                }
                        }

                        // Access current point and check the timestamp
                        DesignSetWrapper wrapper;
                        // The return value is not needed, because the out wrapper is null when no
                        // design set is attached and the check below tests for that.
                        this.TryGetDesignSet(source, out wrapper);

                        // Only check if the Simulation Point is newer than the baseline
                        bool isApproved = false;
                        if(source == OutputSource.Simulation)
                        {
                                // The comparison is strict. With baseline 1000, a design set
                                // timestamp of 900 gives true, while 1000 or 1100 gives false.
                                // Sources other than Simulation always give false.
                                isApproved = (wrapper != null) && (wrapper.DesignSet != null) && wrapper.DesignSet.TimeStamp < lastApprovedGeneratedDataTimeStamp;
                        }

                        return isApproved;
                }

                /// <summary>
                /// Only a Simulation source in a response surface optimization context gets the
                /// suffix. Example: DisplayText "DP 1" becomes "DP 1 " followed by whatever
                /// Message.Format returns for "(verified)".
                /// </summary>
                public string GetDisplayText(OutputSource source)
                {
                        if (ResponseSurfaceOptimizationContext && source == OutputSource.Simulation)
                        {
                                return DisplayText + " " + Message.Format("(verified)");
                        }
                        return DisplayText;
                }

                #endregion
        }
}
