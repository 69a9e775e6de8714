using System;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core;

namespace Melmedex.ICEngine.Queries
{
#region QUERY 'ICEComponentCanUseTransferDataQuery'
[Melmedex.Core.Commands.QueryAttribute("ICEComponentCanUseTransferData")]
public class ICEComponentCanUseTransferDataQuery : Melmedex.Core.Commands.IQuery
{
[Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
public Melmedex.Core.DataModel.DataReference SourceCellTemplate;

[Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
public Melmedex.Core.DataModel.DataReference TargetCellTemplate;

[Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
public string TransferName;

[Melmedex.Core.Commands.ParameterAttribute]
public Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties;

[Melmedex.Core.Commands.ParameterAttribute]
public Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties;

[Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true)]
public Melmedex.Core.Commands.Output<bool> CanUse;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public bool _IsArgListProcessed_ = false;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
private System.Collections.Generic.List<string> _argumentsList_ = null;

public  void Execute(Melmedex.Core.Commands.IQueryContext context)
{
{

if(CanUse != null)
{
bool ret = true;
this.CanUse.Set((System.Boolean)(ret));
}
}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
context.InvokeAsync(cmd);
return ret_0;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
var config = new Melmedex.Core.Commands.InvokeConfiguration();
config.WillBeWaitedFor = true;
context.InvokeAsync(config, cmd).Wait();
return ret_0.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
context.InvokeAsync(progressMonitor, cmd);
return ret_0;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
var config = new Melmedex.Core.Commands.InvokeConfiguration();
config.WillBeWaitedFor = true;
config.ProgressMonitor = progressMonitor;
context.InvokeAsync(config, cmd).Wait();
return ret_0.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
context.InvokeAsync(invokeConfiguration, cmd);
return ret_0;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
context.InvokeAsync(invokeConfiguration, cmd).Wait();
return ret_0.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(cmd);
return ret_0;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  System.Boolean InvokeAndWait(Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
var config = new Melmedex.Core.Commands.InvokeConfiguration();
config.WillBeWaitedFor = true;
Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, cmd).Wait();
return ret_0.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);
return ret_0;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  System.Boolean InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var cmd = new Melmedex.ICEngine.Queries.ICEComponentCanUseTransferDataQuery();
cmd.SetSourceCellTemplate(SourceCellTemplate);
cmd.SetTargetCellTemplate(TargetCellTemplate);
cmd.SetTransferName(TransferName);
cmd.SetSourceSystemProperties(SourceSystemProperties);
cmd.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
cmd.SetCanUse(ret_0);
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
return ret_0.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  ICEComponentCanUseTransferDataQuery Create()
{
return new ICEComponentCanUseTransferDataQuery();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  ICEComponentCanUseTransferDataQuery Create(Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var result = new ICEComponentCanUseTransferDataQuery();
result.SetSourceSystemProperties(SourceSystemProperties);
result.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
result.SetCanUse(ret_0);
return result;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public static  ICEComponentCanUseTransferDataQuery Create(Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, Melmedex.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, Melmedex.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties)
{
var result = new ICEComponentCanUseTransferDataQuery();
result.SetSourceCellTemplate(SourceCellTemplate);
result.SetTargetCellTemplate(TargetCellTemplate);
result.SetTransferName(TransferName);
result.SetSourceSystemProperties(SourceSystemProperties);
result.SetTargetSystemProperties(TargetSystemProperties);
var ret_0 = new Melmedex.Core.Commands.Output<System.Boolean>();
result.SetCanUse(ret_0);
return result;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetSourceCellTemplate(Melmedex.Core.DataModel.DataReference new_SourceCellTemplate)
{
SourceCellTemplate = new_SourceCellTemplate;
_arguments_.Add("SourceCellTemplate");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetTargetCellTemplate(Melmedex.Core.DataModel.DataReference new_TargetCellTemplate)
{
TargetCellTemplate = new_TargetCellTemplate;
_arguments_.Add("TargetCellTemplate");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetTransferName(string new_TransferName)
{
TransferName = new_TransferName;
_arguments_.Add("TransferName");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetSourceSystemProperties(Melmedex.ProjectSchematic.SystemPropertyDictionary new_SourceSystemProperties)
{
SourceSystemProperties = new_SourceSystemProperties;
_arguments_.Add("SourceSystemProperties");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetTargetSystemProperties(Melmedex.ProjectSchematic.SystemPropertyDictionary new_TargetSystemProperties)
{
TargetSystemProperties = new_TargetSystemProperties;
_arguments_.Add("TargetSystemProperties");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  ICEComponentCanUseTransferDataQuery SetCanUse(Melmedex.Core.Commands.Output<System.Boolean> new_CanUse)
{
CanUse = new_CanUse;
_arguments_.Add("CanUse");
return this;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  System.Boolean InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
{
if(CanUse == null)
{
SetCanUse(new Output<System.Boolean>());
}
context.InvokeAsync(this).Wait();
return CanUse.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
{
if(CanUse == null)
{
SetCanUse(new Output<System.Boolean>());
}
context.InvokeAsync(this);
return CanUse;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  System.Boolean InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
{
if(CanUse == null)
{
SetCanUse(new Output<System.Boolean>());
}
context.InvokeAsync(progressMonitor, this).Wait();
return CanUse.Get();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
{
if(CanUse == null)
{
SetCanUse(new Output<System.Boolean>());
}
context.InvokeAsync(progressMonitor, this);
return CanUse;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
public  System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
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
switch(paramName)
{
default:

return null;
}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
private System.Collections.Generic.List<string> _arguments_
{
get
{
if(_argumentsList_ == null)
{
_argumentsList_ = new System.Collections.Generic.List<string>();
}
return _argumentsList_;
}
}
} // class: ICEComponentCanUseTransferDataQuery
#endregion // QUERY: 'ICEComponentCanUseTransferDataQuery'
}
