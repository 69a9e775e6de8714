/*
 * Looks up, inside one data container, the MapdlInputFile data entity whose name equals a given
 * string, and passes a reference to it back through an output slot. Callers set Container and
 * Name, attach an Output, then submit the command to a query context. Execute holds a read lock on
 * the container while it scans that container's MapdlInputFile references, stores the first match
 * in the output, and throws ArgumentException when none matches. The static InvokeAsync and
 * InvokeAndWait overloads build a new command and output on every call; the waiting ones block and
 * then read the result from the output. The Set methods also record each argument's name in a list
 * exposed through _SpecifiedArguments_.
 */
using System;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.MELMEDEX.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's MapdlInputFile 
    /// data entity.
    /// </summary>
    [DataContainerMethodForJournalingAttribute("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "GetMapdlInputFile")]
    [QueryAttribute("GetMapdlInputFile", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class GetMapdlInputFile : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// Container whose data references Execute searches; it is also the target of the read
        /// lock.
        /// </summary>
        private DataContainerReference container;
        /// <summary>
        /// Name compared against each reference's Name during the search.
        /// </summary>
        private string name;
        /// <summary>
        /// Output slot that Execute fills via Set, so it must be assigned before Execute runs. The
        /// invoke helpers and Create(Container, Name) assign it; Create() leaves it null.
        /// </summary>
        private Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> dataEntity;

        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public DataContainerReference Container
        {
            get
            {
                return this.container;
            }
            // Assigning through this property does not add "Container" to the specified-argument
            // list; only SetContainer does.
            set
            {
                this.container = value;
            }
        }
        /// <summary>
        /// Name of the MapdlInputFile.
        /// </summary>
        [Melmedex.Core.Commands.Parameter()]
        public string Name
        {
            get
            {
                return this.name;
            }
            // Same as Container: a direct assignment is not recorded as a specified argument,
            // unlike SetName.
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// A reference to the requested MapdlInputFile data entity.
        /// </summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true, ContainerType = "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", EntityType = "MapdlInputFile")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity
        {
            get
            {
                return this.dataEntity;
            }
            // Replacing the output after submission leaves callers that hold the earlier Output
            // reading from an object Execute never touches.
            set
            {
                this.dataEntity = value;
            }
        }
        /// <summary>
        /// Executes the command using the specified execution context
        /// </summary>
        /// <param name="context">Execution context.</param>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            // The read lock covers the whole enumeration and ends when the using block exits, both
            // on the early return and before the exception is thrown.
            using (context.ContainerReadLock(this.Container))
            {
                // References are checked in the order the project returns them, so with duplicate
                // names the first one wins. Example: with "a.dat" and "b.dat" in the container and
                // Name "b.dat", the loop skips the first and sets the second.
                foreach (Melmedex.Core.DataModel.DataReference reference in context.Project.GetDataReferencesByType(this.Container, "MapdlInputFile"))
                {
                    // String == is ordinal and case-sensitive: Name "A.dat" does not match
                    // "a.dat", which falls through to the exception.
                    if (reference.Name == this.Name)
                    {
                        this.DataEntity.Set(reference);
                        return;
                    }
                }
            }
            // Reached only when no reference of that type carries the requested name, including
            // when the container holds none at all.
            throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the MapdlInputFile {1}.", Container.Name, Name));
        }
        /// <summary>
        /// Text that _GetDocumentation_ returns when asked with an empty parameter name.
        /// </summary>
        const string classDocumentation = "<summary>\r\n Query to return the reference to the container's MapdlSetup \r\n data entity.\r\n </summary>";
        public bool _IsArgListProcessed_;
        /// <summary>
        /// The getter returns the backing list itself, which stays null until a Set method or this
        /// setter runs. The setter copies the given sequence into a new list.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Maps a parameter name to its help text. The empty string selects the class text, the
        /// three parameter names their own text, and any other name yields null. A null argument
        /// fails on Length.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return classDocumentation;
            else if (paramName == "Container") return "Reference to the owning container.";
            else if (paramName == "Name") return "Name of the MapdlInputFile.";
            else if (paramName == "DataEntity") return "A reference to the requested MapdlInputFile data entity.";
            return null;
        }

        /// <summary>
        /// Backing list for the specified-argument names. The names are appended in call order, and
        /// repeated Set calls add repeats; for example, calling SetName twice leaves "Name" twice.
        /// </summary>
        System.Collections.Generic.List<string> _argumentsList_;
        /// <summary>
        /// Creates the list lazily on first use, so the Set methods can always append to it.
        /// </summary>
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        /// <summary>
        /// Returns the output at once, without waiting. It holds the reference only after the
        /// submitted command has run Execute.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // Uses the context's default submission with no configuration or progress monitor.
            context.InvokeAsync(command);
            return output;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // A fresh configuration that only sets WillBeWaitedFor, so the other settings keep
            // their defaults.
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // Wait blocks the caller until the command finishes, so Get on the next line reads a
            // value Execute has already set. An exception from Execute surfaces through this wait.
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // Like the first InvokeAsync, but the progress monitor is passed to the context
            // alongside the command.
            context.InvokeAsync(progressMonitor, command);
            return output;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // Here the monitor travels inside the configuration instead of as a separate argument,
            // because the wait flag also has to be set.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // The caller's configuration is passed through unchanged; whether it is waited for
            // depends on what the caller put in it.
            context.InvokeAsync(invokeConfiguration, command);
            return output;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // WillBeWaitedFor is set on the object Clone returns rather than on the configuration
            // the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // These overloads take no context argument and submit through
            // CurrentContext.AsQueryContext instead.
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return output;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // Same blocking pattern as the context-taking InvokeAndWait, applied to the current
            // context.
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return output;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var command = new Queries.GetMapdlInputFile();
            command.SetContainer(Container);
            command.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataEntity(output);
            // Same clone-then-flag step as the context-taking overload before the blocking
            // submission.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }
        /// <summary>
        /// Returns a command with no arguments and no output. The instance Invoke methods attach an
        /// output if it is still null; other callers must call SetDataEntity before execution.
        /// </summary>
        public static GetMapdlInputFile Create()
        {
            return new GetMapdlInputFile();
        }
        /// <summary>
        /// Builds a ready-to-submit command with all three arguments recorded, in the order
        /// Container, Name, DataEntity.
        /// </summary>
        public static GetMapdlInputFile Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var output = new GetMapdlInputFile();
            output.SetContainer(Container);
            output.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntityReturn = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            output.SetDataEntity(DataEntityReturn);
            return output;
        }
        /// <summary>
        /// Fluent setter: it assigns the property, records "Container" as specified, and returns
        /// this so calls can be chained.
        /// </summary>
        public GetMapdlInputFile SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        public GetMapdlInputFile SetName(string new_Name)
        {
            this.Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }
        /// <summary>
        /// Records "DataEntity" even when called from the instance Invoke methods' null check
        /// below.
        /// </summary>
        public GetMapdlInputFile SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_DataEntity)
        {
            this.DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        /// <summary>
        /// Instance counterpart of the static helpers for a command built with Create or the Set
        /// methods; it adds an output only when none is attached, so an output set earlier is kept
        /// and filled.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.DataEntity == null)
            {
                this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            // Blocks until the command completes, so DataEntity.Get returns the stored reference.
            context.InvokeAsync(this).Wait();
            return this.DataEntity.Get();
        }
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.DataEntity == null)
            {
                this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            context.InvokeAsync(this);
            // Returns the command's own output object, which holds the reference once execution
            // finishes.
            return this.DataEntity;
        }
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.DataEntity == null)
            {
                this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            // Same as the context-only InvokeAndWait, but with the monitor passed to the context's
            // submission.
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.DataEntity.Get();
        }
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.DataEntity == null)
            {
                this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }
            // Non-blocking; the caller reads DataEntity after the command completes.
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }
    }
}
