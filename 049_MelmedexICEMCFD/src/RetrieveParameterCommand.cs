using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.ICEMCFD
{
    /// <summary>
    /// Command used to retrieve parameter for the ICEMCFD parameter adapter
    /// </summary>
    [CommandAttribute("RetrieveParameter")]
    public class RetrieveParameterCommand : ICommand
    {
        /// <summary>
        /// The data container in which the db file exists
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container;

        /// <summary>
        /// The parameter name
        /// </summary>
        [ParameterAttribute]
        public string Name;

        /// <summary>
        /// The command task
        /// </summary>
        [ParameterAttribute]
        public int Task;

        /// <summary>
        /// Returns the retrieved parameter value.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true)]
        public Output<string> Value;

        /// <summary>
        /// Specifies whether the Out parameters are processed
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// list of specified arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Execute
        /// Parameters: Name
        /// Return: Value
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            string parametersString = "";
            // Get the parameter
            ReadOnlyCollection<DataReference> parameters;
            using (context.ContainerReadLock(Container))
            {
                parameters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }
            // Task 1 retrieves all parameters and places them into a single string, each as "{name} {value}" separated by a space.
            // Task 2 deletes the named parameter, Task 3 retrieves the value of the named parameter, Task 4 deletes all parameters.
            foreach (var parameter in parameters)
            {
                string parameterName = null;
                using (context.ContainerReadLock(Container))
                {
                    parameterName = (string)context.Project.GetProperty(parameter, "ParameterName");
                }

                if (Task == 1)
                {
                    if (!string.IsNullOrEmpty(parameterName))
                    {
                        using (context.ContainerReadLock(Container))
                        {
                            var hello = context.Project.GetProperty(parameter, "Value") as Quantity;
                            if (hello != null)
                            {
                                parametersString = parametersString + "{" + parameterName + "} {" + hello.Value +
                                                   "} ";
                            }
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(parameterName))
                {
                    if (Task == 4 || parameterName == Name)
                    {
                        DataReference valueReference = GetParametersForEntityPropertyQuery.InvokeAndWait(context, parameter, "Value").FirstOrDefault();

                        if (Task == 2 || Task == 4)
                        {
                            if (valueReference != null)
                            {
                                DisassociateParameterCommand.InvokeAndWait(context, valueReference, parameter, "Value");
                                try
                                {
                                    DeleteParameterCommand.InvokeAndWait(context, valueReference);
                                }
                                catch
                                {
                                    throw new Melmedex.Addins.Infrastructure.Exceptions.AddinUserException(
                                        Message.Format("Can't delete \"{0}\".", parameterName));
                                }
                            }
                            using (context.ContainerWriteLock(Container))
                            {
                                var dmeberDataObject = context.Project.Bind<DynamicDataObject>(parameter);
                                var dynamicSystemContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.ContainerKey);
                                dynamicSystemContainer.DeleteDataObject(dmeberDataObject);
                            }
                        }
                        else if (Task == 3)
                        {
                            using (context.ContainerReadLock(Container))
                            {
                                var hello = context.Project.GetProperty(parameter, "Value") as Quantity;
                                if (hello != null)
                                {
                                    parametersString = parametersString + hello.Value;
                                }
                            }
                            break;
                        }
                        else
                        {
                            throw new Melmedex.Addins.Infrastructure.Exceptions.AddinUserException(
                                Message.Format("This parameter task is not defined."));
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(parametersString))
            {
                Value.Set(parametersString.TrimEnd(' '));
            }
            else
            {
                Value.Set(string.Empty);
            }

        }



        /// <summary>
        /// Invoke command asynchronously.
        /// </summary>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            context.InvokeAsync(command);
            return out_Value;
        }

        /// <summary>
        /// Invoke command synchronously.
        /// </summary>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
            return out_Value.Get();
        }

        /// <summary>
        /// Invoke command asynchronously with progress monitoring.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor used to orchestrate the
        /// modification of this system</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            context.InvokeAsync(progressMonitor, command);
            return out_Value;
        }

        /// <summary>
        /// Invoke command synchronously with progress monitoring.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor used to orchestrate the
        /// modification of this system</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return out_Value.Get();
        }

        /// <summary>
        /// Invoke command asynchronously with an invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            context.InvokeAsync(invokeConfiguration, command);
            return out_Value;
        }

        /// <summary>
        /// Invoke command synchronously with an invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return out_Value.Get();
        }

        /// <summary>
        /// Invoke command asynchronously in the current context.
        /// </summary>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return out_Value;
        }

        /// <summary>
        /// Invoke command synchronously in the current context.
        /// </summary>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
            return out_Value.Get();
        }

        /// <summary>
        /// Invoke command asynchronously in the current context with an invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return out_Value;
        }

        /// <summary>
        /// Invoke command synchronously in the current context with an invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">The command invoke configuration</param>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>  
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, int Task)
        {
            var command = new RetrieveParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetTask(Task);
            var out_Value = new Output<string>();
            command.SetValue(out_Value);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return out_Value.Get();
        }

        /// <summary>
        /// Create an instance of RetrieveParameterCommand.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveParameterCommand Create()
        {
            return new RetrieveParameterCommand();
        }

        /// <summary>
        /// Create an instance of RetrieveParameterCommand.
        /// </summary>
        /// <param name="Container">The data container in which the db file exists</param>
        /// <param name="Name">The parameter name</param>
        /// <param name="Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveParameterCommand Create(DataContainerReference Container, string Name, int Task)
        {
            var Command = new RetrieveParameterCommand();
            Command.SetContainer(Container);
            Command.SetName(Name);
            Command.SetTask(Task);
            var out_Value = new Output<string>();
            Command.SetValue(out_Value);
            return Command;
        }

        /// <summary>
        /// Specifies the data container in which the db file exists
        /// </summary> 
        /// <param name="new_Container">The data container in which the db file exists</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveParameterCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Specifies the parameter name
        /// </summary>
        /// <param name="new_Name">The parameter name</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveParameterCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        /// <summary>
        /// Specifies the command task
        /// </summary>
        /// <param name="new_Task">The command task</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveParameterCommand SetTask(int new_Task)
        {
            Task = new_Task;
            _arguments_.Add("Task");
            return this;
        }

        /// <summary>
        /// Specifies an output variable.
        /// Use this method to set the variable used before the command is invoked.
        /// </summary>
        /// <param name="new_Value"> Value </param> 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveParameterCommand SetValue(Output<string> new_Value)
        {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        /// <summary>
        /// Invoke synchronously with the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProtectedContext context)
        {
            if (Value == null)
            {
                SetValue(new Output<string>());
            }
            context.InvokeAsync(this).Wait();
            return Value.Get();
        }

        /// <summary>
        /// Invoke asynchronously with the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProtectedContext context)
        {
            if (Value == null)
            {
                SetValue(new Output<string>());
            }
            context.InvokeAsync(this);
            return Value;
        }
        /// <summary>
        /// Invoke synchronously with progress monitoring, with
        /// the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Value == null)
            {
                SetValue(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Value.Get();
        }

        /// <summary>
        /// Invoke asynchronously with progress monitoring, with
        /// the command invoked in a protected context.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (Value == null)
            {
                SetValue(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Value;
        }

        /// <summary>
        /// Specifies the parameters that are already specified
        /// </summary>
        /// <param name="value"> Value </param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                _argumentsList_ = new List<string>(value);
            }
            get
            {
                return _argumentsList_;
            }
        }

        /// <summary>
        /// Gets the documentation for the command parameter
        /// </summary>
        /// <param name="paramName">The name of the parameter</param>
        /// <returns>The documentation for the parameter, or null if not found</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        { 
            return null;
        }

        /// <summary>
        /// Gets an instance of List<string> to store specified arguments
        /// for 'out' arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

    }
}
