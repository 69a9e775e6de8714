/*
 * A command that sets one participant's sequence number inside a sequence-controls entity.
 * ValidateArguments rejects a null entity or participant reference. ExecuteCommand reads the
 * entity's whole "Sequence" dictionary through GetEntityPropertyQuery, updates the entry for the
 * participant, and writes the dictionary back with SetProperty while holding a write lock on the
 * container. Both methods override members of CommandHelper. The generated static overloads build
 * an instance through the Set* methods, which record each argument name in a lazily created list,
 * and pass it to an explicit or ambient context; the wait variants mark the configuration as
 * waited for and block until completion.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.CodeGeneration;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This command will set the sequence number for the specified participant.
    /// </summary>
    [Command("SetSequence", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Exposed)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SequenceControl", "SetSequence")]
    public class SetSequence : CommandHelper
    {
        /// <summary>
        /// Data reference to the sequence controls entity.
        /// </summary>
        [Parameter]
        public DataReference SequenceControls;

        /// <summary>
        /// The participant for which to set sequence value.
        /// </summary>
        [Parameter]
        public DataReference Participant;

        /// <summary>
        /// Sequence value for the given participant.
        /// </summary>
        [Parameter]
        public int Value;

        #region OverridenMethods
        /// <summary>
        /// Validate input arguments for command methods.
        /// </summary>
        /// <param name="context">An interface used by to invoke commands.</param>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            // Only the two references are checked here. Value is a plain int, so any number,
            // including zero or a negative one, is accepted.
            if (SequenceControls == null)
            {
                throw new ArgumentException("Sequence Controls cannot be null.");
            }

            if (Participant == null)
            {
                throw new ArgumentException("Participant cannot be null.");
            }
        }

        /// <summary>
        /// Command method that sets the sequence value of the participant.
        /// </summary>
        /// <param name="context">An interface used by to invoke commands.</param>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // The query is run as a nested command and waited for. The cast requires the stored
            // property to be a Dictionary<DataReference, int>; any other type throws
            // InvalidCastException.
            Dictionary<DataReference, int> allSequence = (Dictionary<DataReference, int>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, SequenceControls, "Sequence");

            // Both the change to the dictionary and the write back to the project happen under the
            // container's write lock.
            using (context.ContainerWriteLock(SequenceControls.Container))
            {
                // The indexer overwrites an existing entry or adds a new one. For example, {A:1,
                // B:2} with Participant B and Value 5 becomes {A:1, B:5}, while Participant C with
                // Value 3 adds C:3. Matching keys depends on DataReference equality.
                allSequence[Participant] = Value;
                // The whole dictionary is stored back under "Sequence", so the change is recorded
                // through the project and does not live only in the object the query returned.
                context.Project.SetProperty(SequenceControls, "Sequence", allSequence);
            }
        }
        #endregion OverridenMethods

#region Arguments constructors
  /// <summary>
  /// Asynchronously invokes the method represented by this class.
  /// </summary>
  /// <param name="context">A interface used by to invoke commands.</param>
  /// <returns>Command async result object.</returns>
  [CodeGenerated]
  public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    // Set* methods are used instead of field assignment, so the argument names SequenceControls,
    // Participant and Value are recorded, in that order.
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    return context.InvokeAsync(cmd);
  }

  /// <summary>
  /// Invokes the method represented by this class and waits for it's completion.
  /// </summary>
  /// <param name="context">A interface used by to invoke commands.</param>
  [CodeGenerated]
  public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    // A new configuration with WillBeWaitedFor set lets the context know this thread will block on
    // Wait() until the command completes.
    var cfg = new Melmedex.Core.Commands.InvokeConfiguration();
    cfg.WillBeWaitedFor = true;
    context.InvokeAsync(cfg, cmd).Wait();
  }    
  
  [CodeGenerated]
  public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    return context.InvokeAsync(progressMonitor, cmd);
  }

  [CodeGenerated]
  public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    var cfg = new Melmedex.Core.Commands.InvokeConfiguration();
    cfg.WillBeWaitedFor = true;
    // The monitor travels inside the configuration, because the configuration form of InvokeAsync
    // takes no separate monitor argument.
    cfg.ProgressMonitor = progressMonitor;
    context.InvokeAsync(cfg, cmd).Wait();
  }    
  
  [CodeGenerated]
  public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    return context.InvokeAsync(invokeConfiguration, cmd);
  }

  [CodeGenerated]
  public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    // The caller's configuration is cloned before WillBeWaitedFor is set, so the object that was
    // passed in stays unchanged.
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    context.InvokeAsync(invokeConfiguration, cmd).Wait();
  }    
  
  [CodeGenerated]
  public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    // Without an explicit context, the command is dispatched through the ambient
    // CurrentContext.AsCommandContext.
    return CurrentContext.AsCommandContext.InvokeAsync(cmd);
  }

  [CodeGenerated]
  public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    var cfg = new Melmedex.Core.Commands.InvokeConfiguration();
    cfg.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(cfg, cmd).Wait();
  }    
  
  [CodeGenerated]
  public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
  }

  [CodeGenerated]
  public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var cmd = new SetSequence();
    cmd.SetSequenceControls(SequenceControls);
    cmd.SetParticipant(Participant);
    cmd.SetValue(Value);
    invokeConfiguration = invokeConfiguration.Clone();
    invokeConfiguration.WillBeWaitedFor = true;
    CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
  }    

  /// <summary>
  /// Returns command with no parameter specified.
  /// </summary>
  /// <returns>Command without specified parameters.</returns>
  [CodeGenerated]
  public static SetSequence Create()
  {
    // No argument names are recorded yet; they must be set through the Set* methods before the
    // command is invoked, or ValidateArguments rejects the null references.
    return new SetSequence();
  }

  /// <summary>
  /// Returns a command with all parameters specified.
  /// </summary>
  /// <returns>Command with specified parameters.</returns>
  [CodeGenerated]
  public static SetSequence Create(Melmedex.Core.DataModel.DataReference SequenceControls, Melmedex.Core.DataModel.DataReference Participant, int Value)
  {
    var result = new SetSequence();
    result.SetSequenceControls(SequenceControls);
    result.SetParticipant(Participant);
    result.SetValue(Value);
    return result;
  }

#endregion Arguments constructors

#region ArgList methods
  [CodeGenerated]
  public SetSequence SetSequenceControls(Melmedex.Core.DataModel.DataReference new_SequenceControls)
  {
    SequenceControls = new_SequenceControls;
    // Every call appends the name, so calling the same setter twice leaves a duplicate entry.
    _arguments_.Add("SequenceControls");
    return this;
  }

  [CodeGenerated]
  public SetSequence SetParticipant(Melmedex.Core.DataModel.DataReference new_Participant)
  {
    Participant = new_Participant;
    _arguments_.Add("Participant");
    return this;
  }

  [CodeGenerated]
  public SetSequence SetValue(int new_Value)
  {
    Value = new_Value;
    _arguments_.Add("Value");
    return this;
  }

#endregion ArgList methods
#region IProtectedCommand invokation methods
  /// <summary>
  /// Invokes the method represented by this class and waits for it's completion.
  /// </summary>
  /// <param name="context">A interface used by to invoke commands.</param>
  [CodeGenerated]
  public void InvokeAndWait(IProtectedContext context)
  {
    // Runs the already configured instance through the given context and blocks until it
    // completes, without building a separate configuration.
    context.InvokeAsync(this).Wait();
  }
  
  /// <summary>
  /// Asynchronously invokes the method represented by this class.
  /// </summary>
  /// <param name="context">A interface used by to invoke commands.</param>
  /// <returns>Command async result object.</returns>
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
  private List<string> _argumentsList_;

  [CodeGenerated]
  public IEnumerable<string> _SpecifiedArguments_
  {
    get{ return _argumentsList_; }
    // The setter copies the sequence into a new list; the getter returns null if no argument was
    // ever set.
    set{ _argumentsList_ = new List<string>(value); }
  }

    [CodeGenerated]
    public static string _GetDocumentation_(string paramName)
    {
      // An empty name returns the command summary, the three parameter names return their own
      // text, and any other name returns null.
      if (paramName.Length == 0)
        return "<summary>\r\n This command will set the sequence number for the specified participant.\r\n </summary>";
      
      if (paramName == "SequenceControls")
        return "Data reference to the sequence controls entity.";
      
        if (paramName == "Participant")
        return "The participant for which to set sequence value.";
      
        if (paramName == "Value")
        return "Sequence value for the given participant.";
      
      return null;
    }
    
  [CodeGenerated]
  private List<string> _arguments_
  {
    get
    {
      // The list is created on first use, so a command built with Create() and never given
      // arguments keeps a null list.
      if (_argumentsList_ == null)
        _argumentsList_ = new List<string>();
      return _argumentsList_;
    }
  }

  [CodeGenerated]
  public bool _IsArgListProcessed_ = false;

}
}
