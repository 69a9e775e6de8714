using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities;
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Represents the in-memory volatile data of a field variable.
    /// </summary>
    [DataEntity("FieldVariableDataObject", Exposure = ExposureLevel.None, JournalVariableName = "fieldVariable", IsPersistent = false)]
    public class FieldVariableDataObject : TypedAdapterDataObject<FieldVariableManager>
    {
        /// <summary>
        /// String representation of class entity type.
        /// </summary>
        public const string EntityType = "FieldVariableDataObject";

        /// <summary>
        /// Name of variable
        /// </summary>
        [Spec("VariableName", Exposure = ExposureLevel.None, Access = SpecAccess.View, IsPersistent = false)]
        public string VariableName;

        /// <summary>
        /// Variable quantity type
        /// </summary>
        [Spec("QuantityType", Exposure = ExposureLevel.None, Access = SpecAccess.View, IsPersistent = false)]
        public string QuantityType;

        /// <summary>
        /// Active unit
        /// </summary>
        [Spec("Unit", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string Unit;

        /// <summary>
        /// Value
        /// </summary>
        [Spec("Data", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string DataString;

        /// <summary>
        /// Lower limit
        /// </summary>
        [Spec("LowerLimit", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string LowerLimitString;

        /// <summary>
        /// Upper limit
        /// </summary>
        [Spec("UpperLimit", Exposure = ExposureLevel.None, IsPersistent = false)]
        public string UpperLimitString;

        /// <summary>
        /// Guards against unsubscribing twice when Dispose is called more than once.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Shut down the dataobject to release owership of the managed component
        /// </summary>
        public override void ShutdownDataObject()
        {
            base.ShutdownDataObject();
            this.Dispose();
        }

        /// <summary>
        /// Disposes the Dataobject
        /// </summary>
        public override void Dispose()
        {
            // Releases this class's event subscription before the base disposal runs.
            Dispose(true);
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        /// <summary>
        /// The disposing routine.
        /// </summary>
        /// <param name="disposing">If true, the call is from the library and not from GC.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The handler is detached only when the adapted object is loaded. Until it is
                // detached, the manager's event keeps a reference to this object.
                if (this.IsLoaded)
                {
                    this.AdaptedObject.DataModified -= this.FieldVariableDataObject_DataModified;
                }
            }
            _disposed = true;
        }

        /// <summary>
        /// Construct the data object and pass it to the base constructor
        /// </summary>
        /// <param name="name">The name of the data object</param>
        /// <param name="data">The field variable's data to adapt</param>
        /// <param name="container">The data container that owns this data object</param>
        public FieldVariableDataObject(string name, FieldVariableManager data, DataObjectContainer container)
            : base(data, name, container)
        {
            // Subscribes so that any change in the manager is reported as a property change here.
            // This is undone in Dispose.
            data.DataModified += this.FieldVariableDataObject_DataModified;
        }

        /// <summary>
        /// Handles the data object property lookup.
        /// </summary>
        /// <param name="propertyName">Name string of the requested property.</param>
        /// <param name="propertyValue">Object to hold the looked-up property value.</param>
        /// <returns>false if the lookup is not handled, true if it was handled.</returns>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            switch (propertyName)
            {
                case "DisplayText":
                    // The display text always follows the managed variable's own name, not the
                    // VariableName field.
                    propertyValue = this.AdaptedObject.VariableName;
                    return true;

                default:
                    break;
            }

            propertyValue = null;
            return false;
        }

        /// <summary>
        /// Assigns the dataobject's properties from the adapted object
        /// </summary>
        protected override void AssignDefaultPropertyValues()
        {
        }

        /// <summary>
        /// Handle the variable's modification event
        /// </summary>
        /// <param name="sender">The data object that had a variable modified</param>
        /// <param name="args">The event argument for the modification</param>
        private void FieldVariableDataObject_DataModified(object sender, DataModifiedEventArgs args)
        {
            // No property names are given, so the change is not limited to a named property.
            this.SignalPropertyChanges(new string[0]);
        }
    }
}
