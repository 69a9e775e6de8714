/*
 * Defines a query with no arguments and no result holder, registered as
 * ObsoleteGetOptimizationCriteria with private exposure and journaled as the OptimizationModel
 * method GetObjectives. Its static InvokeAsync forms create a fresh query and return the
 * CommandAsyncResult that the chosen context returns. The InvokeAndWait forms wait on that result
 * and return nothing, so these methods pass no query data back to the caller. The context is
 * either supplied by the caller or taken from CurrentContext.AsQueryContext.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// The query name and the journaled method name differ here, whereas in
    /// GetOptimizationCriteriaQuery both read GetOptimizationCriteria. Exposure is Private rather
    /// than Public.
    /// </summary>
    [Melmedex.Core.Commands.Query("ObsoleteGetOptimizationCriteria",
        Namespace = "Parameters",
        Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization",
        "OptimizationModel", "GetObjectives")]
    public class ObsoleteGetOptimizationCriteriaQuery : BaseGetOptimizationCriteriaQuery
    {
        /// <summary>
        /// Returns null for every name, the empty string included, so this query supplies no help
        /// text.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// Returns the context's CommandAsyncResult directly; with no Output holder on this query,
        /// callers receive the dispatch result itself rather than a value holder.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return context.InvokeAsync(query);
        }

        /// <summary>
        /// Marks a new configuration with WillBeWaitedFor and blocks on the dispatch result,
        /// returning once Wait does.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, query).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return context.InvokeAsync(progressMonitor, query);
        }

        /// <summary>
        /// Puts the monitor into the same configuration as the wait flag, instead of using the
        /// monitor overload that the async form calls.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, query).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return context.InvokeAsync(invokeConfiguration, query);
        }

        /// <summary>
        /// Flags the object returned by Clone, and not the caller's argument, before dispatching.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }

        /// <summary>
        /// Uses CurrentContext.AsQueryContext, read on each call, in place of a caller-supplied
        /// context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync()
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, query).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            // Uses the same Clone-then-flag step as the context-taking form, so the caller's
            // configuration object is not the one flagged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }

        /// <summary>
        /// Returns an instance with nothing set; since this type has no setters, this is the same
        /// state the static methods dispatch.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ObsoleteGetOptimizationCriteriaQuery Create()
        {
            ObsoleteGetOptimizationCriteriaQuery query = new ObsoleteGetOptimizationCriteriaQuery();
            return query;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        /// <summary>
        /// The getter returns the backing field, which stays null until the setter runs because no
        /// member of this class adds names. The setter copies the sequence into a new list and
        /// throws ArgumentNullException when given null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

    }
}
