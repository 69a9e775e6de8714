namespace Melmedex.DesignModeler.Core.Commands
{
	using Melmedex.Core;
	using Melmedex.Core.Commands;
	using Melmedex.DesignModeler.Core.DataModel;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Utilities;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	
	/// <summary>
	/// 
	///			 Reset the Geometry Container
	///			 
	/// </summary>
	[Melmedex.Core.Commands.Command("CopyGeometryPreferences", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "CopyGeometryPreferences")]
	public class CopyGeometryPreferences : Melmedex.Core.Commands.ICommand
	{
		/// <summary>
		/// The Geometry from whom we're copying settings
		/// </summary>
		[Parameter]
		public DataContainerReference SourceContainer;
		/// <summary>
		/// The Geometry to whom we're copying settings
		/// </summary>
		[Parameter]
		public DataContainerReference TargetContainer;
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_ = null;
		
		public void Execute(Melmedex.Core.Commands.IFullContext context)
		{
			var sourceDataRef = Addin.GetDataReferenceFromContainer( context, SourceContainer, "Geometry" );
			var sourceDm = context.Project.TryBind<GeometryDataObject>(sourceDataRef);

			var targetDataRef = Addin.GetDataReferenceFromContainer( context, TargetContainer, "Geometry" );
			var targetDm = context.Project.TryBind<GeometryDataObject>(targetDataRef);

			if( sourceDm != null && targetDm != null )
			{
				targetDm.GeometryImportSolidBodies = sourceDm.GeometryImportSolidBodies;
				targetDm.GeometryImportAnalysisType = sourceDm.GeometryImportAnalysisType;
				targetDm.GeometryImportSurfaceBodies = sourceDm.GeometryImportSurfaceBodies;
				targetDm.GeometryImportLineBodies = sourceDm.GeometryImportLineBodies;
				targetDm.GeometryImportParameters = sourceDm.GeometryImportParameters;
				targetDm.GeometryImportParametersFilter = sourceDm.GeometryImportParametersFilter;
				targetDm.GeometryImportCadAttributes = sourceDm.GeometryImportCadAttributes;
				targetDm.GeometryImportCadAttributesFilter = sourceDm.GeometryImportCadAttributesFilter;
				targetDm.GeometryImportNamedSelections = sourceDm.GeometryImportNamedSelections;
				targetDm.GeometryImportNamedSelectionsFilter = sourceDm.GeometryImportNamedSelectionsFilter;
				targetDm.GeometryImportCadAssociativity = sourceDm.GeometryImportCadAssociativity;
				targetDm.GeometryImportCoordinateSystems = sourceDm.GeometryImportCoordinateSystems;
				targetDm.GeometryImportCoordinateSystemsFilter = sourceDm.GeometryImportCoordinateSystemsFilter;
				targetDm.GeometryImportWorkPoints = sourceDm.GeometryImportWorkPoints;
				targetDm.GeometryImportImportUsingInstances = sourceDm.GeometryImportImportUsingInstances;
				targetDm.GeometryImportSmartUpdate = sourceDm.GeometryImportSmartUpdate;
				targetDm.GeometryImportProcessEnclosures = sourceDm.GeometryImportProcessEnclosures;
				targetDm.GeometryImportDecomposeDisjointFaces = sourceDm.GeometryImportDecomposeDisjointFaces;
				targetDm.GeometryImportMixedResolutionOption = sourceDm.GeometryImportMixedResolutionOption;
				targetDm.GeometryImportComparePartsOnUpdate = sourceDm.GeometryImportComparePartsOnUpdate;
				targetDm.GeometryImportComparePartsTolerance = sourceDm.GeometryImportComparePartsTolerance;
			}
		}

		#region GeneratedMethods

		// While invocation through a context is not mandatory (CurrentContext can
		// be used instead), using a context is recomended.
		// An example of invocation:
		// <example>
		// <code>
		//     InvokeAsync(protectedContext, SourceContainer, TargetContainer);
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return context.InvokeAsync(command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		// An example of invocation:
		// <example>
		// <code>
		//     InvokeAsync(SourceContainer, TargetContainer);
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		// Methods to Create the Command, Set all the Parameters, and Invoke
		// An example of invocation:
		// <example>
		// <code>
		//     Create().SetSourceContainer(value1).SetTargetContainer(value2).InvokeAsync();
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CopyGeometryPreferences Create()
		{
			return new CopyGeometryPreferences();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CopyGeometryPreferences Create(DataContainerReference SourceContainer, DataContainerReference TargetContainer)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CopyGeometryPreferences();
			command.SetSourceContainer(SourceContainer);
			command.SetTargetContainer(TargetContainer);
			return command;
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CopyGeometryPreferences SetSourceContainer(DataContainerReference new_SourceContainer)
		{
			this.SourceContainer = new_SourceContainer;
			_arguments_.Add("SourceContainer");
			return this;
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CopyGeometryPreferences SetTargetContainer(DataContainerReference new_TargetContainer)
		{
			this.TargetContainer = new_TargetContainer;
			_arguments_.Add("TargetContainer");
			return this;
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return @"<summary>
 Reset the Geometry Container
 </summary>";
			}
			if (paramName == "SourceContainer")
			{
				return @"The Geometry from whom we're copying settings";
			}
			if (paramName == "TargetContainer")
			{
				return @"The Geometry to whom we're copying settings";
			}
			return null;
		}

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
		#endregion // GeneratedMethods
	}
}
