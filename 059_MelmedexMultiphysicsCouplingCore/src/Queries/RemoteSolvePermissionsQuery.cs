using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Queries;
using System.CodeDom.Compiler;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [Query("RemoteSolvePermissionsQuery", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Recorded)]
    public class RemoteSolvePermissionsQuery : IQuery
    {
        [Parameter]
        //The container the command will operate on
        public DataContainerReference Container;

        [Parameter]
        //Whether this is a project Update or DP update
        public bool IncludesOnlyBaseDesignPoint;

        [Parameter]
        //Whether we're submitting to Portal or to RSM.
        public bool IsPortalUpdate;

        [Parameter]
        //The Addin message specifying the issue if the update is denied.
        public Output<string> InfoMessage;

        [Parameter(IsReturnValue = true)]
        //Tells Framework whether we'll allow the solve.
        public Output<bool> AllowUpdate;

        public void Execute(IQueryContext context)
        {
            
            Output.SetIfNotNull(InfoMessage, string.Empty);

            if (IsPortalUpdate)
            {
                var isBeta = false;
                if (DoesPreferenceExistQuery.InvokeAndWait(CurrentContext.AsQueryContext, @"ShowBetaOptions"))
                {
                    isBeta = (bool)GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, @"ShowBetaOptions");
                }

                if(isBeta)
                {
                    ErrorHelper.PublishInfoMessage(Message.Format("This project contains a System Coupling system, and was updated via the EKM Portal. This is currently a Beta feature."));
                }
                else
                {
                    var inMessage = Message.Format("To update a project that contains System Coupling through the EKM Portal, enable Beta features. This can be done via Tools > Options > Appearance > Beta Features");
                    Output.SetIfNotNull(InfoMessage, inMessage);
                }

                Output.SetIfNotNull(AllowUpdate, isBeta);

            }
            else
            {

                Output.SetIfNotNull(AllowUpdate, true);

            }

        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            context.InvokeAsync(query);

            return out0;
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, query).Wait();

            return out0.Get();
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            context.InvokeAsync(progressMonitor, query);

            return out0;
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, query).Wait();

            return out0.Get();
        }

        //Create InvokeConfiguration overloads
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            context.InvokeAsync(invokeConfiguration, query);

            return out0;
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();

            return out0.Get();
        }

        //Command with default context overloads
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            CurrentContext.AsQueryContext.InvokeAsync(query);

            return out0;
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, query).Wait();

            return out0.Get();
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);

            return out0;
        }

        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();

            return out0.Get();
        }

        //create Create method
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoteSolvePermissionsQuery Create()
        {
            return new RemoteSolvePermissionsQuery();
        }

        //Create with output parameters
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoteSolvePermissionsQuery Create(DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            //create instance
            var query = new RemoteSolvePermissionsQuery();

            query.SetContainer(Container);
            query.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            query.SetIsPortalUpdate(IsPortalUpdate);
            query.SetInfoMessage(InfoMessage);
            //create return value
            var out0 = new Output<bool>();
            query.SetAllowUpdate(out0);

            return query;
        }

        //parameter setters
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoteSolvePermissionsQuery SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return (this);
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoteSolvePermissionsQuery SetIncludesOnlyBaseDesignPoint(bool new_IncludesOnlyBaseDesignPoint)
        {
            this.IncludesOnlyBaseDesignPoint = new_IncludesOnlyBaseDesignPoint;
            _arguments_.Add("IncludesOnlyBaseDesignPoint");
            return (this);
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoteSolvePermissionsQuery SetIsPortalUpdate(bool new_IsPortalUpdate)
        {
            this.IsPortalUpdate = new_IsPortalUpdate;
            _arguments_.Add("IsPortalUpdate");
            return (this);
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoteSolvePermissionsQuery SetInfoMessage(Output<string> new_InfoMessage)
        {
            this.InfoMessage = new_InfoMessage;
            _arguments_.Add("InfoMessage");
            return (this);
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoteSolvePermissionsQuery SetAllowUpdate(Output<bool> new_AllowUpdate)
        {
            this.AllowUpdate = new_AllowUpdate;
            _arguments_.Add("AllowUpdate");
            return (this);
        }

        //Invokes for return values
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(IQueryContext context)
        {
            if (AllowUpdate == null) { SetAllowUpdate(new Output<bool>()); }
            context.InvokeAsync(this).Wait();
            return AllowUpdate.Get();
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(IQueryContext context)
        {
            if (AllowUpdate == null) { SetAllowUpdate(new Output<bool>()); }
            context.InvokeAsync(this);
            return AllowUpdate;
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (AllowUpdate == null) { SetAllowUpdate(new Output<bool>()); }
            context.InvokeAsync(progressMonitor, this).Wait();
            return AllowUpdate.Get();
        }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (AllowUpdate == null) { SetAllowUpdate(new Output<bool>()); }
            context.InvokeAsync(progressMonitor, this);
            return AllowUpdate;
        }

        //Generated field
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        //Generated field
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        /// <exclude/>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); } }
        //Generated method
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
            {
                return @"The container the command will operate on";
            }
            if (paramName == "IncludesOnlyBaseDesignPoint")
            {
                return @"Whether this is a project Update or DP update";
            }
            if (paramName == "IsPortalUpdate")
            {
                return @"Whether we're submitting to Portal or to RSM.";
            }
            if (paramName == "InfoMessage")
            {
                return @"The Addin message specifying the issue if the update is denied.";
            }
            if (paramName == "AllowUpdate")
            {
                return @"Tells Framework whether we'll allow the solve.";
            }
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new System.Collections.Generic.List<string>(); } return _argumentsList_; } }
    }
}
