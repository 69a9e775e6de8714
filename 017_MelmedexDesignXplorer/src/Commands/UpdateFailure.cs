/*
 * Records one failed design point: its name, the exception that caused the failure, and a failure
 * kind.
 */
#region using directives

using System;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    internal class UpdateFailure
    {
        #region Constructors

        internal UpdateFailure(string dpName, Exception ex, Types type)
        {
            DesignPointName = dpName;
            FailureException = ex;
            Type = type;
        }

        #endregion

        #region Internal Properties

        internal string DesignPointName { get; private set; }

        internal Exception FailureException { get; private set; }

        /// <summary>
        /// Empty when no exception was recorded.
        /// </summary>
        internal string FailureMessage
        {
            get
            {
                return FailureException != null ? FailureException.Message : string.Empty;
            }
        }

        internal Types Type { get; private set; }

        #endregion

        #region Nested Types

        /// <summary>
        /// Simulation and PostCalculation share their values with GeneralFailure and
        /// NonFatalFailure. A stored Simulation therefore compares equal to GeneralFailure, and the
        /// two names cannot be told apart from the value.
        /// </summary>
        internal enum Types
        {
            DebugFailure = 0,
            GeneralFailure = 1,
            FatalFailure = 2,
            NonFatalFailure = 3,

            // The kinds of design point failures: a simulation's (its direct outputs) and the
            // post-calculation's (its derived outputs).
            Simulation = GeneralFailure,
            PostCalculation = NonFatalFailure
        }

        #endregion
    }
}
