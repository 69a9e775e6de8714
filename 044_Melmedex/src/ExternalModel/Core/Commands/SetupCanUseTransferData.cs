using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;

namespace Melmedex.ExternalModel.Core.Commands
{

[Query("SetupCanUseTransferData", Namespace = "ExternalModel", Exposure = ExposureLevel.Internal)]
public class SetupCanUseTransferData : IQuery
{
    /// <summary>
    /// The cell template for the source cell of the data transfer
    /// </summary>
    [Parameter]
    public DataReference SourceComponentTemplate;

    /// <summary>
    /// The cell template for the destination cell of the data transfer
    /// </summary>
    [Parameter]
    public DataReference TargetComponentTemplate;

    /// <summary>
    /// The name of the data transfer type
    /// </summary>
    [Parameter(IsOptional=true)]
    public string TransferName;

    /// <summary>
    /// The properties of the source system template
    /// </summary>
    [Parameter]
    public SystemPropertyDictionary SourceSystemProperties;

    /// <summary>
    /// The properties of the destination system template
    /// </summary>
    [Parameter]
    public SystemPropertyDictionary TargetSystemProperties;

    /// <summary>
    /// The transfer data types
    /// </summary>
    [Parameter]
    public IEnumerable<string> TransferDataTypes;

    /// <summary>
    /// True if the data transfer is valid, false if not
    /// </summary>
    [Parameter(IsReturnValue=true)]
    public Output <List<string>> CanUseDataTypes;

