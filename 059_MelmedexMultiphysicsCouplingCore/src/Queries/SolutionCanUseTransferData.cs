using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// This is the implementation of the SolutionCanUseTransferData query.
    /// </summary>
    [Query("SolutionCanUseTransferData", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class SolutionCanUseTransferData : IQuery
    {
        /// <summary>
        /// The cell template for the source cell of the data transfer
        /// </summary>
        [Parameter]
        public DataReference SourceComponentTemplate;

        /// <summary>
        /// The cell template for the destination cell of the data transfer
        /// </summary>
        [Parameter]
        public DataReference TargetComponentTemplate;

        /// <summary>
        /// The name of the data transfer type
        /// </summary>
        [Parameter(IsOptional = true)]
        public string TransferName;

        /// <summary>
        /// The properties of the source system template
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        /// <summary>
        /// The properties of the destination system template
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;

        /// <summary>
        /// The data transfer types
        /// </summary>
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        
        /// <summary>
        /// True if the data transfer is valid, false if not
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        /// <summary>
        /// Method that executes this command.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            List<string> canUseDataTypes =
                new List<string>(TransferDataTypes);

            // set the return value
            Output.SetIfNotNull(CanUseDataTypes, canUseDataTypes);
        }

        #region Generated Invocation Wrappers

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value can be accessed by calling the <code>Get()</code> method on the returned object after the query completes.
        /// </summary>
        /// <returns>The return value of the query can be accessed via the Output mechanism.</returns>
        public static Output<List<string> > InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(thisCommand);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>, and waits for it to complete.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <returns>The return value of the query.</returns>
        public static List<string>  InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, thisCommand).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value can be accessed by calling the <code>Get()</code> method on the returned object after the query completes.
        /// </summary>
        /// <returns>The return value of the query can be accessed via the Output mechanism.</returns>
        public static Output<List<string> > InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(progressMonitor, thisCommand);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>, and waits for it to complete.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <returns>The return value of the query.</returns>
        public static List<string>  InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, thisCommand).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value can be accessed by calling the <code>Get()</code> method on the returned object after the query completes.
        /// </summary>
        /// <returns>The return value of the query can be accessed via the Output mechanism.</returns>
        public static Output<List<string> > InvokeAsync(IQueryContext context, InvokeConfiguration  invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(invokeConfiguration, thisCommand);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes the SolutionCanUseTransferData command in the given <code>context</code>, and waits for it to complete.
        /// Use the method <seealso cref="IQueryContext.CreateContext()"/> to create a new Query context object, to use standalone (i.e. not within another query).
        /// The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <returns>The return value of the query.</returns>
        public static List<string>  InvokeAndWait(IQueryContext context, InvokeConfiguration  invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, thisCommand).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in a new <code>Query</code> context, within the CurrentContext.
        /// The return value can be accessed by calling the <code>Get()</code> method on the returned object after the query completes.
        /// </summary>
        /// <returns>The return value of the query can be accessed via the Output mechanism.</returns>
        public static Output<List<string> > InvokeAsync(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync(thisCommand);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes the SolutionCanUseTransferData command in a new <code>Query</code> context, within the CurrentContext and waits for it to complete.
        /// The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <returns>The return value of the query.</returns>
        public static List<string>  InvokeAndWait(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, thisCommand).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in a new <code>Query</code> context, within the CurrentContext.
        /// The return value can be accessed by calling the <code>Get()</code> method on the returned object after the query completes.
        /// </summary>
        /// <returns>The return value of the query can be accessed via the Output mechanism.</returns>
        public static Output<List<string> > InvokeAsync(InvokeConfiguration  invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, thisCommand);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes the SolutionCanUseTransferData command in a new <code>Query</code> context, within the CurrentContext and waits for it to complete.
        /// The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <returns>The return value of the query.</returns>
        public static List<string>  InvokeAndWait(InvokeConfiguration  invokeConfiguration, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData thisCommand = new SolutionCanUseTransferData();
            thisCommand.SetSourceComponentTemplate(SourceComponentTemplate);
            thisCommand.SetTargetComponentTemplate(TargetComponentTemplate);
            thisCommand.SetTransferName(TransferName);
            thisCommand.SetSourceSystemProperties(SourceSystemProperties);
            thisCommand.SetTargetSystemProperties(TargetSystemProperties);
            thisCommand.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            thisCommand.SetCanUseDataTypes(CanUseDataTypes);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, thisCommand).Wait();
            return CanUseDataTypes.Get();
        }

        #endregion

        /// <summary>
        /// Creates a new, empty instance of <see cref="SolutionCanUseTransferData"/>.
        /// </summary>
        public static SolutionCanUseTransferData Create()
        {
            return new SolutionCanUseTransferData();
        }

        /// <summary>
        /// Creates a new instance of <see cref="SolutionCanUseTransferData"/>, populated with the supplied arguments.
        /// </summary>
        public static SolutionCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData command = new SolutionCanUseTransferData();
            command.SetSourceComponentTemplate(SourceComponentTemplate);
            command.SetTargetComponentTemplate(TargetComponentTemplate);
            command.SetSourceSystemProperties(SourceSystemProperties);
            command.SetTargetSystemProperties(TargetSystemProperties);
            command.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            command.SetCanUseDataTypes(CanUseDataTypes);
            return command;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SolutionCanUseTransferData"/>, populated with the supplied arguments.
        /// </summary>
        public static SolutionCanUseTransferData Create(DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, SystemPropertyDictionary SourceSystemProperties, SystemPropertyDictionary TargetSystemProperties, IEnumerable<string> TransferDataTypes)
        {
            SolutionCanUseTransferData command = new SolutionCanUseTransferData();
            command.SetSourceComponentTemplate(SourceComponentTemplate);
            command.SetTargetComponentTemplate(TargetComponentTemplate);
            command.SetTransferName(TransferName);
            command.SetSourceSystemProperties(SourceSystemProperties);
            command.SetTargetSystemProperties(TargetSystemProperties);
            command.SetTransferDataTypes(TransferDataTypes);
            Output<List<string> > CanUseDataTypes = new Output<List<string> >();
            command.SetCanUseDataTypes(CanUseDataTypes);
            return command;
        }

        #region Helper setters

        /// <summary>
        /// Sets the specified value as the value for the SourceComponentTemplate argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_SourceComponentTemplate">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
        {
            SourceComponentTemplate = new_SourceComponentTemplate;
            _arguments_.Add("SourceComponentTemplate");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the TargetComponentTemplate argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_TargetComponentTemplate">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
        {
            TargetComponentTemplate = new_TargetComponentTemplate;
            _arguments_.Add("TargetComponentTemplate");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the TransferName argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_TransferName">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetTransferName(string new_TransferName)
        {
            TransferName = new_TransferName;
            _arguments_.Add("TransferName");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the SourceSystemProperties argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_SourceSystemProperties">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
        {
            SourceSystemProperties = new_SourceSystemProperties;
            _arguments_.Add("SourceSystemProperties");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the TargetSystemProperties argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_TargetSystemProperties">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
        {
            TargetSystemProperties = new_TargetSystemProperties;
            _arguments_.Add("TargetSystemProperties");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the TransferDataTypes argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_TransferDataTypes">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
        {
            TransferDataTypes = new_TransferDataTypes;
            _arguments_.Add("TransferDataTypes");
            return this;
        }

        /// <summary>
        /// Sets the specified value as the value for the CanUseDataTypes argument. Useful in conjunction with fluent command invocation.
        /// </summary>
        /// <param name="new_CanUseDataTypes">The new value to set.</param>
        /// <returns>This object with the specified argument set.</returns>
        public SolutionCanUseTransferData SetCanUseDataTypes(Output<List<string > > new_CanUseDataTypes)
        {
            CanUseDataTypes = new_CanUseDataTypes;
            _arguments_.Add("CanUseDataTypes");
            return this;
        }

        #endregion

        #region Interface Members

        /// <summary>
        /// Synchronously invokes this command in the given <code>Query</code> context.
        /// The return value can be accessed through the member <code>CanUseDataTypes</code> after the query completes.
        /// If no <code>CanUseDataTypes</code> return value is specified, then a new one will be created. The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <param name="context">The query context in which to invoke the query.</param>
        /// <returns>The CanUseDataTypes return value is directly returned.</returns>
        public List<string>  InvokeAndWait(IQueryContext context)
        {
            if (CanUseDataTypes == null) SetCanUseDataTypes(new Output<List<string> >());
            context.InvokeAsync(this).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in the given <code>Query</code> context.
        /// Invocation means that this command will be queued for execution by the Query and executed within the Query's context.
        /// The return value can be accessed through the <code>CanUseDataTypes</code> member after the query completes.
        /// If no <code>CanUseDataTypes</code> return value is specified, then a new one will be created.
        /// </summary>
        /// <param name="context">The query context in which to invoke the query.</param>
        /// <returns>The CanUseDataTypes return value is directly returned, or the specified <code>Output</code> object.</returns>
        public Output<List<string> > InvokeAsync(IQueryContext context)
        {
            if (CanUseDataTypes == null) SetCanUseDataTypes(new Output<List<string> >());
            context.InvokeAsync(this);
            return CanUseDataTypes;
        }

        /// <summary>
        /// Synchronously invokes this command in the given <code>Query</code> context, with a progress monitor.
        /// The return value can be accessed through the member <code>CanUseDataTypes</code> after the query completes.
        /// If no <code>CanUseDataTypes</code> return value is specified, then a new one will be created. The return value will be cloned before it is returned (so to be effectively a return by value).
        /// </summary>
        /// <param name="context">The query context in which to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to use for this command.</param>
        /// <returns>The CanUseDataTypes return value is directly returned.</returns>
        public List<string>  InvokeAndWait(IProgressMonitor  progressMonitor, IQueryContext context)
        {
            if (CanUseDataTypes == null) SetCanUseDataTypes(new Output<List<string> >());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CanUseDataTypes.Get();
        }

        /// <summary>
        /// Asynchronously invokes the SolutionCanUseTransferData command in the given <code>Query</code> context, with a progress monitor.
        /// Invocation means that this command will be queued for execution by the Query and executed within the Query's context.
        /// The return value can be accessed through the <code>CanUseDataTypes</code> member after the query completes.
        /// If no <code>CanUseDataTypes</code> return value is specified, then a new one will be created.
        /// </summary>
        /// <param name="context">The query context in which to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor to use for this command.</param>
        /// <returns>The CanUseDataTypes return value is directly returned, or the specified <code>Output</code> object.</returns>
        public Output<List<string> > InvokeAsync(IProgressMonitor  progressMonitor, IQueryContext context)
        {
            if (CanUseDataTypes == null) SetCanUseDataTypes(new Output<List<string> >());
            context.InvokeAsync(progressMonitor, this);
            return CanUseDataTypes;
        }

        #endregion

        #region Reflection Access

        /// <summary>
        /// The names of the arguments that have been specified.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Gets the documentation for the specified named parameter.
        /// </summary>
        /// <param name="paramName">The name of the parameter desired.</param>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return
@"<summary>
 This is the implementation of the SolutionCanUseTransferData query.
 </summary>";
            }
            if (paramName == "SourceComponentTemplate") return @"The cell template for the source cell of the data transfer";
            if (paramName == "TargetComponentTemplate") return @"The cell template for the destination cell of the data transfer";
            if (paramName == "TransferName") return @"The name of the data transfer type";
            if (paramName == "SourceSystemProperties") return @"The properties of the source system template";
            if (paramName == "TargetSystemProperties") return @"The properties of the destination system template";
            if (paramName == "TransferDataTypes") return @"The data transfer types";
            if (paramName == "CanUseDataTypes") return @"True if the data transfer is valid, false if not";
            return (null);
        }
        
        #endregion

        #region Internal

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
        /// Whether or not the arg list has been processed yet. This is internal state that shouldn't be changed outside of the generated code that processes it.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// A list of the parameters/arguments that were explicitly specified in an argument list.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        #endregion
    }
}
