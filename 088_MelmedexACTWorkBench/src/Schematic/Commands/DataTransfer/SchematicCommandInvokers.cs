/*
 * Wraps twelve named commands in builder classes that gather typed arguments into a string-keyed
 * ArgumentDictionary and pass the command name with that dictionary to an IProtectedContext. Every
 * class offers two routes. Its static InvokeAsync and InvokeAndWait overloads build a fresh
 * invoker from their parameters in one call. Its Create factory starts a chain of setters that
 * fill the dictionary before an instance InvokeAsync or InvokeAndWait sends it. The waiting forms
 * call Wait on the CommandAsyncResult the context returns, so the caller is blocked until the
 * command is done. Commands that produce data receive an Output holder among their arguments, and
 * that holder is read after waiting.
 */
namespace Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends the RetrieveData command with an entity, a connection key and an Output that
        /// receives a DataReference. Unlike most invokers here, its static overloads create that
        /// Output themselves rather than taking it from the caller, and they hand it or its value
        /// back.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class RetrieveDataInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
            {
                // A new invoker per call gives each static invocation its own argument dictionary,
                // so two static calls never share arguments.
                RetrieveDataInvoker invoker = new RetrieveDataInvoker();
                invoker.SetEntity(Entity);
                invoker.SetConnectionKey(ConnectionKey);

                // The Output is created and stored under the Data key before the context is
                // called, because the context receives only the dictionary. If it were added
                // afterwards, the dictionary handed over would lack the Data entry.
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
                invoker.SetData(output);

                // The CommandAsyncResult returned here is not kept, so the caller cannot wait on
                // this invocation through it. The Output returned below is the only handle the
                // caller gets.
                context.InvokeAsync(Name, invoker._args);

                // The holder goes back to the caller while the command is still queued, so read it
                // only after the command has completed.
                return output;
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, object ConnectionKey)
            {
                RetrieveDataInvoker invoker = new RetrieveDataInvoker();
                invoker.SetEntity(Entity);
                invoker.SetConnectionKey(ConnectionKey);

        		// As in the queued overload, the Output must be in the dictionary before
        		// InvokeAsync, so the command gets the same holder object that Get reads below.
        		Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> output = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
        		invoker.SetData(output);

                // Wait blocks until the command finishes, and the Get call below depends on this
                // order.
                context.InvokeAsync(Name, invoker._args).Wait();

                // Get reads the holder only after Wait has returned, so this method yields the
                // DataReference the finished command left in it.
                return output.Get();
            }

    		/// <summary>
    		/// Starts a chained build, for example
    		/// Create().SetEntity(entity).SetConnectionKey(key).SetData(holder).InvokeAsync(context).
    		/// Only keys set through the chain are present in the dictionary that is sent.
    		/// </summary>
    		public static RetrieveDataInvoker Create()
    		{
    			return new RetrieveDataInvoker();
    		}

    		public RetrieveDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
    		{
    			// The string key, not the C# parameter name, is what the context receives.
    			// Renaming the parameter leaves the key Entity unchanged.
    			_args["Entity"] = Entity;
    			return this;
    		}

            /// <summary>
            /// ConnectionKey is typed object, so this method accepts any value, null included,
            /// without a type check.
            /// </summary>
            public RetrieveDataInvoker SetConnectionKey(object ConnectionKey)
            {
                _args["ConnectionKey"] = ConnectionKey;
                return this;
            }

    		/// <summary>
    		/// The chained route has no return value for data, so a caller using Create must supply
    		/// its own Output here and keep a reference to it to read after invocation.
    		/// </summary>
    		public RetrieveDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
    		{
    			_args["Data"] = Data;
    			return this;
    		}

            /// <summary>
            /// Sends whatever has been set so far and blocks until done. Unlike the static
            /// overload, it neither creates an Output nor returns data.
            /// </summary>
            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            /// <summary>
            /// Returns the CommandAsyncResult so the caller can wait on it later. The same
            /// dictionary object is passed on each call, so repeated calls on one instance send the
            /// accumulated arguments.
            /// </summary>
            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		/// <summary>
    		/// Readonly fixes only the dictionary reference, not its contents, so the setters keep
    		/// writing into this one dictionary for the life of the invoker.
    		/// </summary>
    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// Every invocation in this class passes this string as the command name. It is a
    		/// public static field and is not readonly, so an assignment anywhere changes the name
    		/// all later calls send.
    		/// </summary>
    		public static string Name = "RetrieveData";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends DeleteComponent with a single DataContainerReference and no output holder. Callers
        /// learn of completion only through the CommandAsyncResult or by using the waiting form.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class DeleteComponentInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                // Each static call builds its own invoker, so Container is the only entry in the
                // dictionary it sends.
                DeleteComponentInvoker invoker = new DeleteComponentInvoker();
                invoker.SetContainer(Container);

                // Unlike RetrieveData, the result of the context call is returned directly, since
                // this command has no Output holder to hand back.
                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                DeleteComponentInvoker invoker = new DeleteComponentInvoker();
                invoker.SetContainer(Container);

                // Blocks until completion. With no result to read, the method returns nothing.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		/// <summary>
    		/// Chained use looks like Create().SetContainer(container).InvokeAndWait(context).
    		/// </summary>
    		public static DeleteComponentInvoker Create()
    		{
    			return new DeleteComponentInvoker();
    		}

    		public DeleteComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			// Calling SetContainer again on the same invoker assigns to the same Container
    			// key.
    			_args["Container"] = Container;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                // If SetContainer was never called, the dictionary sent has no Container entry.
                // The static overloads avoid this because they always set it.
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name this class sends. It is public, static and assignable, so changing
    		/// it redirects every later invocation from this class.
    		/// </summary>
    		public static string Name = "DeleteComponent";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends DuplicateComponent with a requested name, a container, a map from strings to
        /// string lists of system properties, a map between container references, and a
        /// caller-supplied Output for the created container.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class DuplicateComponentInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>> AllSystemProperties, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
            {
                DuplicateComponentInvoker invoker = new DuplicateComponentInvoker();
                // Name here is the parameter, the requested name stored under the Name key, and
                // not the command name.
                invoker.SetName(Name);
                invoker.SetContainer(Container);
                invoker.SetAllSystemProperties(AllSystemProperties);
                invoker.SetUpstreamContainerMap(UpstreamContainerMap);
                invoker.SetCreatedContainer(CreatedContainer);

                // The qualified DuplicateComponentInvoker.Name is required because the Name
                // parameter shadows the static field. An unqualified Name would send the requested
                // component name as the command name.
                return context.InvokeAsync(DuplicateComponentInvoker.Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>> AllSystemProperties, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
            {
                // Returns nothing even though the command fills an output. The caller keeps its
                // CreatedContainer holder and reads it after this call returns.
                DuplicateComponentInvoker invoker = new DuplicateComponentInvoker();
                invoker.SetName(Name);
                invoker.SetContainer(Container);
                invoker.SetAllSystemProperties(AllSystemProperties);
                invoker.SetUpstreamContainerMap(UpstreamContainerMap);
                invoker.SetCreatedContainer(CreatedContainer);

                // Qualified for the same shadowing reason as the queued overload, and then blocks
                // until the command is done.
                context.InvokeAsync(DuplicateComponentInvoker.Name, invoker._args).Wait();
            }

    		public static DuplicateComponentInvoker Create()
    		{
    			return new DuplicateComponentInvoker();
    		}

    		/// <summary>
    		/// Stores the requested name under the Name key. The command name is unaffected because
    		/// the instance methods use the static field.
    		/// </summary>
    		public DuplicateComponentInvoker SetName(System.String Name)
    		{
    			_args["Name"] = Name;
    			return this;
    		}

    		public DuplicateComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			_args["Container"] = Container;
    			return this;
    		}

    		public DuplicateComponentInvoker SetAllSystemProperties(System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>> AllSystemProperties)
    		{
    			_args["AllSystemProperties"] = AllSystemProperties;
    			return this;
    		}

    		public DuplicateComponentInvoker SetUpstreamContainerMap(System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap)
    		{
    			// The map's keys and values are both DataContainerReference. It is stored as a
    			// single argument under UpstreamContainerMap.
    			_args["UpstreamContainerMap"] = UpstreamContainerMap;
    			return this;
    		}

    		public DuplicateComponentInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
    		{
    			// The caller owns this Output. Both static overloads pass it through without
    			// reading it, so the caller's own reference is the only way to obtain the created
    			// container.
    			_args["CreatedContainer"] = CreatedContainer;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                // Inside the instance methods, Name resolves to the static field, since no
                // parameter shadows it here.
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// This string is the command name sent by every method of this class. The static
    		/// overloads must qualify it to reach it past their Name parameter.
    		/// </summary>
    		public static string Name = "DuplicateComponent";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends InvokeContainerMethod with a container, a command name string and an object array
        /// of arguments. It carries no Output holder, so only the CommandAsyncResult reports back.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class InvokeContainerMethodInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CommandName, System.Object[] Arguments)
            {
                InvokeContainerMethodInvoker invoker = new InvokeContainerMethodInvoker();
                invoker.SetContainer(Container);
                // CommandName is stored as data under its own key. It is separate from the static
                // Name, which names this invoker's own command.
                invoker.SetCommandName(CommandName);
                invoker.SetArguments(Arguments);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String CommandName, System.Object[] Arguments)
            {
                InvokeContainerMethodInvoker invoker = new InvokeContainerMethodInvoker();
                invoker.SetContainer(Container);
                invoker.SetCommandName(CommandName);
                invoker.SetArguments(Arguments);

                // Blocks until the command finishes and returns nothing.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static InvokeContainerMethodInvoker Create()
    		{
    			return new InvokeContainerMethodInvoker();
    		}

    		public InvokeContainerMethodInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			_args["Container"] = Container;
    			return this;
    		}

    		public InvokeContainerMethodInvoker SetCommandName(System.String CommandName)
    		{
    			_args["CommandName"] = CommandName;
    			return this;
    		}

    		public InvokeContainerMethodInvoker SetArguments(System.Object[] Arguments)
    		{
    			// The whole array is stored as one value under the Arguments key. Its elements are
    			// not spread into separate keys.
    			_args["Arguments"] = Arguments;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name sent by every invocation from this class.
    		/// </summary>
    		public static string Name = "InvokeContainerMethod";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends PublishWorkflow with a name and a list of workflow blocks, and yields a Guid
        /// through an Output stored under ExtensionGUID. The static overloads create that Output
        /// and hand it, or its value, back.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class PublishWorkflowInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String Name, System.Collections.Generic.List<System.Object> WorkflowBlocks)
            {
                PublishWorkflowInvoker invoker = new PublishWorkflowInvoker();
                invoker.SetName(Name);
                invoker.SetWorkflowBlocks(WorkflowBlocks);

                // The Output<Guid> is created here so it can be returned. It must be in the
                // dictionary before the context is invoked.
                Melmedex.Core.Commands.Output<System.Guid> output = new Melmedex.Core.Commands.Output<System.Guid>();
                invoker.SetExtensionGUID(output);

                // Qualified because the Name parameter shadows the static field. The returned
                // CommandAsyncResult is dropped, so the Output is the caller's only handle.
                context.InvokeAsync(PublishWorkflowInvoker.Name, invoker._args);

                // The returned holder belongs to a command that is only queued at this point, so
                // read its Guid only once the command has completed.
                return output;
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String Name, System.Collections.Generic.List<System.Object> WorkflowBlocks)
            {
                PublishWorkflowInvoker invoker = new PublishWorkflowInvoker();
                invoker.SetName(Name);
                invoker.SetWorkflowBlocks(WorkflowBlocks);

        		Melmedex.Core.Commands.Output<System.Guid> output = new Melmedex.Core.Commands.Output<System.Guid>();
        		invoker.SetExtensionGUID(output);

                // Qualified for the same shadowing reason. Waiting here is what makes the Get
                // below meaningful.
                context.InvokeAsync(PublishWorkflowInvoker.Name, invoker._args).Wait();

                // Get runs after Wait, so the Guid is read once the command has finished.
                return output.Get();
            }

    		public static PublishWorkflowInvoker Create()
    		{
    			return new PublishWorkflowInvoker();
    		}

    		public PublishWorkflowInvoker SetName(System.String Name)
    		{
    			_args["Name"] = Name;
    			return this;
    		}

    		public PublishWorkflowInvoker SetWorkflowBlocks(System.Collections.Generic.List<System.Object> WorkflowBlocks)
    		{
    			_args["WorkflowBlocks"] = WorkflowBlocks;
    			return this;
    		}

            /// <summary>
            /// Takes object rather than Output&lt;Guid&gt;, so the chained route accepts any value
            /// here. The static overloads always pass an Output&lt;Guid&gt;, which is what their
            /// Get call reads back.
            /// </summary>
            public PublishWorkflowInvoker SetExtensionGUID(object ExtensionGUID)
            {
                _args["ExtensionGUID"] = ExtensionGUID;
                return this;
            }

            /// <summary>
            /// Sends without creating an output. A chained caller who wants the Guid must already
            /// have passed its own holder to SetExtensionGUID.
            /// </summary>
            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name used by all four invocation methods here.
    		/// </summary>
    		public static string Name = "PublishWorkflow";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends RefreshComponent with a container and an upstream list, with no output holder.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class RefreshComponentInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamList)
            {
                RefreshComponentInvoker invoker = new RefreshComponentInvoker();
                invoker.SetContainer(Container);
                invoker.SetUpstreamList(UpstreamList);

                // The CommandAsyncResult is returned so the caller can wait later or ignore it.
                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpstreamList)
            {
                RefreshComponentInvoker invoker = new RefreshComponentInvoker();
                invoker.SetContainer(Container);
                invoker.SetUpstreamList(UpstreamList);

                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static RefreshComponentInvoker Create()
    		{
    			return new RefreshComponentInvoker();
    		}

    		public RefreshComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			_args["Container"] = Container;
    			return this;
    		}

            /// <summary>
            /// UpstreamList is typed object, so this class enforces no collection type and accepts
            /// null as well.
            /// </summary>
            public RefreshComponentInvoker SetUpstreamList(object UpstreamList)
            {
                _args["UpstreamList"] = UpstreamList;
                return this;
            }

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                // Blocks until done, sending only the keys set so far.
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name sent by every invocation from this class.
    		/// </summary>
    		public static string Name = "RefreshComponent";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends ResetComponent with one container. Its shape matches DeleteComponentInvoker except
        /// for the command name string.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class ResetComponentInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                ResetComponentInvoker invoker = new ResetComponentInvoker();
                invoker.SetContainer(Container);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                ResetComponentInvoker invoker = new ResetComponentInvoker();
                invoker.SetContainer(Container);

                // Blocks until the reset command finishes and returns nothing.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static ResetComponentInvoker Create()
    		{
    			return new ResetComponentInvoker();
    		}

    		public ResetComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			// Assigns under the Container key, the only key this class ever writes.
    			_args["Container"] = Container;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name that separates this invoker from the otherwise identical delete and
    		/// signal invokers.
    		/// </summary>
    		public static string Name = "ResetComponent";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Set the Value of a particular property on a Custom DataReference Entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class SetCustomEntityPropertyValueInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String PropertyName, System.Object Value)
            {
                SetCustomEntityPropertyValueInvoker invoker = new SetCustomEntityPropertyValueInvoker();
                invoker.SetEntity(Entity);
                invoker.SetPropertyName(PropertyName);
                // Value is typed object, so values of any type, null included, are accepted here.
                invoker.SetValue(Value);

                // Returns the context's CommandAsyncResult. This command has no output holder.
                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String PropertyName, System.Object Value)
            {
                SetCustomEntityPropertyValueInvoker invoker = new SetCustomEntityPropertyValueInvoker();
                invoker.SetEntity(Entity);
                invoker.SetPropertyName(PropertyName);
                invoker.SetValue(Value);

                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static SetCustomEntityPropertyValueInvoker Create()
    		{
    			return new SetCustomEntityPropertyValueInvoker();
    		}

    		public SetCustomEntityPropertyValueInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
    		{
    			_args["Entity"] = Entity;
    			return this;
    		}

    		public SetCustomEntityPropertyValueInvoker SetPropertyName(System.String PropertyName)
    		{
    			// PropertyName is passed as data. This class does not check that the entity has
    			// such a property.
    			_args["PropertyName"] = PropertyName;
    			return this;
    		}

            public SetCustomEntityPropertyValueInvoker SetValue(object Value)
            {
                _args["Value"] = Value;
                return this;
            }

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                // Sends only the keys that have been set. A chained caller who skips SetValue
                // sends no Value entry.
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// Differs from SetTransferDataValueInvoker only in this string. Both send Entity,
    		/// PropertyName and Value under the same keys.
    		/// </summary>
    		public static string Name = "SetCustomEntityPropertyValue";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Set the value of the Dictionary property at the entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class SetTransferDataDictionaryInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Collections.Generic.Dictionary<System.String, System.Object> Value)
            {
                SetTransferDataDictionaryInvoker invoker = new SetTransferDataDictionaryInvoker();
                invoker.SetEntity(Entity);
                // Sends a whole Dictionary<string, object> under the single Value key, in contrast
                // to SetTransferDataValueInvoker, which sends one PropertyName and Value pair.
                invoker.SetValue(Value);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.Collections.Generic.Dictionary<System.String, System.Object> Value)
            {
                SetTransferDataDictionaryInvoker invoker = new SetTransferDataDictionaryInvoker();
                invoker.SetEntity(Entity);
                invoker.SetValue(Value);

                // Blocks until the command has finished with the dictionary it was given.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static SetTransferDataDictionaryInvoker Create()
    		{
    			return new SetTransferDataDictionaryInvoker();
    		}

    		public SetTransferDataDictionaryInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
    		{
    			_args["Entity"] = Entity;
    			return this;
    		}

    		public SetTransferDataDictionaryInvoker SetValue(System.Collections.Generic.Dictionary<System.String, System.Object> Value)
    		{
    			// The dictionary is the one argument besides Entity. There is no PropertyName key
    			// in this command.
    			_args["Value"] = Value;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name sent by every invocation from this class.
    		/// </summary>
    		public static string Name = "SetTransferDataDictionary";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Set the value for the PropertyName on the specified Entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class SetTransferDataValueInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String PropertyName, System.Object Value)
            {
                SetTransferDataValueInvoker invoker = new SetTransferDataValueInvoker();
                invoker.SetEntity(Entity);
                invoker.SetPropertyName(PropertyName);
                // Value is typed object, so any value, null included, is accepted.
                invoker.SetValue(Value);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, System.String PropertyName, System.Object Value)
            {
                SetTransferDataValueInvoker invoker = new SetTransferDataValueInvoker();
                invoker.SetEntity(Entity);
                invoker.SetPropertyName(PropertyName);
                invoker.SetValue(Value);

                // Blocks until the command is done and returns nothing.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static SetTransferDataValueInvoker Create()
    		{
    			return new SetTransferDataValueInvoker();
    		}

    		public SetTransferDataValueInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
    		{
    			_args["Entity"] = Entity;
    			return this;
    		}

    		public SetTransferDataValueInvoker SetPropertyName(System.String PropertyName)
    		{
    			_args["PropertyName"] = PropertyName;
    			return this;
    		}

            public SetTransferDataValueInvoker SetValue(object Value)
            {
                // Shares the Value key with the other setter commands here, but this class sends
                // it under its own command name.
                _args["Value"] = Value;
                return this;
            }

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name that separates this invoker from
    		/// SetCustomEntityPropertyValueInvoker, which sends the same three keys.
    		/// </summary>
    		public static string Name = "SetTransferDataValue";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends SignalTaskModified with one container and no output. It has the same shape as the
        /// other single-container invokers here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class SignalTaskModifiedInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                SignalTaskModifiedInvoker invoker = new SignalTaskModifiedInvoker();
                invoker.SetContainer(Container);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                SignalTaskModifiedInvoker invoker = new SignalTaskModifiedInvoker();
                invoker.SetContainer(Container);

                // Blocks until the signal command is done.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static SignalTaskModifiedInvoker Create()
    		{
    			return new SignalTaskModifiedInvoker();
    		}

    		public SignalTaskModifiedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			_args["Container"] = Container;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name sent by every invocation from this class.
    		/// </summary>
    		public static string Name = "SignalTaskModified";
        } 
    #pragma warning restore 1591
}
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable 1591

        /// <summary>
        /// Sends SignalTaskOutputsGenerated with one container and no output, following the same
        /// single-container pattern.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public class SignalTaskOutputsGeneratedInvoker
        {

    		/// <summary>
            /// Invoke this command.  Will queue the command, but won't execute immediately.
            /// </summary>
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                SignalTaskOutputsGeneratedInvoker invoker = new SignalTaskOutputsGeneratedInvoker();
                invoker.SetContainer(Container);

                return context.InvokeAsync(Name, invoker._args);
            }

            /// <summary>
            /// Invoke this command and wait until it's done.
            /// </summary>
            public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
            {
                SignalTaskOutputsGeneratedInvoker invoker = new SignalTaskOutputsGeneratedInvoker();
                invoker.SetContainer(Container);

                // Blocks until the signal command is done and returns nothing.
                context.InvokeAsync(Name, invoker._args).Wait();
            }

    		public static SignalTaskOutputsGeneratedInvoker Create()
    		{
    			return new SignalTaskOutputsGeneratedInvoker();
    		}

    		public SignalTaskOutputsGeneratedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    		{
    			_args["Container"] = Container;
    			return this;
    		}

            public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
            {
                context.InvokeAsync(Name, _args).Wait();
            }

            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
            {
                return context.InvokeAsync(Name, _args);
            }

    		private readonly Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    		/// <summary>
    		/// The command name sent by every invocation from this class. It is public and
    		/// assignable like the others in this file.
    		/// </summary>
    		public static string Name = "SignalTaskOutputsGenerated";
        } 
    #pragma warning restore 1591
}
