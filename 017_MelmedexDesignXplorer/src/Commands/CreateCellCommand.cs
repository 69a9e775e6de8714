using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Create a container with a DXMetaModelDataObject
    /// This command is called when a DX system is added to the Schematic
    /// </summary>
    [Command("CreateCell", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Undefined)]
    public class CreateCellCommand : BaseCreateCellCommand
    {
        protected override string DataContainerType
        {
            get
            {
                // The type is chosen from the cell name by prefix match, and the order of the
                // checks matters only if one prefix begins another. The ROM builder's match ignores
                // case: the cell's text is "ROM Builder", its type abbreviation "Rom Builder".
                if (this.Name.StartsWith("Response Surface"))
                    return "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface";
                else if (this.Name.StartsWith("Optimization"))
                    return "Melmedex.DesignXplorer.Commands.Addin:Optimization";
                else if (this.Name.StartsWith("Correlation"))
                    return "Melmedex.DesignXplorer.Commands.Addin:Correlation";
                else if (this.Name.StartsWith("Six Sigma Analysis"))
                    return "Melmedex.DesignXplorer.Commands.Addin:SixSigma";
                else if (this.Name.StartsWith("Rom Builder", StringComparison.OrdinalIgnoreCase))
                    return "Melmedex.DesignXplorer.Commands.Addin:RomBuilder";
                else
                    throw new Exception("unknown container type");
            }
        }

        /// <summary>
        /// Reading Nature on this command always throws, so it must never be reached for this cell
        /// type.
        /// </summary>
        protected override enumMetaModelNature Nature
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// A null model type is returned for every cell kind; the container type above is the only
        /// thing that tells the kinds apart.
        /// </summary>
        protected override Type ModelType
        {
            get { return null; }
        }

        #region InvokeAsync/InvokeAndWait over ICommandBase, Portfolio managment

        /// <summary>
        /// Executes the command on given context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <returns>an AsyncCommandResult object</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CreateCellCommand command = new CreateCellCommand();
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Executes the command on given context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateCellCommand command = new CreateCellCommand();
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Executes the command on given context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        /// <returns>an AsyncCommandResult object</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            CreateCellCommand command = new CreateCellCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Executes the command on given context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="progressMonitor">The object which will receive progress notifications.</param>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
        {
            CreateCellCommand command = new CreateCellCommand();
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Executes the command on given context.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>
        /// <returns>an AsyncCommandResult object</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateCellCommand command = new CreateCellCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Executes the command on given context, and waits for it to end.
        /// </summary>
        /// <param name="context">The context on which to execute.</param>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateCellCommand command = new CreateCellCommand();
            // The configuration is cloned, so the caller's instance keeps its own WillBeWaitedFor
            // value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <returns>an AsyncCommandResult object</returns>
        public static CommandAsyncResult InvokeAsync()
        {
            CreateCellCommand command = new CreateCellCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        public static void InvokeAndWait()
        {
            CreateCellCommand command = new CreateCellCommand();
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        /// <summary>
        /// Executes the command on current context.
        /// </summary>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>
        /// <returns>an AsyncCommandResult object</returns>
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            CreateCellCommand command = new CreateCellCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Executes the command on current context, and waits for it to end.
        /// </summary>
        /// <param name="invokeConfiguration">The object configuring the command invocation</param>
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            CreateCellCommand command = new CreateCellCommand();
            // The configuration is cloned before WillBeWaitedFor is forced, so the shared
            // configuration the caller passed in is left unchanged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Creates a command instance with default arguments.
        /// </summary>
        /// <returns>A CreateCellCommand command instance to create.</returns>
        public static CreateCellCommand Create()
        {
            return new CreateCellCommand();
        }

        #endregion

        #region ICommand implementation

        /// <summary>
        /// Gets or sets the fake value of _namedArgs. This is made for internal purpose. You should not set this value.
        /// </summary>
        /// <value>An IEnumerable of argument names.</value>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                // No setter adds names in this class, so this returns null unless the property
                // setter was called.
                return _argumentsList_;
            }
            set
            {
                // The setter copies the given names into a new list, and a null value throws.
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Returns documentation for specified parameter in XmlDoc format.
        /// </summary>
        /// <param name="paramName">the paramName to search documentation for. Pass an empty string to get command documentation.</param>
        /// <returns>The corresponding documentation.</returns>
        public static string _GetDocumentation_(string paramName)
        {
            // Only an empty parameter name returns the command summary; a null name throws.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Create a container with a DXMetaModelDataObject\r\n This command is called when a DX system is added to the Schematic\r\n </summary>";
            }
            return null;
        }

        #endregion

        private List<string> _argumentsList_;
        /// <summary>
        /// The list is created on first use; _SpecifiedArguments_ reads the backing field directly
        /// and does not create it.
        /// </summary>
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
        /// <summary>
        /// Declaration of _IsArgListProcessed_ internal field
        /// </summary>
        public bool _IsArgListProcessed_;
    }
}
