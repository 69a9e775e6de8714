// WARNING: THIS FILE IS AUTO-GENERATED. DO NOT MODIFY OR DELETE.

namespace Melmedex.DesignXplorer.Queries
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.Locale;
  using Melmedex.Core.ProgressMonitoring;

  /// <summary>
  ///  Get the DataReference of the MinMaxSearch entity associated with a Response Surface model.
  /// An exception is thrown if the entity is not found. 
  /// </summary> 
  /// <example>
  /// <para>
  /// The following example shows how the user can get the MinMaxSearch of a ResponseSurfaceModel to change one of its properties.
  /// </para>
  /// <code>
  ///     responseSurface1 = system1.GetContainer(ComponentName="Response Surface")
  ///     responseSurfaceModel1 = responseSurface1.GetModel()
  ///     minMaxSearch1 = responseSurfaceModel1.GetMinMaxSearch()
  ///     minMaxSearch1.NumberInitialPoints = 200
  /// </code>
  /// </example>
  [Query("GetMinMaxSearch", Exposure = ExposureLevel.Hidden)]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetMinMaxSearch")]
  public class GetMinMaxSearchQuery : IQuery
  {
    /// <summary>
    /// Parent ResponseSurfaceModel
    /// </summary>
    [Parameter]
    public DataReference Model;

    /// <summary>
    /// The DataReference of the MinMaxSearch entity.
    /// </summary>
    [Parameter(IsReturnValue = true, ReturnValueVariableName = "minMaxSearch")]
    public Output<DataReference> MinMaxSearch;

    /// <summary>
    /// This method is not intended to be used by the user.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n Get the DataReference of the MinMaxSearch entity associated with a Response Surface model.\r\n An exception is thrown if the entity is not found. \r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can get the MinMaxSearch of a ResponseSurfaceModel to change one of its properties.\r\n </para>\r\n <code>\r\n     responseSurface1 = system1.GetContainer(ComponentName=\"Response Surface\")\r\n     responseSurfaceModel1 = responseSurface1.GetModel()\r\n     minMaxSearch1 = responseSurfaceModel1.GetMinMaxSearch()\r\n     minMaxSearch1.NumberInitialPoints = 200\r\n </code>\r\n </example>";
      }
      else if (paramName == "Model")
      {
        return "Parent ResponseSurfaceModel";
      }
      else if (paramName == "MinMaxSearch")
      {
        return "The DataReference of the MinMaxSearch entity.";
      }
      return null;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public GetMinMaxSearchQuery SetModel(DataReference new_Model)
    {
      Model = new_Model;
      _arguments_.Add("Model");
      return this;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public GetMinMaxSearchQuery SetMinMaxSearch(Output<DataReference> new_MinMaxSearch)
    {
      MinMaxSearch = new_MinMaxSearch;
      _arguments_.Add("MinMaxSearch");
      return this;
    }

    public void Execute(IQueryContext context)
    {
      using (context.ContainerReadLock(this.Model.Container))
      {
        var minMaxSearch = context.Project.GetDataReferencesByType(this.Model.Container, "MinMaxSearch").FirstOrDefault();
        if (minMaxSearch != null)
        {
          Output.SetIfNotNull(MinMaxSearch, minMaxSearch);
          return;
        }
      }
      throw new ArgumentException(Message.Format("MinMaxSearch not found in Model {0}.", Model.Name));
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      context.InvokeAsync(query);
      return output;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IQueryContext context, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      var parameters = new InvokeConfiguration();
      parameters.WillBeWaitedFor = true;
      context.InvokeAsync(parameters, query).Wait();
      return output.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      context.InvokeAsync(progressMonitor, query);
      return output;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      var parameters = new InvokeConfiguration();
      parameters.WillBeWaitedFor = true;
      parameters.ProgressMonitor = progressMonitor;
      context.InvokeAsync(parameters, query).Wait();
      return output.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      context.InvokeAsync(invokeConfiguration, query);
      return output;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, query).Wait();
      return output.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      CurrentContext.AsQueryContext.InvokeAsync(query);
      return output;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      var parameters = new InvokeConfiguration();
      parameters.WillBeWaitedFor = true;
      CurrentContext.AsQueryContext.InvokeAsync(parameters, query).Wait();
      return output.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
      return output;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
      return output.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataReference InvokeAndWait(IQueryContext context)
    {
      if (this.MinMaxSearch == null)
      {
        this.SetMinMaxSearch(new Output<DataReference>());
      }
      context.InvokeAsync(this).Wait();
      return this.MinMaxSearch.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataReference> InvokeAsync(IQueryContext context)
    {
      if (this.MinMaxSearch == null)
      {
        this.SetMinMaxSearch(new Output<DataReference>());
      }
      context.InvokeAsync(this);
      return this.MinMaxSearch;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (this.MinMaxSearch == null)
      {
        this.SetMinMaxSearch(new Output<DataReference>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return this.MinMaxSearch.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (this.MinMaxSearch == null)
      {
        this.SetMinMaxSearch(new Output<DataReference>());
      }
      context.InvokeAsync(progressMonitor, this);
      return this.MinMaxSearch;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GetMinMaxSearchQuery Create()
    {
      return new GetMinMaxSearchQuery();

    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GetMinMaxSearchQuery Create(DataReference Model)
    {
      var query = new GetMinMaxSearchQuery();
      query.SetModel(Model);
      var output = new Output<DataReference>();
      query.SetMinMaxSearch(output);
      return query;
    }
  }
}
