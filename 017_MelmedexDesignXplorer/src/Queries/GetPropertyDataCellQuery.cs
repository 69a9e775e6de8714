using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    ///  Return a DataReference to an entity which hold the properties to be exposed 
    ///  in the PropertyView for a given container.
    /// </summary>
    [Query("GetPropertyDataCell", Namespace="Parameters", Exposure = ExposureLevel.Internal)]
    public class GetPropertyDataCellQuery : IQuery
    {
        /// <summary>
        /// Container for which to return the entity that exposes public properties.
        /// </summary>

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Entity that exposes public properties.
        /// </summary>

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;
        #region Execution Helper Routines

        public void Execute(IQueryContext context)
        {
            Melmedex.Core.DataModel.DataReference dataReference = Addin.GetMetaModelFromContainer(context, Container);
            Output.SetIfNotNull<Melmedex.Core.DataModel.DataReference>(PropertiesEntity, dataReference);
        }
        #endregion Execution Helper Routines

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(instance);
        }

        #endregion // InvokeAsync Method Overloads

        #region InvokeAndWait Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
        }
        #endregion // InvokeAndWait Method Overloads

        #region InvokeAsync asynch Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(progressMonitor, instance);
        }

        #endregion // InvokeAsync Method Overloads

        #region InvokeAndWait Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
        }
        #endregion // InvokeAndWait Method Overloads

        #region InvokeAsync InvokeConfiguration Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(invokeConfiguration, instance);
        }
        #endregion InvokeAsync InvokeConfiguration Method Overloads

        #region InvokeAndWait InvokeConfiguration Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
        }
        #endregion // InvokeAndWait InvokeConfiguration Method Overloads

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return CurrentContext.AsQueryContext.InvokeAsync(instance);
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAndWait Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
        }
        #endregion // InvokeAndWait Method Overloads

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAndWait InvokeConfiguration Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
        }
        #endregion // InvokeAndWait InvokeConfiguration Method Overloads

        #region Creation and Fluent Methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetPropertyDataCellQuery Create()
        {
            return new GetPropertyDataCellQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetPropertyDataCellQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            GetPropertyDataCellQuery instance = new GetPropertyDataCellQuery();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return instance;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetPropertyDataCellQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this; 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetPropertyDataCellQuery SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_PropertiesEntity)
        {
            PropertiesEntity = new_PropertiesEntity;
            _arguments_.Add("PropertiesEntity");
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
        #endregion // Creation and Fluent Methods

        #region Specified Arguments and Argument List generated code (DO NOT EDIT)


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get => _argumentsList_; set => _argumentsList_ = new List<string>(value); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return @"<summary>
 Return a DataReference to an entity which hold the properties to be exposed 
 in the PropertyView for a given container.
 </summary>";
            if (paramName == "Container")
                return "Container for which to return the entity that exposes public properties.";
            if (paramName == "PropertiesEntity")
                return "Entity that exposes public properties.";
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
               if (_argumentsList_ == null) _argumentsList_ = new List<string>();
               return _argumentsList_;
            }
        }
        #endregion // Specified Arguments and Argument List generated code (DO NOT EDIT)


        #region Constructors
        #endregion
    }
}
