using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.MELMEDEX.Commands
{
    [CommandAttribute("UnpublishMapdlParameter", Namespace = "MAPDL", Exposure = ExposureLevel.Public)]
    /// <summary>
    ///  a MAPDL variable located in an input file as a parameter.
    /// </summary>
    [DataEntityMethodForJournalingAttribute("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "MapdlInputFile", "UnpublishMapdlParameter")]
    public class UnpublishMapdlParameterCommand : Melmedex.Core.Commands.ICommand
    {
        private DataReference entity;

        private string name;

        [ParameterAttribute()]
        public DataReference Entity
        {
            get
            {
                return this.entity;
            }
            set
            {
                this.entity = value;
            }
        }

        [ParameterAttribute()]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

public void Execute(Melmedex.Core.Commands.IFullContext context)
{
InputFileDataObject inputfile_entity = DataModelHelper.TryBind<InputFileDataObject>((Melmedex.Core.Commands.IQueryContext)context, Entity);
if (inputfile_entity is null)
  throw new System.InvalidOperationException();
DataReference parameter_entity = inputfile_entity.Parameters.Find((Melmedex.Core.DataModel.DataReference dr) => dr.BaseName == Name);
if (parameter_entity is null)
  throw new System.InvalidOperationException("No parameter named '" + Name + "' exists in the input file.");
DataReferenceSet param_man_value_props = GetParametersForEntityPropertyQuery.InvokeAndWait((Melmedex.Core.Commands.IQueryContext)context, parameter_entity, "Value");
foreach (DataReference tmp_ref in param_man_value_props)
{
DisassociateParameterCommand.InvokeAndWait((Melmedex.Core.Commands.IProtectedContext)context, tmp_ref, parameter_entity, "Value");
DeleteParameterCommand.InvokeAndWait((Melmedex.Core.Commands.IProtectedContext)context, tmp_ref);
}
}

[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name)
        {
            UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
            cmd.SetEntity(Entity);
            cmd.SetName(Name);
            return context.InvokeAsync(cmd);
        }

        

[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string Name)
        {
            UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
            cmd.SetEntity(Entity);
            cmd.SetName(Name);
            InvokeConfiguration config = new InvokeConfiguration();config.WillBeWaitedFor = true;context.InvokeAsync(config, cmd).Wait();
        }

        

[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
return context.InvokeAsync(progressMonitor, cmd);
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
InvokeConfiguration config = new InvokeConfiguration();
config.WillBeWaitedFor = true;
config.ProgressMonitor = progressMonitor;
context.InvokeAsync(config, cmd).Wait();
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
return context.InvokeAsync(invokeConfiguration, cmd);
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
context.InvokeAsync(invokeConfiguration, cmd).Wait();
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
return CurrentContext.AsCommandContext.InvokeAsync(cmd);
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
InvokeConfiguration config = new InvokeConfiguration();config.WillBeWaitedFor = true;CurrentContext.AsCommandContext.InvokeAsync(config, cmd).Wait();
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, string Name)
{
UnpublishMapdlParameterCommand cmd = new UnpublishMapdlParameterCommand();
cmd.SetEntity(Entity);
cmd.SetName(Name);
invokeConfiguration = invokeConfiguration.Clone();
invokeConfiguration.WillBeWaitedFor = true;
CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
}



[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static UnpublishMapdlParameterCommand Create()
{
    return new UnpublishMapdlParameterCommand();
}
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UnpublishMapdlParameterCommand Create(Melmedex.Core.DataModel.DataReference Entity, string Name)
        {
            UnpublishMapdlParameterCommand v = new UnpublishMapdlParameterCommand();
            v.SetEntity(Entity);
            v.SetName(Name);
            return v;
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (this._argumentsList_ == null) {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UnpublishMapdlParameterCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }

[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public UnpublishMapdlParameterCommand SetName(string new_Name)
{
    this.Name = new_Name;
    this._arguments_.Add("Name");
    return this;
}

[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
{
    context.InvokeAsync(progressMonitor, this).Wait();
}
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set {
                this._argumentsList_ = new List<string>(value);
            }
        }
        
[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName)
{
    if (paramName.Length == 0)
    {
        return "<summary>\r\n a MAPDL variable located in an input file as a parameter.\r\n </summary>";
    }
    if (paramName == "Entity")
        return @"Reference to the input file.";
    if (paramName == "Name")
        return @"Specifies name of the MAPDL parameter.";
    return null;
}

    }
}
