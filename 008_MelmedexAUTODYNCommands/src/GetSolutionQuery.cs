using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using System.Collections.Generic;
using Melmedex.AUTODYN.DataModel;
using System.CodeDom.Compiler;
namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Returns a reference to an AutodynSetup data entity within the container.
    /// </summary>
    [Query("GetAutodynSetup", Namespace = "Autodyn", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, DeprecatedAlias = "GetSetup")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "GetAutodynSetup")]
    public class GetSolutionQuery : Melmedex.Core.Commands.IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the AutodynSetup data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Component;

        public void Execute(IQueryContext context)
        {
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, "AUTODYN internal string constant");
            if (container != null)
            {
                AUTODYNSolutionDataObject solutionDataObject = container.GetDataObjectsByType<AUTODYNSolutionDataObject>().GetSingleItem();
                DataReference componentReference = solutionDataObject.GetDataReference();
                Output.SetIfNotNull(this.Component, componentReference);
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
                return "<summary>\r\n Returns a reference to an AutodynSetup data entity within the container.\r\n </summary>";
            }

            if (paramName == "Container")
            {
                return "";
            }

            if (paramName == "Component")
            {
                return "A reference to the AutodynSetup data entity.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            context.InvokeAsync(command);
            return _new_Component_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
            return _new_Component_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            context.InvokeAsync(progressMonitor, command);
            return _new_Component_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
            return _new_Component_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            context.InvokeAsync(invokeConfiguration, command);
            return _new_Component_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return _new_Component_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return _new_Component_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, command).Wait();
            return _new_Component_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return _new_Component_;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return _new_Component_.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionQuery Create()
        {
            return new GetSolutionQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionQuery command = new GetSolutionQuery();
            command.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> _new_Component_ = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            command.SetComponent(_new_Component_);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionQuery SetComponent(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_Component)
        {
            Component = new_Component;
            _arguments_.Add("Component");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (Component == null)
            {
                SetComponent(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(this).Wait();
            return this.Component.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (Component == null)
            {
                SetComponent(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(this);
            return this.Component;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (Component == null)
            {
                SetComponent(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Component.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (Component == null)
            {
                SetComponent(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return this.Component;
        }
    }
}