    public IEnumerable<string> _SpecifiedArguments_
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        get
        {
            return _argumentsList_;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        set
        {
            _argumentsList_ = new List<string>(value);
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if ( paramName.Length==0)
            return "<summary>\r\n"+
            " This is the implementation of the SetupCanUseTransferData query.\r\n"+
            " </summary>";
        if ( paramName=="SourceComponentTemplate")
            return "The cell template for the source cell of the data transfer";
        if ( paramName=="TargetComponentTemplate")
            return "The cell template for the destination cell of the data transfer";
        if ( paramName=="TransferName")
            return "The name of the data transfer type";
        if ( paramName=="SourceSystemProperties")
            return "The properties of the source system template";
        if ( paramName=="TargetSystemProperties")
            return "The properties of the destination system template";
        if ( paramName=="TransferDataTypes")
            return "The transfer data types";
        if ( paramName=="CanUseDataTypes")
            return "True if the data transfer is valid, false if not";
        return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_ = false;

    //ARGUMENTS TO EXCLUDE FROM SERIALIZATION
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List <String> _arguments_
    {
        get
        {
            if ( _argumentsList_==null)
                _argumentsList_ = new List <String>();
            return _argumentsList_;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List <String> _argumentsList_;

    /// <summary>
    /// Reports all requested transfer data types as usable.
    /// </summary>
    public void Execute(IQueryContext context)
    {
        Output.SetIfNotNull(CanUseDataTypes, new List<string>(TransferDataTypes));
    }

    ///<summary>
    /// Assigns the value for the SourceComponentTemplate argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetSourceComponentTemplate(DataReference new_SourceComponentTemplate)
    {
        this.SourceComponentTemplate = new_SourceComponentTemplate;
        this._arguments_.Add( "SourceComponentTemplate");
        return this;
    }

    ///<summary>
    /// Assigns the value for the TargetComponentTemplate argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetTargetComponentTemplate(DataReference new_TargetComponentTemplate)
    {
        this.TargetComponentTemplate = new_TargetComponentTemplate;
        this._arguments_.Add( "TargetComponentTemplate");
        return this;
    }

    ///<summary>
    /// Assigns the value for the TransferName argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetTransferName(string new_TransferName)
    {
        this.TransferName = new_TransferName;
        this._arguments_.Add( "TransferName");
        return this;
    }

    ///<summary>
    /// Assigns the value for the SourceSystemProperties argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetSourceSystemProperties(SystemPropertyDictionary new_SourceSystemProperties)
    {
        this.SourceSystemProperties = new_SourceSystemProperties;
        this._arguments_.Add( "SourceSystemProperties");
        return this;
    }

    ///<summary>
    /// Assigns the value for the TargetSystemProperties argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetTargetSystemProperties(SystemPropertyDictionary new_TargetSystemProperties)
    {
        this.TargetSystemProperties = new_TargetSystemProperties;
        this._arguments_.Add( "TargetSystemProperties");
        return this;
    }

    ///<summary>
    /// Assigns the value for the TransferDataTypes argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetTransferDataTypes(IEnumerable<string> new_TransferDataTypes)
    {
        this.TransferDataTypes = new_TransferDataTypes;
        this._arguments_.Add( "TransferDataTypes");
        return this;
    }

    ///<summary>
    /// Assigns the value for the CanUseDataTypes argument
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCanUseTransferData SetCanUseDataTypes(Output <List<string>> new_CanUseDataTypes)
    {
        this.CanUseDataTypes = new_CanUseDataTypes;
        this._arguments_.Add( "CanUseDataTypes");
        return this;
    }

    ///<summary>
    /// Invokes the command synchronously, with arguments from this object
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public List<string> InvokeAndWait (IQueryContext context)
    {
        if (CanUseDataTypes==null)
            SetCanUseDataTypes ( new Output <List<string>>() );
        context.InvokeAsync(this).Wait();
        return CanUseDataTypes.Get();
    }

    ///<summary>
    /// Invokes the command asynchronously, with arguments from this object
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output <List<string>> InvokeAsync (IQueryContext context)
    {
        if (CanUseDataTypes==null)
            SetCanUseDataTypes ( new Output <List<string>>() );
        context.InvokeAsync(this);
        return CanUseDataTypes;
    }

    ///<summary>
    /// Invokes the command synchronously, with arguments from this object
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public List<string> InvokeAndWait (IProgressMonitor progressMonitor, IQueryContext context)
    {
        if (CanUseDataTypes==null)
            SetCanUseDataTypes ( new Output <List<string>>() );
        context.InvokeAsync(progressMonitor, this).Wait();
        return CanUseDataTypes.Get();
    }

    ///<summary>
    /// Invokes the command asynchronously, with arguments from this object
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output <List<string>> InvokeAsync (IProgressMonitor progressMonitor, IQueryContext context)
    {
        if (CanUseDataTypes==null)
            SetCanUseDataTypes ( new Output <List<string>>() );
        context.InvokeAsync(progressMonitor, this);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output <List<string>> InvokeAsync (IQueryContext context,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        context.InvokeAsync(command);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static List<string> InvokeAndWait (IQueryContext context,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        InvokeConfiguration invokeConfig = new InvokeConfiguration();
        invokeConfig.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfig, command).Wait();
        return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output <List<string>> InvokeAsync (IQueryContext context, IProgressMonitor progressMonitor,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        context.InvokeAsync(progressMonitor, command);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static List<string> InvokeAndWait (IQueryContext context, IProgressMonitor progressMonitor,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        InvokeConfiguration invokeConfig = new InvokeConfiguration();
        invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
        context.InvokeAsync(invokeConfig, command).Wait();
        return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output <List<string>> InvokeAsync (IQueryContext context, InvokeConfiguration invokeConfiguration,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        context.InvokeAsync(invokeConfiguration, command);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="context">The context in which to invoke the command.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static List<string> InvokeAndWait (IQueryContext context, InvokeConfiguration invokeConfiguration,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, command).Wait();
        return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output <List<string>> InvokeAsync (
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        CurrentContext.AsQueryContext.InvokeAsync(command);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static List<string> InvokeAndWait (
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        InvokeConfiguration invokeConfig = new InvokeConfiguration();
        invokeConfig.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, command).Wait();
        return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="invokeConfiguration">The invoke configuration to use during the invocation.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output <List<string>> InvokeAsync (InvokeConfiguration invokeConfiguration,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        return CanUseDataTypes;
    }

    /// <summary>
    /// Invokes the following command: SetupCanUseTransferData
    /// </summary>
    /// <param name="invokeConfiguration">The invoke configuration to use during the invocation.</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static List<string> InvokeAndWait (InvokeConfiguration invokeConfiguration,
	DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes
	)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Creates the command instance
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCanUseTransferData Create()
    {
        return new SetupCanUseTransferData();
    }

    /// <summary>
    /// Creates the command instance
    /// </summary>
    /// <param name="SourceComponentTemplate">The cell template for the source cell of the data transfer</param>
    /// <param name="TargetComponentTemplate">The cell template for the destination cell of the data transfer</param>
    /// <param name="SourceSystemProperties">The properties of the source system template</param>
    /// <param name="TargetSystemProperties">The properties of the destination system template</param>
    /// <param name="TransferDataTypes">The transfer data types</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCanUseTransferData Create(DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        return command;
    }

    /// <summary>
    /// Creates the command instance
    /// </summary>
    /// <param name="SourceComponentTemplate">The cell template for the source cell of the data transfer</param>
    /// <param name="TargetComponentTemplate">The cell template for the destination cell of the data transfer</param>
    /// <param name="TransferName">The name of the data transfer type</param>
    /// <param name="SourceSystemProperties">The properties of the source system template</param>
    /// <param name="TargetSystemProperties">The properties of the destination system template</param>
    /// <param name="TransferDataTypes">The transfer data types</param>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCanUseTransferData Create(DataReference SourceComponentTemplate,
	DataReference TargetComponentTemplate,
	string TransferName,
	SystemPropertyDictionary SourceSystemProperties,
	SystemPropertyDictionary TargetSystemProperties,
	IEnumerable<string> TransferDataTypes)
    {
        SetupCanUseTransferData command = new SetupCanUseTransferData();
        command.SetSourceComponentTemplate(SourceComponentTemplate);
        command.SetTargetComponentTemplate(TargetComponentTemplate);
        command.SetTransferName(TransferName);
        command.SetSourceSystemProperties(SourceSystemProperties);
        command.SetTargetSystemProperties(TargetSystemProperties);
        command.SetTransferDataTypes(TransferDataTypes);
        Output <List<string>> CanUseDataTypes= new Output <List<string>>();
        command.SetCanUseDataTypes(CanUseDataTypes);
        return command;
    }
}

}
