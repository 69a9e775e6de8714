using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [Melmedex.Core.Commands.Query("GetDataTransfers",
        Namespace = "MultiphysicsCoupling",
        Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetDataTransfers")]
    public class GetDataTransfers : Melmedex.Core.Commands.IQuery
    {
        #region Properties
        #region Inputs

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        #endregion

        #region Outputs

        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> DataTransfers;

        #endregion
        #endregion

        #region Methods

        public void Execute(IQueryContext context)
        {
            QueryHelper.ValidateContainerArgument(Container);

            var dataTransferCollection = QueryHelper.GetDataRefrenceSetFromContainer(context, Container, "DataTransfer");

            DataTransfers.SetIfNotNull(dataTransferCollection);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            context.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();

            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();

            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataTransfers Create()
        {
            return new GetDataTransfers();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataTransfers Create(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new GetDataTransfers();
            command.SetContainer(Container);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            command.SetDataTransfers(result);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataTransfers SetContainer(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataTransfers SetDataTransfers(
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> new_DataTransfers)
        {
            DataTransfers = new_DataTransfers;
            this._arguments_.Add("DataTransfers");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransfers == null)
                this.SetDataTransfers(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(this).Wait();
            return DataTransfers.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransfers == null)
                this.SetDataTransfers(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(this);
            return DataTransfers;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransfers == null)
                this.SetDataTransfers(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataTransfers.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransfers == null)
                this.SetDataTransfers(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>());
            context.InvokeAsync(progressMonitor, this);
            return DataTransfers;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<System.String>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Returns the collection of data transfers in a container. If no data transfers are in the container, the collection is empty.\r\n </summary>";
            else if (paramName == "Container") return "System coupling setup container.";
            else if (paramName == "DataTransfers") return "Collection of the data transfers in the container.";
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<System.String>();
                return _argumentsList_;
            }
        }
        #endregion
    }

    [Melmedex.Core.Commands.Query("GetDataTransferSettings",
        Namespace = "MultiphysicsCoupling",
        Exposure = default(Melmedex.Core.DataSpecs.ExposureLevel))]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "DataTransfer", "GetSettings")]
    public class GetDataTransferSettings : Melmedex.Core.Commands.IQuery
    {
        #region Properties
        #region Inputs

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference DataTransfer;

        #endregion

        #region Outputs

        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransferSettings;

        #endregion
        #endregion

        #region Methods

        public void Execute(IQueryContext context)
        {
            var dataTransferEntity =
              ((Melmedex.Core.IExecutionContext)context).Project.TryBind<DataTransferEntity>(
             this.DataTransfer);
            if (dataTransferEntity == null)
                throw new ArgumentException("The specified reference is not a valid data transfer.", "DataTransfer");
            DataTransferSettings.SetIfNotNull(dataTransferEntity.TransferSettings);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            context.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();

            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            Melmedex.Core.Commands.InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();

            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataTransferSettings Create()
        {
            return new GetDataTransferSettings();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataTransferSettings Create(
            Melmedex.Core.DataModel.DataReference DataTransfer)
        {
            var command = new GetDataTransferSettings();
            command.SetDataTransfer(DataTransfer);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetDataTransferSettings(result);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataTransferSettings SetDataTransfer(
            Melmedex.Core.DataModel.DataReference new_DataTransfer)
        {
            DataTransfer = new_DataTransfer;
            this._arguments_.Add("DataTransfer");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataTransferSettings SetDataTransferSettings(
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_DataTransferSettings)
        {
            DataTransferSettings = new_DataTransferSettings;
            this._arguments_.Add("DataTransferSettings");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransferSettings == null)
                this.SetDataTransferSettings(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(this).Wait();
            return DataTransferSettings.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransferSettings == null)
                this.SetDataTransferSettings(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(this);
            return DataTransferSettings;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransferSettings == null)
                this.SetDataTransferSettings(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataTransferSettings.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataTransferSettings == null)
                this.SetDataTransferSettings(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return DataTransferSettings;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<System.String> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<System.String>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) return "<summary>\r\n Returns the settings for a specified data transfer. \r\n </summary>";
            else if (paramName == "DataTransfer") return "Data reference to the data transfer.";
            else if (paramName == "DataTransferSettings") return "The data transfer settings.";
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<System.String>();
                return _argumentsList_;
            }
        }
        #endregion
    }
}
