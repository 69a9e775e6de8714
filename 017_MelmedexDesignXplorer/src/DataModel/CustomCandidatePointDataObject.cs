namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a custom defined candidate point.
    /// </summary>
    [DataEntity(EntityType, Label = "Custom Candidate Point")]
    public class CustomCandidatePointDataObject : PointDataObject, IRefreshableEntity
    {
        /// <summary>
        /// Specifies the data entity type used for candidate point objects.
        /// </summary>
        public const string EntityType = "CustomCandidatePoint";

        /// <summary>
        /// Standard constructor.  Requires a specified unique data entity name and a container object.
        /// </summary>
        /// <param name="name">Unique string for this data entity.</param>
        /// <param name="owningContainer">The data container into which this data entity will be inserted.</param>
        public CustomCandidatePointDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Custom candidate points are the user-defined ones, so they stay editable, unlike
            // CandidatePointDataObject.
            Editable = true;
        }

        /// <summary>
        /// Indicates whether the candidate point supports the specified update source
        /// </summary>
        /// <param name="source">Update source</param>
        /// <returns>True if the candidate point supports the specified update source</returns>
        public override bool CanUpdate(OutputSource source)
        {
            // Only the response-surface source is decided here. Every other source falls through
            // to the base class rule.
            switch(source)
            {
                case OutputSource.ResponseSurface:
                    // A custom point can be updated from the response surface only while the
                    // ResponseSurfaceOptimizationContext flag is set.
                    return ResponseSurfaceOptimizationContext;
                default:
                    break;
            }
            // Any source other than ResponseSurface is left to PointDataObject.
            return base.CanUpdate(source);
        }

        #region IRefreshableEntity Members

        /// <summary>
        /// Refresh the evaluation container with the specified data change object.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="change"></param>
        /// <returns></returns>
        public bool Refresh(IFullContext context, IDataChange change)
        {
            // Only input-parameter property changes matter here. Any other change is ignored and
            // the method still reports success.
            InputParameterPropertiesDataChange paramChange = change as InputParameterPropertiesDataChange;
            if (paramChange != null)
            {
                InputParameterDataObject param = paramChange.InputParameter;
                List<string> props = new List<string>(paramChange.ModifiedProperties);
                // Manufacturable values were just switched off. The point's level-bound value is
                // turned back into a plain quantity so it no longer carries a level index.
                if((!param.UseManufacturableValues) &&
                    props.Contains("UseManufacturableValues"))
                {
                    EvaluationContainer container = Container as EvaluationContainer;
                    if (container == null)
                        return false;
                    // Points are keyed by the container's reference to the parameter, not by the
                    // parameter object itself.
                    DataReference paramRef = container.GetParameterDataReference(context, param.ID);
                    // A non-quantity value, such as a discrete level, cannot be converted. The
                    // refresh stops and reports false.
                    Quantity q = this.InputValues[paramRef].GetValue() as Quantity;
                    if(q == null)
                        return false;
                    // Only the wrapper type changes. The stored quantity stays the same, so the
                    // point keeps its number.
                    this.InputValues[paramRef] = new QuantityInputParameterValue(q);
                }
                else if (param.UseManufacturableValues)
                {
                    // Re-matching is needed when manufacturable values are switched on or when the
                    // list of values or its size changes. Any other property change on a
                    // manufacturable parameter leaves the point alone.
                    if (props.Contains("UseManufacturableValues") ||
                        props.Contains("NumberOfLevels") ||
                        props.Contains("ManufacturableValues"))
                    {
                        EvaluationContainer container = Container as EvaluationContainer;
                        if (container == null)
                            return false;
                        DataReference paramRef = container.GetParameterDataReference(context, param.ID);
                        Quantity q = this.InputValues[paramRef].GetValue() as Quantity;
                        if(q == null)
                            return false;

                        // dd is filled by the matching call but is not used here. Only the matched
                        // level index is kept.
                        double dd;
                        int lev;
                        double val = q.Value;
                        // The stored value must still equal one of the manufacturable values. If
                        // it does, it is rebound to that value's current level index, which may
                        // have moved when levels were added or removed.
                        if (param.ValueMatchesManufacturableValue(val, null, out dd, out lev))
                            InputValues[paramRef] = new ManufacturableInputParameterValue(q, lev);
                        else
                        {
                            // the manufacturable value has been removed...
                            IEvent mve = EventBuilder.BuildStandardMessageEvent(MessageType.Info,
                                "PointDeleted", "Refresh",
                                Message.Format("The point '{0}' has been deleted because the manufacturable value {1} is not defined anymore for {2}.",
                                    DisplayText, Addin.GetDisplayString(val), param.IMID), Container.ContainerReference);
                            // The point is deleted rather than snapped to another value. The info
                            // message is published only after the deletion command has finished.
                            DeleteCustomCandidatePointsCommand.InvokeAndWait(context, container.Model, new DataReference[]{GetDataReference()});
                            context.EventManager.PublishAndWait(mve);
                        }
                    }
                }
            }
            // Reaching this line means either no change applied or the change was handled. This
            // includes the branch that deletes the point.
            return true;
        }

        /// <summary>
        /// Refresh the evaluation container with the specified collection of data changes.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="changes"></param>
        /// <returns></returns>
        public bool Refresh(IFullContext context, IEnumerable<IDataChange> changes)
        {
            // Each change is refreshed on its own, in order. The result of each call is not
            // collected, so this overload always returns true.
            foreach (IDataChange dataChange in changes)
                Refresh(context, dataChange);
            return true;
        }

        #endregion
    }
}
