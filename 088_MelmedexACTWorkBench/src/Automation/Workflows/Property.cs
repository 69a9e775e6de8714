/*
 * Wraps one named property of a data entity so workflow code can read and write it by name. The
 * entity is looked up again from its identifier on every access through TryGetEntity, which
 * succeeds only for a live DataReference. If that lookup fails, reads return null and writes are
 * dropped.
 */
#region

using System;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Sdk;

#endregion

namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
    /// <summary>
    /// Represents a wrapper class over a named property of a data entity
    /// </summary>
    [Published]
    public class Property : Core.Utilities.ACTMarshalByRefObject, IWBProperty
    {
        DataIdentifier _id;
        /// <summary>
        /// The property name used for every get and set; it is fixed at construction.
        /// </summary>
        string _name;

        public Property(DataIdentifier id, string name)
        {
            _id = id;
            _name = name;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name associated with the property.
        /// </summary>
        [Published]
        public string Name {
            get
            {
                return _name;
            }
            // Assignments are ignored, so the name cannot change after construction.
            set { }
        }

        [Published]
        public object Value
        {
            get
            {
                DataReference entity;
                // Reads the entity property named by Name, or returns null when the entity cannot
                // be resolved.
                return TryGetEntity(out entity) ? Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(entity, Name): null;
            }
            set
            {
                DataReference entity;
                // An unresolved entity makes the write a silent no-op.
                if (TryGetEntity(out entity))
                    Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(entity, Name, value);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exceptions from the lookup are logged and reported as false, while a result that is not
        /// a reference, or not alive, returns false with no log entry.
        /// </summary>
        private bool TryGetEntity(out DataReference entity)
        {
            if (_id != null)
            {
                try {
                    var result = Melmedex.Core.Commands.Standard.GetDataEntityQuery.InvokeAndWait(_id.ToString());

                    var entityRef = result as DataReference;
                    if (entityRef != null)
                    {
                        if (entityRef.IsAlive)
                        {
                            entity = entityRef;
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                     Log.WriteError("Entity no longer exists!", ex);
                }
            }

            entity = null;
            return false;
        }

        #endregion
    }
}
