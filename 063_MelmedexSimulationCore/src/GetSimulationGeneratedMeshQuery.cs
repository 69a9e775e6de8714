/*
 * Finds the container's data entity of type "SimulationGeneratedMesh" and hands a reference to it
 * back through an Output<DataReference>. Container is the only input, and DataEntity is the output
 * slot that Execute fills. The Set methods record which parameters were assigned. Execute reads
 * the container under a read lock, keeps the first matching reference and throws ArgumentException
 * if none exists. The static helpers and the instance Invoke methods prepare the output, pass the
 * query to an explicit or current query context, and in the InvokeAndWait forms wait before
 * reading the result.
 */
namespace Melmedex.Simulation.Core {
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Scripting;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Locale = Melmedex.Core.Locale;
    
    /// <summary>
    /// Exposure is set to Hidden here, while the query name, namespace and journaling method name
    /// come from these string literals rather than from the class name.
    /// </summary>
    [QueryAttribute("GetSimulationGeneratedMesh", Namespace="Mechanical", Exposure=ExposureLevel.Hidden)]
    [DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationModel", "GetSimulationGeneratedMesh")]
    public class GetSimulationGeneratedMeshQuery : IQuery {
        /// <summary>
        /// The container that Execute searches for a "SimulationGeneratedMesh" entity. Its Name
        /// also feeds the error message, so it must be non-null when Execute runs.
        /// </summary>
        [ParameterAttribute]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        /// <summary>
        /// Receives the result through Set inside Execute, which has no null check. The
        /// parameterless Create leaves it null; every other path that invokes the query assigns a
        /// fresh Output first.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true)]
        public global::Melmedex.Core.Commands.Output<DataReference> DataEntity;
        
        /// <summary>
        /// Query to return the component reference for a given container and 
        ///             component base name. 
        ///         </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            // The empty string selects the class summary. Because Length is read first, passing
            // null here is not a supported input.
            if ((paramName.Length == 0)) {
                return "<summary>\r\n Query to return the component reference for a given container and \r\n component base name. \r\n </summary>";
            }
            if ((paramName == "Container")) {
                return @"Reference to the owning container.";
            }
            if ((paramName == "DataEntity")) {
                // Matches the exact, case-sensitive parameter name; any other name falls through
                // to null.
                return @"A reference to the requested data entity.";
            }
            return null;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        /// <summary>
        /// Holds the parameter names recorded by the Set methods. It is created lazily, so it is
        /// null on a fresh instance until something writes to it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            // Allocates the list on first access so appends never meet a null list. Repeated Set
            // calls append again, so names can appear more than once.
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        
        /// <summary>
        /// Assigning replaces the recorded names with a new List copied from the given sequence; a
        /// null sequence throws in the List constructor. Reading returns the raw field, so it can
        /// be null before any Set call.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            set {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
            get {
                return this._argumentsList_;
            }
        }

        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>This query, configured with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationGeneratedMeshQuery Create(DataContainerReference Container) {
            // Builds a ready-to-invoke query: the Container is set and a fresh Output is attached,
            // so the result can later be read from DataEntity.
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            return retVal;
        }
        
        /// <returns>This query, configured with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationGeneratedMeshQuery Create() {
            // Returns an instance with no parameters and an empty record of names. Both Set
            // methods must run before execution, or Execute fails on a null field.
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            return retVal;
        }

        /// <param name="new_Container">Reference to the owning container.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationGeneratedMeshQuery SetContainer(DataContainerReference new_Container) {
            // Assigns and then records the name. Returning the instance lets calls chain, for
            // example Create().SetContainer(c).SetDataEntity(o).
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationGeneratedMeshQuery SetDataEntity(Output<DataReference> new_DataEntity) {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        
        /// <summary>
        /// Performs the lookup when the context runs the query; the Invoke helpers only build the
        /// query and hand it over.
        /// </summary>
        public void Execute(IQueryContext context) {
            // The lock is scoped by using, so it is released on the early return inside the loop
            // and before the throw below when nothing matches.
            using (IDisposable _readLock0 = context.ContainerReadLock(Container)) {
                // The first reference of type "SimulationGeneratedMesh" wins. The loop returns
                // after storing it, so any later references of that type are ignored.
                foreach (global::Melmedex.Core.DataModel.DataReference result_ in context.Project.GetDataReferencesByType(Container, "SimulationGeneratedMesh")) {
                    DataEntity.Set(result_);
                    return;
                }
            }
            // Reached only when the container yields no reference of the type. The Output stays
            // unset and the message includes the container's Name.
            throw new System.ArgumentException(Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "SimulationGeneratedMesh"));
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container) {
            // The returned Output is the object Execute will write into. It is returned as soon as
            // the query is handed to the context, so read it only once that invocation has
            // completed.
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            context.InvokeAsync(retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // A new configuration is created only to set WillBeWaitedFor, since this overload
            // waits; every other setting stays at its default.
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Waits on what InvokeAsync returns and then reads the value Execute placed in the
            // Output created above.
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // Uses the context's monitor overload directly; no configuration object is involved in
            // the non-waiting form.
            context.InvokeAsync(progressMonitor, retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // The monitor is placed in the configuration because this call goes through the
            // configuration overload, which has no separate monitor argument.
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // Forwards the given configuration unchanged, since nothing here waits on the
            // invocation.
            context.InvokeAsync(invokeConfiguration, retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // Reassigning the parameter to Clone's result means WillBeWaitedFor is written on that
            // returned object and not on the reference the caller supplied.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // These four overloads take no context and use CurrentContext.AsQueryContext, so they
            // rely on a context being current for the caller.
            CurrentContext.AsQueryContext.InvokeAsync(retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Mirrors the explicit-context waiting overload: a fresh configuration flagged
            // WillBeWaitedFor, a wait, then a read of the Output.
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetSimulationGeneratedMeshQuery retVal = new GetSimulationGeneratedMeshQuery();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // Clone precedes the flag change for the same reason as in the explicit-context
            // version: the caller's reference is not the one modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
                
        /// <summary>
        /// Returns a DataReference of the output DataEntity.
        /// </summary>
        /// <returns>A DataReference of the output DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context) {
            // Keeps an existing Output and creates one only when it is missing, so the result
            // lands wherever DataEntity already points. Container must have been set beforehand.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            // No WillBeWaitedFor configuration is passed here, unlike the static waiting
            // overloads; the default invocation is simply waited on.
            context.InvokeAsync(this).Wait();
            return this.DataEntity.Get();
        }
        
        /// <summary>
        /// Invokes the query, setting all output parameters.
        /// </summary>
        /// <returns>The created Output object for DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context) {
            // Hands back the Output immediately; its value becomes available only after the
            // context has run Execute.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return this.DataEntity;
        }
        
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>A DataReference of the output DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context) {
            // The parameter order is monitor first and context second, the reverse of the static
            // overloads.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            // The monitor is passed to the context directly, and the invocation is then waited on
            // without a WillBeWaitedFor flag.
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.DataEntity.Get();
        }
        
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>The created Output object for DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context) {
            // Ensures the returned Output is non-null even when SetDataEntity was never called on
            // this instance.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }
    }
}
