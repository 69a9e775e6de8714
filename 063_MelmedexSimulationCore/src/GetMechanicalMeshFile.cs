/*
 * Looks up the container's data entity of type "MechanicalMeshFile" and returns a reference to it
 * through an Output<DataReference>. An instance holds two parameters: Container is the input and
 * DataEntity is the output slot. It also records, in a name list, which parameters were assigned
 * through the Set methods. Execute does the lookup under a read lock on the container, keeps the
 * first match and throws ArgumentException when there is none. The static Create, InvokeAsync and
 * InvokeAndWait helpers build an instance, fill both parameters and hand it to a query context;
 * the InvokeAndWait variants wait on that invocation and then read the Output.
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
    /// The query name, namespace and deprecated alias are all given here as string literals, so
    /// renaming the class does not change them.
    /// </summary>
    [QueryAttribute("GetMechanicalMeshFile", Namespace="Mechanical", DeprecatedAlias = "GetSimulationGeneralMesh")]
    [DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationModel", "GetMechanicalMeshFile")]
    public class GetMechanicalMeshFile : IQuery {
        /// <summary>
        /// Input parameter naming the container that Execute searches. Execute also reads its Name
        /// for the error message, so it has to be set before the query runs.
        /// </summary>
        [ParameterAttribute]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        /// <summary>
        /// Output slot marked as the return value; Execute calls Set on it without a null check.
        /// Every static helper that takes a Container fills it, and so do the instance Invoke
        /// methods. Only the parameterless Create leaves it null.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true)]
        public global::Melmedex.Core.Commands.Output<DataReference> DataEntity;
        
        /// <summary>
        /// Query to return the reference to the container&apos;s MechanicalMeshFile 
        ///             data entity.
        ///         </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            // An empty name asks for the class-level summary. Length is read before any
            // comparison, so a null name cannot be passed here.
            if ((paramName.Length == 0)) {
                return "<summary>\r\n Query to return the reference to the container's MechanicalMeshFile \r\n data entity.\r\n </summary>";
            }
            if ((paramName == "Container")) {
                return @"Reference to the owning container.";
            }
            if ((paramName == "DataEntity")) {
                return @"A reference to the requested MechanicalMeshFile data entity.";
            }
            // Any other name gets null, including a name that differs only in case, because string
            // == compares ordinally.
            return null;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        /// <summary>
        /// Backing list for the names of parameters assigned through SetContainer and
        /// SetDataEntity. It stays null until the first Set call or until _SpecifiedArguments_ is
        /// assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            // Creates the list on first use so the Set methods can always append. Nothing checks
            // for repeats, so calling SetContainer twice records "Container" twice.
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        
        /// <summary>
        /// Shares the backing list with the Set methods. Assigning builds a new List from the given
        /// names and discards whatever the Set methods had recorded; assigning null throws from the
        /// List constructor. Reading returns the field directly, so it yields null if neither a Set
        /// method nor an assignment has run.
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
        public static GetMechanicalMeshFile Create(DataContainerReference Container) {
            // The Output is created and attached before returning, so after the query has been
            // invoked the caller can read the result from retVal.DataEntity.
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            return retVal;
        }
        
        /// <returns>This query, configured with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMechanicalMeshFile Create() {
            // Both parameters stay null and no names are recorded. SetContainer and SetDataEntity
            // must be called before the query executes, because Execute uses both without checks.
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            return retVal;
        }

        /// <param name="new_Container">Reference to the owning container.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalMeshFile SetContainer(DataContainerReference new_Container) {
            // Assigns the parameter first and then records its name. Returning this allows
            // chaining, as in Create().SetContainer(c).SetDataEntity(o).
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalMeshFile SetDataEntity(Output<DataReference> new_DataEntity) {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        
        /// <summary>
        /// Runs the lookup itself; the static and instance Invoke helpers reach it only through the
        /// context they hand the query to.
        /// </summary>
        public void Execute(IQueryContext context) {
            // The read lock covers only the enumeration. The using block disposes it both on the
            // early return and when the loop ends without a match, so the exception below is
            // thrown after the lock is released.
            using (IDisposable _readLock0 = context.ContainerReadLock(Container)) {
                // Only the first reference of the requested type is used. The body returns on its
                // first pass, so when the container holds two "MechanicalMeshFile" entities the
                // second is never looked at.
                foreach (global::Melmedex.Core.DataModel.DataReference result_ in context.Project.GetDataReferencesByType(Container, "MechanicalMeshFile")) {
                    DataEntity.Set(result_);
                    return;
                }
            }
            // Reached only when the enumeration yielded nothing. DataEntity is left unset, and the
            // message names both the container and the missing type.
            throw new System.ArgumentException(Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "MechanicalMeshFile"));
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container) {
            // Returns the same Output object that Execute writes into, straight after handing the
            // query to the context. Its value can be read only once the invocation has finished.
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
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
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // WillBeWaitedFor is set because this overload blocks on the invocation below. The
            // configuration's other settings keep their defaults.
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Blocks on the object InvokeAsync returns, then reads the value that Execute stored
            // in the Output created above.
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // The progress monitor goes to the context directly and no InvokeConfiguration is
            // built, unlike the waiting overload that follows.
            context.InvokeAsync(progressMonitor, retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Here the monitor travels inside the configuration, because this call uses the
            // configuration overload of InvokeAsync rather than the one taking a monitor.
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // The caller's configuration is forwarded as it is; WillBeWaitedFor is not touched
            // because this overload does not wait.
            context.InvokeAsync(invokeConfiguration, retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // The parameter is reassigned to the result of Clone before the flag is set.
            // WillBeWaitedFor is therefore written on the returned object, not on the reference
            // the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // With no context argument, the query goes to CurrentContext.AsQueryContext. These
            // four overloads therefore depend on whichever context is current for the caller.
            CurrentContext.AsQueryContext.InvokeAsync(retVal);
            return new_DataEntity;
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Same steps as the explicit-context waiting overload: a fresh configuration with
            // WillBeWaitedFor set, then a wait and a read of the Output.
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, retVal).Wait();
            return new_DataEntity.Get();
        }
        
        /// <param name="Container">Reference to the owning container.</param>
        /// <param name="invokeConfiguration">Configuration options for this command invocation.</param>
        /// <returns>A generated command object with the given parameters.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container) {
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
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
            GetMechanicalMeshFile retVal = new GetMechanicalMeshFile();
            retVal.SetContainer(Container);
            Output<DataReference> new_DataEntity = new Output<DataReference>();
            retVal.SetDataEntity(new_DataEntity);
            // Clone comes before setting the flag, as in the explicit-context version, so the
            // configuration reference the caller passed in is not the one written to.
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
            // Instance methods keep an Output that is already assigned and create one only when it
            // is missing. Container is not set here, so it must have been set earlier through
            // SetContainer or Create.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            // Unlike the static waiting overloads, no configuration with WillBeWaitedFor is
            // passed. The query is invoked with the context's defaults and then waited on.
            context.InvokeAsync(this).Wait();
            return this.DataEntity.Get();
        }
        
        /// <summary>
        /// Invokes the query, setting all output parameters.
        /// </summary>
        /// <returns>The created Output object for DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context) {
            // Returns the Output without waiting. Its value is present only after the context has
            // run Execute.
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
            // Note the argument order, progress monitor first and then the context, which is the
            // reverse of the static overloads.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            // The monitor is passed directly, and again no WillBeWaitedFor flag is set before the
            // wait.
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.DataEntity.Get();
        }
        
        /// <param name="progressMonitor">An object tracking the progress of the command execution.</param>
        /// <returns>The created Output object for DataEntity.</returns>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context) {
            // Same guard as the other instance methods, so the returned Output is never null even
            // when SetDataEntity was never called.
            if ((this.DataEntity == null)) {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }
    }
}
