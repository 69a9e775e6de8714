/*
 * Builds, fills and dispatches a query that asks a query context for the set of optimization
 * criteria of one model, with a flag that limits it to alive criteria. The static helpers each
 * create a fresh query and pass it through SetModel, SetAliveCriteriaOnly and
 * SetOptimizationCriteria. They then hand it to an IQueryContext, either one the caller gives or
 * CurrentContext.AsQueryContext, and return the Output holder at once or, after waiting, the value
 * read from it. Each setter stores its value and appends the argument's name to a list that is
 * created on first use and exposed as _SpecifiedArguments_, so the list records which arguments
 * were set and in what order. Create overloads build a query for later dispatch through the
 * instance InvokeAsync and InvokeAndWait methods, which attach an Output holder first when none is
 * set.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the DataReferenceSet of all of the existing OptimizationCriterion entities of the model.
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how to retrieve the objectives of an optimization model, as a set of OptimizationCriterion entities.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="DOP")
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     criteria = model.GetOptimizationCriteria()
    /// </code>
    /// </example>
    [Melmedex.Core.Commands.Query("GetOptimizationCriteria",
        Namespace = "Parameters",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization",
        "OptimizationModel", "GetOptimizationCriteria")]
    public class GetOptimizationCriteriaQuery : BaseGetOptimizationCriteriaQuery
    {
        /// <summary>
        /// Returns help text looked up by argument name: the empty string selects the summary and
        /// example for the whole query, and "Model" and "OptimizationCriteria" select their own
        /// lines. Matching uses string ==, which is ordinal and case-sensitive, so "model" does not
        /// match "Model".
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // In the verbatim strings below, each doubled quote yields one quote character, so the
            // returned example reads Name="DOP".
            if (paramName == "")
    return @"<summary>
 Get the DataReferenceSet of all of the existing OptimizationCriterion entities of the model.
 </summary> 
 <example>
 <para>
 The following example shows how to retrieve the objectives of an optimization model, as a set of OptimizationCriterion entities.
 </para>
 <code>
     system1 = GetSystem(Name=""DOP"")
     container = system1.GetContainer(ComponentName=""Optimization"")
     model = container.GetModel()
     criteria = model.GetOptimizationCriteria()
 </code>
 </example>";
else if (paramName == "Model")
    return @"Parent Optimization model";
else if (paramName == "OptimizationCriteria")
    return @"The DataReference of the OptimizationCriterion entities.";
            // Reached for every other name, including "AliveCriteriaOnly" and null, since null
            // equals none of the strings compared above.
            return null;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// Dispatches without waiting. The Output holder is created and attached before the context
        /// call, so the query carries it when dispatched. That same holder is returned right after
        /// InvokeAsync, and the context call's own return value is dropped, so callers read the
        /// result from the holder.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            // Each call creates its own holder, so the results of separate calls stay apart.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            context.InvokeAsync(query);
            return tempResult_0;
        }

        /// <summary>
        /// Does the same setup as InvokeAsync, then marks a new InvokeConfiguration with
        /// WillBeWaitedFor and blocks on the object the context returns. Get is called on the
        /// holder only after Wait has returned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, query).Wait();
            return tempResult_0.Get();
        }

        /// <summary>
        /// Passes the monitor straight to the context's monitor overload. The matching
        /// InvokeAndWait below instead places the monitor in an InvokeConfiguration, so that the
        /// monitor and WillBeWaitedFor travel in one configuration.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            context.InvokeAsync(progressMonitor, query);
            return tempResult_0;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, query).Wait();
            return tempResult_0.Get();
        }

        /// <summary>
        /// Hands the caller's configuration to the context unchanged; unlike the waiting form, this
        /// method sets no flag on it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            context.InvokeAsync(invokeConfiguration, query);
            return tempResult_0;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            // WillBeWaitedFor is set on the object Clone returns, and the parameter is reassigned
            // to that object, so the configuration the caller passed in is not the one that gets
            // the flag.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return tempResult_0.Get();
        }

        /// <summary>
        /// This overload and those below take no context. They dispatch through
        /// CurrentContext.AsQueryContext, which is read during each call, and otherwise match the
        /// context-taking forms above.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return tempResult_0;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfig = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, query).Wait();
            return tempResult_0.Get();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return tempResult_0;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            // Uses the same Clone-then-flag step as the context-taking overload, so the caller's
            // configuration object is not the one flagged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return tempResult_0.Get();
        }

        /// <summary>
        /// Returns a query on which no setter has run, so no name is recorded and
        /// _SpecifiedArguments_ yields null until a setter runs. No holder is attached here; the
        /// instance Invoke methods add one when OptimizationCriteria is null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetOptimizationCriteriaQuery Create()
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            return query;
        }

        /// <summary>
        /// Sets Model and attaches a holder but does not call SetAliveCriteriaOnly, so that flag
        /// keeps its existing value and its name is not recorded. For example, the recorded list
        /// reads Model, OptimizationCriteria.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetOptimizationCriteriaQuery Create(Melmedex.Core.DataModel.DataReference Model)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            return query;
        }

        /// <summary>
        /// Records all three names in setter order: Model, AliveCriteriaOnly, OptimizationCriteria.
        /// This is the same state the static Invoke methods build before dispatch.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetOptimizationCriteriaQuery Create(Melmedex.Core.DataModel.DataReference Model, bool AliveCriteriaOnly)
        {
            GetOptimizationCriteriaQuery query = new GetOptimizationCriteriaQuery();
            query.SetModel(Model);
            query.SetAliveCriteriaOnly(AliveCriteriaOnly);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> tempResult_0 = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            query.SetOptimizationCriteria(tempResult_0);
            return query;
        }

        /// <summary>
        /// Setters return this so calls can be chained, as in
        /// Create().SetModel(m).SetAliveCriteriaOnly(true). Each call appends the name even if it
        /// is already present, so calling SetModel twice lists "Model" twice while only the last
        /// value is kept.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetOptimizationCriteriaQuery SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        {
            this.Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetOptimizationCriteriaQuery SetAliveCriteriaOnly(bool new_AliveCriteriaOnly)
        {
            this.AliveCriteriaOnly = new_AliveCriteriaOnly;
            _arguments_.Add("AliveCriteriaOnly");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetOptimizationCriteriaQuery SetOptimizationCriteria(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> new_OptimizationCriteria)
        {
            this.OptimizationCriteria = new_OptimizationCriteria;
            _arguments_.Add("OptimizationCriteria");
            return this;
        }

        /// <summary>
        /// Runs a query built with Create or the setters. A holder is attached only if none is set,
        /// so a holder supplied earlier through SetOptimizationCriteria is the one filled and read.
        /// Unlike the static waiting forms, this method passes no InvokeConfiguration, so
        /// WillBeWaitedFor is not set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.OptimizationCriteria == null)
                this.SetOptimizationCriteria(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(this).Wait();
            return this.OptimizationCriteria.Get();
        }

        /// <summary>
        /// Returns the query's own holder right after dispatch. Calling this again on the same
        /// query reuses that holder rather than creating a new one.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.OptimizationCriteria == null)
                this.SetOptimizationCriteria(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(this);
            return this.OptimizationCriteria;
        }

        /// <summary>
        /// Takes the monitor before the context, which is the reverse of the parameter order in the
        /// static overloads.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.OptimizationCriteria == null)
                this.SetOptimizationCriteria(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.OptimizationCriteria.Get();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.OptimizationCriteria == null)
                this.SetOptimizationCriteria(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this);
            return this.OptimizationCriteria;
        }

        /// <summary>
        /// Backing list for the recorded argument names; it stays null until a setter first goes
        /// through _arguments_.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Creates the list on first access, so setters can always Add to it.
        /// </summary>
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
        /// The getter returns the backing list itself without creating it, so it yields null when
        /// no setter has run. The setter copies the given sequence into a new list, so later
        /// changes to the source do not show here, and a null value makes the List constructor
        /// throw ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

    }
}
