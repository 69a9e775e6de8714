using Locale = Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using Melmedex.DesignXplorer.Commands;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the DataReference of a ResponsePoint. 
    /// An exception is thrown if the entity is not found.
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how to retrieve an existing ResponsePoint. 
    /// </para>
    /// <code>
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     rp = model.GetResponsePoint(Name="Response Point 1")
    /// </code>
    /// </example>
    [Query("GetResponsePoint", Namespace="Parameters", Exposure = ExposureLevel.Public)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetResponsePoint")]
    public class GetResponsePointQuery : GetPointBaseQuery, IQuery
    {
        /// <summary>
        /// Parent ResponseSurface model
        /// </summary>

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Model;

        /// <summary>
        /// Name
        /// </summary>

        [Melmedex.Core.Commands.Parameter]
        public string Name;

        /// <summary>
        /// The DataReference of the ResponsePoint.
        /// </summary>

        [Melmedex.Core.Commands.Parameter(IsReturnValue = true, ReturnValueVariableName = "responsePoint")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ResponsePoint;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;
        #region Execution Helper Routines

        public void Execute(IQueryContext context)
        {
            DataReference responsePointReference = DoExecute(context, Model, Name, "ResponsePoint");
            if (responsePointReference != null)
                Output.SetIfNotNull(ResponsePoint, responsePointReference);
            else
                throw new System.ArgumentException(Locale.Message.Format("Response Point of name {0} not found in model {1}.", Name, Model.Name));
        }
        #endregion // Execution Helper Routines

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            context.InvokeAsync(instance);
            return localResponsePoint;
            
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
            return localResponsePoint.Get();
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAsync asynch Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            context.InvokeAsync(progressMonitor, instance);
            return localResponsePoint;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
            return localResponsePoint.Get();
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAsync InvokeConfiguration Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            context.InvokeAsync(invokeConfiguration, instance);
            return localResponsePoint;
            
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = context.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
            return localResponsePoint.Get();
        }
        #endregion // InvokeAndWait InvokeConfiguration Method Overloads

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            CurrentContext.AsQueryContext.InvokeAsync(instance);
            return localResponsePoint;
            
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
            return localResponsePoint.Get();
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAsync Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            return localResponsePoint;
            
        }
        #endregion // InvokeAsync Method Overloads

        #region InvokeAndWait InvokeConfiguration Static Method Overloads

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            var asyncResult = CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            asyncResult.Wait();
            return localResponsePoint.Get();
        }
        #endregion // InvokeAndWait InvokeConfiguration Method Overloads

        #region Creation and Fluent Methods
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResponsePointQuery Create()
        {
            return new GetResponsePointQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResponsePointQuery Create(Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            GetResponsePointQuery instance = new GetResponsePointQuery();
            instance.SetModel(Model);
            instance.SetName(Name);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> localResponsePoint = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetResponsePoint(localResponsePoint);
            return instance;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResponsePointQuery SetModel(Melmedex.Core.DataModel.DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this; 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResponsePointQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this; 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResponsePointQuery SetResponsePoint(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_ResponsePoint)
        {
            ResponsePoint = new_ResponsePoint;
            _arguments_.Add("ResponsePoint");
            return this; 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context)
        {
            if (ResponsePoint == null) SetResponsePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(this).Wait();
            return ResponsePoint.Get();
            
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context)
        {
            if (ResponsePoint == null) SetResponsePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(this);
            return ResponsePoint;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ResponsePoint == null) SetResponsePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return ResponsePoint.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (ResponsePoint == null) SetResponsePoint(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return ResponsePoint;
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
 Get the DataReference of a ResponsePoint. 
 An exception is thrown if the entity is not found.
 </summary> 
 <example>
 <para>
 The following example shows how to retrieve an existing ResponsePoint. 
 </para>
 <code>
     container = system1.GetContainer(ComponentName=""Response Surface"")
     model = container.GetModel()
     rp = model.GetResponsePoint(Name=""Response Point 1"")
 </code>
 </example>";
            if (paramName == "Model")
                return "Parent ResponseSurface model";
            if (paramName == "Name")
                return "Name";
            if (paramName == "ResponsePoint")
                return "The DataReference of the ResponsePoint.";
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
