using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melviren.AQWA.RemoteItf;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Queries the AQWA editor to see if is open and able to accept communication
    /// </summary>
    [Query("EditorStatus", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "Status")]
    public class EditorStatusQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public Output<bool> Running;
        [Parameter(IsOptional = true)]
        public Output<bool> Busy;
        [Parameter(IsOptional = true)]
        public Output<bool> HasLicense;

        public void Execute(IQueryContext context)
        {
            if (Running == null)
            {
                throw new Exception("The 'Running' output parameters should not be null");
            }
            Running.Set(false);
            Output.SetIfNotNull(Busy, false);
            Output.SetIfNotNull(HasLicense, true);

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference CurrentAQWA = helper.GetEntity(Container, "AqwaModel");
            string model_Id = DataModelHelper.GetProperty<string>(context, CurrentAQWA, "ModelHash");
            CoreAddin.AddinConnectionManager addinCon;
            CoreAddin._addinConMgrDic.TryGetValue(model_Id, out addinCon);
           

            if (!(addinCon != null && addinCon._AQWAConnection != null && addinCon._AQWAConnection.IsClientRunningAndConnected()))
                return;

            bool hasLic = addinCon._melvirenHelper.WB2getHasLicense();
            bool busyState = addinCon._melvirenHelper.WB2getBusyState();
            Running.Set(true);
            Output.SetIfNotNull(Busy, busyState);
            Output.SetIfNotNull(HasLicense, hasLic);
        }

        #region Infrastructure for the Command (Click to expand)

        #region IQueryBase members
        /// <summary>
        /// There is a specifier for each argument that has been specified when creating or running a command.
        /// This can be used to identify if a previous command is a duplicate of the current command.
        /// 
        /// When setting this value, don't include the arguments that you don't want to compare.
        /// Typically used to exclude the journalling tag arguments. (e.g.: _CommandWasJournaled_)
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Provide the XML documentation for the arguments from their code defined structure.
        /// 
        /// Providing the parameter type is useful when it can not be determined at the time
        /// the XML is generated such as an abstract type in an interface.
        /// </summary>
        /// <param name="paramName">The name of the argument to provide documentation for.</param>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Queries the AQWA editor to see if is open and able to accept communication
 </summary>";
            }

            if (paramName == "Container")
            {
                return @"";
            }
            if (paramName == "Running")
            {
                return @"";
            }
            if (paramName == "Busy")
            {
                return @"";
            }
            if (paramName == "HasLicense")
            {
                return @"";
            }
            return null;
        }
        #endregion

        #region generated methods for invoking an EditorStatusQuery command
        #region IQueryBase members

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context) => context.InvokeAsync(this).Wait();

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context) => context.InvokeAsync(this);

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context) => context.InvokeAsync(progressMonitor, this).Wait();

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context) => context.InvokeAsync(progressMonitor, this);
        #endregion
        #endregion

        #region generated commands for invoking an EditorStatusQuery command
        #region IQueryBase members
        /// <summary>
        /// Invokes the {Melmedex.AQWA.Commands.EditorStatusQuery} command.
        /// </summary>
        /// <seealso cref="IQueryBase" />
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            return context.InvokeAsync(command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration()
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            var configuration = new Melmedex.Core.Commands.InvokeConfiguration() { WillBeWaitedFor = true };
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        /// <summary>
        /// Creates an instance of the {Melmedex.AQWA.Commands.EditorStatusQuery} command.
        /// </summary>
        /// <returns>
        /// An instance of the created command.
        /// </returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditorStatusQuery Create() => new EditorStatusQuery();

        /// <summary>
        /// Creates an instance of the {Melmedex.AQWA.Commands.EditorStatusQuery} command using the specified parameter values.
        /// </summary>
        /// <returns>An instance of the created command.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditorStatusQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            return command;
        }

        /// <summary>
        /// Creates an instance of the {Melmedex.AQWA.Commands.EditorStatusQuery} command using the specified parameter values.
        /// </summary>
        /// <returns>An instance of the created command.</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static EditorStatusQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<System.Boolean> Running, Melmedex.Core.Commands.Output<System.Boolean> Busy, Melmedex.Core.Commands.Output<System.Boolean> HasLicense)
        {
            var command = new EditorStatusQuery();
            command.SetContainer(Container);
            command.SetRunning(Running);
            command.SetBusy(Busy);
            command.SetHasLicense(HasLicense);
            return command;
        }
        #endregion

        #region generated setters for the arguments used by the command

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public EditorStatusQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public EditorStatusQuery SetRunning(Melmedex.Core.Commands.Output<System.Boolean> new_Running)
        {
            Running = new_Running;
            _arguments_.Add("Running");
            return this;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public EditorStatusQuery SetBusy(Melmedex.Core.Commands.Output<System.Boolean> new_Busy)
        {
            Busy = new_Busy;
            _arguments_.Add("Busy");
            return this;
        }

        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public EditorStatusQuery SetHasLicense(Melmedex.Core.Commands.Output<System.Boolean> new_HasLicense)
        {
            HasLicense = new_HasLicense;
            _arguments_.Add("HasLicense");
            return this;
        }

        #endregion
        
        #region Implementation details (do not access directly)
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        List<System.String> _argumentsList_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _arguments_ 
        { 
            get 
            { 
                if(_argumentsList_ == null)
                {
                    _argumentsList_ = new List<System.String>();
                }
                return _argumentsList_; 
            } 
        }
        #endregion
        #endregion
    }

}
