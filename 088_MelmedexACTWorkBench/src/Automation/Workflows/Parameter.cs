/*
 * Wraps a project parameter identified by a DataIdentifier and exposes its name, caption, value,
 * usage and underlying reference to workflow automation. No lookup is cached: every accessor first
 * resolves the identifier again through TryGetParameter, which asks GetDataEntityQuery for the
 * entity and succeeds only on a live DataReference. When that resolution fails, getters fall back
 * to an empty string, null or Unknown, and setters silently do nothing. All reads and writes are
 * blocking InvokeAndWait calls into the core and parameter-manager queries and commands.
 */
#region

using System;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Sdk;
using _ParameterUsage = Melmedex.ParameterManager.Data.ParameterUsage;
using ParameterUsage = Melmedex.ACT.Interfaces.Workflow.ParameterUsage;

#endregion

namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
    /// <summary>
    /// Represents a wrapper class over a parameter entity of the project
    /// </summary>
    [Published]
    public class Parameter : Core.Utilities.ACTMarshalByRefObject, IWBParameter
    {
        /// <summary>
        /// Identifier of the wrapped parameter; when it is null, every accessor takes its fallback
        /// result.
        /// </summary>
        DataIdentifier _id;

        public Parameter(DataIdentifier id)
        {
            _id = id;
        }

        #region Properties (3)

        /// <summary>
        /// Gets or sets the name associated with the parameter
        /// </summary>
        [Published]
        public string Name
        {
            get
            {
                DataReference parameter;
                // The name comes straight from the resolved reference, or is empty when the
                // parameter cannot be resolved.
                return TryGetParameter(out parameter)
                           ? parameter.Name
                           : "";
            }
            // Assignments are discarded and no command is issued.
            set
            {
                // the item is constructed already and the parameter name depends directly on that
            }
        }

        /// <summary>
        /// Gets or sets the caption associated with the parameter
        /// </summary>
        [Published]
        public string Caption
        {
            get
            {
                DataReference parameter;
                // The caption is stored in the entity's "DisplayText" property; the `as string`
                // cast yields null if that property holds something other than a string.
                return TryGetParameter(out parameter) ? Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(parameter, "DisplayText") as string : "";
            }
            set
            {
                DataReference parameter;
                // Nothing is written when the parameter cannot be resolved, so the assignment is
                // lost without an error.
                if (TryGetParameter(out parameter))
                    Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(parameter, "DisplayText", value);
            }
        }

        /// <summary>
        /// Gets or sets the parameter value
        /// </summary>
        [Published]
        public object Value
        {
            get
            {
                DataReference parameter;
                return TryGetParameter(out parameter) ? Melmedex.ParameterManager.Queries.GetParameterValueQuery.InvokeAndWait(parameter) : null;
            }
            set
            {
                DataReference parameter;

                if (TryGetParameter(out parameter))
                {
                    // The write goes into whichever design point is active at the time of the
                    // call.
                    var activeDP = Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait();

                    // The value is stored as text: Convert.ToString turns null into an empty
                    // string and formats numbers with the current culture, so 2.5 may be sent as
                    // "2.5" or "2,5".
                    Melmedex.ParameterManager.Commands.SetParameterInDesignPointCommand.InvokeAndWait(activeDP, parameter, Convert.ToString(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the parameter usage (input/output/both/none)
        /// </summary>
        [Published]
        public ParameterUsage Usage
        {
            get
            {
                var usage = ParameterUsage.Unknown;

                DataReference parameter;
                if (TryGetParameter(out parameter))
                {
                    // Since IWB_PARAM_INDESIGN==IWB_PARAM_OUTDESIGN, we cannot tell by just looking at the numeral value
                    // Therefore, we will need to check for _ParameterUsage
                    var indesign = (_ParameterUsage)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(parameter, "Usage");

                    // Output and AssignAndOutput both map to Output and Input maps to Input; any
                    // other stored value gives Unknown.
                    switch (indesign)
                    {
                        case _ParameterUsage.Output:
                        case _ParameterUsage.AssignAndOutput:
                            usage = ParameterUsage.Output;
                            break;
                        case _ParameterUsage.Input:
                            usage = ParameterUsage.Input;
                            break;
                        default:
                            usage = ParameterUsage.Unknown;
                            break;
                    }
                }

                return usage;
            }
            // Usage is read-only through this wrapper, so any assignment throws.
            set { throw new NotSupportedException("You cannot set the parameter Usage property."); }
        }

        /// <summary>
        /// Gets the user object
        /// </summary>
        [Published]
        public DataReference InternalObject
        {
            get
            {
                DataReference parameter;
                return TryGetParameter(out parameter) ? parameter : null;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Resolves the identifier through its string form on each call. An exception from the
        /// lookup is logged and reported as false. A result that is not a DataReference, or one
        /// that is not alive, also returns false, but without a log entry.
        /// </summary>
        private bool TryGetParameter(out DataReference parameter)
        {
            if (_id != null)
            {
                try
                {
                    var entity = Melmedex.Core.Commands.Standard.GetDataEntityQuery.InvokeAndWait(_id.ToString());
                    var paramRef = entity as DataReference;

                    if (paramRef != null)
                    {
                        if (paramRef.IsAlive)
                        {
                            parameter = paramRef;
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteError("Parameter no longer exists!", ex);
                }
            }

            parameter = null;
            return false;
        }

        #endregion
    }
}
