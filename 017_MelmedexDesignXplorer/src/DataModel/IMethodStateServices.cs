namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// To support securitization and synchronization of optimization method, equipped the MethodFeature with services to
    /// check if the optimization method requires an update and provides an updated contextual quick help Id within the context
    /// of this optimization method.
    /// </summary>
    public interface IMethodStateServices
    {
        /// <summary>
        /// List of reasons to check if the method is outdated.
        /// </summary>
        /// <returns>
        /// The set of reasons exposed by the method.
        /// </returns>
        IEnumerable<CannotRunReasons> CannotRunReasonsToCheck();

        /// <summary>
        /// Finds out the reason this method cannot be run.
        /// </summary>
        /// <param name="reason">One 'CannotRunReasons' value.</param>
        /// <param name="data">Parameters associated with the corresponding 'CannotRunReasons' value.</param>
        /// <param name="cannotRun">True if the methods cannot be run due to the provided 'CannotRunReasons' value.</param>
        /// <returns>
        /// True if the 'CannotRunReasons' value is supported and 'cannotRun' and 'data' are valid.
        /// </returns>
        bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun);

        /// <summary>
        /// Update the quick help Id to consider the flags 'CannotRunReasons'.
        /// Each method has potentially multiple quick help Id in function of its input property values.
        /// </summary>
        /// <param name="reasons">Flags of the state for the method.</param>
        /// <returns>The string key for the help.</returns>
        string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons);
    }

}
