using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
  /// <summary>
  /// Returns the data transfer of a given name in a container.
  /// </summary>
  /// Container System coupling setup container
  /// Name The name or display name of the data transfer.
  /// <returns>
  /// The data transfer that matches the specified name.
  /// </returns>
  [DataContainerMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetDataTransfer")]
  [Melmedex.Core.Commands.QueryAttribute("GetDataTransfer", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.User)]
  public  class GetDataTransfer : IQuery
  {
    [Melmedex.Core.Commands.ParameterAttribute]
    public DataContainerReference Container;
    [Melmedex.Core.Commands.ParameterAttribute]
    public string Name;
    [Melmedex.Core.Commands.ParameterAttribute( IsReturnValue = true )]
    public Output<DataReference> DataTransfer;
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public bool _IsArgListProcessed_;
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    private List<string> _argumentsList_;
    
    public void Execute(
    	Melmedex.Core.Commands.IQueryContext context)
    {
      DataReference desiredDataTransferRef = null;
      DataReference exactMatchDataTransfer = null;
      List<DataReference> dataTransferWithMatchingDisplayNames = new List<DataReference>();
      //Validate input argument
      QueryHelper.ValidateContainerArgument( Container );
      DataReferenceSet dataTransfers = QueryHelper.GetDataRefrenceSetFromContainer( context, Container, "DataTransfer" );
      if( dataTransfers.Count > 0 )
      {
        foreach( var dataTransferRef in dataTransfers )
        {
          DataTransferEntity dataTransferEntity = context.Project.TryBind<DataTransferEntity>( dataTransferRef );
          if( dataTransferEntity.Name.Equals( Name ) )
          {
            exactMatchDataTransfer = dataTransferRef;
            //exact match found no need to search further
            break;
          }
          else if( dataTransferEntity.DisplayText.Equals( Name ) )
          {
            dataTransferWithMatchingDisplayNames.Add( dataTransferRef );
          }
        }
      }
      if(exactMatchDataTransfer != null)
      {
        //Provide exact match
        desiredDataTransferRef = exactMatchDataTransfer;
      }
      //Provide matching data transfer If only one match with given display name found
      else if( dataTransferWithMatchingDisplayNames.Count == 1 )
      {
        desiredDataTransferRef = dataTransferWithMatchingDisplayNames[ 0 ];
      }
      //Report error If multiple matches with given display name found
      else if( dataTransferWithMatchingDisplayNames.Count > 1 )
      {
        throw new System.ArgumentException( Melmedex.Core.Locale.Message.Format( "Found multiple data transfers with same display name. Please use name to get appropriate data transfer" ) );
      }
      Output.SetIfNotNull( DataTransfer, desiredDataTransferRef );
	}
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <param name="Container">
    /// System coupling setup container
    /// </param>
    /// <param name="Name">
    /// The name or display name of the data transfer.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      context.InvokeAsync( query );
      return DataTransfer;
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <param name="Container">
    /// System coupling setup container
    /// </param>
    /// <param name="Name">
    /// The name or display name of the data transfer.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      var config = new Melmedex.Core.Commands.InvokeConfiguration();
      config.WillBeWaitedFor = true;
      context.InvokeAsync( config, query ).Wait();
      return DataTransfer.Get();
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      context.InvokeAsync( progressMonitor, query );
      return DataTransfer;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      var config = new Melmedex.Core.Commands.InvokeConfiguration();
      config.WillBeWaitedFor = true;
      config.ProgressMonitor = progressMonitor;
      context.InvokeAsync( config, query ).Wait();
      return DataTransfer.Get();
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      context.InvokeAsync( invokeConfiguration, query );
      return DataTransfer;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.Commands.IQueryContext context,
    	Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync( invokeConfiguration, query ).Wait();
      return DataTransfer.Get();
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="Container">
    /// System coupling setup container
    /// </param>
    /// <param name="Name">
    /// The name or display name of the data transfer.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync( query );
      return DataTransfer;
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="Container">
    /// System coupling setup container
    /// </param>
    /// <param name="Name">
    /// The name or display name of the data transfer.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      var config = new Melmedex.Core.Commands.InvokeConfiguration();
      config.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync( config, query ).Wait();
      return DataTransfer.Get();
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query );
      return DataTransfer;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, query ).Wait();
      return DataTransfer.Get();
    }
    /// <summary>
    /// Creates an instance of the query.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static MultiphysicsCoupling.Core.Queries.GetDataTransfer Create()
    {
      return new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
    }
    /// <summary>
    /// Creates an instance of the query.
    /// </summary>
    /// <param name="Container">
    /// System coupling setup container
    /// </param>
    /// <param name="Name">
    /// The name or display name of the data transfer.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static MultiphysicsCoupling.Core.Queries.GetDataTransfer Create(
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
    	string Name)
    {
      var query = new MultiphysicsCoupling.Core.Queries.GetDataTransfer();
      query.SetContainer( Container );
      query.SetName( Name );
      Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
      query.SetDataTransfer( DataTransfer );
      return query;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public MultiphysicsCoupling.Core.Queries.GetDataTransfer SetContainer(
    	Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add( "Container" );
      return this;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public MultiphysicsCoupling.Core.Queries.GetDataTransfer SetName(
    	string new_Name)
    {
      Name = new_Name;
      _arguments_.Add( "Name" );
      return this;
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public MultiphysicsCoupling.Core.Queries.GetDataTransfer SetDataTransfer(
    	Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_DataTransfer)
    {
      DataTransfer = new_DataTransfer;
      _arguments_.Add( "DataTransfer" );
      return this;
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.Commands.IQueryContext context)
    {
      if(DataTransfer == null)
      {
        SetDataTransfer( new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>() );
      }
      context.InvokeAsync( this ).Wait();
      return DataTransfer.Get();
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.Commands.IQueryContext context)
    {
      if(DataTransfer == null)
      {
        SetDataTransfer( new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>() );
      }
      context.InvokeAsync( this );
      return DataTransfer;
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="progressMonitor">
    /// Progress monitor for query invocation.
    /// </param>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public Melmedex.Core.DataModel.DataReference InvokeAndWait(
    	Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
    	Melmedex.Core.Commands.IQueryContext context)
    {
      if(DataTransfer == null)
      {
        SetDataTransfer( new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>() );
      }
      context.InvokeAsync( progressMonitor, this ).Wait();
      return DataTransfer.Get();
    }
    /// <summary>
    /// Returns the data transfer of a given name in a container.
    /// </summary>
    /// <param name="progressMonitor">
    /// Progress monitor for query invocation.
    /// </param>
    /// <param name="context">
    /// Context for invoking this query.
    /// </param>
    /// <returns>
    /// The data transfer that matches the specified name.
    /// </returns>
    /// <exception cref="System.ArgumentException">
    /// If any of the parameters are invalid.
    /// </exception>
    /// <exception cref="Melmedex.Core.Localization.AggregateException">
    /// When multiple exceptions occur during the execution of the query.
    /// </exception>
    /// <exception cref="Melmedex.Core.Util.InternalErrorException">
    /// When an unexpected exception occurs.
    /// </exception>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(
    	Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
    	Melmedex.Core.Commands.IQueryContext context)
    {
      if(DataTransfer == null)
      {
        SetDataTransfer( new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>() );
      }
      context.InvokeAsync( progressMonitor, this );
      return DataTransfer;
    }
    /// <summary>
    /// A collection of the names of the specified arguments i.e. Arguments which
    /// have been assigned a non-default value.
    /// </summary>
    /// <value>
    /// Default Value: New empty IEnumerable&lt;string&gt;
    /// </value>
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }
      set
      {
        _argumentsList_ = new List<string>( value );
      }
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public static string _GetDocumentation_(
    	string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n Returns the data transfer of a given name in a container.\r\n </summary>";
      }
      else
      {
        if (paramName == "Container")
        {
          return @"System coupling setup container";
        }
        if (paramName == "Name")
        {
          return @"The name or display name of the data transfer.";
        }
        if (paramName == "DataTransfer")
        {
          return @"The data transfer that matches the specified name.";
        }
        return null;
      }
    }
    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    private List<string> _arguments_
    {
      get
      {
        if(_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  } //End of Query GetDataTransfer
}
