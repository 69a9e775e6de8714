using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.Core;
using Melmedex.UI.Dialogs;
using Melmedex.Units;
using System.Xml.Schema;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.JobManager;

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>Relies on or interacts with the SimulationSolution container. Do not use if possible. A user interface command that tells if this container will be updated via RSM</summary>
    [QueryAttribute("WillBeUpdatedViaRsmQuery", Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "WillBeUpdatedViaRsmQuery")]
    public partial class WillBeUpdatedViaRsmQuery : IQuery
    {
        /// <summary>REQ_024</summary>
        [Parameter()]
        public DataContainerReference Container;
        /// <summary>Special hack for the SC Addin, don't use this normally</summary>
        [Parameter(IsOptional = true)]
        public bool CheckingForSystemCoupling;
        /// <summary>Returns the selected configured queue if this component is configured to solve via RSM</summary>
        [Parameter(IsOptional = true)]
        public Output<string> RsmQueue;
        [Parameter()]
        public Output<bool> WillBeUpdatedViaRsm;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
    }
}
////////////////////////////////////////////////////////////////////////////////
namespace Melmedex.Simulation.Core.Queries
{
    public partial class WillBeUpdatedViaRsmQuery
    {
        /// <summary>Execute this operation within the specified context object.</summary>
        public void Execute(IQueryContext context)
        {
            // Requirement 24 -- When running the Update command, 
            // determine if system is configured to be updated via RSM.

            // May be set to false during logic below
            WillBeUpdatedViaRsm.Set(true);
            Output.SetIfNotNull(RsmQueue, null);

            SimulationSolutionSettingsEntity settings;
            using (context.ContainerReadLock(Container))
            {
                DataReference dataReference = context.Project.GetDataReferencesByType(Container, "SimulationSolutionSettings").First();
                settings = context.Project.Bind<SimulationSolutionSettingsEntity>(dataReference);
            }
            if ((settings.UpdateOption == "Submit to Remote Solve Manager") && (!string.IsNullOrEmpty(settings.Queue)))
            {
                Output.SetIfNotNull(RsmQueue, settings.Queue);
            }

            if (Addin.GetAnalysisType(context, Container).Equals("Explicit"))
            {
                WillBeUpdatedViaRsm.Set(false);
                return;
            }

            if (Addin.GetSolverType(context, Container).Equals("RBD"))
            {
                WillBeUpdatedViaRsm.Set(false);
                return;
            }

            if (string.IsNullOrEmpty(settings.Queue))
            {
                WillBeUpdatedViaRsm.Set(false);
                return;
            }
            if (CheckingForSystemCoupling)
            {
                if ((settings.SolveManager == "Localhost") || (settings.Queue == "Local"))
                {
                    WillBeUpdatedViaRsm.Set(false);
                    return;
                }
            }
        }
    }
}
////////////////////////////////////////////////////////////////////////////////
//Auto generated code, do not change

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>Relies on or interacts with the SimulationSolution container. Do not use if possible. A user interface command that tells if this container will be updated via RSM</summary>
    public partial class WillBeUpdatedViaRsmQuery : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return context.InvokeAsync(query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return context.InvokeAsync(progressMonitor, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return context.InvokeAsync(invokeConfiguration, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WillBeUpdatedViaRsmQuery Create()
        {
            return new WillBeUpdatedViaRsmQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WillBeUpdatedViaRsmQuery Create(DataContainerReference Container, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WillBeUpdatedViaRsmQuery Create(DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue, Output<bool> WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsmQuery query = new WillBeUpdatedViaRsmQuery();
            query.SetContainer(Container);
            query.SetCheckingForSystemCoupling(CheckingForSystemCoupling);
            query.SetRsmQueue(RsmQueue);
            query.SetWillBeUpdatedViaRsm(WillBeUpdatedViaRsm);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WillBeUpdatedViaRsmQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>Special hack for the SC Addin, don't use this normally</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WillBeUpdatedViaRsmQuery SetCheckingForSystemCoupling(bool new_CheckingForSystemCoupling)
        {
            CheckingForSystemCoupling = new_CheckingForSystemCoupling;
            _arguments_.Add("CheckingForSystemCoupling");
            return this;
        }

        /// <summary>Returns the selected configured queue if this component is configured to solve via RSM</summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WillBeUpdatedViaRsmQuery SetRsmQueue(Output<string> new_RsmQueue)
        {
            RsmQueue = new_RsmQueue;
            _arguments_.Add("RsmQueue");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WillBeUpdatedViaRsmQuery SetWillBeUpdatedViaRsm(Output<bool> new_WillBeUpdatedViaRsm)
        {
            WillBeUpdatedViaRsm = new_WillBeUpdatedViaRsm;
            _arguments_.Add("WillBeUpdatedViaRsm");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
    }
}
////////////////////////////////////////////////////////////////////////////////
//Auto generated code, do not change
namespace Melmedex.Simulation.Core.Queries
{
    public partial class WillBeUpdatedViaRsmQuery : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_;  }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "CheckingForSystemCoupling": return "Special hack for the SC Addin, don't use this normally";
                case "RsmQueue": return "Returns the selected configured queue if this component is configured to solve via RSM";
            }
            return null;
        }
    }
}
////////////////////////////////////////////////////////////////////////////////
//Auto generated code, do not change
namespace Melmedex.Simulation.Core.Queries
{
    public partial class WillBeUpdatedViaRsmQuery : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
        /// Initializes a new instance of the WillBeUpdatedViaRsmQuery class.
        /// </summary>
        public WillBeUpdatedViaRsmQuery()
        {
        }
    }
}
