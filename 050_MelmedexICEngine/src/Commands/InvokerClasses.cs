#pragma warning disable 1591


namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Provides facilities for calling the <see cref="AddSchemeFile" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class AddSchemeFileInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life. Setters write into it, and
        /// every InvokeAsync on the same instance sends that same dictionary, so values set for one
        /// call are still present for the next.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of AddSchemeFile
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="SchemeFilePath">The path of Scheme file to be used </param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String SchemeFilePath)
        { 
            // A fresh invoker is built for each static call, so arguments never carry over from
            // earlier calls.
            AddSchemeFileInvoker c = new AddSchemeFileInvoker();
            c.SetSchemeFilePath( SchemeFilePath );
            // Every invocation reads the public static Name field at call time; assigning that
            // field changes which command all invokers of this class run.
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of AddSchemeFile and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="SchemeFilePath">The path of Scheme file to be used </param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String SchemeFilePath)
        {
            AddSchemeFileInvoker c = new AddSchemeFileInvoker();
            c.SetSchemeFilePath( SchemeFilePath );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static AddSchemeFileInvoker Create()
        {
            // Create only builds an empty invoker. Arguments must be set through the setters
            // before InvokeAsync, or the command is sent without them.
            return new AddSchemeFileInvoker();
        }

        /// <summary>
        /// The path of Scheme file to be used 
        /// </summary>
        public AddSchemeFileInvoker SetSchemeFilePath(global::System.String SchemeFilePath)
        {
            // The key string must match the command's parameter name. Setting it again overwrites
            // the earlier value, so the last call wins. Null is stored as given.
            _args["SchemeFilePath"] = SchemeFilePath;
            // Returning this lets setters be chained after Create.
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting; the command's completion is reported only through the
            // returned result.
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "AddSchemeFile";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="DeleteCoupling" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class DeleteCouplingInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life, and repeated invocations
        /// on one instance resend it with whatever values were last set.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of DeleteCoupling
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="CouplingServerContainer">Coupling Server Container</param>
        /// <param name="CouplingClientContainer">Coupling Client Container</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        { 
            // A fresh invoker is built for each static call, so arguments never carry over from
            // earlier calls.
            DeleteCouplingInvoker c = new DeleteCouplingInvoker();
            // The server and client containers go under separate keys; swapping the two arguments
            // swaps their roles in the command.
            c.SetCouplingServerContainer( CouplingServerContainer );
            c.SetCouplingClientContainer( CouplingClientContainer );
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of DeleteCoupling and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="CouplingServerContainer">Coupling Server Container</param>
        /// <param name="CouplingClientContainer">Coupling Client Container</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            DeleteCouplingInvoker c = new DeleteCouplingInvoker();
            c.SetCouplingServerContainer( CouplingServerContainer );
            c.SetCouplingClientContainer( CouplingClientContainer );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static DeleteCouplingInvoker Create()
        {
            return new DeleteCouplingInvoker();
        }

        /// <summary>
        /// Coupling Server Container
        /// </summary>
        public DeleteCouplingInvoker SetCouplingServerContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            // The key string must match the command's parameter name; a second call overwrites the
            // first value.
            _args["CouplingServerContainer"] = CouplingServerContainer;
            return this;
        }
        
        /// <summary>
        /// Coupling Client Container
        /// </summary>
        public DeleteCouplingInvoker SetCouplingClientContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            _args["CouplingClientContainer"] = CouplingClientContainer;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "DeleteCoupling";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="CreateDuplicateICESysCommand" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class CreateDuplicateICESysCommandInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life, and repeated invocations
        /// on one instance resend it, including any output holder already set.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of CreateDuplicateICESysCommand
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="SystemIn">System to duplicate</param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference SystemIn)
        { 
            CreateDuplicateICESysCommandInvoker c = new CreateDuplicateICESysCommandInvoker();
            c.SetSystemIn( SystemIn );
            // The output holder is created and registered before the command starts, because the
            // command fills the holder it finds under "SystemOut" in the arguments. If
            // SetSystemOut ran after InvokeAsync, the command would not find the holder.
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> SystemOut = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetSystemOut(SystemOut);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
            // The caller gets the holder at once while the command may still be running. The
            // invocation result is not kept, so the caller has no handle to wait on here; the
            // holder is filled only once the command has run.
            return SystemOut;
        }

        /// <summary>
        /// Immediately begins execution of CreateDuplicateICESysCommand and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="SystemIn">System to duplicate</param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference SystemIn)
        {
            CreateDuplicateICESysCommandInvoker c = new CreateDuplicateICESysCommandInvoker();
            c.SetSystemIn( SystemIn );
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> SystemOut = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetSystemOut(SystemOut);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
            // Get is read only after Wait returns, so the command has had its chance to fill the
            // holder.
            return SystemOut.Get();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static CreateDuplicateICESysCommandInvoker Create()
        {
            return new CreateDuplicateICESysCommandInvoker();
        }

        /// <summary>
        /// System to duplicate
        /// </summary>
        public CreateDuplicateICESysCommandInvoker SetSystemIn(global::Melmedex.Core.DataModel.DataReference SystemIn)
        {
            _args["SystemIn"] = SystemIn;
            return this;
        }

        /// <summary>
        /// Duplicated System
        /// </summary>
        public CreateDuplicateICESysCommandInvoker SetSystemOut(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> SystemOut)
        {
            // The holder is stored itself, not a value, so the command can write its result into
            // it.
            _args["SystemOut"] = SystemOut;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "CreateDuplicateICESysCommand";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="CreateICEComponent" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class CreateICEComponentInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life, and repeated invocations
        /// on one instance resend it with whatever values were last set.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of CreateICEComponent
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Name">The component's name.  Note: Not necessarily the java class name.</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String Name, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        { 
            CreateICEComponentInvoker c = new CreateICEComponentInvoker();
            // Here Name is the component name argument, not the command name; it is stored under
            // the "Name" argument key.
            c.SetName( Name );
            // The caller supplies the holder for the created container, so the caller keeps the
            // only reference to the command's output.
            c.SetCreatedContainer( CreatedContainer );
            // The parameter called Name hides the static Name field inside this method, so the
            // field is named through the class here; an unqualified Name would send the component
            // name as the command name.
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateICEComponentInvoker.Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of CreateICEComponent and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Name">The component's name.  Note: Not necessarily the java class name.</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String Name, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateICEComponentInvoker c = new CreateICEComponentInvoker();
            c.SetName( Name );
            c.SetCreatedContainer( CreatedContainer );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateICEComponentInvoker.Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static CreateICEComponentInvoker Create()
        {
            return new CreateICEComponentInvoker();
        }

        /// <summary>
        /// The component's name.  Note: Not necessarily the java class name.
        /// </summary>
        public CreateICEComponentInvoker SetName(global::System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        /// <summary>
        /// The holder is stored itself, not a value, so the command can write its result into it.
        /// </summary>
        public CreateICEComponentInvoker SetCreatedContainer(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // No parameter hides the static field in this instance method, so Name here is the
            // command name "CreateICEComponent".
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "CreateICEComponent";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="CreateICESetupComponent" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class CreateICESetupComponentInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life, and repeated invocations
        /// on one instance resend it with whatever values were last set.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of CreateICESetupComponent
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Name">The component's name.  Note: Not necessarily the java class name.</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String Name, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        { 
            CreateICESetupComponentInvoker c = new CreateICESetupComponentInvoker();
            // Here Name is the component name argument, not the command name; it is stored under
            // the "Name" argument key.
            c.SetName( Name );
            // The caller supplies the holder for the created container, so the caller keeps the
            // only reference to the command's output.
            c.SetCreatedContainer( CreatedContainer );
            // The parameter called Name hides the static Name field inside this method, so the
            // field is named through the class here; an unqualified Name would send the component
            // name as the command name.
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateICESetupComponentInvoker.Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of CreateICESetupComponent and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Name">The component's name.  Note: Not necessarily the java class name.</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::System.String Name, global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateICESetupComponentInvoker c = new CreateICESetupComponentInvoker();
            c.SetName( Name );
            c.SetCreatedContainer( CreatedContainer );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateICESetupComponentInvoker.Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static CreateICESetupComponentInvoker Create()
        {
            return new CreateICESetupComponentInvoker();
        }

        /// <summary>
        /// The component's name.  Note: Not necessarily the java class name.
        /// </summary>
        public CreateICESetupComponentInvoker SetName(global::System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        /// <summary>
        /// The holder is stored itself, not a value, so the command can write its result into it.
        /// </summary>
        public CreateICESetupComponentInvoker SetCreatedContainer(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // No parameter hides the static field in this instance method, so Name here is the
            // command name "CreateICESetupComponent".
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "CreateICESetupComponent";
    }

}
namespace Melmedex.ICEngine.Commands.DataTransfer
{
    /// <summary>
    /// Provides facilities for calling the <see cref="AcquireICEDataConnection" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class AcquireICEDataConnectionInvoker
    {
        /// <summary>
        /// Each invoker owns one argument dictionary for its whole life, and repeated invocations
        /// on one instance resend it with whatever values were last set.
        /// </summary>
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of AcquireICEDataConnection
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to perform data transfer with</param>
        /// <param name="DataType">The data type to be transferred</param>
        public static global::Melmedex.Core.Commands.Output<global::System.Guid> InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String DataType)
        { 
            AcquireICEDataConnectionInvoker c = new AcquireICEDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetDataType( DataType );
            // The key holder is registered under "ConnectionKey" before the command starts, so the
            // command can write the new key into it.
            global::Melmedex.Core.Commands.Output<global::System.Guid> ConnectionKey = new global::Melmedex.Core.Commands.Output<global::System.Guid>();
            // SetConnectionKey accepts any object; here it receives the Output<Guid> holder, which
            // the command fills. Release and Retrieve pass the key itself under the same argument
            // name.
            c.SetConnectionKey(ConnectionKey);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
            // The key is returned as a holder while the command may still be running; the
            // invocation result is not kept, so the caller cannot wait on it through this method.
            return ConnectionKey;
        }

        /// <summary>
        /// Immediately begins execution of AcquireICEDataConnection and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to perform data transfer with</param>
        /// <param name="DataType">The data type to be transferred</param>
        public static global::System.Guid InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String DataType)
        {
            AcquireICEDataConnectionInvoker c = new AcquireICEDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetDataType( DataType );
            global::Melmedex.Core.Commands.Output<global::System.Guid> ConnectionKey = new global::Melmedex.Core.Commands.Output<global::System.Guid>();
            c.SetConnectionKey(ConnectionKey);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
            // Get is read only after Wait returns. The key is meant to be passed later to the
            // Retrieve and Release commands together with the same Entity.
            return ConnectionKey.Get();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static AcquireICEDataConnectionInvoker Create()
        {
            return new AcquireICEDataConnectionInvoker();
        }

        /// <summary>
        /// The component to perform data transfer with
        /// </summary>
        public AcquireICEDataConnectionInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The data type to be transferred
        /// </summary>
        public AcquireICEDataConnectionInvoker SetDataType(global::System.String DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }
        
        /// <summary>
        /// The key to be used in future RetrieveICEData commands
        /// </summary>
        public AcquireICEDataConnectionInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            // The value is stored as given under "ConnectionKey"; here that is the output holder
            // the command fills, not a key value.
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "AcquireICEDataConnection";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="AcquireICESetupDataConnection" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class AcquireICESetupDataConnectionInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of AcquireICESetupDataConnection
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to perform data transfer with</param>
        /// <param name="DataType">The data type to be transferred</param>
        public static global::Melmedex.Core.Commands.Output<global::System.Guid> InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String DataType)
        { 
            AcquireICESetupDataConnectionInvoker c = new AcquireICESetupDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetDataType( DataType );
            global::Melmedex.Core.Commands.Output<global::System.Guid> ConnectionKey = new global::Melmedex.Core.Commands.Output<global::System.Guid>();
            // SetConnectionKey accepts any object; here it receives the Output<Guid> holder, which
            // the command fills.
            c.SetConnectionKey(ConnectionKey);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
            // The key is returned as a holder while the command may still be running; the
            // invocation result is not kept, so the caller cannot wait on it through this method.
            return ConnectionKey;
        }

        /// <summary>
        /// Immediately begins execution of AcquireICESetupDataConnection and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to perform data transfer with</param>
        /// <param name="DataType">The data type to be transferred</param>
        public static global::System.Guid InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String DataType)
        {
            AcquireICESetupDataConnectionInvoker c = new AcquireICESetupDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetDataType( DataType );
            global::Melmedex.Core.Commands.Output<global::System.Guid> ConnectionKey = new global::Melmedex.Core.Commands.Output<global::System.Guid>();
            c.SetConnectionKey(ConnectionKey);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
            // Get is read only after Wait returns, once the command has had its chance to fill the
            // holder.
            return ConnectionKey.Get();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static AcquireICESetupDataConnectionInvoker Create()
        {
            return new AcquireICESetupDataConnectionInvoker();
        }

        /// <summary>
        /// The component to perform data transfer with
        /// </summary>
        public AcquireICESetupDataConnectionInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The data type to be transferred
        /// </summary>
        public AcquireICESetupDataConnectionInvoker SetDataType(global::System.String DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }
        
        /// <summary>
        /// The key to be used in future RetrieveICEData commands
        /// </summary>
        public AcquireICESetupDataConnectionInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            // The value is stored as given under "ConnectionKey"; here that is the output holder
            // the command fills, not a key value.
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "AcquireICESetupDataConnection";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="ReleaseICEDataConnection" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class ReleaseICEDataConnectionInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of ReleaseICEDataConnection
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to release a connection from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        { 
            ReleaseICEDataConnectionInvoker c = new ReleaseICEDataConnectionInvoker();
            c.SetEntity( Entity );
            // The key is passed as a plain object and sent unchanged, with no check here; the
            // command receives whatever value the caller gives.
            c.SetConnectionKey( ConnectionKey );
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of ReleaseICEDataConnection and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to release a connection from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        {
            ReleaseICEDataConnectionInvoker c = new ReleaseICEDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetConnectionKey( ConnectionKey );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static ReleaseICEDataConnectionInvoker Create()
        {
            return new ReleaseICEDataConnectionInvoker();
        }

        /// <summary>
        /// The component to release a connection from
        /// </summary>
        public ReleaseICEDataConnectionInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The key that was provided from a previous AcquireICEDataConnection command
        /// </summary>
        public ReleaseICEDataConnectionInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            // Here the value stored under "ConnectionKey" is the key itself, unlike the acquire
            // commands, where the same name holds an output holder.
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "ReleaseICEDataConnection";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="ReleaseICESetupDataConnection" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class ReleaseICESetupDataConnectionInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of ReleaseICESetupDataConnection
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to release a connection from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        { 
            ReleaseICESetupDataConnectionInvoker c = new ReleaseICESetupDataConnectionInvoker();
            c.SetEntity( Entity );
            // The key is passed as a plain object and sent unchanged, with no check here; the
            // command receives whatever value the caller gives.
            c.SetConnectionKey( ConnectionKey );
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of ReleaseICESetupDataConnection and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to release a connection from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        {
            ReleaseICESetupDataConnectionInvoker c = new ReleaseICESetupDataConnectionInvoker();
            c.SetEntity( Entity );
            c.SetConnectionKey( ConnectionKey );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static ReleaseICESetupDataConnectionInvoker Create()
        {
            return new ReleaseICESetupDataConnectionInvoker();
        }

        /// <summary>
        /// The component to release a connection from
        /// </summary>
        public ReleaseICESetupDataConnectionInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The key that was provided from a previous AcquireICEDataConnection command
        /// </summary>
        public ReleaseICESetupDataConnectionInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "ReleaseICESetupDataConnection";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="RetrieveICEData" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class RetrieveICEDataInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of RetrieveICEData
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to retrieve data from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        { 
            RetrieveICEDataInvoker c = new RetrieveICEDataInvoker();
            c.SetEntity( Entity );
            // The key is passed as a plain object and sent unchanged, with no check here; the
            // command receives whatever value the caller gives.
            c.SetConnectionKey( ConnectionKey );
            // The data holder is registered under "Data" before the command starts so the command
            // can write the retrieved reference into it.
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetData(Data);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
            // The holder is returned while the command may still be running; the invocation result
            // is not kept, so the caller cannot wait on it through this method.
            return Data;
        }

        /// <summary>
        /// Immediately begins execution of RetrieveICEData and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to retrieve data from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        {
            RetrieveICEDataInvoker c = new RetrieveICEDataInvoker();
            c.SetEntity( Entity );
            c.SetConnectionKey( ConnectionKey );
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetData(Data);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
            // Get is read only after Wait returns.
            return Data.Get();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static RetrieveICEDataInvoker Create()
        {
            return new RetrieveICEDataInvoker();
        }

        /// <summary>
        /// The component to retrieve data from
        /// </summary>
        public RetrieveICEDataInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The key that was provided from a previous AcquireICEDataConnection command
        /// </summary>
        public RetrieveICEDataInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        /// <summary>
        /// The holder is stored itself, not a value, so the command can write the retrieved
        /// reference into it.
        /// </summary>
        public RetrieveICEDataInvoker SetData(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "RetrieveICEData";
    }

    /// <summary>
    /// Provides facilities for calling the <see cref="RetrieveICESetupData" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class RetrieveICESetupDataInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of RetrieveICESetupData
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to retrieve data from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        { 
            RetrieveICESetupDataInvoker c = new RetrieveICESetupDataInvoker();
            c.SetEntity( Entity );
            // The key is passed as a plain object and sent unchanged, with no check here; the
            // command receives whatever value the caller gives.
            c.SetConnectionKey( ConnectionKey );
            // The data holder is registered under "Data" before the command starts so the command
            // can write the retrieved reference into it.
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetData(Data);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
            // The holder is returned while the command may still be running; the invocation result
            // is not kept, so the caller cannot wait on it through this method.
            return Data;
        }

        /// <summary>
        /// Immediately begins execution of RetrieveICESetupData and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="Entity">The component to retrieve data from</param>
        /// <param name="ConnectionKey">The key that was provided from a previous AcquireICEDataConnection command</param>
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.Object ConnectionKey)
        {
            RetrieveICESetupDataInvoker c = new RetrieveICESetupDataInvoker();
            c.SetEntity( Entity );
            c.SetConnectionKey( ConnectionKey );
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            c.SetData(Data);
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
            // Get is read only after Wait returns.
            return Data.Get();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static RetrieveICESetupDataInvoker Create()
        {
            return new RetrieveICESetupDataInvoker();
        }

        /// <summary>
        /// The component to retrieve data from
        /// </summary>
        public RetrieveICESetupDataInvoker SetEntity(global::Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// The key that was provided from a previous AcquireICEDataConnection command
        /// </summary>
        public RetrieveICESetupDataInvoker SetConnectionKey(global::System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        
        /// <summary>
        /// The holder is stored itself, not a value, so the command can write the retrieved
        /// reference into it.
        /// </summary>
        public RetrieveICESetupDataInvoker SetData(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "RetrieveICESetupData";
    }

}
namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// Provides facilities for calling the <see cref="CreateCoupling" /> command
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public partial class CreateCouplingInvoker
    {
        private global::Melmedex.Core.Commands.ArgumentDictionary _args = new global::Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>
        /// Immediately begins execution of CreateCoupling
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="CouplingServerContainer">Coupling Server Container</param>
        /// <param name="CouplingClientContainer">Coupling Client Container</param>
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        { 
            CreateCouplingInvoker c = new CreateCouplingInvoker();
            // The server and client containers go under separate keys; swapping the two arguments
            // swaps their roles in the command.
            c.SetCouplingServerContainer( CouplingServerContainer );
            c.SetCouplingClientContainer( CouplingClientContainer );
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args);
        }

        /// <summary>
        /// Immediately begins execution of CreateCoupling and immediately waits for execution to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        /// <param name="CouplingServerContainer">Coupling Server Container</param>
        /// <param name="CouplingClientContainer">Coupling Client Container</param>
        public static void InvokeAndWait( global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            CreateCouplingInvoker c = new CreateCouplingInvoker();
            c.SetCouplingServerContainer( CouplingServerContainer );
            c.SetCouplingClientContainer( CouplingClientContainer );
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, c._args).Wait();
        }

        /// <summary>
        /// Creates an instance of this invoker
        /// </summary>
        public static CreateCouplingInvoker Create()
        {
            return new CreateCouplingInvoker();
        }

        /// <summary>
        /// Coupling Server Container
        /// </summary>
        public CreateCouplingInvoker SetCouplingServerContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            _args["CouplingServerContainer"] = CouplingServerContainer;
            return this;
        }
        
        /// <summary>
        /// Coupling Client Container
        /// </summary>
        public CreateCouplingInvoker SetCouplingClientContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            _args["CouplingClientContainer"] = CouplingClientContainer;
            return this;
        }

        /// <summary>
        /// Wait for this task to complete
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Immediately begins execution
        /// </summary>
        /// <param name="context">The context used to invoke this command</param>
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns without waiting; the command's completion is reported only through the
            // returned result.
            return ((global::Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        /// <summary>
        /// The command name
        /// </summary>
        public static string Name = "CreateCoupling";
    }

}
