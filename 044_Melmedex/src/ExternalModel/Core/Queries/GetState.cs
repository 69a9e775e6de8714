namespace Melmedex.ExternalModel.Core.Queries
{
	using Melmedex.Core;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.ProjectSchematic;
	using Melmedex.ProjectSchematic.Queries;
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Melmedex.ExternalLoad.Core;
 using Melmedex.Addins.Infrastructure.StaticHelpers;

	/// <summary>
	/// The Internal exposure level keeps the query within the framework's internal surface.
	/// </summary>
	[Query("GetState", Namespace = "ExternalModel", Exposure = ExposureLevel.Internal)]
    public class GetState : IQuery
	{
		public GetState() { }

		#region Parameters
		/// <summary>
		/// Container identifies the component whose external data is validated and whose help topic
		/// is looked up.
		/// </summary>
		[Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;
        #endregion

        #region Query execute
        public void Execute(IQueryContext context)
        {
            // Environment.TickCount is an int of milliseconds that wraps. Subtracting in unchecked
            // int arithmetic still gives the right elapsed time across one wrap, for example
            // int.MaxValue - 5 to int.MinValue + 4 gives 10.
            int startTime = Environment.TickCount;

            // DefaultState must be non-null and hold a "State" entry whose value is a State. A
            // missing key throws KeyNotFoundException and a value of another type throws
            // InvalidCastException, so callers have to supply it even though the parameter is
            // marked optional.
            State sysState = (State)DefaultState["State"];


            // Validation can only lower the result to NeedsAttention. When the data checks out,
            // the caller's default state is passed through unchanged, so this query never promotes
            // a component to a better state.
            if (GetAttentionRequired(context)) 
                sysState = Melmedex.ProjectSchematic.State.NeedsAttention;

            // The help topic is looked up after the state is final, so it always matches the state
            // actually reported.
            string quickHelpId = Addin.GetQuickHelpId(Container,sysState);
            ComponentState currentState = new ComponentState(sysState,quickHelpId);
          
            // This is the only place the output is filled. If anything above throws, State is
            // never set and callers waiting on it get no value.
            State.Set(currentState);

            int endTime = Environment.TickCount;
            int time = endTime - startTime;
            // The elapsed time is formatted with the current culture, so the digit format in this
            // trace can vary by machine.
            Trace("Current State is " + sysState.ToString() + " and it took :" + time.ToString(System.Globalization.CultureInfo.CurrentCulture) + " ms", Container, null, null, null);
        }

        /// <summary>
        /// Writes a single console line. Each reference is appended only when non-null, innermost
        /// first: property, file, model, then container. Callers pass null for levels not reached
        /// yet.
        /// </summary>
        private static void Trace(string message, DataContainerReference container, DataReference externalLoadData, DataReference fileData, DataReference fileDataProperty)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("*****Melmedex.ExternalModel.Core.Queries.GetState: ");
            builder.Append(message);
            if (fileDataProperty != null)
            {
                builder.Append(" FileDataProperty : ");
                builder.Append(fileDataProperty.Name);
            }
            if (fileData != null)
            {
                builder.Append(" FileData : ");
                builder.Append(fileData.Name);
            }
            if (externalLoadData != null)
            {
                builder.Append(" ExternalModel : ");
                builder.Append(externalLoadData.Name);
            }

            if (container != null)
            {
                builder.Append(" Container : ");
                // The container is appended through its own string form, not a Name property like
                // the other references.
                builder.Append(container);
            }
            builder.Append("*****");
            Console.WriteLine(builder.ToString());
        }

        /// <summary>
        /// True when the external data setup is incomplete. This is the only condition this query
        /// uses to override the default state.
        /// </summary>
        private bool GetAttentionRequired(IQueryContext context)
        {
            return !IsValidExternalModelSetupContainer(context);
        }
        #endregion

        #region  APIs

        /// <summary>
        /// The data is located by the type name "ExternalModelData" within Container. A null result
        /// means the component has no imported data yet.
        /// </summary>
        private bool IsValidExternalModelSetupContainer(IQueryContext context)
        {
            DataReference ExternalModel = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, Container);
            return IsValidExternalLoad(context, ExternalModel);
        }


        /// <summary>
        /// Returns false at the first failing check and writes a trace line for most failures. True
        /// means there is at least one file entry and every entry is complete.
        /// </summary>
        private bool IsValidExternalLoad(IQueryContext context, DataReference externalLoadData)
        {
           

            if (externalLoadData == null)
            {
                Trace("ExternalLoadData is NULL", Container, null, null, null);
                return false;
            }
            // Null and empty lists are checked separately so the trace can tell a missing property
            // from one that holds no entries.
            List<DataReference> fileDataList = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadData, "FilesData");

            if (fileDataList == null)
            {
                Trace("FilesData is NULL", Container, externalLoadData, null, null);
                return false;
            }

            if (fileDataList.Count == 0)
            {
                Trace("FilesData count is 0", Container, externalLoadData, null, null);
                return false;
            }
            // Any single bad entry fails the whole component. An empty list was already rejected
            // above, so a component with no files always needs attention.
            foreach (DataReference fileData in fileDataList)
            {
                if (IsValidFileData(context, externalLoadData, fileData) == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A file entry is valid only when it is non-null, has a File reference, and its
        /// FileDataProperty passes every unit check.
        /// </summary>
        private bool IsValidFileData(IQueryContext context, DataReference externalLoadData, DataReference fileData)
        {
            if (fileData == null)
            {
                Trace("FilesData is NULL", Container, externalLoadData, fileData, null);
                return false;
            }
            DataReference file = DataModelHelper.GetProperty<DataReference>(context, fileData, "File");


            if (file == null)
            {
                Trace("File property of the FilesData is NULL", Container, externalLoadData, fileData, null);
                return false;
            }

            // The FileDataProperty reference may be null here. Handling null is left to
            // IsValidFileDataProperty.
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");
            if (!IsValidFileDataProperty(context, externalLoadData, fileData, fileDataProperty))
                return false;

            return true;
        }

        private bool IsValidFileDataProperty(IQueryContext context, DataReference externalLoadData, DataReference fileData, DataReference fileDataProperty)
        {
            // The unit system is read before the null check on fileDataProperty below. An empty or
            // missing unit system returns false with no trace line, unlike every other check in
            // this method.
            string unit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "UnitSystem");
            if (string.IsNullOrEmpty(unit))
                return false;

            // Reached only when a unit system string was found. A null reference that still
            // yielded one would be reported here.
            if (fileDataProperty == null)
            {
                Trace("FileDataProperty property of the FileData is NULL", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }

            // Every unit below follows the same rule: a null or empty string fails the whole
            // component. The order only decides which property gets named in the trace, since the
            // first failure stops the checks.
            string lenghUnit =DataModelHelper.GetProperty<string>(context, fileDataProperty, "LengthUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("LengthUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }
            // The one local variable is reused for every unit read below, including the rotation
            // units. Its name does not limit it to length.
            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginXUnit"); 
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("OriginXUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }

            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginYUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("OriginYUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }

            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "OriginZUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("OriginZUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }


            // The three rotation units, ThetaXY, ThetaYZ and ThetaZX, are required in the same way
            // as the three origin units above.
            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaXYUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("ThetaXYUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }

            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaYZUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("ThetaYZUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }


            lenghUnit = DataModelHelper.GetProperty<string>(context, fileDataProperty, "ThetaZXUnit");
            if (string.IsNullOrEmpty(lenghUnit))
            {
                Trace("ThetaZXUnit is NULL or Empty", Container, externalLoadData, fileData, fileDataProperty);
                return false;
            }

            return true;
        }
        #endregion


        #region CodeGenDocs
        #region Invocation methods

        /// <summary>
        /// Asynchronous invocation of the query in the specified context.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <returns>
        /// Output of the invoked query.
        /// </returns>
        ///

        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            context.InvokeAsync(query);
            // The returned output is filled only when the query runs. Reading it before completion
            // depends on how Output behaves.
            return _Output_;
        }

        /// <summary>
        /// Synchronous invocation of this query in the specified context.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <returns>
        /// Result of the invoked query.
        /// </returns>
        ///

        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            // WillBeWaitedFor is set because the thread blocks on Wait() just below.
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();
            return _Output_.Get();
        }

        /// <summary>
        /// Asynchronous invocation of the query in the specified context.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor to be associated with the invocation.
        /// </param>
        /// <returns>
        /// Output of the invoked query.
        /// </returns>
        ///

        public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            context.InvokeAsync(progressMonitor, query);
            return _Output_;
        }

        /// <summary>
        /// Synchronous invocation of this query in the specified context with the specified progress monitor.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <param name="progressMonitor">
        /// The progress monitor to be associated with the invocation.
        /// </param>
        /// <returns>
        /// Result of the invoked query.
        /// </returns>
        ///

        public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // The progress monitor travels inside the configuration here, not as a separate
            // argument as in the async overload.
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, query).Wait();
            return _Output_.Get();
        }

        /// <summary>
        /// Asynchronous invocation of the query in the specified context with the specified configuration.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <param name="invokeConfiguration">
        /// The configuration to use when invoking the query.
        /// </param>
        /// <returns>
        /// Output of the invoked query.
        /// </returns>
        ///

        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            context.InvokeAsync(invokeConfiguration, query);
            return _Output_;
        }

        /// <summary>
        /// Synchronous invocation of this query in the specified context with the specified configuration.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <param name="invokeConfiguration">
        /// The configuration to use when invoking the query.
        /// </param>
        /// <returns>
        /// Result of the invoked query.
        /// </returns>
        ///

        public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            // The caller's configuration is cloned before WillBeWaitedFor is set, so the instance
            // passed in is left unchanged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, query).Wait();
            return _Output_.Get();
        }

        /// <summary>
        /// Initiates an asynchronous invocation of this query in the current context.
        /// </summary>


        public static Output<ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            // Uses the ambient current query context, so this overload needs one to be active on
            // the calling thread.
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return _Output_;
        }

        /// <summary>
        /// Invokes this query in the current context and waits for it to complete.
        /// </summary>


        public static ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return _Output_.Get();
        }

        /// <summary>
        /// Initiates an asynchronous invocation of this query in the current context.
        /// </summary>
        /// <param name="invokeConfiguration">
        /// The configuration to use with this invocation.
        /// </param>


        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return _Output_;
        }

        /// <summary>
        /// Invokes this query in the current context using the specified configuration and waits for it to complete.
        /// </summary>
        /// <param name="invokeConfiguration">
        /// The configuration to use with this invocation.
        /// </param>


        public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            // The clone keeps the caller's configuration from being marked as waited-for.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return _Output_.Get();
        }
        #endregion

        #region Convenience methods
        /// <summary>
        /// Convenience method for creating an instance of this query when the
        ///   argument list can be filled in post construction.
        /// </summary>
        /// <returns>
        /// The instance of this query.
        /// </returns>

        public static GetState Create()
        {
            return new GetState();
        }

        /// <summary>
        /// Convenience method for creating an instance of this query with a full
        ///   list of parameters.
        /// </summary>
        /// <returns>
        /// The instance of this query.
        /// </returns>

        public static GetState Create(DataContainerReference Container)
        {
            GetState query = new GetState();
            query.SetContainer(Container);
            return query;
        }

        /// <summary>
        /// Convenience method for creating an instance of this query with a full
        ///   list of parameters.
        /// </summary>
        /// <returns>
        /// The instance of this query.
        /// </returns>

        public static GetState Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            // The output is created up front, so invoking this instance fills the output that
            // Create made.
            GetState query = new GetState();
            query.SetContainer(Container);
            Output<ComponentState> _Output_ = new Output<ComponentState>();
            query.SetState(_Output_);
            query.SetDefaultState(DefaultState);

            return query;
        }

        /// <summary>
        /// Convenience methods for setting parameters
        /// </summary>
        ///

        public GetState SetContainer(DataContainerReference new_Container)
        {
            // Each setter records the parameter name as specified. Calling a setter twice adds the
            // name twice, since the list does not drop duplicates.
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// This marks State as specified even though it is a return value. Callers that build the
        /// query by hand have to call it to receive output.
        /// </summary>
        public GetState SetState(Output<ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }

        public GetState SetDefaultState(Dictionary<string, object> new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }

        /// <summary>
        /// Shortcut for invoking this query with the specified configuration and waiting for it to complete.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke the query.
        /// </param>
        /// <returns>
        /// The result of the invoked query.
        /// </returns>

        public ComponentState InvokeAndWait(IQueryContext context)
        {
            // Creates an output on demand so a query built with Create() and no State can still
            // return a result.
            if (State == null)
                SetState(new Output<ComponentState>());

            context.InvokeAsync(this).Wait();
            return State.Get();
        }

        /// <summary>
        /// Initiates an asynchronous invocation of this query with the specified context.
        /// </summary>
        /// <param name="context">
        /// The context in which to invoke the query.
        /// </param>
        /// <returns>
        /// An output to receive this query's result.
        /// </returns>

        public Output<ComponentState> InvokeAsync(IQueryContext context)
        {
            // The same output is handed back, so repeated calls without resetting State share one
            // output object.
            if (State == null)
                SetState(new Output<ComponentState>());

            context.InvokeAsync(this);
            return State;
        }

        /// <summary>
        /// Invoke this query immediately using the specified context and configuration and waits for it to complete.
        /// </summary>
        /// <param name="progressMonitor">
        /// The progress monitor to associate with the query invokation.
        /// </param>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <returns>
        /// The query results.
        /// </returns>

        public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
                SetState(new Output<ComponentState>());

            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get();
        }

        /// <summary>
        /// Initiate an asynchronous invocation of this query with the specified context.
        /// </summary>
        /// <param name="progressMonitor">
        /// The progress monitor to associate with the query invokation.
        /// </param>
        /// <param name="context">
        /// The context in which to invoke this query.
        /// </param>
        /// <returns>
        /// An output to receive this query's result.
        /// </returns>

        public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
                SetState(new Output<ComponentState>());

            context.InvokeAsync(progressMonitor, this);
            return State;
        }

        #endregion

        #region _SpecifiedArguments_

        public IEnumerable<string> _SpecifiedArguments_
        {
            // Returns the backing list itself, which is null until a setter runs or the property
            // is assigned.
            get { return _argumentsList_; }
            // Assigning copies the sequence into a new list, so later changes to the caller's
            // collection do not affect this query. A null value throws.
            set { _argumentsList_ = new List<string>(value); }
        }

        #endregion

        #region _GetDocumentation_

        public static string _GetDocumentation_(string paramName)
        {
            // An empty name returns the query summary, and an unknown name returns null. A null
            // paramName throws on Length.
            if (paramName.Length == 0)
                return @"<summary>
 
 </summary>";
            if (paramName == "Container")
                return @"";
            if (paramName == "State")
                return @"";
            if (paramName == "DefaultState")
                return @"";

            return null;
        }

        #endregion

        #region Private List for storing specified arguments

        /// <summary>
        /// Created lazily, so a query with no arguments set has no list until the first setter runs
        /// or _SpecifiedArguments_ is assigned.
        /// </summary>
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        public bool _IsArgListProcessed_ = false;
        #endregion

        #region Local variables

        List<string> _argumentsList_;

        #endregion

#endregion
    }
}
