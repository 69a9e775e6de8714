using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    ///  Gets the list of properties defined for the setup component.
    /// </summary>
    [Query("GetSetupPropertyData", Namespace = "Autodyn", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Alpha, DeprecatedAlias = "GetSolutionPropertyData")]
    public class GetSolutionPropertyData : Melmedex.Core.Commands.IQuery
    {
        ///<summary>
        /// The Workbench reference to the container who's
        /// properties are required.
        ///</summary>
        [Parameter]
        public DataContainerReference Container;

        ///<summary>
        /// The Workbench reference for the properties.
        ///</summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            DataObjectContainer solutionContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, "AUTODYN internal string constant");
            if (solutionContainer != null)
            {
                AUTODYNSolutionDataObject solutionDataObject = solutionContainer.GetDataObjectsByType<AUTODYNSolutionDataObject>().GetSingleItem();
                DataReference propertiesDataReference = solutionDataObject.GetDataReference();
                Output.SetIfNotNull(PropertiesEntity, propertiesDataReference);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Gets the list of properties defined for the setup component.\r\n </summary>";
            }

            if (paramName == "Container")
            {
                return "The Workbench reference to the container who's\r\n properties are required.";
            }

            if (paramName == "PropertiesEntity")
            {
                return "The Workbench reference for the properties.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            context.InvokeAsync(command);
            return _new_PropertiesEntity_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
            return _new_PropertiesEntity_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            context.InvokeAsync(progressMonitor, command);
            return _new_PropertiesEntity_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return _new_PropertiesEntity_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            context.InvokeAsync(invokeConfiguration, command);
            return _new_PropertiesEntity_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return _new_PropertiesEntity_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return _new_PropertiesEntity_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
            return _new_PropertiesEntity_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return _new_PropertiesEntity_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_PropertiesEntity_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetPropertiesEntity(_new_PropertiesEntity_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return _new_PropertiesEntity_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionPropertyData Create()
        {
            return new GetSolutionPropertyData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionPropertyData Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertyData command = new GetSolutionPropertyData();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionPropertyData SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionPropertyData SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_PropertiesEntity)
        {
            PropertiesEntity = new_PropertiesEntity;
            _arguments_.Add("PropertiesEntity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (PropertiesEntity == null)
            {
                SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(this).Wait();
            return this.PropertiesEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (PropertiesEntity == null)
            {
                SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(this);
            return this.PropertiesEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (PropertiesEntity == null)
            {
                SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.PropertiesEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (PropertiesEntity == null)
            {
                SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return this.PropertiesEntity;
        }
    }
}
