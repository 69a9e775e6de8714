using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// <para>Returns a dictionary of fully qualified chart variable names and display names.</para>
    /// <para>During System Coupling Solution cell Update or after Solution cell Update, these names can be used to 
    /// create chart variable using "CreateVariable" data entity method of "ConvergenceChart".</para>
    /// <para> Data transfer chart variable </para>
    /// <list type="">
    /// <item>Qualified Name Format - "Target Participant Internal Name":"Data Transfer Internal Name":"Variable Name": "Operator Name"</item>
    /// <item>Qualfied Name Example- "Solution 1:Data Transfer 1:Change:Maximum"</item>
    /// <item>Display Name Example- "Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum"</item>
    /// </list>
    /// <para> Solver chart variable </para>
    /// <list type="">
    /// <item>Qualified Name Format - "Participant Internal Name":"Variable Name"</item>
    /// <item>Qualfied Name Example- "Solution 1:Continuity Convergence" </item>
    /// <item>Display Name Example- "Fluid Flow (FLUENT):Continuity Convergence"</item>
    /// </list>
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "GetChartVariableNames")]
    [Query("GetChartVariableNames", Namespace = "MultiphysicsCoupling")]
    public class GetChartVariableNames : IQuery
    {
        /// <summary>
        /// System coupling solution container
        /// </summary>
        [Parameter] public DataContainerReference Container;

        /// <summary>
        /// <para>A dictionary of fully qualified chart variable names and display names </para>
        /// <para>Please see summary documentation of this (GetChartVariableNames) query on details of format and example of fully qualified name. </para>
        /// </summary>
        [Parameter(IsReturnValue = true)] public Output<Dictionary<string, string>> ChartVariableNames;

        //------------------------------------------------------------
        // The following code is what's actually executed.

        /// <summary>
        /// Executes the GetChartVariableNames query.
        /// </summary>
        /// <param name="context">The query context.</param>
        public void Execute(IQueryContext context)
        {
            // Starts empty and is always handed to the output. When no variables are available,
            // callers get an empty dictionary, not null.
            var value = new Dictionary<string, string>();
            var variableList = Utilities.GetAvailableVariables(Container);
            // A null list from GetAvailableVariables means there is nothing to list, so the
            // lookups below are skipped and the empty dictionary is returned.
            if (variableList != null)
            {
                var solutionDataContainer = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(Container, SCConstants.MagicKey);
                var solutionConnectionsDataObject =
                     solutionDataContainer
                    .GetDataObjectsByType<SolutionConnectionsDataObject>()
                    .First();
                var internalNameToDisplayNameMap = solutionConnectionsDataObject.NameDisplayNameMap;

                var couplingContainer = CommandUtilities.GetOtherCouplingContainer(Container, "Setup");

                // To get old chart based variables(ProjectSystem variables) 
                // scanning Available variable list and applying migration

                List<string> newVariableList = new List<string>(); // unique list of chart variables - both ProjectSystem and converted
                // Migration can map several old chart variables to the same current name.
                // Collecting the unique names first keeps value.Add below from throwing on a
                // duplicate key.
                foreach (var variable in variableList)
                {
                    var variableName = variable;
                    string translatedReferenceLocationName;
                    // The migrated name replaces the original. Names that need no migration are
                    // expected to come back as they went in, since variableName starts out equal
                    // to variable.
                    variableName = Migration.MigrationUtils.MigrateChartVariables145(CurrentContext.AsQueryContext, couplingContainer, variable, variableName, out translatedReferenceLocationName);
                    // A List is used rather than a set, so the first-seen order of the migrated
                    // names is kept. Contains is a linear scan, so each check costs one pass over
                    // the names collected so far.
                    if (!newVariableList.Contains(variableName))
                        newVariableList.Add(variableName);
                }

                foreach (var variable in newVariableList)
                {
                    var variableDisplayName = string.Empty;
                    // Each segment is translated in place and then rejoined with ':', so the
                    // display name always has the same number of segments as the qualified name.
                    // For example, "Solution 1:Data Transfer 1:Change:Maximum" becomes "Fluid Flow
                    // (FLUENT):Data Transfer 1:Change:Maximum". A name with no ':' gives just the
                    // participant display name.
                    var participantInternalNames = variable.Split(':');
                    for (int i = 0; i < participantInternalNames.Length; i++)
                    {
                        // Only the first segment is a participant internal name. It is resolved
                        // through the participant lookup rather than the connection map.
                        if (i == 0)
                        {
                            participantInternalNames[i] = Utilities.GetParticipantDisplayName(Container, participantInternalNames[i]);
                        }
                        else
                        {
                            string displayName;
                            // If the key is absent, TryGetValue leaves displayName null, and the
                            // segment keeps its internal text. So an unmapped "Change" or
                            // "Maximum" passes through unchanged.
                            internalNameToDisplayNameMap.TryGetValue(participantInternalNames[i], out displayName);
                            if (displayName != null)
                                participantInternalNames[i] = displayName;
                        }
                        variableDisplayName += participantInternalNames[i];
                        // A separator goes only between segments, never after the last, so the
                        // rejoined string has no trailing ':'.
                        if (i < participantInternalNames.Length - 1)
                            variableDisplayName += ':';
                    }
                    // The key is the migrated qualified name, not the one read from the available
                    // list. This is the form to pass to CreateVariable.
                    value.Add(variable, variableDisplayName);
                }
            }
            // ChartVariableNames is still null here when the instance came from the parameterless
            // Create and no setter was called.
            ChartVariableNames.SetIfNotNull(value);
        }

        //------------------------------------------------------------
        // The following code is auto-generated.

        #region Static Methods

        /// <summary>
        /// Invokes the GetChartVariableNames query in asynchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Output<Dictionary<string, string>> InvokeAsync(IQueryContext context,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            // The Output is created before the query is queued. The async overloads hand it back
            // unfilled, and it receives the dictionary when Execute runs.
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            context.InvokeAsync(_query_instance_);
            return ChartVariableNames;
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in synchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Dictionary<string, string> InvokeAndWait(IQueryContext context,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            var _invocationConfig_ = new InvokeConfiguration();
            // WillBeWaitedFor is set only on the waiting overloads, just before the call that
            // blocks on Wait.
            _invocationConfig_.WillBeWaitedFor = true;
            context.InvokeAsync(_invocationConfig_, _query_instance_).Wait();
            return ChartVariableNames.Get();
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in asynchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor for monitoring and cancelling the execution of the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Output<Dictionary<string, string>> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            context.InvokeAsync(progressMonitor, _query_instance_);
            return ChartVariableNames;
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in synchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="progressMonitor">The progress monitor for monitoring and cancelling the execution of the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Dictionary<string, string> InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            var _invocationConfig_ = new InvokeConfiguration();
            _invocationConfig_.WillBeWaitedFor = true;
            _invocationConfig_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invocationConfig_, _query_instance_).Wait();
            return ChartVariableNames.Get();
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in asynchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="invokeConfiguration">Configuration for invoking the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Output<Dictionary<string, string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            context.InvokeAsync(invokeConfiguration, _query_instance_);
            return ChartVariableNames;
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in synchronous mode within the specified execution context. 
        /// </summary>
        /// <param name="context">The execution context in which to invoke the query.</param>
        /// <param name="invokeConfiguration">Configuration for invoking the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Dictionary<string, string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            // The clone takes the WillBeWaitedFor change, so the configuration object the caller
            // passed in is not altered.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _query_instance_).Wait();
            return ChartVariableNames.Get();
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in asynchronous mode within the default execution context. 
        /// </summary>
        /// <param name="Container">System coupling solution container</param>
        public static Output<Dictionary<string, string>> InvokeAsync(DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            // With no context argument, the query runs in CurrentContext.AsQueryContext, the same
            // context Execute uses for the project and migration.
            CurrentContext.AsQueryContext.InvokeAsync(_query_instance_);
            return ChartVariableNames;
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in synchronous mode within the default execution context. 
        /// </summary>
        /// <param name="Container">System coupling solution container</param>
        public static Dictionary<string, string> InvokeAndWait(DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            var _invocationConfig_ = new InvokeConfiguration();
            _invocationConfig_.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(_invocationConfig_, _query_instance_).Wait();
            return ChartVariableNames.Get();
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in asynchronous mode within the default execution context. 
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for invoking the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Output<Dictionary<string, string>> InvokeAsync(InvokeConfiguration invokeConfiguration,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query_instance_);
            return ChartVariableNames;
        }

        /// <summary>
        /// Invokes the GetChartVariableNames query in synchronous mode within the default execution context. 
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for invoking the query.</param>
        /// <param name="Container">System coupling solution container</param>
        public static Dictionary<string, string> InvokeAndWait(InvokeConfiguration invokeConfiguration,DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            // The clone takes the WillBeWaitedFor change, so the configuration object the caller
            // passed in is not altered.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _query_instance_).Wait();
            return ChartVariableNames.Get();
        }

        #pragma warning disable 1591

        // The following methods are used only by Journaling
        public static GetChartVariableNames Create()
        {
            // This leaves both parameters unset and records no arguments. Journaling is expected
            // to fill them through the setters or _SpecifiedArguments_.
            return new GetChartVariableNames();
        }

        public static GetChartVariableNames Create(DataContainerReference Container)
        {
            var _query_instance_ = new GetChartVariableNames();
            _query_instance_.SetContainer(Container);
            var ChartVariableNames = new Output<Dictionary<string, string>>();
            _query_instance_.SetChartVariableNames(ChartVariableNames);
            return _query_instance_;
        }

        /// <summary>
        /// Each setter records the parameter name in _arguments_. Because that is a List, calling a
        /// setter twice records the name twice.
        /// </summary>
        public GetChartVariableNames SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        public GetChartVariableNames SetChartVariableNames(Output<Dictionary<string, string>> new_ChartVariableNames)
        {
            ChartVariableNames = new_ChartVariableNames;
            _arguments_.Add("ChartVariableNames");
            return this;
        }

        public Dictionary<string, string> InvokeAndWait(IQueryContext context)
        {
            // Creates an output only when none was set, so a result always has somewhere to go. An
            // output already supplied is reused, not replaced.
            if (ChartVariableNames == null)
                SetChartVariableNames(new Output<Dictionary<string, string>>());
            context.InvokeAsync(this).Wait();
            return ChartVariableNames.Get();
        }

        public Output<Dictionary<string, string>> InvokeAsync(IQueryContext context)
        {
            if (ChartVariableNames == null)
                SetChartVariableNames(new Output<Dictionary<string, string>>());
            context.InvokeAsync(this);
            return ChartVariableNames;
        }

        /// <summary>
        /// Here the progress monitor comes before the context, the reverse of the static overloads.
        /// </summary>
        public Dictionary<string, string> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ChartVariableNames == null)
                SetChartVariableNames(new Output<Dictionary<string, string>>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return ChartVariableNames.Get();
        }

        public Output<Dictionary<string, string>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ChartVariableNames == null)
                SetChartVariableNames(new Output<Dictionary<string, string>>());
            context.InvokeAsync(progressMonitor, this);
            return ChartVariableNames;
        }

        #pragma warning restore 1591

        #endregion /Static Methods

        #region Instance Methods

        #pragma warning disable 1591

        // This is used only by Journaling
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            // Returns the live list, not a copy. It is null until a setter has run or the list has
            // been assigned.
            get { return _argumentsList_; }
            // Copies the incoming sequence into a new list, so later changes to the caller's
            // sequence are not seen here.
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        public static string _GetDocumentation_(string paramName)
        {
            // The empty name selects the query's own summary. A null name is not accepted, since
            // Length is read before any comparison.
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Returns a dictionary of fully qualified chart variable names and display names.</para>\r\n <para>During System Coupling Solution cell Update or after Solution cell Update, these names can be used to \r\n create chart variable using \"CreateVariable\" data entity method of \"ConvergenceChart\".</para>\r\n <para> Data transfer chart variable </para>\r\n <list type=\"\">\r\n <item>Qualified Name Format - \"Target Participant Internal Name\":\"Data Transfer Internal Name\":\"Variable Name\": \"Operator Name\"</item>\r\n <item>Qualfied Name Example- \"Solution 1:Data Transfer 1:Change:Maximum\"</item>\r\n <item>Display Name Example- \"Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum\"</item>\r\n </list>\r\n <para> Solver chart variable </para>\r\n <list type=\"\">\r\n <item>Qualified Name Format - \"Participant Internal Name\":\"Variable Name\"</item>\r\n <item>Qualfied Name Example- \"Solution 1:Continuity Convergence\" </item>\r\n <item>Display Name Example- \"Fluid Flow (FLUENT):Continuity Convergence\"</item>\r\n </list>\r\n </summary>";
            }
            else if (paramName=="Container")
            {
                return "System coupling solution container";
            }
            else if (paramName=="ChartVariableNames")
            {
                return "<para>A dictionary of fully qualified chart variable names and display names </para>\r\n <para>Please see summary documentation of this (GetChartVariableNames) query on details of format and example of fully qualified name. </para>";
            }
            else
            {
                // Names other than the two parameters get null rather than an empty string.
                return null;
            }
        }

        #pragma warning restore 1591

        #endregion /Instance Methods

        #region Fields

        #pragma warning disable 1591

        public bool _IsArgListProcessed_;

        #pragma warning restore 1591

        System.Collections.Generic.List<string> _argumentsList_ = null;

        /// <summary>
        /// Created on first use, so the setters can add to it even when the list was never
        /// assigned.
        /// </summary>
        System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }

        #endregion /Fields
    }
}
