using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// This command handles the setting of a custom entity's property value
    /// </summary>
    [Command("SetCustomEntityPropertyValue", Namespace = "ACT")]
    public class SetCustomEntityPropertyValueCommand : ICommand
    {
        #region Command arguments

        /// <summary>
        /// The reference to the entity.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Set the value of Entity parameter.
        /// </summary>
        /// <param name="new_Entity">The new Entity value.</param>
        /// <returns>Command being configured.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetCustomEntityPropertyValueCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        /// <summary>
        /// The property name
        /// </summary>
        [Parameter]
        public string PropertyName;

        /// <summary>
        /// Set the value of PropertyName parameter.
        /// </summary>
        /// <param name="new_PropertyName">The new PropertyName value.</param>
        /// <returns>Command being configured.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetCustomEntityPropertyValueCommand SetPropertyName(string new_PropertyName)
        {
            PropertyName = new_PropertyName;
            _arguments_.Add("PropertyName");
            return this;
        }

        /// <summary>
        /// The new property value
        /// </summary>
        [Parameter]
        public object Value;

        /// <summary>
        /// Set the value of Value parameter.
        /// </summary>
        /// <param name="new_Value">The new Value value.</param>
        /// <returns>Command being configured.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetCustomEntityPropertyValueCommand SetValue(object new_Value)
        {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }


        #endregion

        #region Command execution

        /// <summary>
        /// Method called when command is executed.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Entity.Container))
            {
                context.Project.SetProperty(Entity, PropertyName, Value);
            }
        }

        #endregion

        #region Generated API methods




/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    return context.InvokeAsync(command);
}

/// <summary>
/// Create command with all default arguments and wait for completion .
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, DataReference Entity, string PropertyName, object Value)
{
        var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    context.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command, set progress monitor, and if argument list supplied, execute it.
/// </summary>
/// <param name="progressMonitor">The progressMonitor argument.</param>
/// <returns>Command that is executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    return context.InvokeAsync(progressMonitor, command);
}

/// <summary>
/// Create command, set progress monitor, and execute with the supplied arguments and wait for completion.
/// </summary>
/// <param name="progressMonitor">The progressMonitor argument.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string PropertyName, object Value)
{
        var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    config.ProgressMonitor = progressMonitor;
    context.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
        command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
        return context.InvokeAsync(invokeConfiguration, command);
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments and wait for completion.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string PropertyName, object Value)
{
        var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    context.InvokeAsync(invokeConfiguration, command).Wait();    
}

/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    return CurrentContext.AsCommandContext.InvokeAsync(command);
}

/// <summary>
/// Create command with all default arguments and wait for completion .
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(DataReference Entity, string PropertyName, object Value)
{
        var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    var config = new InvokeConfiguration();
    config.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
        command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
        return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
}

/// <summary>
/// Create command with invokeConfiguration and all default arguments and wait for completion.
/// </summary>
/// <param name="invokeConfiguration">The invoke configuration.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string PropertyName, object Value)
{
        var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();    
}

/// <summary>
/// Create command with all default arguments.
/// </summary>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static SetCustomEntityPropertyValueCommand Create()
{
    return new SetCustomEntityPropertyValueCommand();
}

/// <summary>
/// Create command and set all arguments.
/// </summary>
/// <param name="Entity">The Entity argument.</param>
/// <param name="PropertyName">The PropertyName argument.</param>
/// <param name="Value">The Value argument.</param>
/// <returns>Created command that must be executed.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static SetCustomEntityPropertyValueCommand Create(DataReference Entity, string PropertyName, object Value)
{
    var command = new SetCustomEntityPropertyValueCommand();
    command.SetEntity(Entity);command.SetPropertyName(PropertyName);command.SetValue(Value);
    return command;
}
#endregion

#region Generated code for tweaking API
/// <summary> 
/// Execute the command and wait for it to complete.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(IProtectedContext context)
{
    context.InvokeAsync(this).Wait();
}

/// <summary> 
/// Execute the command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(IProtectedContext context)
{
    return context.InvokeAsync(this);
}

/// <summary> 
/// Execute the command with a progressMonitor and wait for it to complete.
/// </summary>
/// <param name="progressMonitor">The progressMonitor.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
{
    context.InvokeAsync(progressMonitor, this).Wait();
}

/// <summary> 
/// Execute the command with a progressMonitor.
/// </summary>
/// <param name="progressMonitor">The progressMonitor.</param>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
{
    return context.InvokeAsync(progressMonitor, this);
}




        #endregion

        #region Generated arguments list tweaking API
/// <summary>
/// Which arguments are specified? (ie. this argument has some value).
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

/// <summary>
/// Is the arg list for this command processed?
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public bool _IsArgListProcessed_ = false;

/// <summary>
/// List of Arguments.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
List<string> _argumentsList_;

/// <summary>
/// List of Arguments.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }

/// <summary>
/// Get the documentation for the command or paramName if given.
/// </summary>
/// <param name="paramName">The name of the parameter to get the documentation for, if null or empty, returns the command documentation.</param>
/// <returns>The documentation xml.</returns>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static string _GetDocumentation_(string paramName)
{
    if (string.IsNullOrEmpty(paramName))
    {
        return "<summary>\r\n This command handles the setting of a custom entity's property value\r\n </summary>";
    }
    if(paramName == "Entity")
    {
        return "The reference to the entity.";
    }
    if(paramName == "PropertyName")
    {
        return "The property name.";
    }
    if(paramName == "Value")
    {
        return "The new property value";
    }
    return null;
}

        #endregion
    }
}
