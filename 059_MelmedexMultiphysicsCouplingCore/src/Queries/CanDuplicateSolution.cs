using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    using Commands = Melmedex.Core.Commands;
    using DataSpecs = Melmedex.Core.DataSpecs;

    /// <summary>
    /// This is the implementation of the CanDuplicateSolution query.
    /// </summary>
    [Commands.Query("CanDuplicateSolution", Namespace = "MultiphysicsCoupling", Exposure = DataSpecs.ExposureLevel.Queryable)]
    public class CanDuplicateSolution : Commands.IQuery
    {
        /// <summary>
        /// The system properties of the source system
        /// </summary>
        [Commands.Parameter]
        public Dictionary<string, List<string>> DuplicatingSystemProperties;

        /// <summary>
        /// The system properties of the new system
        /// </summary>
        [Commands.Parameter]
        public Dictionary<string, List<string>> NewSystemProperties;

        /// <summary>
        /// True if the container can be duplicated, false if not
        /// </summary>
        [Commands.Parameter(IsReturnValue = true)]
        public Commands.Output<bool> CanDuplicate;

        /// <summary>
        /// The standard Execute method. IT SHOULD NOT NEED TO BE CALLED DIRECTLY
        /// but invoked through a call to queryContext.InvokeAndWait or ICommanContext.InvokeOutputCommand.
        /// </summary>
        public void Execute(Commands.IQueryContext context)
        {
            // The answer is always false, whatever the source and new system properties hold;
            // neither parameter is read, so solution data is never copied with the system.
            // SetIfNotNull only assigns when the output object is present, so a caller that
            // supplied no output gets no value and no error.
            CanDuplicate.SetIfNotNull(false);
        }
    }
}
