#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using System.Collections.Generic;
	using Melmedex.Addins.Infrastructure.StaticHelpers;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Utilities;
	
	
	[DataContainerMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "GetSolutionCompo" +
		"nentProperties")]
	[QueryAttribute("GetSolutionComponentProperties", Namespace="MultiphysicsCoupling", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
	public class GetSolutionComponentProperties : IQuery
	{
		
		[ParameterAttribute()]
		public DataContainerReference Container;
		
		[ParameterAttribute(IsOptional=true, IsReturnValue=true)]
		public Output<DataReference> PropertiesEntity;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		public void Execute(IQueryContext context)
		{
			var containerType = context.Project.GetContainerType(Container);
			if (containerType != "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
				throw new System.ArgumentException($"The Container argument has an invalid type: {containerType}.  It mus tbe of type: Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
			PropertiesEntity.Set(ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "SolutionComponentProperties")));
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			context.InvokeAsync(q);
			return retObj;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, q).Wait();
			return retObj.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			context.InvokeAsync(progressMonitor, q);
			return retObj;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, q).Wait();
			return retObj.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			context.InvokeAsync(invokeConfiguration, q);
			return retObj;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, q).Wait();
			return retObj.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(q);
			return retObj;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
			config.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, q).Wait();
			return retObj.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, q);
			return retObj;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> retObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			q.SetPropertiesEntity(retObj);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, q).Wait();
			return retObj.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSolutionComponentProperties Create()
		{
			return new GetSolutionComponentProperties();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSolutionComponentProperties Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			GetSolutionComponentProperties q = new GetSolutionComponentProperties();
			q.SetContainer(Container);
			return q;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSolutionComponentProperties SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSolutionComponentProperties SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_PropertiesEntity)
		{
			PropertiesEntity = new_PropertiesEntity;
			_arguments_.Add("PropertiesEntity");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		{
			if ((PropertiesEntity == null))
			{
				this.SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return PropertiesEntity.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		{
			if ((PropertiesEntity == null))
			{
				this.SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this);
			return PropertiesEntity;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if ((PropertiesEntity == null))
			{
				this.SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return PropertiesEntity.Get();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		{
			if ((PropertiesEntity == null))
			{
				this.SetPropertiesEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return PropertiesEntity;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new System.Collections.Generic.List<string>(value);
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if ((paramName.Length == 0))
			{
				return @"<summary>
 Returns the solution component properties for a system coupling solution container.
 </summary>";
			}
			else if ((paramName == "Container"))
			{
				return @"The container for which to obtain the properties objects.";
			}
			else if ((paramName == "PropertiesEntity"))
			{
				return @"Data reference to the properties objects.";
			}
			else
			{
				return null;
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if ((_argumentsList_ == null))
				{
					_argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
	}
}
#pragma warning restore 1591
