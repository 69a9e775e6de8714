using System.Xml.Serialization;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.MELMEDEX.Commands;

namespace Melmedex.MELMEDEX.Commands
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SwitchInputOrderInvoker
    {
        /// <summary>
        /// Name of the command invoked by this class. It can be used to get metadata about the command.
        /// </summary>
        public static string Name = "SwitchInputOrder";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invocation. The command does not wait for completion.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference InputFile, Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            SwitchInputOrderInvoker invoker = new SwitchInputOrderInvoker();
            invoker.SetInputFile(InputFile);
            invoker.SetOtherInputFile(OtherInputFile);

            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invocation. The command does wait for completion.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference InputFile, Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            SwitchInputOrderInvoker invoker = new SwitchInputOrderInvoker();
            invoker.SetInputFile(InputFile);
            invoker.SetOtherInputFile(OtherInputFile);

            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creation.
        /// </summary>
        public static SwitchInputOrderInvoker Create()
        {
            return new SwitchInputOrderInvoker();
        }

        /// <summary>
        /// Specification of the parameter InputFile using the syntactic sugar.
        /// </summary>
        public SwitchInputOrderInvoker SetInputFile(Melmedex.Core.DataModel.DataReference InputFile)
        {
            _args["InputFile"] = InputFile;
            return this;
        }

        /// <summary>
        /// Specification of the parameter OtherInputFile using the syntactic sugar.
        /// </summary>
        public SwitchInputOrderInvoker SetOtherInputFile(Melmedex.Core.DataModel.DataReference OtherInputFile)
        {
            _args["OtherInputFile"] = OtherInputFile;
            return this;
        }

        /// <summary>
        /// Execution of the command. The method waits for its completion.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Execution of the command. The method does not wait for its completion but returns a command handle.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
namespace Melmedex.MELMEDEX.Core.Commands
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SwitchToBackgroundModeInvoker
    {
        /// <summary>
        /// Name of the command invoked by this class. It can be used to get metadata about the command.
        /// </summary>
        public static string Name = "SwitchToBackgroundMode";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invocation. The command does not wait for completion.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SwitchToBackgroundModeInvoker invoker = new SwitchToBackgroundModeInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invocation. The command does wait for completion.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            SwitchToBackgroundModeInvoker invoker = new SwitchToBackgroundModeInvoker();
            invoker.SetContainer(Container);

            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creation.
        /// </summary>
        public static SwitchToBackgroundModeInvoker Create()
        {
            return new SwitchToBackgroundModeInvoker();
        }

        /// <summary>
        /// Specification of the parameter Container using the syntactic sugar.
        /// </summary>
        public SwitchToBackgroundModeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Execution of the command. The method waits for its completion.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Execution of the command. The method does not wait for its completion but returns a command handle.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
namespace Melmedex.MELMEDEX.Commands
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnpublishMapdlParameterInvoker
    {
        /// <summary>
        /// Name of the command invoked by this class. It can be used to get metadata about the command.
        /// </summary>
        public static string Name = "UnpublishMapdlParameter";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invocation. The command does not wait for completion.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name)
        {
            UnpublishMapdlParameterInvoker invoker = new UnpublishMapdlParameterInvoker();
            invoker.SetEntity(Entity);
            invoker.SetName(Name);

            return context.InvokeAsync(UnpublishMapdlParameterInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invocation. The command does wait for completion.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name)
        {
            UnpublishMapdlParameterInvoker invoker = new UnpublishMapdlParameterInvoker();
            invoker.SetEntity(Entity);
            invoker.SetName(Name);

            context.InvokeAsync(UnpublishMapdlParameterInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creation.
        /// </summary>
        public static UnpublishMapdlParameterInvoker Create()
        {
            return new UnpublishMapdlParameterInvoker();
        }

        /// <summary>
        /// Specification of the parameter Entity using the syntactic sugar.
        /// </summary>
        public UnpublishMapdlParameterInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Specification of the parameter Name using the syntactic sugar.
        /// </summary>
        public UnpublishMapdlParameterInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Execution of the command. The method waits for its completion.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Execution of the command. The method does not wait for its completion but returns a command handle.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
namespace Melmedex.MELMEDEX.Commands
{
    /// <hideinheritancemems/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSetup_Invoker
    {
        /// <summary>
        /// Name of the command invoked by this class. It can be used to get metadata about the command.
        /// </summary>
        public static string Name = "UpdateSetup_";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invocation. The command does not wait for completion.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateOptions)
        {
            UpdateSetup_Invoker invoker = new UpdateSetup_Invoker();
            invoker.SetContainer(Container);
            invoker.SetUpdateOptions(UpdateOptions);

            var outputUpdateState = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
            invoker.SetUpdateState(outputUpdateState);

            context.InvokeAsync(Name, invoker._args);
            return outputUpdateState;
        }

        /// <summary>
        /// Invocation. The command does wait for completion.
        /// </summary>
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateOptions)
        {
            UpdateSetup_Invoker invoker = new UpdateSetup_Invoker();
            invoker.SetContainer(Container);
            invoker.SetUpdateOptions(UpdateOptions);

            var outputUpdateState = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
            invoker.SetUpdateState(outputUpdateState);

            context.InvokeAsync(Name, invoker._args).Wait();
            return outputUpdateState.Get();
        }

        /// <summary>
        /// Creation.
        /// </summary>
        public static UpdateSetup_Invoker Create()
        {
            return new UpdateSetup_Invoker();
        }

        /// <summary>
        /// Specification of the parameter Container using the syntactic sugar.
        /// </summary>
        public UpdateSetup_Invoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Specification of the parameter UpdateOptions using the syntactic sugar.
        /// </summary>
        public UpdateSetup_Invoker SetUpdateOptions(object UpdateOptions)
        {
            _args["UpdateOptions"] = UpdateOptions;
            return this;
        }

        /// <summary>
        /// Specification of the parameter UpdateState using the syntactic sugar.
        /// </summary>
        public UpdateSetup_Invoker SetUpdateState(object UpdateState)
        {
            _args["UpdateState"] = UpdateState;
            return this;
        }

        /// <summary>
        /// Execution of the command. The method waits for its completion.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Execution of the command. The method does not wait for its completion but returns a command handle.
        /// </summary>
        /// <param name="context">The execution context given by the extender.</param>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
