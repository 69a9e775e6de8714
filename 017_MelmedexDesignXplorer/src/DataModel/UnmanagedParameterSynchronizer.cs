#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Expressions;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Units.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melviren.ParameterManager.Unmanaged;

#endregion

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// This class mirrors any change made to a DX parameter in the unmanaged parameter manager. 
    /// We have to do this because there are components that are not managed parameter aware (DOE, GPE, ...)
    /// It should also be noted that there is only one Synchronizer, it is never disconnected.
    /// </summary>
    internal sealed class UnmanagedParameterSynchronizer : Singleton<UnmanagedParameterSynchronizer>,
                                                           IEventObserver
    {
        #region Constructor

        /// <summary>
        /// Private Constructor
        /// </summary>
        private UnmanagedParameterSynchronizer()
        {
            _systemOperationsObserver = new SystemOperationsObserver();
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Connects the Synchronizer, needed to be called only once
        /// </summary>
        public void Connect()
        {
            // Connect can be called more than once; subscriptions are made only once.
            if (_connected)
            {
                return;
            }

            string curDpContainerName = null;
            IQueryContext queryContext = CurrentContext.AsQueryContext;
            if (queryContext != null)
                curDpContainerName = queryContext.Project.GetStaticContainer("Parameters").Name;

            EventManager.FrameworkInstance.SubscribeData(
                this,
                "Parameter",
                curDpContainerName,
                null);
            EventManager.FrameworkInstance.SubscribeTopic(this, "DesignPoint");
            EventManager.FrameworkInstance.SubscribeTopic(this, "ProjectUnitSystemChanged");

            _systemOperationsObserver.Connect();

            _connected = true;
        }

        /// <summary>
        /// Used to disconnect the Synchronizer, needed only if no more needed
        /// in any API context.
        /// </summary>
        public void Disconnect()
        {
            // Does nothing when not connected.
            if (!_connected)
            {
                return;
            }

            // Only enough to un-subscribe this to parameter creation and deletion events.
            EventManager.FrameworkInstance.Unsubscribe(this);

            _systemOperationsObserver.Disconnect();

            _connected = false;
        }

        // (CR/TR 405186) D&C "Apply Default Name Prefs" functionality was not working anymore
        // Applying default name preference on the managed parameters will migrate to the unmanaged
        // parameters. So we just need to forcibly migrate every parameter for name preference to be applied
        public static void ApplyParameterNamePreference(IFullContext context)
        {
            DataContainerReference parametricDxModelContainer = context.Project.GetStaticContainer("Parameters");

 			// Holds the container read lock for the whole pass so the parameter list stays stable.
 			using (var cln = context.ContainerReadLock(parametricDxModelContainer))
            {
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(parametricDxModelContainer, "Parameter"))
                {
                    var paramIMID = context.Project.GetPersistentId(dataRef).ToString();
                    var unmanagedParam = GetUnmanagedParameter(paramIMID);
                    // This runs even when no mirror is found; in that case nothing is applied.
                    ApplyNamePrefFromParameterItfNoLock(context, dataRef, unmanagedParam);
                }
            }
        }

        #endregion Public methods

        #region Interface Implementation

        /// <summary>
        /// From the interface
        /// </summary>
        /// <param name="eventInfo"></param>
        public void Receive(IEvent eventInfo)
        {
            // Ignore these changes during an on-going DX Update
            if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
            {
                TraceWriter.WriteLine("UnmanagedParameterSynchronizer - received event during DX run, ignoring event <<<<<<<<<<<<");
                return;
            }
            // Ignore these changes during an operation on a active DX system (affecting DX params)
            if (_systemOperationsObserver.IgnoreEvents)
            {
                TraceWriter.WriteLine("UnmanagedParameterSynchronizer - received data event during operation on a DX system, ignoring event <<<<<<<<<<<<");
                return;
            }

            StandardDataEvent dataEvent = eventInfo as StandardDataEvent;
            if (dataEvent != null)
            {
                //we should not react on param events during a design point switch
                if (_duringSwitch)
                {
                    TraceWriter.WriteLine("UnmanagedParameterSynchronizer - received data event during DP switch, ignoring event <<<<<<<<<<<<");
                    return;
                }

                IProtectedContext context = (IProtectedContext)dataEvent.GetData("CommandContext");
                // Modifications are only mirrored while the base design point is active.
                if ((dataEvent.Name == "EntityModified") && !context.Project.FileManager.IsBaseDesignPointActive())
                {
                    TraceWriter.WriteLine("UnmanagedParameterSynchronizer - received entity modified event on a non-base DP, ignoring event <<<<<<<<<<<<");
                    return;
                }

 				using (var cln = context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
                {
                    switch (dataEvent.Name)
                    {
                        case "EntitiesCreated":
                            foreach (DataReference param in dataEvent.GetDataEntities())
                            {
                                OnParameterCreatedOrModified(context, param, null);
                            }
                            break;

                        case "EntitiesDeleted":
                            foreach (DataReference param in dataEvent.GetDataEntities())
                            {
                                OnParameterDeleted(context, param);
                            }
                            break;

                        case "EntityModified":
                            // An EntityModified event carries exactly one entity.
                            DataReference singleParam = dataEvent.GetDataEntities()[0];
                            OnParameterCreatedOrModified(context, singleParam, (ReadOnlyCollection<string>)dataEvent.GetData("Properties"));
                            break;

                        case "AllEntitiesDeleted":
                            // Only listeners are told; no mirrored parameters are removed here.
                            if (OnParameterSetChanged != null)
                                OnParameterSetChanged.Invoke("All", enumParameterSetChangeTypes.ParametersDeleted);
                            break;
                    }
                }
            }
            else if (eventInfo.Topic == "DesignPoint")
            {
                switch (eventInfo.Name)
                {
                    case "DesignPointChanged":
                        _duringSwitch = false;
                        break;
                    case "DesignPointAboutToChange":
                        _duringSwitch = true;
                        break;
                }
            }
            else if (eventInfo.Topic == "ProjectUnitSystemChanged")
            {
                IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
                if (context == null)
                {
                    return;
                }
                OnProjectUnitSystemChanged(context);
            }
        }

        #endregion

        #region Private methods

        static IParameterItf CreateBooleanParameter(DataSpec valueSpec, object value)
        {
            lock (Addin.Locker)
            {
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(UnmanagedParameterHelper.InputTemplate, ParameterNature.BooleanParameter);
                    
                // Value specific
                IBooleanItf boolVC = (IBooleanItf)unmanagedParam.ValueContainer;
                boolVC.FirstValue = 0;
                boolVC.SecondValue = 1;
                // Booleans map to levels 0 and 1; the value goes through Convert.ToInt32, so true
                // becomes 1.
                boolVC.CurrentValue = boolVC.InitialValue = Convert.ToInt32(value);

                return unmanagedParam;
            }
        }
        // used by continuous and continuous output
        static IParameterItf CreateContinuousParameter(DataSpec valueSpec, object value, bool isOutput)
        {
            lock (Addin.Locker)
            {
                var template = isOutput ? UnmanagedParameterHelper.OutputTemplate : UnmanagedParameterHelper.InputTemplate;
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(template, ParameterNature.ContinuousParameter);
                    
                    // Value specific
                Quantity quantity;
                double doubleValue = ConvertToDouble(value, out quantity);
                
                if (isOutput)
                {
                    IContinuousOutputItf continvc = (IContinuousOutputItf)unmanagedParam.ValueContainer;
                    continvc.Value = doubleValue;
                }
                else
                {
                    // Defaults used when the spec gives no bound; they cover almost the whole
                    // double range.
                    double min = -1e+308;
                    double max = 1e+308;

                    // Inputs have bounds.
                    QuantitySpec qs = valueSpec as QuantitySpec;
                    if (qs != null)
                    {
                        if (qs.Min != null)
                        {
                            Quantity minQuantity = (Quantity)qs.Min;
                            // When the value is a plain number, the bounds keep their own unit and
                            // only their numeric part is used.
                            if (quantity != null)
                            {
                                // Bounds are converted into the value's unit so they compare with
                                // the value as stored; for example, a min of 1 m against a value
                                // in mm becomes 1000.
                                minQuantity = minQuantity.ConvertUnit(quantity.Unit, qs.QuantityName);
                            }
                            min = minQuantity.Value;
                        }

                        if (qs.Max != null)
                        {
                            Quantity maxQuantity = (Quantity)qs.Max;
                            if (quantity != null)
                            {
                                maxQuantity = maxQuantity.ConvertUnit(quantity.Unit, qs.QuantityName);
                            }

                            max = maxQuantity.Value;
                        }
                    }
                    else
                    {
                        // may be we have bounds from our valuespec
                        INumberSpecProperties numberSpec = valueSpec as INumberSpecProperties;
                        if (numberSpec != null)
                        {
                            if (numberSpec.Min != null)
                            {
                                min = Convert.ToDouble(numberSpec.Min, CultureInfo.InvariantCulture);
                            }
                            if (numberSpec.Max != null)
                            {
                                max = Convert.ToDouble(numberSpec.Max, CultureInfo.InvariantCulture);
                            }
                        }
                    }

                    IContinuousItf continvc = (IContinuousItf)unmanagedParam.ValueContainer;
                    // Clamps the bounds into ±1e+308 so a spec bound outside that range, such as
                    // infinity, is never handed to the parameter manager.
                    continvc.LowerBound = Math.Max(min, -1e+308);
                    continvc.UpperBound = Math.Min(max, 1e+308);

                    continvc.CurrentValue = continvc.InitialValue = doubleValue;
                }

                return unmanagedParam;
            }
        }

        // extract the double part of a value that is a double or a quantity
        // the quantity is optionally out into the second parameter
        static double ConvertToDouble(object value, out Quantity quant)
        {
            var doubleValue = 0.0;
            quant = value as Quantity;
            if (quant != null)
            {
                doubleValue = quant.Value; 
            }
            else if (value is Single)
            {
                // Going through Decimal keeps the value as written, e.g. 0.1f becomes 0.1 instead
                // of 0.100000001490116.
                doubleValue = (Double)(Decimal)(Single) value;
            }
            else if (value != null)
            {
                doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            return doubleValue;
        }

        static IParameterItf CreateDiscreteIntegerParameter(DataSpec valueSpec, object value)
        {
            lock (Addin.Locker)
            {
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(UnmanagedParameterHelper.InputTemplate, ParameterNature.DiscreteParameter);
                var disreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);
                disreteItf.ClearLevels();
                disreteItf.AddLevel(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                // set current value only in the case of a discrete parameter, initial for continuous will be set later on.
                disreteItf.CurrentLevelIndex = 0;

                return unmanagedParam;
            }
        }

        /// <summary>
        /// valueSpec is not used here; the single level comes from value alone.
        /// </summary>
        static void ConvertContinuousToDiscreteIntegerParameter(IParameterItf unmanagedParam, Core.DataSpecs.DataSpec valueSpec, object value)
        {
           if (unmanagedParam == null)
            {
                return;
            }
            lock (Addin.Locker)
            {
                ParameterNature naDiscrete = ParameterNature.DiscreteParameter;

                // Addin.Locker is taken again while already held; the inner lock is redundant.
                lock (Addin.Locker)
                {
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "IntrinsicType",
                                                                  "IntrinsicType", naDiscrete.ToString());
                }

                unmanagedParam.ChangeNature(naDiscrete);
                var discreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);
                discreteItf.ClearLevels();
                discreteItf.AddLevel(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                // set current value only in the case of a discrete parameter, initial for continuous will be set later on.
                discreteItf.CurrentLevelIndex = 0;
            }
        }

        // used by discrete and discrete output
        static IParameterItf CreateDiscreteScenarioParameter(DataSpec valueSpec, object value)
        {
            lock (Addin.Locker)
            {
                var optionsSpec = (IOptionSpecProperties)valueSpec;
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(UnmanagedParameterHelper.InputTemplate, ParameterNature.DiscreteParameter);
                var discreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);

                foreach (string option in optionsSpec.Options)
                {
                    discreteItf.AddLevel(option);
                }

                if (value != null)
                {
                    // When the value's text is not one of the options, IndexOf gives -1 and that
                    // becomes the initial and current index.
                    discreteItf.InitialValueIndex = Array.IndexOf(optionsSpec.Options, valueSpec.ConvertToString(value, null));
                    discreteItf.CurrentLevelIndex = discreteItf.InitialValueIndex;
                }

                return unmanagedParam;
            }
        }

        // used by discrete and discrete output
        static IParameterItf CreateDiscreteStringParameter(DataSpec valueSpec, object value)
        {
            lock (Addin.Locker)
            {
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(UnmanagedParameterHelper.InputTemplate, ParameterNature.DiscreteParameter);
                    
                // Value specific
                var discreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);

                if (value != null)
                {
                    discreteItf.AddLevel(value.ToString());
                    // Without a value the parameter has no levels and no current level.
                    discreteItf.InitialValueIndex = 0;
                    discreteItf.CurrentLevelIndex = discreteItf.InitialValueIndex;
                }

                return unmanagedParam;
            }
        }

        static IParameterItf CreateDerivedParameter(object value)
        {
            lock(Addin.Locker)
            {
                var unmanagedParam = UnmanagedParameterHelper.CreateParameter(UnmanagedParameterHelper.OutputTemplate, ParameterNature.DerivedParameter);
                unmanagedParam.Expression = (string)value;

                // Value specific
                IDerivedOutputItf derivedOutIvc = (IDerivedOutputItf)unmanagedParam.ValueContainer;
                derivedOutIvc.Value = 0;

                return unmanagedParam;
            }
        }
        
        static IParameterItf CreatedUnmanagedParameter(DataSpec valueSpec, object value, ParameterUsage usage, bool isDerived, 
                                                          bool derivedDependsFromOuput, string managedParamId, string displayText,
                                                          string immutableId, string quantityType, string units, string errorMessage)
        {
            // Null is returned for booleans, derived strings, option or string outputs, and
            // unhandled spec types; no attributes are written in those cases.
            IParameterItf unmanagedParam = null;
            bool isOutput = usage != ParameterUsage.Input;

            ParameterNature nature = ParameterNature.ContinuousParameter;

            // Booleans are never mirrored; CreatedUnmanagedParameter returns null for them and
            // callers delete any existing mirror.
            if (valueSpec is BooleanSpec)
                return null;

            if (isDerived)
            {
                // no derived parameters for strings
                if (valueSpec is StringSpec)
                    return null;

                // Handle DerivedInput
                unmanagedParam = CreateDerivedParameter(value);
            }
            else if (valueSpec is INumberSpecProperties || valueSpec == null)
            {
                // Integer inputs become discrete with one level per value seen; integer outputs
                // stay continuous, since outputs are never discrete here.
                if (valueSpec != null && valueSpec.IsIntegerSpec() )
                {
                    if (isOutput)
                    {
                        // create a continuous output
                        unmanagedParam = CreateContinuousParameter(valueSpec, value, isOutput); 
                    }
                    else
                    {
                        // Handle Integer Parameter
                        unmanagedParam = CreateDiscreteIntegerParameter(valueSpec, value);
                        nature = ParameterNature.DiscreteParameter;
                    }
                }
                else
                {
                    unmanagedParam = CreateContinuousParameter(valueSpec, value, isOutput);
                }
            }
            else if (valueSpec is IOptionSpecProperties)
            {
                if (isOutput)
                    return null;

                //options are for discrete Inputs - no discrete outputs!
                //create Discrete
                unmanagedParam = CreateDiscreteScenarioParameter(valueSpec, value);
                nature = ParameterNature.DiscreteParameter;
            }
            else if (valueSpec is StringSpec)
            {
                if (isOutput)
                    return null;

                unmanagedParam = CreateDiscreteStringParameter(valueSpec, value);
                nature = ParameterNature.DiscreteParameter;
            }

            if (unmanagedParam != null)
            {
                lock (Addin.Locker)
                {
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "ManagedParameter", "ID",
                                                                    managedParamId);
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "immutableID",
                                                                    "immutableID",
                                                                    immutableId);
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "ProjectDisplayText",
                                                                  "ProjectDisplayText", displayText);
                    
                    // to set built name Caption
                    unmanagedParam.Caption = BuildParameterCaption(immutableId, displayText);


                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "WB2Quantity",
                                                                  "WB2Quantity", quantityType);
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "WB2Units",
                                                                  "WB2Units", units);

                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "IntrinsicType",
                                                                  "IntrinsicType", nature.ToString());

                    // Only non-derived parameters that are not exported get the DirectCustom mark.
                    if (usage == ParameterUsage.NotExported && !isDerived)
                    {
                        UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "DirectCustom",
                                                                      "DirectCustom",
                                                                      1);
                    }

                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam,
                                                                      "ParameterErrorMessage",
                                                                      "ParameterErrorMessage", errorMessage);
                    }

                    if (isDerived)
                    {
                        UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "DerivedDependsFromOutput",
                                                                      "DerivedDependsFromOutput",
                                                                      derivedDependsFromOuput ? bool.TrueString : bool.FalseString);
                    }
                }
            }

            return unmanagedParam;
        }

        // It used to be that in addition to deleting the unmanaged parameter, we also needed to delete the corresponding
        // managed parameters and change it with one that has the same ID. There were several hurdles the management of units
        // purposes and the order of events published... Those hurdles are now addressed/removed and it is enough
        // to just delete the unmanaged parameters.
        static void DeleteUnmanagedParameter(IParameterItf unmanagedParam)
        {
            lock (Addin.Locker)
            {
                // Removal is by the mirror's own ID, not by the managed id.
                UnmanagedParameterHelper.ManagedParameterSet.Remove(unmanagedParam.ID);
            }
        }

        /// <summary>
        /// Get the unmanaged parameter that corresponds to the specified managed (DX) parameter ID.
        /// </summary>
        /// <param name="managedParamId">The ID of the managed parameter</param>
        /// <returns>The unmanaged parameter if it exists, null otherwise.</returns>
        public static IParameterItf GetUnmanagedParameter(string managedParamId)
        {
            lock (Addin.Locker)
            {
                var set = UnmanagedParameterHelper.ManagedParameterSet;
                if (set == null)
                {
                    return null;
                }
                // If reading the count fails, the count stays zero and the lookup returns null.
                var count = 0;
                try
                {
                    count = set.Count;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    TraceWriter.WriteLine("UnmanagedParameterSynchronizer.GetUnmanagedParameter: {0}", e.ToString());
                }
                for (int i = 0; i < count; i++)
                {
                    IParameterItf param = UnmanagedParameterHelper.ManagedParameterSet[i];
                    // Linear scan matching the ManagedParameter/ID attribute; the first match
                    // wins.
                    if (UnmanagedParameterHelper.GetStringAttributeByName(param, "ManagedParameter", "ID") == managedParamId)
                    {
                        return param;
                    }
                }

                return null;
            }
        }

        void ModifyUnmanagedParameterValue(IParameterItf unmanagedParam, bool isDerivedInputLinked,
                                           bool isDerived, bool derivedDependsFromOutput,
                                           Core.DataSpecs.DataSpec valueSpec,
                                           object value,
                                           string immutableId, string quantityType, string units)
        {
            bool typeOrUnitChanged = false;
            bool wholeVsDecimalChanged = false;
            lock (Addin.Locker)
            {
                if (isDerived)
                {
                    UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "DerivedDependsFromOutput",
                                                                  "DerivedDependsFromOutput",
                                                                  derivedDependsFromOutput
                                                                      ? bool.TrueString
                                                                      : bool.FalseString);

                    string expression = (string) value;
                    if (unmanagedParam.Expression != expression)
                    {
                        unmanagedParam.Expression = expression;
                        if (OnParameterSetChanged != null)
                        {
                            OnParameterSetChanged.Invoke(immutableId, isDerivedInputLinked
                                                                          ? enumParameterSetChangeTypes.DerivedInputExpressionChanged
                                                                          : enumParameterSetChangeTypes.DerivedExpressionChanged);
                        }
                    }
                }
                else if (valueSpec is BooleanSpec)
                {
                    IBooleanItf boolVC = (IBooleanItf) unmanagedParam.ValueContainer;
                    boolVC.CurrentValue = Convert.ToInt32(value);
                }
                else if ((valueSpec is INumberSpecProperties) || (valueSpec == null))
                {
                    if (unmanagedParam.Access == ParameterAccess.ParameterOutput)
                    {
                        Quantity quantity;
                        double newValue = ConvertToDouble(value, out quantity);
                        //Output
                        IContinuousOutputItf continvc = (IContinuousOutputItf) unmanagedParam.ValueContainer;
                        continvc.Value = newValue;
                    }
                    else if (valueSpec != null && valueSpec.IsIntegerSpec())
                    {
                            // Value specific
                            IDiscreteItf disreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);
                            // An integer value not yet among the levels is added first, so
                            // CurrentLevelIndex always points to an existing level.
                            int newValue = disreteItf.get_IndexOfLevel(value);
                            if (newValue == -1)
                            {
                                disreteItf.AddLevel(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                            }
                            disreteItf.CurrentLevelIndex = disreteItf.get_IndexOfLevel(value);
                    }
                    else
                    {
                        //Input
                        Quantity quantity;
                        double doubleValue = ConvertToDouble(value, out quantity);
                        IContinuousItf continvc = (IContinuousItf)unmanagedParam.ValueContainer;
                        continvc.CurrentValue = doubleValue;
                    }
                }
                else if (valueSpec is IOptionSpecProperties)
                {
                    IOptionSpecProperties optionsSpec = (IOptionSpecProperties) valueSpec;

                    IDiscreteItf disreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);
                    // This does not add levels. A value that is not among the options gives an
                    // index of -1.
                    disreteItf.CurrentLevelIndex = Array.IndexOf(optionsSpec.Options, valueSpec.ConvertToString(value, null));
                }
                else if (valueSpec is StringSpec)
                {
                    IDiscreteItf disreteItf = UnmanagedParameterHelper.GetDiscreteItf(unmanagedParam);

                    int newValue = disreteItf.get_IndexOfLevel(value);
                    if (newValue == -1)
                    {
                        disreteItf.AddLevel(value.ToString());
                    }
                    disreteItf.CurrentLevelIndex = disreteItf.get_IndexOfLevel(value);
                }

                string oldQuantity = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParam,
                                                                                       "WB2Quantity", null);
                // now, if the quantity types do not match AND we already have added variables to the design set for 
                // this parameter, we need to notify the design set cache that something significant changed here
                
                // Measurements (Bug 425215): If the quantity changes for an already exported (even if only inexperiment) parameter, 
                // the FCB in Simulation (which handles this connection) should change it as well
                // and therefore does not clear its cache, thus BOTH events UnitChanged and QuantityChanged are needed to handle this case!
                if (!string.IsNullOrEmpty(oldQuantity) || !string.IsNullOrEmpty(quantityType))
                {
                    if (oldQuantity != quantityType)
                    {
                        typeOrUnitChanged = true;

                        string imId = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParam,
                                                                                        "ManagedParameter",
                                                                                        "ID");
                        var designSetCache = Addin.SessionManager.DesignSetCache;

                        if (designSetCache.HasParameter(imId))
                        {
                            // A quantity change on a parameter already in the design set cache
                            // also raises QuantityChanged after UnitChanged.
                            wholeVsDecimalChanged = true;
                        }
                    }
                }

                string oldUnits = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParam, "WB2Units", null);
                if (!string.IsNullOrEmpty(oldUnits) || !string.IsNullOrEmpty(units))
                {
                    if (oldUnits != units)
                    {
                        typeOrUnitChanged = true;

                        // If both units are empty, there is no need to go check the cache since nothing must be done about it
                        if (string.IsNullOrEmpty(oldUnits) != string.IsNullOrEmpty(units))
                        {
                            string imId = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParam, "ManagedParameter",
                                                                                        "ID");
                            var designSetCache = Addin.SessionManager.DesignSetCache;

                            if (designSetCache.HasParameter(imId))
                            {
                                wholeVsDecimalChanged = true;
                            }
                        }
                    }
                }
                // Always written after the comparison, so the next call compares against this
                // call's quantity and units.
                UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "WB2Quantity", "WB2Quantity", quantityType);
                UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "WB2Units", "WB2Units", units);
            }

            // if type or unit changed, we need to note this change in the design set monitor
            if (typeOrUnitChanged)
            {
                if (OnParameterSetChanged != null)
                {
                    if (isDerived)
                    {
                        // For a derived parameter, a unit change is reported as an expression
                        // change instead of UnitChanged or QuantityChanged.
                        OnParameterSetChanged.Invoke(immutableId, enumParameterSetChangeTypes.DerivedExpressionChanged);
                    }
                    else
                    {
                        OnParameterSetChanged.Invoke(immutableId, enumParameterSetChangeTypes.UnitChanged);

                        if (wholeVsDecimalChanged)
                        {
                            OnParameterSetChanged.Invoke(immutableId, enumParameterSetChangeTypes.QuantityChanged);
                        }
                    }
                }
            }
        }

        
        // This method takes care of the case where a parameter has a unit specified (through CreateUnmanagedParameter, the unitName should never be null or empty)
        // The unitName is usually the unit of the parameter's value (during UnmanagedParameter creation and ModifyUnmanagedParameterValue) but for DiscreteScenario and
        // some DiscreteInteger parameters there is a twist: their value may be a string (RowName or something that is guaranteed to be a string)
        // so for those parameters, we may not be able to initialize the unit directly from the value... so, we check the unit of the measurement (project) unit system.
        // Note that it is exactly what happens for "default" unit (no value set) parameters
        internal static bool SetUnitNameToDefaultIfNull(IProtectedContext context, string quantityName, ref string unitName)
        {
            //Use the DX quantity name to resolve the base unit from the project unit system
            if (!string.IsNullOrEmpty(quantityName) && quantityName != "Dimensionless" && string.IsNullOrEmpty(unitName))
            {
                DataReference unitSystem = GetProjectUnitSystemQuery.InvokeAndWait(context);
                string unitSystemName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, unitSystem, "UnitSystemName");
                unitName = GetQuantityUnitForUnitSystemQuery.InvokeAndWait(context, unitSystemName, quantityName);
                return !string.IsNullOrEmpty(unitName);
            }

            return false;
        }

        /// <summary>
        /// React on parameter deleted from Project Tree/API command.
        /// </summary>
        /// <param name="context"> IProtectedContext that containt channel for notify parameter name changes.</param>
        /// <param name="param">Processed project parameter.</param>
        void OnParameterDeleted(IProtectedContext context, DataReference param)
        {
            string paramIMID = context.Project.GetPersistentId(param).ToString();
            IParameterItf unmanagedParam = GetUnmanagedParameter(paramIMID);
            if (unmanagedParam != null)
            {
                bool isDerived = unmanagedParam.Nature == ParameterNature.DerivedParameter;

                DeleteUnmanagedParameter(unmanagedParam);
                if (OnParameterSetChanged != null)
                {
                    OnParameterSetChanged.Invoke(param.Name, isDerived ? 
                        enumParameterSetChangeTypes.DerivedParameterDeleted : 
                        enumParameterSetChangeTypes.ParametersDeleted);
                }
            }
        }

        /// <summary>
        /// React on project unit system changed: re-evaluate units for derived parameters.
        /// </summary>
        /// <param name="context"> DataReference to changed project container </param>
        void OnProjectUnitSystemChanged(IProtectedContext context)
        {
            IParameterSetItf unmanagedSet = UnmanagedParameterHelper.ManagedParameterSet;
            if (unmanagedSet == null)
            {
                return;
            }
            DataReference unitSystem = GetProjectUnitSystemQuery.InvokeAndWait(context);
            string unitSystemName = (string) Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, unitSystem, "UnitSystemName");

            int count = unmanagedSet.Count;
            for (int i = 0; i < count; i++)
            {
                // The set's indexer is read again on each pass; the count is taken once, before
                // the loop.
                IParameterItf unmanagedParam = UnmanagedParameterHelper.ManagedParameterSet[i];
                if (!UnmanagedParameterHelper.IsDerived(unmanagedParam))
                {
                    continue;
                }

                // Update Derived Parameter units.
                DataReference projectParam = Addin.GetProjectParameterFromIParameterItfNoLock(context, unmanagedParam);
                if (projectParam != null)
                {
                    using (var cln = context.ContainerReadLock(projectParam.Container))
                    {

                        var properties = context.Project.GetProperties(projectParam);
                        string quantityName = (string)properties["ValueQuantityName"];
                        string unitName = string.Empty;

                        // Derived units follow the project unit system when the quantity is known
                        // and not dimensionless; otherwise the unit comes from the current value,
                        // or is empty.
                        if (!string.IsNullOrEmpty(quantityName) &&
                            quantityName != "Dimensionless" &&
                          !string.IsNullOrEmpty(unitSystemName))
                        {
                            unitName = GetQuantityUnitForUnitSystemQuery.InvokeAndWait(context, unitSystemName, quantityName);
                        }
                        else 
                        {
                            Quantity quantity = properties["Value"] as Quantity;
                            if (quantity != null)
                            {
                                unitName = quantity.Unit;
                            }
                        }
                        UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "WB2Units", "WB2Units", unitName);
                    }
                }
            }
        }

        /// <summary>
        /// React on parameter creation/modification from Project Tree/API command.
        /// </summary>
        /// <param name="context"> DataReference to created/modified project parameter </param>
        /// <param name="param"></param>
        /// <param name="modifiedProperties"> Set of property names that are different from existent values </param>
        void OnParameterCreatedOrModified(IProtectedContext context, DataReference param, ReadOnlyCollection<string> modifiedProperties = null)
        {
            // If parameter is simply removed from the parameter set without actually deleting it from the project workspace...
            if (!param.IsAlive)
            {
                OnParameterDeleted(context, param);
                return;
            }

            var props = context.Project.GetProperties(param);
            // The flag is negated, so isParam is true when the property says the entity is no
            // longer a parameter; that case is treated as a deletion.
            bool isParam = !(bool)props["IsParameter"];
            
            // no more parameter just delete it
            if (isParam)
            {
                OnParameterDeleted(context, param);
                return;
            }

 			// Get/Check for modifications on all the necessary properties
            string displayTxt = (string)props["DisplayText"];
            string name = param.Name;
            bool isDerived = ((ExpressionType)props["ExpressionType"]) == ExpressionType.FreeExpression;
            ParameterUsage usage = (ParameterUsage)props["Usage"];
            object paramValue = props["Value"];
            DataSpec valueSpec = (DataSpec)props["ValueSpec"];
            string qty = (string)props["ValueQuantityName"];
            // Get the unit from the quantity if possible, if not use the one in the value (otherwise empty)
            Quantity quantityFromValue = paramValue as Quantity;
            string units = quantityFromValue != null ? quantityFromValue.Unit : string.Empty;

            bool derivedDependsFromOutput = false;
            //this is only needed for derived parameters
            bool isDerivedInputLinked = false;

            // Booleans and derived strings are never mirrored, so any existing mirror is removed
            // and listeners are told.
            if ((valueSpec is BooleanSpec) || (isDerived && (valueSpec is StringSpec)))
            {
                // remove boolean parameters, easiest to not have to deal with the wierd TRUE and FALSE values...
                // Same thing for derived String
                OnParameterDeleted(context, param);
                return;
            }
            
            if (isDerived)
            {
                // For derived parameters the expression text stands in for the value from here on.
                paramValue = props["Expression"];

                // not linked input parameter.. should be less processing but we need to rebuild the isDerivedInputLinked variable
                derivedDependsFromOutput = DerivedDependsFromOutputParameter(param.Name, (string)paramValue);
                if (usage == ParameterUsage.Input)
                {
                    // The container lock is suspended around the query and restored when the using
                    // block ends.
                    using (var cln = context.SuspendContainerLock(param.Container))
                    {
                        var parameterizedEntityPropertiesCollection = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, param, null);
                        isDerivedInputLinked = parameterizedEntityPropertiesCollection.Count != 0;
                    }
                }
            }

            // Adopt unit name  if value does not has a unit
            SetUnitNameToDefaultIfNull(context, qty, ref units);

            string paramIMID = context.Project.GetPersistentId(param).ToString();
            var unmanagedParam = GetUnmanagedParameter(paramIMID);

            // unmanagedparameter does not exist, create it
            if (unmanagedParam == null)
            {
                string errorMessage = (string)props["ErrorMessage"];
                // On creation, name is passed where the immutable id is expected, so the caption
                // and the immutableID attribute use the parameter name.
                CreatedUnmanagedParameter(valueSpec, paramValue, usage, isDerived, derivedDependsFromOutput, paramIMID, displayTxt, name, qty, units, errorMessage);

                // Let everyone know about this culprit...
                if (OnParameterSetChanged != null)
                {
                    OnParameterSetChanged.Invoke(name,
                                                  isDerived ? enumParameterSetChangeTypes.DerivedParameterCreated : 
                                                  enumParameterSetChangeTypes.ParameterCreated);
                }
            }
            else
            {
                if (modifiedProperties == null)
                    return;

                // make sure to update the display text and name, this was moved here, because it needs to be also done onCreate
                if (modifiedProperties.Contains("DisplayText"))
                {
                    ApplyNamePrefFromParameterItfNoLock(context, param, unmanagedParam);
                    context.EventManager.PublishAndWait(new DXParameterNameChangedEvent(context as IFullContext, "OnParameterModified"));
                }

                if (modifiedProperties.Contains("ValueSpec") || modifiedProperties.Contains("Value") || modifiedProperties.Contains("ValueQuantityName") || modifiedProperties.Contains("ExpressionType") || modifiedProperties.Contains("Expression") || modifiedProperties.Contains("ErrorMessage") || modifiedProperties.Contains("IsParameter"))
                {
                    // A null update on an output is skipped entirely, including any error message
                    // change.
                    if ((usage == ParameterUsage.Output) && (paramValue == null))
                    {
                        // if this is an output parameter and its value has been update with a null value
                        // we can safely avoid to do something with it
                        return;
                    }

                    // the error message can change even when the value does not
                    string errorMessage = (string)props["ErrorMessage"];
                    if (modifiedProperties.Contains("ErrorMessage"))
                    {
                        errorMessage = (string)props["ErrorMessage"];
                    }

                    string curErrorMessage;
                    lock (Addin.Locker)
                    {
                        curErrorMessage = UnmanagedParameterHelper.GetStringAttributeByName(unmanagedParam, "ParameterErrorMessage", "ParameterErrorMessage");
                    }

                    if (!string.IsNullOrEmpty(curErrorMessage) || !string.IsNullOrEmpty(errorMessage))
                    {
                        if (curErrorMessage != errorMessage)
                        {
                            lock (Addin.Locker)
                            {
                                UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "ParameterErrorMessage", "ParameterErrorMessage", errorMessage ?? string.Empty);
                            }
                            if (OnParameterSetChanged != null)
                            {
                                OnParameterSetChanged.Invoke(name, enumParameterSetChangeTypes.ErrorMessageChanged);
                            }
                        }

                    }
                    bool isUnmanagedDerived;
                    lock (Addin.Locker)
                    {
                        isUnmanagedDerived = UnmanagedParameterHelper.IsDerived(unmanagedParam);
                    }

                    // Switching between derived and non-derived needs a new kind of parameter, so
                    // the mirror is deleted and created again. Listeners get UsageChanged, then
                    // ParametersDeleted, then created, in that order.
                    if (isUnmanagedDerived != isDerived)
                    {
                        DeleteUnmanagedParameter(unmanagedParam);
                      
                        CreatedUnmanagedParameter(valueSpec, paramValue, usage, isDerived, derivedDependsFromOutput,
                                                  paramIMID, displayTxt, name, qty, units, errorMessage);

                        //let everyone know about this culprit
                        if (OnParameterSetChanged != null)
                        {
                            // Publish all the required informations in the right order
                            OnParameterSetChanged.Invoke(name, enumParameterSetChangeTypes.UsageChanged);
                            OnParameterSetChanged.Invoke(name, enumParameterSetChangeTypes.ParametersDeleted);
                            OnParameterSetChanged.Invoke(name, isDerived ? 
                                enumParameterSetChangeTypes.DerivedParameterCreated : 
                                enumParameterSetChangeTypes.ParameterCreated);
                            if (usage == ParameterUsage.Input)
                            {
                                OnParameterSetChanged.Invoke(name, enumParameterSetChangeTypes.DerivedInputExpressionChanged);
                            }
                            
                        }
                    }
                    // Do not delete an unmanaged parameter when its Usage has changed from Input to Output or vice versa...
                    // In this case we are just required to change the unmanaged parameter's ParameterNature.
                    //  (SGR BUG 325851) - exception is when valueSpec is boolean, simply remove the parameter since it confuses the VOV
                    else if (valueSpec is BooleanSpec)
                    {
                        DeleteUnmanagedParameter(unmanagedParam);

                        if (OnParameterSetChanged != null)
                        {
                            OnParameterSetChanged.Invoke(name, enumParameterSetChangeTypes.ParametersDeleted);
                        }
                        return;
                    }
                    else
                    {
                        if ((usage == ParameterUsage.Input) && valueSpec.IsIntegerSpec())
                        {
                            // We should not try to convert this parameter if it is already in one of the discrete states
                            ParameterNature intrinsicState =
                                UnmanagedParameterHelper.GetIntrinsicTypeAttributeValue(unmanagedParam);
                            // Conversion runs only once; a parameter that is already discrete
                            // keeps its levels.
                            if (intrinsicState != ParameterNature.DiscreteParameter)
                            {
                                ConvertContinuousToDiscreteIntegerParameter(unmanagedParam, valueSpec, paramValue);
                            }
                        }

                        string expressionToBeSet = null;
                        bool derivedExpressionChange = false;
                        if (isDerived)
                        {
                            expressionToBeSet = (string)paramValue;
                            // Checked before ModifyUnmanagedParameterValue, which writes the new
                            // expression; checking afterwards would always find them equal.
                            derivedExpressionChange = unmanagedParam.Expression != expressionToBeSet;
                       }

                        // Uses param.Name, while the create paths store the name as the immutable
                        // id.
                        ModifyUnmanagedParameterValue(unmanagedParam, isDerivedInputLinked, isDerived, derivedDependsFromOutput, valueSpec, paramValue, param.Name, qty, units);

                        if (derivedExpressionChange && OnParameterSetChanged != null)
                        {
                            List<string> impactedDerivedInput;
                            List<string> impactedDerivedOutput;
                            if (IdentifyImpactedDerived(context, param, out impactedDerivedInput,
                                                        out impactedDerivedOutput))
                            {
                                foreach (string impactedDerivedOuput in impactedDerivedOutput)
                                {
                                    OnParameterSetChanged(impactedDerivedOuput,
                                                          enumParameterSetChangeTypes.DerivedExpressionChanged);
                                }
                                foreach (string impactedDerivedInputs in impactedDerivedInput)
                                {
                                    OnParameterSetChanged(impactedDerivedInputs,
                                                          enumParameterSetChangeTypes.DerivedInputExpressionChanged);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static bool IdentifyImpactedDerived(IProtectedContext context, DataReference modifiedParameter, out List<string> impactedDerivedInputs, out List<string> impactedDerivedOutputs)
        {
            List<string> derivedInputId = new List<string>();
            List<string> derivedOutputImId = new List<string>();

            try
            {
                IEnumerable<DataReference> projectParams = context.Project.GetDataReferencesByType(modifiedParameter.Container, "Parameter");
                foreach (DataReference param in projectParams)
                {
                    bool isParam = (bool) context.Project.GetProperty(param, "IsParameter");
                    if (isParam)
                    {
                        var expressionType = (ExpressionType) context.Project.GetProperty(param, "ExpressionType");
                        if (expressionType == ExpressionType.FreeExpression)
                        {
                            ParameterUsage isInput = (ParameterUsage) context.Project.GetProperty(param, "Usage");
                            if (isInput == ParameterUsage.Input)
                            {
                                derivedInputId.Add(param.Name);
                            }
                            else
                            {
                                derivedOutputImId.Add(param.Name);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            impactedDerivedInputs = new List<string>();
            impactedDerivedOutputs = new List<string>();

            // Also initialises both out lists, so callers always get non-null lists.
            if ((derivedInputId.Count == 0) && (derivedOutputImId.Count == 0))
            {
                return false;
            }

            lock (Addin.Locker)
            {
                IParameterSetItf set = UnmanagedParameterHelper.ManagedParameterSet;
                if (set != null)
                {
                    ExpressionManager manager = new ExpressionManager();

                    // Add throws on a duplicate id for derived entries, while non-derived entries
                    // overwrite.
                    Dictionary<string, string> values = new Dictionary<string, string>(set.Count);

                    IDXParameterSetHelper enumerator = new DXParameterSetHelper();
                    enumerator.ParameterSet = set;
                    IParameterItf param = enumerator.First(ParameterSetFilter);
                    while (param != null)
                    {
                        string immutableId = Addin.GetParamImmutableIdFromIParameterItf(param);
                        if (UnmanagedParameterHelper.IsDerived(param))
                        {
                            values.Add(immutableId, param.Expression);
                        }
                        else
                        {
                            // Non-derived parameters enter the expression manager as a unit-less
                            // quantity of 1.0; only the dependency graph is needed here, not real
                            // values.
                            Quantity qty = new Quantity(1.0, string.Empty);
                            values[immutableId] = Convert.ToString(qty, CultureInfo.InvariantCulture);
                        }
                        param = enumerator.Next();
                    }

                    foreach (KeyValuePair<string, string> val in values)
                    {
                        manager.AddVariable(manager.GlobalScope, val.Key, val.Value, null, Variable.enumVariableType.Custom, false, null);
                    }

                    // extract the variables from parameter set, evaluate them in evaluation set for unit changing parameter and return
                    List<string> allVariables = new List<string>();
                    // Breadth-first walk over dependents: each round collects the dependents of
                    // the current round's variables, so transitive dependents of the modified
                    // parameter are reached. Each variable is queued at most once, so the walk ends
                    // when a round finds no new dependents.
                    List<string> tmpAllVariables = new List<string>(manager.GetDependentVariables(modifiedParameter.Name));
                    HashSet<string> visited = new HashSet<string>(tmpAllVariables);
                    while (tmpAllVariables.Count > 0)
                    {
                        foreach (string var in tmpAllVariables)
                        {
                            if (derivedInputId.Contains(var) && !impactedDerivedInputs.Contains(var))
                            {
                                impactedDerivedInputs.Add(var);
                            }
                            else if (derivedOutputImId.Contains(var) && !impactedDerivedOutputs.Contains(var))
                            {
                                impactedDerivedOutputs.Add(var);
                            }

                            foreach (string dependent in manager.GetDependentVariables(var))
                            {
                                if (visited.Add(dependent))
                                {
                                    allVariables.Add(dependent);
                                }
                            }
                        }
                        tmpAllVariables = allVariables;
                        allVariables = new List<string>();
                    }
                }
            }

            // True only when at least one derived parameter depends directly or indirectly on the
            // modified one.
            return impactedDerivedInputs.Count + impactedDerivedOutputs.Count > 0;
        }

        /// <summary>
        /// Function determines whether expression, that is passed in function, contains output variable.
        /// </summary>
        /// <param name="derivedIMID">Immutable id of the variable that will be replaced with derivedExpression.</param>
        /// <param name="derivedExpression">Expression of derived that should be tested</param>
        public static bool DerivedDependsFromOutputParameter(string derivedIMID, string derivedExpression)
        {
            lock (Addin.Locker)
            {
                List<string> outputImIDs = new List<string>();

                IParameterSetItf set = UnmanagedParameterHelper.ManagedParameterSet;
                if (set == null || set.Count == 0)
                {
                    return false;
                }

                ExpressionManager manager = new ExpressionManager();

                Dictionary<string, string> values = new Dictionary<string, string>(set.Count);

                IDXParameterSetHelper enumerator = new DXParameterSetHelper();
                enumerator.ParameterSet = set;
                IParameterItf param = enumerator.First(ParameterSetFilter);
                while (param != null)
                {
                    string immutableId = Addin.GetParamImmutableIdFromIParameterItf(param);
                    // The derived parameter itself is skipped here and added afterwards with the
                    // expression under test, so the check uses the new expression rather than the
                    // one stored in the set.
                    if (immutableId != derivedIMID)
                    {
                        if (UnmanagedParameterHelper.IsDerived(param))
                        {
                            values.Add(immutableId, param.Expression);
                        }
                        else
                        {
                            Quantity qty = new Quantity(1.0, string.Empty);
                            values[immutableId] = Convert.ToString(qty, CultureInfo.InvariantCulture);
                        }

                        // Only non-derived outputs count as targets; derived outputs are walked
                        // through via their own references.
                        if (UnmanagedParameterHelper.IsOutput(param) && !UnmanagedParameterHelper.IsDerived(param))
                        {
                            outputImIDs.Add(immutableId);
                        }
                    }
                    param = enumerator.Next();
                }

                // Added after the loop so an existing entry under the same id cannot clash with
                // it; the loop above skipped that id.
                values.Add(derivedIMID, derivedExpression);

                foreach (KeyValuePair<string, string> val in values)
                {
                    manager.AddVariable(manager.GlobalScope, val.Key, val.Value, null, Variable.enumVariableType.Custom, false, null);
                }

                // extract the variables from parameter set, evaluate them in evaluation set for unit changing parameter and return
                List<string> searchedExpressionVariables = new List<string>();
                List<string> otherExpressionVariables = new List<string>();
                // Starts from the variables the derived expression references and follows
                // references transitively; it returns true as soon as any reached variable is a
                // non-derived output.
                List<string> variableToProcess = new List<string>(manager.GetVariableReferences(derivedIMID));
                // this loop will search in all the set of parameters to drill inside them up to all output that are a reference to a formula...
                // for large parameter sets this may be inefficient
                while (variableToProcess.Count > 0)
                {
                    foreach (string var in variableToProcess)
                    {
                        searchedExpressionVariables.Add(var);
                        if (outputImIDs.Contains(var))
                        {
                            return true;
                        }
                        // <!> possible ERPERF bottleneck here when processing a large parameter set with a lot of variables per parameter
                        ReadOnlyCollection<string> impactsOutputParams = manager.GetVariableReferences(var);
                        foreach (string impactOutputRef in impactsOutputParams)
                        {
                            // Already visited variables are not queued again. This stops the walk
                            // from running forever when references form a cycle.
                            if (!searchedExpressionVariables.Contains(impactOutputRef))
                            {
                                otherExpressionVariables.Add(impactOutputRef);
                            }
                        }
                    }
                    variableToProcess = otherExpressionVariables;
                    otherExpressionVariables = new List<string>();
                }

                return false;
            }
        }
        
        #endregion
              
        #region Methods

        internal static string BuildParameterCaption(string immutableId, string displayText)
        {
            bool showBothNames = true;
            try
            {
                // Defaults to showing both names when the preference cannot be read.
                showBothNames = (bool)PreferencesHelper.Instance.GetDXPreference("DX_DisplayParameterFullName");
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("*+*+*+*+*+* Exception in BuildParameterCaption : " + e.ToString());
            }

            if (!showBothNames)
            {
                return immutableId;
            }
            // For example, P1 with display text Length gives "P1 - Length".
            return immutableId + " - " + displayText;
        }

        /// <summary>
        /// Apply name preference to corresponding unmanaged parameter.
        /// Unmanaged parameter is name and displaytext can be read from default property source. Unmanged parameter also has shadow attribute and caption for displaytext that is used for imitate parameter name preference.
        /// This subroutine checks for existence of attribute and udpates it or create it if attribute doesn't exist.
        /// </summary>
        /// <param name="context"> ProtectedCOntext that contain notification.</param>
        /// <param name="projectParam"> Project parameter</param>
        /// <param name="unmanagedParam">Corresponding unmanaged parameter. </param>
        private static void ApplyNamePrefFromParameterItfNoLock(IProtectedContext context, DataReference projectParam, IParameterItf unmanagedParam)
        {
            if (projectParam == null || unmanagedParam == null)
                return;

            string displayText = (string)context.Project.GetProperty(projectParam, "DisplayText");
            
            string captionName = BuildParameterCaption(projectParam.Name, displayText);
            SetUnmanagedParameterCaptionAndProjectDisplayTextAttribute(unmanagedParam, captionName, displayText);
            
            string paramType;

            lock (Addin.Locker)    
            {
                paramType = UnmanagedParameterHelper.IsInput(unmanagedParam) ? "InputParameter" : "OutputParameter";
                UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "ProjectDisplayText", "ProjectDisplayText", displayText);
            }

            // Also updates every DX-model data object of the same input or output kind that is
            // bound to this project parameter, so their captions match.
            foreach (DataContainerReference dc in context.Project.GetContainers())
            {
                if (dc.IsParametricDXModelContainer(context))
                {
                    IEnumerable<DataReference> inputParam;
                    using (var cln = context.ContainerReadLock(dc))
                    {
                        inputParam = context.Project.GetDataReferencesByType(dc, paramType);
                    }
                    foreach (DataReference param in inputParam)
                    {
                        IParameterItf pItf = context.Project.Bind<IParameterItf>(param);
                        try
                        {
                            var provider = Addin.GetProjectParameterFromIParameterItf(context, pItf);
                            if (provider == projectParam)
                            {
                                var dx = context.Project.Bind<DXParameterDataObject>(param);
                                dx.DisplayText = captionName;
                                dx.ProjectDisplayText = displayText;
                                SetUnmanagedParameterCaptionAndProjectDisplayTextAttribute(pItf, captionName, displayText);
                            }
                        }
                        catch (PersistentDataNotFoundException)
                        {
                        }
                    }
                }
            }
        }

        private static void SetUnmanagedParameterCaptionAndProjectDisplayTextAttribute(IParameterItf unmanagedParam, string newDisplayText, string projectDisplayText)
        {
            lock (Addin.Locker)
            {
                unmanagedParam.Caption = newDisplayText;
                UnmanagedParameterHelper.AddOrChangeAttribute(unmanagedParam, "ProjectDisplayText", "ProjectDisplayText", projectDisplayText);
            }
        }

        /// <summary>
        /// Check obsolete unmanaged parameters: if project parameter has been removed from project workspace then corresponding unmanaged parameter should be removed too.
        /// </summary>
        /// <param name="context">context of unmanaged parameters.</param>
        public void Refresh(IProtectedContext context)
        {
            // No sync runs while a non-imported context exists.
            if (Addin.HasNonImportedContext)
            {
                return;
            }

            // Delete obsolete unmanaged parameters in any case.
            CheckObsoleteParameters(context);

            DataContainerReference parametricDxModelContainer = context.Project.GetStaticContainer("Parameters");

            using (var cln = context.ContainerReadLock(parametricDxModelContainer))
            {
                foreach (DataReference param in context.Project.GetDataReferencesByType(parametricDxModelContainer, "Parameter"))
                {
                    OnParameterCreatedOrModified(context, param);
                }
            }
        }

        public void CheckObsoleteParameters(IProtectedContext context)
        {
            // Collected first and removed afterwards, since removing while walking the indexed set
            // would shift the indices.
            List<IParameterItf> toBeRemoved = CollectObsoleteParameters(context);

            DataContainerReference parametricDxModelContainer = context.Project.GetStaticContainer("Parameters");
            using (var cln = context.ContainerReadLock(parametricDxModelContainer))
            {
                foreach (IParameterItf unmanagedParam in toBeRemoved)
                {
                    var isDerived = false;
                    var immutableId = "";
                    lock (Addin.Locker)
                    {
                        isDerived = unmanagedParam.Nature == ParameterNature.DerivedParameter;
                        UnmanagedParameterHelper.ManagedParameterSet.Remove(unmanagedParam.ID);
                        immutableId = Addin.GetParamImmutableIdFromIParameterItf(unmanagedParam);
                    }
                    if (OnParameterSetChanged != null)
                    {
                        OnParameterSetChanged.Invoke(immutableId,
                          isDerived ? enumParameterSetChangeTypes.DerivedParameterDeleted :
                          enumParameterSetChangeTypes.ParametersDeleted);
                    }
                }
            }
        }

        private static List<IParameterItf> CollectObsoleteParameters(IProtectedContext context)
        {
            List<IParameterItf> toBeRemoved = new List<IParameterItf>();

            IParameterSetItf set = UnmanagedParameterHelper.ManagedParameterSet;
            if (set == null)
            {
                return toBeRemoved;
            }

            // If reading the count fails, the count stays zero and nothing is collected.
            var count = 0;
            try
            {
                count = set.Count;
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                TraceWriter.WriteLine("UnmanagedParameterSynchronizer.CollectObsoleteParameters: {0}", e.ToString());
            }

            for (int i = 0; i < count; i++)
            {
                IParameterItf param = UnmanagedParameterHelper.ManagedParameterSet[i];
                string id = UnmanagedParameterHelper.GetStringAttributeByName(param, "ManagedParameter", "ID");
                // Entries with no managed id are not mirrors and are never removed here.
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                PersistentDataId pId = new PersistentDataId(id);
                DataReference dataRef;
                try
                {
                    dataRef = context.Project.GetPersistedDataReference(pId);
                }
                catch
                {
                    toBeRemoved.Add(param);
                    continue;
                }

                if ((dataRef == null) || !dataRef.IsAlive)
                {
                    toBeRemoved.Add(param);
                }
            }

            return toBeRemoved;
        }

        #endregion

        #region Data members

        /// <summary>
        /// Enumeration filter passed to the parameter set helper by IdentifyImpactedDerived and
        /// DerivedDependsFromOutputParameter; both walks see only the parameters this filter lets
        /// through.
        /// </summary>
        const int ParameterSetFilter = 266240;

        readonly SystemOperationsObserver _systemOperationsObserver;
        bool _duringSwitch;
        bool _connected;
        #endregion


        #region Public events

        public event OnParameterSetChangedEventHandler OnParameterSetChanged;

        #endregion
    }

}
