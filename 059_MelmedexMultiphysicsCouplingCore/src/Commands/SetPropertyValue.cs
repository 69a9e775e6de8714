/*
 * A command that writes one named parameter, given as a string, into an expert-settings entity and
 * then signals a change to that entity's "Settings" property. Execute does this while holding a
 * write lock on the entity's container, and it reads the three public parameter fields directly.
 * The static InvokeAsync and InvokeAndWait overloads build a fresh instance through the Set*
 * methods, so each argument name is recorded in a lazily created list, and then hand the instance
 * to a context. The wait variants mark the configuration with WillBeWaitedFor and block on the
 * returned result. The recorded names are exposed through _SpecifiedArguments_, and
 * _GetDocumentation_ returns the help text for the command or for one parameter.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

using Melmedex.Core.CodeGeneration;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Commands 
{
  /// <summary>
  ///  Sets the value of a property in expert settings.
  /// </summary>
  [Melmedex.Core.Commands.Command("SetExpertSettingsProperty", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
  [Melmedex.Core.Commands.DataEntityMethodForJournaling ("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ExpertSettings", "SetProperty")]
  public class SetPropertyValue : Melmedex.Core.Commands.ICommand
  { 
    /// <summary>
    /// Expert settings entity.
    /// </summary>
    [Melmedex.Core.Commands.Parameter]
    public Melmedex.Core.DataModel.DataReference ExpertSettings;

    /// <summary>
    /// The name of the property.
    /// </summary>
    [Melmedex.Core.Commands.Parameter]
    public string Property;

    /// <summary>
    /// The value of the property.
    /// </summary>
    [Melmedex.Core.Commands.Parameter]
    public string Value;
    
    [CodeGenerated]
    public bool _IsArgListProcessed_ = false;
    
    /// <summary>
    /// Backing list of the names of the arguments that have been set, in call order. It stays null
    /// until a Set* method runs through _arguments_ or _SpecifiedArguments_ is assigned.
    /// </summary>
    [CodeGenerated]
    private List<string> _argumentsList_;
    
  /// <summary>
  /// Executes the command using the provided context.
  /// </summary>
  /// <param name="context">The full context in which the command is executed.</param>
  public void Execute(IFullContext context)
  {
    // The write lock is held for the bind, the write and the change signal, so all three happen
    // under one lock; the using block releases it even if a step throws.
    using (context.ContainerWriteLock(ExpertSettings.Container))
    {
    
      // Resolves the data reference against the project as an ExpertSettingsEntity.
      ExpertSettingsEntity expertSettings = context.Project.TryBind<ExpertSettingsEntity>(ExpertSettings);
            // The property name and value are passed through exactly as supplied, with no parsing
            // or validation here.
            expertSettings.SetParameter(Property, Value);
            // The change is signalled after the parameter is written and before the lock is
            // released, so anything reacting to "Settings" sees the new value.
            expertSettings.SignalPropertyChanges("Settings");
      
    }
  }

    #region Arguments constructors
    
    [CodeGenerated]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      // Set* is used instead of assigning the fields, so the argument names are recorded; after
      // these three calls the list holds ExpertSettings, Property and Value, in that order.
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      return context.InvokeAsync(it);
    }

    [CodeGenerated]
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      // A fresh configuration with WillBeWaitedFor set tells the context the caller will block,
      // and Wait() then holds this thread until the command finishes.
      var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, it).Wait();
    }    
    
    [CodeGenerated]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      return context.InvokeAsync(progressMonitor, it);
    }

    [CodeGenerated]
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      // This overload carries the progress monitor inside the configuration, because the
      // configuration form of InvokeAsync takes no separate monitor argument.
      invokeConfiguration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(invokeConfiguration, it).Wait();
    }    
    
    [CodeGenerated]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      return context.InvokeAsync(invokeConfiguration, it);
    }

    [CodeGenerated]
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      // The caller's configuration is cloned first, so setting WillBeWaitedFor does not change the
      // object the caller passed in.
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, it).Wait();
    }    
    
    [CodeGenerated]
    public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      // With no context argument, the command goes through the ambient
      // CurrentContext.AsCommandContext.
      return CurrentContext.AsCommandContext.InvokeAsync(it);
    }

    [CodeGenerated]
    public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, it).Wait();
    }    
    
    [CodeGenerated]
    public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, it);
    }

    [CodeGenerated]
    public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var it = new SetPropertyValue();
      it.SetExpertSettings(ExpertSettings);
      it.SetProperty(Property);
      it.SetValue(Value);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, it).Wait();
    }    

    [CodeGenerated]
    public static SetPropertyValue Create()
    {
      // Arguments have to be set afterwards through the Set* methods; until then no names are
      // recorded and _SpecifiedArguments_ returns null.
      return new SetPropertyValue();
    } 
    
    [CodeGenerated]
    public static SetPropertyValue Create(Melmedex.Core.DataModel.DataReference ExpertSettings, string Property, string Value)
    {
      var result = new SetPropertyValue();
      result.SetExpertSettings(ExpertSettings);
      result.SetProperty(Property);
      result.SetValue(Value);
      return result;
    }
    
    #endregion Arguments constructors

    #region ArgList methods
    
    [CodeGenerated]
    public SetPropertyValue SetExpertSettings(Melmedex.Core.DataModel.DataReference new_ExpertSettings)
    {
      ExpertSettings = new_ExpertSettings;
      // Each call appends the name again, so setting the same argument twice records it twice.
      _arguments_.Add("ExpertSettings");
      return this;
    }

    [CodeGenerated]
    public SetPropertyValue SetProperty(string new_Property)
    {
      Property = new_Property;
      _arguments_.Add("Property");
      return this;
    }

    [CodeGenerated]
    public SetPropertyValue SetValue(string new_Value)
    {
      Value = new_Value;
      _arguments_.Add("Value");
      return this;
    }

    #endregion ArgList methods
    
    #region IProtectedCommand invokation methods
    
    [CodeGenerated]
    public void InvokeAndWait(IProtectedContext context)
    {
      context.InvokeAsync(this).Wait();
    }
    
    [CodeGenerated]
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }

    [CodeGenerated]
    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }

    [CodeGenerated]
    public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }    

    #endregion IProtectedCommand invokation methods

    [CodeGenerated]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get{ return _argumentsList_; }
      // The setter copies the given sequence into a new list, so later changes to the caller's
      // collection are not seen; the getter returns null if nothing was ever recorded.
      set{ _argumentsList_ = new List<string>(value); }
    }

    [CodeGenerated]
    public static string _GetDocumentation_(string paramName)
    {
      // An empty name asks for the command summary. A known parameter name returns its text, and
      // any other name falls through to null.
      if (paramName.Length == 0)
        return "<summary>\r\n Sets the value of a property in expert settings.\r\n </summary>";
      
      if (paramName == "ExpertSettings")
        return "Expert settings entity.";
      
        if (paramName == "Property")
        return "The name of the property.";
      
        if (paramName == "Value")
        return "The value of the property.";
      
      return null;
    }
    
    [CodeGenerated]
    private List<string> _arguments_
    {
      get
      {
        // Created on first use, so a command built with Create() and left without arguments keeps
        // a null list.
        if (_argumentsList_ == null)
          _argumentsList_ = new List<string>();
        return _argumentsList_;
      }
    }
    
  }
  
}
