namespace Melmedex.MSExcel.Commands
{
    /// <summary>
    ///  Update a container
    /// </summary>
    [global::Melmedex.Core.Commands.CommandAttribute("UpdateComponent", Namespace="MSExcel", Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.Automation)]
    public class UpdateComponentCommand : global::Melmedex.Core.Commands.ICommand
    {
        #region Parameters

        #region Container : DataContainerReference (value)

        [global::Melmedex.Core.Commands.ParameterAttribute]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        #endregion // Container

        #endregion

        #region Arguments processing

        #region Internal

        /// <summary>
        /// Indicates if the argument list has already been processed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        #endregion // Internal

        /// <summary>
        /// List of specified arguments.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _argumentsList_;
        /// <summary>
        /// Get or set the list of specified arguments.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                // Copies the sequence, so later changes to the source collection do not affect the
                // stored list.
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }


        #endregion // Arguments processing

        #region Documentation provider

        /// <summary>
        /// Returns the documentation for the specified property.
        /// </summary>
        /// <param name="paramName">The name of the property. An empty string requests the
        /// documentation for the command itself.</param>
        /// <returns>The documentation for the specified property.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name asks for the command's own documentation; any unknown name returns
            // null.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Update a container\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return @"";
            }
            return null;
        }

        #endregion // Documentation provider

        #region Execution

        #region Processing

        /// <summary>
        /// Runs a refresh unless the container is locked, pushes every parameter's input value into
        /// the workbook, recalculates, reads outputs, and records the result in the setup object.
        /// It always ends by signalling outputs generated, except on an early return or a throw.
        /// </summary>
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {
            // A container locked by the user-control locker skips the refresh; otherwise
            // refreshing first makes the parameter list and setup reflect the current workbook
            // before values are pushed.
            if (!global::Melmedex.Utilities.Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.IsLocked(Container))
            {
                RefreshComponentCommand.InvokeAndWait(context, Container);
            }

            // With zero parameters the whole push, recalculate and status block is skipped, and
            // outputs are still signalled below.
            global::Melmedex.Core.DataModel.DataReferenceSet componentParameters = global::Melmedex.ParameterManager.Queries.GetAllParametersForContainerQuery.InvokeAndWait(context, Container);

            if (componentParameters.Count > 0)
            {
                var errorList = new global::System.Collections.Generic.List<string>();
                // Stays null if Init throws, and in that case no status is written on the error
                // path.
                global::Melmedex.Core.DataModel.DataReference setupRef = null;

                global::System.Exception exception = null;
                try
                {
                    ExcelUpdater excelUpdater = new ExcelUpdater();
                    // Init must come before any push, since the pushes below go through this
                    // updater and setupRef is needed for the status writes.
                    setupRef = excelUpdater.Init(context, Container);

                    // The locker is set up for this container before the loop, because
                    // TryPopInputRangeCurrentValue below reads from it.
                    global::Melmedex.Utilities.Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.Setup(Container, context);

                    foreach (global::Melmedex.Core.DataModel.DataReference parameterRef in componentParameters)
                    {
                        var dict = global::Melmedex.ParameterManager.Queries.GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameterRef, Container);
                        // Only the first key of the property dictionary is used; a parameter bound
                        // to several entity properties pushes just to that one.
                        var reference = global::Melmedex.Utilities.ListOperations.First<global::Melmedex.Core.DataModel.DataReference>(dict.Keys);

                        global::Melmedex.Core.Units.Quantity quantity;
                        // While the base design point is active, a value queued in the locker
                        // takes priority over the parameter's own value, and popping consumes it
                        // so it is used once.
                        if (context.Project.FileManager.IsBaseDesignPointActive() && global::Melmedex.Utilities.Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.TryPopInputRangeCurrentValue(reference, out quantity))
                        {
                            excelUpdater.PushInputValue(context, parameterRef, reference, quantity);

                        }
                        else
                        {
                            excelUpdater.PushInputValueFromParameter(context, parameterRef, reference);
                        }

                        // Checked after each parameter so a stop request ends the command without
                        // recalculating, writing status or signalling outputs.
                        if (ExcelUpdater.IsStopped(context))
                        {
                            return;
                        }
                    }

                    // Recalculation must follow all input pushes, and reading outputs must follow
                    // recalculation, or the outputs would reflect stale inputs.
                    excelUpdater.UpdateExcel();
                    // A true result returns at once, skipping the status write and the
                    // outputs-generated signal.
                    if (excelUpdater.GetOutputValues(context, setupRef, errorList))
                    {
                        return;
                    }
                }
                catch (global::System.Exception e)
                {
                    // Any failure inside the block is turned into an error entry, so a status and
                    // a user-readable exception follow instead of the raw exception.
                    errorList.Add(e.Message);
                    exception = e;
                }

                // A stop request takes priority over reporting errors, even ones caught above.
                if (ExcelUpdater.IsStopped(context))
                {
                    return;
                }

                // Errors come from two sources: output reading adds to errorList, and the catch
                // adds the exception message. Both end in the same throw.
                if (errorList.Count > 0)
                {
                    string message;
                    // One line per error; for example errors "A" and "B" give "A", newline, "B",
                    // newline.
                    using (global::System.IO.StringWriter sw = new global::System.IO.StringWriter())
                    {
                        foreach (string item in errorList)
                        {
                            sw.WriteLine(item);
                        }
                        message = sw.ToString();
                    }

                    // The stored status and the visible exception carry only the exception message
                    // when one was caught; the full joined list then goes into the details.
                    string messageToLogInNonDetailedLog = exception != null ? exception.Message : message;

                    if (setupRef != null)
                    {
                        var setStatusTransaction = new global::System.Collections.Generic.Dictionary<string, object>(2)
                        {
                            {"State", global::Melmedex.MSExcel.DataModel.MSExcelFileDataObject.Status.ErrorsWhenCalculating},
                            {"ErrorMessage", messageToLogInNonDetailedLog}
                        };

                        // Project properties of the container are written only under its write
                        // lock.
                        using (context.ContainerWriteLock(Container))
                        {
                            context.Project.SetProperties(setupRef, setStatusTransaction);
                        }
                    }

                    // The failure is made hidden and without a call stack, so the message recorded
                    // in the setup status is what carries the error.
                    var exceptionToThrow = new global::Melmedex.Core.Commands.UserReadableFailureException(messageToLogInNonDetailedLog).OverrideVisibility(global::Melmedex.Core.Messaging.MessageType.Hidden).SetMessageType(global::Melmedex.Core.Messaging.MessageType.Hidden).SetIncludeCallStack(false);
                    if (exception != null)
                    {
                        exceptionToThrow.SetDetails(message);
                    }

                    // Throwing here means outputs are never signalled for a failed update.
                    throw exceptionToThrow;
                }
                else
                {
                    // ErrorMessage is cleared to null so a message from an earlier failed update
                    // does not linger.
                    if (setupRef != null)
                    {
                        var setStatusTransaction = new global::System.Collections.Generic.Dictionary<string, object>(2)
                        {
                            {"State", global::Melmedex.MSExcel.DataModel.MSExcelFileDataObject.Status.UpToDate},
                            {"ErrorMessage", null}
                        };

                        using (context.ContainerWriteLock(Container))
                        {
                            context.Project.SetProperties(setupRef, setStatusTransaction);
                        }
                    }
                }
            }

            // Reached on success, or when there were no parameters at all, and not after an early
            // return or a throw.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }
        }
        #endregion Processing
        #endregion Execution

        #region Invocation

        #region InvokeAsync

        /// <summary>
        ///  Launch the command Update a container. This version does not wait for the command to finish.
        /// </summary>
        /// <param name="progressMonitor">The 'progressMonitor' argument is not used when invoking this version of the command rather than another version
        ///  that accepts a progressMonitor parameter.</param>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }
        #endregion // InvokeAsync

        #region InvokeAndWait

        /// <summary>
        /// Launch the command Update a container and wait for its execution completion. This version waits for the command to finish
        /// whichever is the way the command is waited for by the caller with respect to the actual 'willBeWaitedFor' nature of the command execution context.
        /// </summary>
        /// <param name="progressMonitor">The 'progressMonitor' argument is not used when invoking this version of the command rather than another version
        /// that accepts a progressMonitor parameter.</param>
        /// <param name="context">The execution context in which the command will be executed.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            // WillBeWaitedFor is set before invoking so the execution context knows the caller
            // blocks on the result.
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        #endregion // InvokeAndWait


        #region InvokeAsync

        /// <summary>
        ///  Launch the command Update a container. This version does not wait for the command to finish.
        ///  This overload can be used while the execution context provides the way to wait for the command completion.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <param name="progressMonitor">The progress monitor associated with this execution of the command.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }
        #endregion // InvokeAsync

        #region InvokeAndWait

        /// <summary>
        /// Launch the command Update a container and wait for its execution completion. This version waits for the command to finish
        /// whichever is the way the command is waited for by the caller with respect to the actual 'willBeWaitedFor' nature of the command execution context.
        /// This overload can be used while the execution context provides the way to wait for the command completion.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <param name="progressMonitor">The progress monitor associated with this execution of the command.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        #endregion // InvokeAndWait


        #region InvokeAsync

        /// <summary>
        ///  Launch the command Update a container. This version does not wait for the command to finish.
        ///  This overload can be used to better control the execution configuration.
        ///  This is an alternative to the usage of a similar, already existing, overload that takes
        ///  a progress monitor because this overload can be more practical to use when there is a need of
        ///  specifying more than the progress monitor.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <param name="invokeConfiguration">An object specifying various modifiers for this execution.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        #endregion // InvokeAsync

        #region InvokeAndWait

        /// <summary>
        /// Launch the command Update a container and wait for its execution completion. This version waits for the command to finish
        /// whichever is the way the command is waited for by the caller with respect to the actual 'willBeWaitedFor' nature of the command execution context.
        /// This overload can be used to better control the execution configuration.
        /// This is an alternative to the usage of a similar, already existing, overload that takes
        /// a progress monitor because this overload can be more practical to use when there is a need of
        /// specifying more than the progress monitor.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <param name="invokeConfiguration">An object specifying various modifiers for this execution. The object is cloned by this method and,
        /// hence, modifications to the 'willBeWaitedFor' nature of the execution context won't have any any impact on the actual command execution.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            // The caller's configuration is cloned so setting WillBeWaitedFor here does not change
            // the object the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion // InvokeAndWait


        #region InvokeAsync

        /// <summary>
        ///  Launch the command Update a container. This version does not wait for the command to finish.
        ///  This version is meant for use in a currently executing command: it uses the current execution context to launch the new command.
        /// </summary>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        #endregion // InvokeAsync

        #region InvokeAndWait

        /// <summary>
        /// Launch the command Update a container and wait for its execution completion. This version waits for the command to finish
        /// whichever is the way the command is waited for by the caller with respect to the actual 'willBeWaitedFor' nature of the command execution context.
        /// This version is meant for use in a currently executing command: it uses the current execution context to launch the new command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            var invokeConfig = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }
        #endregion // InvokeAndWait


        #region InvokeAsync

        /// <summary>
        ///  Launch the command Update a container. This version does not wait for the command to finish.
        ///  This version is meant for use in a currently executing command: it uses the current execution context to launch the new command.
        ///  This overload can be used to better control the execution configuration.
        ///  This is an alternative to the usage of a similar, already existing, overload that takes
        ///  a progress monitor because this overload can be more practical to use when there is a need of
        ///  specifying more than the progress monitor.
        /// </summary>
        /// <param name="invokeConfiguration">An object specifying various modifiers for this execution.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        #endregion // InvokeAsync

        #region InvokeAndWait

        /// <summary>
        /// Launch the command Update a container and wait for its execution completion. This version waits for the command to finish
        /// whichever is the way the command is waited for by the caller with respect to the actual 'willBeWaitedFor' nature of the command execution context.
        /// This version is meant for use in a currently executing command: it uses the current execution context to launch the new command.
        /// This overload can be used to better control the execution configuration.
        /// This is an alternative to the usage of a similar, already existing, overload that takes
        /// a progress monitor because this overload can be more practical to use when there is a need of
        /// specifying more than the progress monitor.
        /// </summary>
        /// <param name="invokeConfiguration">An object specifying various modifiers for this execution. The object is cloned by this method and,
        /// hence, modifications to the 'willBeWaitedFor' nature of the execution context won't have any any impact on the actual command execution.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new UpdateComponentCommand();
            command.SetContainer(Container);
            // The clone keeps the caller's configuration unchanged by the WillBeWaitedFor
            // override.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion // InvokeAndWait
        #endregion // Invocation

        #region Instance invocation

        /// <summary>
        /// Launch this instance of the command and wait for its execution completion.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Launch this instance of the command. This version does not wait for the command to finish.
        /// </summary>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Launch this instance of the command with a progress monitor and wait for its execution completion.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor associated with this execution of the command.</param>
        /// <param name="context">The execution context in which the command will be executed.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Launch this instance of the command with a progress monitor. This version does not wait for the command to finish.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor associated with this execution of the command.</param>
        /// <param name="context">The execution context in which the command will be executed.</param>
        /// <returns>An asynchronous result that can be used to wait for command completion, abort the command
        ///  being executed, and so forth.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion // Instance invocation

        #region Creation

        #region Create

        /// <summary>
        /// Create an instance of the command Update a container setting all the input parameters to the declared default values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateComponentCommand Create()
        {
            return new UpdateComponentCommand();
        }

        /// <summary>
        /// Create an instance of the command Update a container and initializes the input parameters.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateComponentCommand Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var cmd = new UpdateComponentCommand();
            cmd.SetContainer(Container);
            return cmd;
        }
        #endregion // Create

        #region In line helpers

        #region SetContainer

        /// <summary>
        /// For the command UpdateComponentCommand sets the value of Container.
        /// Returns the instance of the command UpdateComponentCommand that is modified.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateComponentCommand SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            // Records that Container was specified explicitly; the argument list is created on
            // first use, so a command built with Create() leaves _SpecifiedArguments_ null.
            this._arguments_.Add("Container");
            return this;
        }
        #endregion // SetContainer
        #endregion // In line helpers

        /// <summary>
        /// Lazy declaration of the internal argument manager. This property is invoked each time we attempt to add
        /// an argument to the list of specified arguments.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new global::System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        #endregion // Creation
    }
}
